// Stand-in for the transfer server's data types (Minerex.MediaFrame.Transfer): what a transfer is,
// its token, its options and its status. Only what the plug-in calls.
using System;
using System.Xml.Serialization;
namespace Minerex.MediaFrame.Transfer
{
    public enum TransferState { Unknown, Submitting, Queued, Pending, Transferring, Paused, Cancelled, Complete, CompleteWithException, PartiallySucceeded, Failed, PendingRollback, PendingRollforward }

    public enum PriorityEnum { Low, BelowNormal, Normal, AboveNormal, High, TimeCritical }

    [Flags]
    public enum TRANSFER_FLAG { TRANSFER_FLAG_None = 0, TRANSFER_FLAG_MOVE = 1, TRANSFER_FLAG_OVERWRITE = 2 }

    public enum TRANSFER_PROTOCOL { HTTP, FTP, CIFS }

    public enum NETWORK_TYPE { PRIMARY, SECONDARY }

    public enum ServiceState { OKAY }

    /// <summary>The handle of one submitted transfer and the device queue it runs on.</summary>
    public class TransferToken
    {
        public Guid Token { get; set; }
        public string MDIName { get; set; }

        public TransferToken() { }

        public TransferToken(Guid token, string mdiName)
        {
            Token = token;
            MDIName = mdiName;
        }

        public override bool Equals(object obj)
        {
            TransferToken other = obj as TransferToken;
            return other != null && other.Token == Token;
        }

        public override int GetHashCode()
        {
            return Token.GetHashCode();
        }
    }

    /// <summary>What to move where.</summary>
    public class TransferGoal
    {
        public URI SourceURI { get; set; }
        public URI DestinationURI { get; set; }
        public TRANSFER_FLAG Flags { get; set; }
        public TRANSFER_PROTOCOL Protocol { get; set; }
        public NETWORK_TYPE NetworkType { get; set; }

        public TransferGoal(URI sourceURI, URI destinationURI, TRANSFER_FLAG flags)
        {
            SourceURI = sourceURI;
            DestinationURI = destinationURI;
            Flags = flags;
        }
    }

    /// <summary>A goal with its options and who submitted it.</summary>
    public class TransferItem
    {
        public TransferGoal Goal { get; set; }
        public TransferOption[] Options { get; set; }
        public string ApplicationName { get; set; }
        public DateTime SubmittingDateTime { get; set; }
        public string SubmittingHost { get; set; }
        public string SubmittingUser { get; set; }

        public TransferItem(TransferGoal goal, TransferOption[] options)
        {
            Goal = goal;
            Options = options;
            SubmittingDateTime = DateTime.Now;
        }
    }

    /// <summary>A named option value of a transfer.</summary>
    [XmlInclude(typeof(PriorityEnum)), XmlInclude(typeof(TemporalPoint)), XmlInclude(typeof(EnumeratedChoice))]
    public class TransferOption
    {
        public URI Mdi { get; set; }
        public string Name { get; set; }
        public object Value { get; set; }

        public TransferOption() { }

        public TransferOption(URI mdi, string name, object value)
        {
            Mdi = mdi;
            Name = name;
            Value = value;
        }
    }

    /// <summary>The values an option may take.</summary>
    [XmlInclude(typeof(TransferOptionEnumeratedChoices))]
    public class TransferOptionChoices
    {
        public string OptionName { get; set; }
    }

    public class TransferOptionEnumeratedChoices : TransferOptionChoices
    {
        public object[] Choices { get; set; }
    }

    [XmlInclude(typeof(PriorityEnum))]
    public class EnumeratedChoice
    {
        public object Value { get; set; }

        public EnumeratedChoice() { }

        public EnumeratedChoice(object value)
        {
            Value = value;
        }
    }

    /// <summary>Where a transfer currently stands.</summary>
    public class TransferStatus
    {
        public TransferToken Token { get; set; }
        public TransferItem TransferItem { get; set; }
        public TransferState State { get; set; }
        public int PercentageCompleted { get; set; }
        public Exception Error { get; set; }
        public string Initiator { get; set; }
        public DateTime TimeLastStateChange { get; set; }
    }

    /// <summary>One machine that serves a device's transfers.</summary>
    public class TransferServer
    {
        public string Address { get; set; }
        public NETWORK_TYPE NetworkType { get; set; }
        public TRANSFER_PROTOCOL Protocol { get; set; }
    }

    /// <summary>Which history entries to list. Unset or empty members match everything.</summary>
    public class TransferStatusFilter
    {
        public TransferState[] CompletionStates { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public string MDIName { get; set; }
        public string Initiator { get; set; }

        public bool Matches(TransferStatus status)
        {
            if (CompletionStates != null && CompletionStates.Length > 0 && Array.IndexOf(CompletionStates, status.State) < 0)
                return false;
            DateTime submitted = status.TransferItem.SubmittingDateTime;
            if (StartDateTime != DateTime.MinValue && submitted < StartDateTime)
                return false;
            if (EndDateTime != DateTime.MinValue && submitted > EndDateTime)
                return false;
            if (!string.IsNullOrEmpty(MDIName) && !string.Equals(MDIName, status.Token.MDIName, StringComparison.OrdinalIgnoreCase))
                return false;
            return string.IsNullOrEmpty(Initiator) || string.Equals(Initiator, status.Initiator, StringComparison.OrdinalIgnoreCase);
        }
    }
}
