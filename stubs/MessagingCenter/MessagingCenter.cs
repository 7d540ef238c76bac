// Stands in for Microsoft.Maui.Controls.MessagingCenter, public in earlier MAUI versions and internal in MAUI 10.
namespace Microsoft.Maui.Controls;

/// <summary>
/// Delivers messages from senders to subscribers. A subscription is keyed by message, sender type and argument type;
/// it receives every message sent under its name by a sender of its sender type (or a type derived from it) with an
/// argument of its argument type. Delivery is synchronous, on the sender's thread.
/// </summary>
public static class MessagingCenter
{
    sealed class Subscription(object subscriber, string message, Type senderType, Type? argsType, Action<object, object?> callback)
    {
        public object Subscriber { get; } = subscriber;
        public string Message { get; } = message;
        public Type SenderType { get; } = senderType;
        public Type? ArgsType { get; } = argsType;
        public Action<object, object?> Callback { get; } = callback;
    }

    static readonly List<Subscription> Subscriptions = new();

    /// <summary>
    /// Calls <paramref name="callback"/> for each <paramref name="message"/> from a <typeparamref name="TSender"/>,
    /// only from <paramref name="source"/> when given.
    /// </summary>
    public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender? source = null)
        where TSender : class
    {
        Add(new Subscription(subscriber, message, typeof(TSender), null, (sender, _) =>
        {
            if (source is null || ReferenceEquals(sender, source))
                callback((TSender)sender);
        }));
    }

    /// <summary>
    /// Calls <paramref name="callback"/> for each <paramref name="message"/> from a <typeparamref name="TSender"/>
    /// with an argument of type <typeparamref name="TArgs"/>, only from <paramref name="source"/> when given.
    /// </summary>
    public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback, TSender? source = null)
        where TSender : class
    {
        Add(new Subscription(subscriber, message, typeof(TSender), typeof(TArgs), (sender, args) =>
        {
            if (source is null || ReferenceEquals(sender, source))
                callback((TSender)sender, (TArgs)args!);
        }));
    }

    /// <summary>
    /// Sends <paramref name="message"/> without an argument.
    /// </summary>
    public static void Send<TSender>(TSender sender, string message)
        where TSender : class
    {
        Deliver(sender, message, null, null);
    }

    /// <summary>
    /// Sends <paramref name="message"/> with <paramref name="args"/>.
    /// </summary>
    public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args)
        where TSender : class
    {
        Deliver(sender, message, typeof(TArgs), args);
    }

    /// <summary>
    /// Ends the subscriptions of <paramref name="subscriber"/> to <paramref name="message"/> from a <typeparamref name="TSender"/>.
    /// </summary>
    public static void Unsubscribe<TSender>(object subscriber, string message)
        where TSender : class
    {
        Remove(subscriber, message, typeof(TSender), null);
    }

    /// <summary>
    /// Ends the subscriptions of <paramref name="subscriber"/> to <paramref name="message"/> from a <typeparamref name="TSender"/>
    /// with an argument of type <typeparamref name="TArgs"/>.
    /// </summary>
    public static void Unsubscribe<TSender, TArgs>(object subscriber, string message)
        where TSender : class
    {
        Remove(subscriber, message, typeof(TSender), typeof(TArgs));
    }

    static void Add(Subscription subscription)
    {
        lock (Subscriptions)
            Subscriptions.Add(subscription);
    }

    static void Remove(object subscriber, string message, Type senderType, Type? argsType)
    {
        lock (Subscriptions)
            Subscriptions.RemoveAll(s => s.Subscriber.Equals(subscriber) && s.Message == message
                && s.SenderType == senderType && s.ArgsType == argsType);
    }

    static void Deliver(object sender, string message, Type? argsType, object? args)
    {
        List<Subscription> receivers;
        lock (Subscriptions)
            receivers = Subscriptions.Where(s => s.Message == message && s.ArgsType == argsType
                && s.SenderType.IsInstanceOfType(sender)).ToList();

        foreach (Subscription subscription in receivers)
        {
            bool stillSubscribed;
            lock (Subscriptions)
                stillSubscribed = Subscriptions.Contains(subscription);
            if (stillSubscribed)
                subscription.Callback(sender, args);
        }
    }

    /// <summary>
    /// Drops every subscription, as the end of the app's process does.
    /// </summary>
    public static void ClearSubscribers()
    {
        lock (Subscriptions)
            Subscriptions.Clear();
    }
}
