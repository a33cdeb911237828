// Stand-in for PureMVC's model, view and controller (PureMVC.Core); not PureMVC's code.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PureMVC.Core
{
    // Proxies by name.
    internal sealed class Model
    {
        readonly Dictionary<string, Proxy> proxies = new Dictionary<string, Proxy>();

        internal void RegisterProxy(Proxy proxy)
        {
            proxies[proxy.ProxyName] = proxy;
        }

        internal Proxy RetrieveProxy(string name)
        {
            proxies.TryGetValue(name, out var p);
            return p;
        }
    }

    // Observers of each notification name, called in registration order; mediators by name.
    internal sealed class View
    {
        readonly List<KeyValuePair<string, Action<INotification>>> observers = new List<KeyValuePair<string, Action<INotification>>>();
        readonly Dictionary<string, Mediator> mediators = new Dictionary<string, Mediator>();

        internal void Observe(string name, Action<INotification> handler)
        {
            observers.Add(new KeyValuePair<string, Action<INotification>>(name, handler));
        }

        internal void Notify(INotification n)
        {
            foreach (var o in observers.ToArray())
                if (o.Key == n.Name) o.Value(n);
        }

        // A second mediator under a name already registered is ignored.
        internal void RegisterMediator(Mediator mediator)
        {
            if (mediators.ContainsKey(mediator.MediatorName)) return;
            mediators[mediator.MediatorName] = mediator;
            var interests = mediator.ListNotificationInterests();
            if (interests != null)
                foreach (var name in interests) Observe(name, mediator.HandleNotification);
        }
    }

    // Command types by notification name; each notification runs a new instance.
    internal sealed class Controller
    {
        readonly View view;
        readonly Dictionary<string, Type> commands = new Dictionary<string, Type>();

        internal Controller(View view) { this.view = view; }

        internal void RegisterCommand(string name, Type commandType)
        {
            if (!commands.ContainsKey(name)) view.Observe(name, Execute);
            commands[name] = commandType;
        }

        void Execute(INotification n)
        {
            ((ICommand)Activator.CreateInstance(commands[n.Name])).Execute(n);
        }
    }
}
