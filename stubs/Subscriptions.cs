// Stand-in for the host's subscription manager (Minerex.MediaFrame.Subscriptions): subscribers get
// the transfer events that the transfer server publishes and their filters let through.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Minerex.MediaFrame.Transfer;

namespace Minerex.MediaFrame.Subscriptions
{
    public enum EventType { Transfer }

    public delegate void TransferEventDelegate(TransferEvent transferEvent);

    public class TransferEvent
    {
        public enum TransferEventType { TransferStateChanged }

        public TransferToken Token { get; private set; }
        public TransferEventType Type { get; private set; }

        public TransferEvent(TransferToken token, TransferEventType type)
        {
            Token = token;
            Type = type;
        }
    }

    public class TransferSubscriptionFilter
    {
        public TransferEvent.TransferEventType EventType { get; private set; }

        public TransferSubscriptionFilter(TransferEvent.TransferEventType eventType)
        {
            EventType = eventType;
        }
    }

    public class SubscriptionService
    {
        static readonly SubscriptionService s_instance = new SubscriptionService();
        readonly Dictionary<Guid, TransferSubscriptionFilter[]> m_subscriptions = new Dictionary<Guid, TransferSubscriptionFilter[]>();

        public event TransferEventDelegate TransferEvent;

        public static SubscriptionService GetInstance()
        {
            return s_instance;
        }

        public Guid Subscribe(EventType eventType, TransferSubscriptionFilter[] filters)
        {
            Guid id = Guid.NewGuid();
            lock (m_subscriptions)
                m_subscriptions[id] = filters;
            return id;
        }

        public void Unsubscribe(Guid id)
        {
            lock (m_subscriptions)
                m_subscriptions.Remove(id);
        }

        /// <summary>
        /// Raises the event when any subscription's filters let it through. Like a subscription
        /// manager in another process, it delivers on a worker thread, not the publisher's.
        /// </summary>
        public void Publish(TransferEvent transferEvent)
        {
            bool wanted;
            lock (m_subscriptions)
                wanted = m_subscriptions.Values.Any(filters => filters.Any(f => f.EventType == transferEvent.Type));
            TransferEventDelegate handler = TransferEvent;
            if (wanted && handler != null)
                ThreadPool.QueueUserWorkItem(state => handler(transferEvent));
        }
    }
}
