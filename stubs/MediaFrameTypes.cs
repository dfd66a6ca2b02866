// Stand-in for the host's core media types (Minerex.MediaFrame): URIs, identities, registered types,
// tokens and temporal points. Only what the plug-in calls.
using System;
namespace Minerex.MediaFrame
{
    /// <summary>A category/format pair naming a kind of device, container or asset.</summary>
    [Serializable]
    public class RegisteredType
    {
        public string Category { get; set; }
        public string Format { get; set; }

        public RegisteredType() { }

        public RegisteredType(string category, string format)
        {
            Category = category;
            Format = format;
        }

        public static RegisteredType Parse(string text)
        {
            string[] parts = text.Split('/');
            return new RegisteredType(parts[0], parts.Length > 1 ? parts[1] : "*");
        }

        public override bool Equals(object obj)
        {
            RegisteredType other = obj as RegisteredType;
            return other != null && string.Equals(Category, other.Category, StringComparison.OrdinalIgnoreCase)
                && string.Equals(Format, other.Format, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return ToString().ToLowerInvariant().GetHashCode();
        }

        public static bool operator ==(RegisteredType a, RegisteredType b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(RegisteredType a, RegisteredType b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return Category + "/" + Format;
        }
    }

    /// <summary>Names an asset: domain/device/location/asset, with its registered type.</summary>
    [Serializable]
    public class URI
    {
        public string Domain { get; set; }
        public string Device { get; set; }
        public string Location { get; set; }
        public string AssetID { get; set; }
        public RegisteredType RegisteredType { get; set; }

        /// <summary>The domain this process runs in.</summary>
        public static string LocalDomainName = "LOCALDOMAIN";

        public URI() { }

        public URI(string domain, string device, string location, string assetID, RegisteredType registeredType)
        {
            Domain = domain;
            Device = device;
            Location = location;
            AssetID = assetID;
            RegisteredType = registeredType;
        }

        /// <summary>Builds a URI from the "domain/device/location/asset" form that URL gives.</summary>
        public URI(string url, RegisteredType registeredType)
        {
            string[] parts = url.Split(new[] { '/' }, 3);
            Domain = parts[0];
            Device = parts.Length > 1 ? parts[1] : "*";
            string rest = parts.Length > 2 ? parts[2] : "*";
            int last = rest.LastIndexOf('/');
            Location = last < 0 ? "*" : rest.Substring(0, last);
            AssetID = last < 0 ? rest : rest.Substring(last + 1);
            RegisteredType = registeredType;
        }

        public string URL
        {
            get { return Domain + "/" + Device + "/" + Location + "/" + AssetID; }
        }

        public static URI CreateDomainUri(string domain)
        {
            return new URI(domain, "*", "*", "*", new RegisteredType("*", "*"));
        }

        /// <summary>"domain/device/location/asset,category/format"</summary>
        public override string ToString()
        {
            return URL + "," + RegisteredType;
        }
    }

    /// <summary>A URI with a range in time.</summary>
    public class TemporalURI : URI
    {
    }

    /// <summary>A point in a clip, in frames.</summary>
    [Serializable]
    public class TemporalPoint
    {
        public long Frame { get; set; }

        public TemporalPoint() { }

        public TemporalPoint(long frame)
        {
            Frame = frame;
        }

        public override string ToString()
        {
            return Frame.ToString();
        }
    }

    /// <summary>A named thing (a device) and its URI.</summary>
    public class Identity
    {
        public string Name { get; set; }
        public URI Uri { get; set; }

        public Identity(string name, URI uri)
        {
            Name = name;
            Uri = uri;
        }
    }

    public class DomainDescription
    {
        public string Name { get; set; }

        public DomainDescription(string name)
        {
            Name = name;
        }
    }

    /// <summary>A unique handle.</summary>
    [Serializable]
    public class Token
    {
        public Guid Id { get; set; }

        public Token()
        {
            Id = Guid.NewGuid();
        }

        public override bool Equals(object obj)
        {
            Token other = obj as Token;
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            return Id.ToString();
        }
    }
}
