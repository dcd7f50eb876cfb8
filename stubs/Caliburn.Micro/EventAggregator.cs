// Replacement for Caliburn.Micro's event aggregator: a message goes to every subscriber's
// IHandle<T> whose T fits it, through the given marshal.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Caliburn.Micro
{
    public interface IHandle
    {
    }

    public interface IHandle<T> : IHandle
    {
        void Handle(T message);
    }

    public interface IEventAggregator
    {
        void Subscribe(object subscriber);

        void Publish(object message, Action<System.Action> marshal);
    }

    public class EventAggregator : IEventAggregator
    {
        /// <summary>
        /// Subscribers are held by strong reference here, so each stays alive as long as the
        /// aggregator; Caliburn.Micro keeps weak references.
        /// </summary>
        private readonly List<object> _subscribers = new List<object>();

        public void Subscribe(object subscriber)
        {
            lock (_subscribers)
                if (!_subscribers.Contains(subscriber))
                    _subscribers.Add(subscriber);
        }

        public void Publish(object message, Action<System.Action> marshal)
        {
            object[] subscribers;
            lock (_subscribers)
                subscribers = _subscribers.ToArray();
            foreach (var subscriber in subscribers)
                foreach (var handler in subscriber.GetType().GetInterfaces())
                    if (handler.IsGenericType && handler.GetGenericTypeDefinition() == typeof(IHandle<>) && handler.GetGenericArguments()[0].IsInstanceOfType(message))
                        marshal(() => handler.GetMethod("Handle").Invoke(subscriber, new[] { message }));
        }
    }

    public static class EventAggregatorExtensions
    {
        public static void PublishOnUIThread(this IEventAggregator eventAggregator, object message)
        {
            eventAggregator.Publish(message, Execute.OnUIThread);
        }

        public static Task PublishOnUIThreadAsync(this IEventAggregator eventAggregator, object message)
        {
            eventAggregator.PublishOnUIThread(message);
            return Task.CompletedTask;
        }
    }
}
