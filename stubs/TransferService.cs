// Stand-in for the transfer server (Minerex.MediaFrame.Transfer). It runs in-process and keeps its
// state in memory, seeded from TransferServerData.xml beside this assembly: the devices with their
// transfer servers, the option sets, the assets that exist, and the jobs already known.
// Step() moves the jobs on; every state change is published to SubscriptionService.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Minerex.MediaFrame.Subscriptions;

namespace Minerex.MediaFrame.Transfer
{
    public class TransferService
    {
        /// <summary>How far a transferring job moves on each step.</summary>
        public const int PercentPerStep = 25;

        static readonly TransferState[] FinishedStates = { TransferState.Complete, TransferState.CompleteWithException, TransferState.PartiallySucceeded, TransferState.Failed, TransferState.Cancelled };

        readonly object m_lock = new object();
        readonly List<TransferStatus> m_jobs = new List<TransferStatus>();
        readonly List<Identity> m_devices = new List<Identity>();
        readonly Dictionary<string, TransferServer[]> m_servers = new Dictionary<string, TransferServer[]>(StringComparer.OrdinalIgnoreCase);
        readonly List<XmlElement> m_optionSets = new List<XmlElement>();
        readonly HashSet<string> m_assets = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<Token, TransferStatusFilter> m_historyEnums = new Dictionary<Token, TransferStatusFilter>();

        public string Domain { get; private set; }

        public TransferService(string dataFile)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(dataFile);
            XmlElement root = doc.DocumentElement;
            Domain = root.GetAttribute("domain");
            foreach (XmlElement dev in root.SelectNodes("Device"))
            {
                string name = dev.GetAttribute("name");
                m_devices.Add(new Identity(name, new URI(Domain, name, "*", "*", RegisteredType.Parse(dev.GetAttribute("type")))));
                m_servers[name] = dev.SelectNodes("Server").Cast<XmlElement>().Select(s => new TransferServer
                {
                    Address = s.GetAttribute("address"),
                    NetworkType = (NETWORK_TYPE)Enum.Parse(typeof(NETWORK_TYPE), s.GetAttribute("network")),
                    Protocol = (TRANSFER_PROTOCOL)Enum.Parse(typeof(TRANSFER_PROTOCOL), s.GetAttribute("protocol"))
                }).ToArray();
            }
            foreach (XmlElement set in root.SelectNodes("OptionSet"))
                m_optionSets.Add(set);
            foreach (XmlElement asset in root.SelectNodes("Asset"))
                m_assets.Add(asset.GetAttribute("uri"));
            foreach (XmlElement job in root.SelectNodes("Job"))
            {
                TransferGoal goal = new TransferGoal(ParseUri(job.GetAttribute("source")), ParseUri(job.GetAttribute("destination")),
                    job.GetAttribute("move") == "true" ? TRANSFER_FLAG.TRANSFER_FLAG_MOVE : TRANSFER_FLAG.TRANSFER_FLAG_None);
                string user = job.GetAttribute("user").Replace("%USER%", Environment.UserName);
                TransferItem item = new TransferItem(goal, new[] { new TransferOption(goal.SourceURI, "Priority", (PriorityEnum)Enum.Parse(typeof(PriorityEnum), job.GetAttribute("priority"))) })
                {
                    ApplicationName = job.GetAttribute("application"),
                    SubmittingUser = user,
                    SubmittingHost = "localhost",
                    SubmittingDateTime = DateTime.Now.AddHours(-double.Parse(job.GetAttribute("hoursAgo"), System.Globalization.CultureInfo.InvariantCulture))
                };
                TransferStatus status = NewStatus(item, user);
                status.State = (TransferState)Enum.Parse(typeof(TransferState), job.GetAttribute("state"));
                status.PercentageCompleted = int.Parse(job.GetAttribute("percent"));
                if (status.State == TransferState.Failed)
                    status.Error = new Exception(job.GetAttribute("error"));
                m_jobs.Add(status);
            }
        }

        /// <summary>Reads "domain/device/location/asset,category/format".</summary>
        static URI ParseUri(string text)
        {
            int comma = text.LastIndexOf(',');
            return new URI(text.Substring(0, comma), RegisteredType.Parse(text.Substring(comma + 1)));
        }

        TransferStatus NewStatus(TransferItem item, string initiator)
        {
            return new TransferStatus
            {
                Token = new TransferToken(Guid.NewGuid(), item.Goal.DestinationURI.Device),
                TransferItem = item,
                State = TransferState.Pending,
                Initiator = initiator,
                TimeLastStateChange = DateTime.Now
            };
        }

        public static bool IsFinished(TransferState state)
        {
            return Array.IndexOf(FinishedStates, state) >= 0;
        }

        /// <summary>Whether an asset with this URL exists, from the data file or made by a transfer.</summary>
        public bool AssetExists(URI asset)
        {
            lock (m_lock)
                return m_assets.Contains(asset.URL);
        }

        public Identity FindDevice(string name)
        {
            return m_devices.FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        void SetState(TransferStatus status, TransferState state)
        {
            status.State = state;
            status.TimeLastStateChange = DateTime.Now;
            TransferGoal goal = status.TransferItem.Goal;
            if (state == TransferState.Complete)
            {
                m_assets.Add(goal.DestinationURI.URL);
                if ((goal.Flags & TRANSFER_FLAG.TRANSFER_FLAG_MOVE) != 0)
                    m_assets.Remove(goal.SourceURI.URL);
            }
            SubscriptionService.GetInstance().Publish(new TransferEvent(status.Token, TransferEvent.TransferEventType.TransferStateChanged));
        }

        /// <summary>Moves every running job on: pending jobs start, transferring jobs advance and complete.</summary>
        public void Step()
        {
            lock (m_lock)
            {
                foreach (TransferStatus job in m_jobs.ToArray())
                {
                    if (job.State == TransferState.Pending || job.State == TransferState.Queued || job.State == TransferState.Submitting)
                    {
                        job.PercentageCompleted = 0;
                        SetState(job, TransferState.Transferring);
                    }
                    else if (job.State == TransferState.Transferring)
                    {
                        job.PercentageCompleted = Math.Min(100, job.PercentageCompleted + PercentPerStep);
                        SetState(job, job.PercentageCompleted == 100 ? TransferState.Complete : TransferState.Transferring);
                    }
                }
            }
        }

        public ServiceState GetState()
        {
            return ServiceState.OKAY;
        }

        public TransferToken[] Transfer(TransferItem[] transferItems, string initiator)
        {
            lock (m_lock)
            {
                List<TransferToken> tokens = new List<TransferToken>();
                foreach (TransferItem item in transferItems)
                {
                    if (FindDevice(item.Goal.DestinationURI.Device) == null)
                        throw new ArgumentException("Unknown destination device " + item.Goal.DestinationURI.Device);
                    TransferStatus status = NewStatus(item, initiator);
                    m_jobs.Add(status);
                    tokens.Add(status.Token);
                    SetState(status, TransferState.Pending);
                }
                return tokens.ToArray();
            }
        }

        /// <summary>Moves the jobs that allow it to the next state; the others stay as they are.</summary>
        void Change(TransferToken[] tokens, Func<TransferState, bool> allowed, TransferState next)
        {
            lock (m_lock)
            {
                foreach (TransferStatus job in m_jobs.Where(j => tokens.Contains(j.Token) && allowed(j.State)).ToArray())
                    SetState(job, next);
            }
        }

        public void CancelTransfer(TransferToken[] tokens)
        {
            Change(tokens, s => !IsFinished(s), TransferState.Cancelled);
        }

        public void PauseTransfer(TransferToken[] tokens)
        {
            Change(tokens, s => s == TransferState.Pending || s == TransferState.Queued || s == TransferState.Transferring, TransferState.Paused);
        }

        public void ResumeTransfer(TransferToken[] tokens)
        {
            Change(tokens, s => s == TransferState.Paused, TransferState.Pending);
        }

        public void UpdateTransferOptions(TransferToken token, TransferOption option)
        {
            lock (m_lock)
            {
                TransferStatus job = m_jobs.First(j => j.Token.Equals(token));
                if (IsFinished(job.State))
                    return;
                List<TransferOption> options = (job.TransferItem.Options ?? new TransferOption[0]).Where(o => o.Name != option.Name).ToList();
                options.Add(option);
                job.TransferItem.Options = options.ToArray();
                SetState(job, job.State);
            }
        }

        public TransferStatus[] GetTransferStatus()
        {
            lock (m_lock)
                return m_jobs.ToArray();
        }

        public TransferStatus[] GetTransferStatusByProvider(URI provider, string initiator)
        {
            lock (m_lock)
                return m_jobs.Where(j => string.Equals(j.Token.MDIName, provider.Device, StringComparison.OrdinalIgnoreCase)
                    && (string.IsNullOrEmpty(initiator) || string.Equals(j.Initiator, initiator, StringComparison.OrdinalIgnoreCase))).ToArray();
        }

        public TransferStatus[] GetTransferStatusByInitiator(string initiator)
        {
            lock (m_lock)
                return m_jobs.Where(j => string.Equals(j.Initiator, initiator, StringComparison.OrdinalIgnoreCase)).ToArray();
        }

        public TransferStatus[] GetTransferStatusByTokens(TransferToken[] tokens)
        {
            lock (m_lock)
                return m_jobs.Where(j => tokens.Contains(j.Token)).ToArray();
        }

        public Identity[] GetTransferProviders(URI domain)
        {
            return m_devices.Where(d => string.Equals(d.Uri.Domain, domain.Domain, StringComparison.OrdinalIgnoreCase)).ToArray();
        }

        public TransferServer[] GetTransferServersByProvider(URI provider)
        {
            TransferServer[] servers;
            if (!m_servers.TryGetValue(provider.Device, out servers))
                throw new ArgumentException("Unknown transfer provider " + provider.Device);
            return servers;
        }

        /// <summary>
        /// The options of the first option set whose source and destination types fit the goal
        /// ("*" fits any category or format). No fitting set means the types are incompatible.
        /// </summary>
        public TransferOption[] GetTransferOptionsAndChoices(TransferGoal goal, out TransferOptionChoices[] choices)
        {
            XmlElement set = m_optionSets.FirstOrDefault(s => Fits(s.GetAttribute("source"), goal.SourceURI.RegisteredType)
                && Fits(s.GetAttribute("destination"), goal.DestinationURI.RegisteredType));
            if (set == null)
                throw new InvalidOperationException("Source type " + goal.SourceURI.RegisteredType + " and destination type " + goal.DestinationURI.RegisteredType + " are incompatible");
            List<TransferOption> options = new List<TransferOption>();
            List<TransferOptionChoices> choiceList = new List<TransferOptionChoices>();
            foreach (XmlElement opt in set.SelectNodes("Option"))
            {
                string name = opt.GetAttribute("name");
                object[] values = opt.SelectNodes("Choice").Cast<XmlElement>()
                    .Select(c => name == "Priority" ? (object)Enum.Parse(typeof(PriorityEnum), c.InnerText) : c.InnerText).ToArray();
                options.Add(new TransferOption(goal.DestinationURI, name, values.Length > 0 ? values[0] : null));
                choiceList.Add(new TransferOptionEnumeratedChoices { OptionName = name, Choices = values.Select(v => (object)new EnumeratedChoice(v)).ToArray() });
            }
            choices = choiceList.ToArray();
            return options.ToArray();
        }

        static bool Fits(string pattern, RegisteredType type)
        {
            RegisteredType p = RegisteredType.Parse(pattern);
            return (p.Category == "*" || string.Equals(p.Category, type.Category, StringComparison.OrdinalIgnoreCase))
                && (p.Format == "*" || type.Format == "*" || string.Equals(p.Format, type.Format, StringComparison.OrdinalIgnoreCase));
        }

        public Token InitTransferHistoryEnum(TransferStatusFilter filter, URI domain)
        {
            Token token = new Token();
            lock (m_lock)
                m_historyEnums[token] = filter;
            return token;
        }

        /// <summary>Up to count finished jobs that match the enumeration's filter, from startIndex on, oldest first.</summary>
        public TransferStatus[] TransferHistoryEnumNext(Token historyToken, URI domain, int startIndex, int count, out bool moreRemaining)
        {
            lock (m_lock)
            {
                TransferStatusFilter filter;
                if (!m_historyEnums.TryGetValue(historyToken, out filter))
                    throw new ArgumentException("Unknown history enumeration");
                TransferStatus[] matching = m_jobs.Where(j => IsFinished(j.State) && filter.Matches(j))
                    .OrderBy(j => j.TransferItem.SubmittingDateTime).ToArray();
                TransferStatus[] page = matching.Skip(startIndex).Take(count).ToArray();
                moreRemaining = startIndex + page.Length < matching.Length;
                return page;
            }
        }

        public void EndTransferHistoryEnum(Token historyToken, URI domain)
        {
            lock (m_lock)
                m_historyEnums.Remove(historyToken);
        }

        #region Begin/End pairs
        static IAsyncResult Begin<T>(Func<T> call, AsyncCallback callback, object state)
        {
            return call.BeginInvoke(callback, state);
        }

        static T End<T>(IAsyncResult result)
        {
            return ((Func<T>)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate).EndInvoke(result);
        }

        static IAsyncResult Begin(Action call, AsyncCallback callback, object state)
        {
            return call.BeginInvoke(callback, state);
        }

        static void End(IAsyncResult result)
        {
            ((Action)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate).EndInvoke(result);
        }

        public IAsyncResult BeginGetTransferStatus(AsyncCallback callback, object state) { return Begin(() => GetTransferStatus(), callback, state); }
        public TransferStatus[] EndGetTransferStatus(IAsyncResult result) { return End<TransferStatus[]>(result); }
        public IAsyncResult BeginGetTransferStatusByProvider(URI provider, string initiator, AsyncCallback callback, object state) { return Begin(() => GetTransferStatusByProvider(provider, initiator), callback, state); }
        public TransferStatus[] EndGetTransferStatusByProvider(IAsyncResult result) { return End<TransferStatus[]>(result); }
        public IAsyncResult BeginGetTransferStatusByInitiator(string initiator, AsyncCallback callback, object state) { return Begin(() => GetTransferStatusByInitiator(initiator), callback, state); }
        public TransferStatus[] EndGetTransferStatusByInitiator(IAsyncResult result) { return End<TransferStatus[]>(result); }
        public IAsyncResult BeginGetTransferServersByProvider(URI provider, AsyncCallback callback, object state) { return Begin(() => GetTransferServersByProvider(provider), callback, state); }
        public TransferServer[] EndGetTransferServersByProvider(IAsyncResult result) { return End<TransferServer[]>(result); }
        public IAsyncResult BeginTransfer(TransferItem[] items, string initiator, AsyncCallback callback, object state) { return Begin(() => Transfer(items, initiator), callback, state); }
        public TransferToken[] EndTransfer(IAsyncResult result) { return End<TransferToken[]>(result); }
        public IAsyncResult BeginCancelTransfer(TransferToken[] tokens, AsyncCallback callback, object state) { return Begin(() => CancelTransfer(tokens), callback, state); }
        public void EndCancelTransfer(IAsyncResult result) { End(result); }
        public IAsyncResult BeginPauseTransfer(TransferToken[] tokens, AsyncCallback callback, object state) { return Begin(() => PauseTransfer(tokens), callback, state); }
        public void EndPauseTransfer(IAsyncResult result) { End(result); }
        public IAsyncResult BeginResumeTransfer(TransferToken[] tokens, AsyncCallback callback, object state) { return Begin(() => ResumeTransfer(tokens), callback, state); }
        public void EndResumeTransfer(IAsyncResult result) { End(result); }
        public IAsyncResult BeginUpdateTransferOptions(TransferToken token, TransferOption option, AsyncCallback callback, object state) { return Begin(() => UpdateTransferOptions(token, option), callback, state); }
        public void EndUpdateTransferOptions(IAsyncResult result) { End(result); }
        public IAsyncResult BeginInitTransferHistoryEnum(TransferStatusFilter filter, URI domain, AsyncCallback callback, object state) { return Begin(() => InitTransferHistoryEnum(filter, domain), callback, state); }
        public Token EndInitTransferHistoryEnum(IAsyncResult result) { return End<Token>(result); }
        public IAsyncResult BeginEndTransferHistoryEnum(Token historyToken, URI domain, AsyncCallback callback, object state) { return Begin(() => EndTransferHistoryEnum(historyToken, domain), callback, state); }
        public void EndEndTransferHistoryEnum(IAsyncResult result) { End(result); }

        public IAsyncResult BeginTransferHistoryEnumNext(Token historyToken, URI domain, int startIndex, int count, AsyncCallback callback, object state)
        {
            Func<Tuple<TransferStatus[], bool>> call = () =>
            {
                bool more;
                TransferStatus[] page = TransferHistoryEnumNext(historyToken, domain, startIndex, count, out more);
                return Tuple.Create(page, more);
            };
            return Begin(call, callback, state);
        }

        public TransferStatus[] EndTransferHistoryEnumNext(IAsyncResult result, out bool moreRemaining)
        {
            Tuple<TransferStatus[], bool> page = End<Tuple<TransferStatus[], bool>>(result);
            moreRemaining = page.Item2;
            return page.Item1;
        }
        #endregion
    }
}
