// Stand-in for PureMVC's Facade, Notifier, Proxy, Mediator and commands (PureMVC.Patterns); not PureMVC's code.
using System;
using System.Collections.Generic;
using PureMVC.Core;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    // Every Facade shares one process-wide model, view and controller.
    public class Facade
    {
        static Model model;
        static View view;
        static Controller controller;
        static Facade instance;

        static Facade() { ClearAll(); }

        protected Facade() { instance = this; }

        public static Facade Instance
        {
            get { return instance ?? (instance = new Facade()); }
        }

        // Player.Reset: forget every command, proxy and mediator.
        internal static void ClearAll()
        {
            model = new Model();
            view = new View();
            controller = new Controller(view);
            instance = null;
        }

        public void RegisterCommand(string notificationName, Type commandType) { controller.RegisterCommand(notificationName, commandType); }

        public void RegisterProxy(Proxy proxy) { model.RegisterProxy(proxy); }

        public Proxy RetrieveProxy(string proxyName) { return model.RetrieveProxy(proxyName); }

        public void RegisterMediator(Mediator mediator) { view.RegisterMediator(mediator); }

        // Synchronous: every observer of that name runs before this returns.
        public void SendNotification(string notificationName, object body = null)
        {
            view.Notify(new Notification(notificationName, body));
        }
    }

    internal sealed class Notification : INotification
    {
        public Notification(string name, object body) { Name = name; Body = body; }
        public string Name { get; }
        public object Body { get; }
    }

    public class Notifier
    {
        protected Facade Facade { get { return Facade.Instance; } }

        public void SendNotification(string notificationName, object body = null)
        {
            Facade.Instance.SendNotification(notificationName, body);
        }
    }

    public class Proxy : Notifier
    {
        public const string NAME = "Proxy";
        internal readonly string ProxyName;

        public Proxy(string proxyName) { ProxyName = proxyName ?? NAME; }
    }

    public class Mediator : Notifier
    {
        public const string NAME = "Mediator";
        internal readonly string MediatorName;

        /// <summary>
        /// The viewComponent is dropped in this stub; PureMVC's Mediator keeps it as its
        /// ViewComponent.
        /// </summary>
        public Mediator(string mediatorName, object viewComponent) { MediatorName = mediatorName ?? NAME; }

        public virtual IList<string> ListNotificationInterests() { return new List<string>(); }

        public virtual void HandleNotification(INotification notification) { }
    }

    public class SimpleCommand : Notifier, ICommand
    {
        public virtual void Execute(INotification notification) { }
    }

    // Runs its sub-commands, a new instance each, in the order they were added.
    public class MacroCommand : Notifier, ICommand
    {
        readonly List<Type> subCommands = new List<Type>();

        public MacroCommand() { InitializeMacroCommand(); }

        protected virtual void InitializeMacroCommand() { }

        protected void AddSubCommand(Type commandType) { subCommands.Add(commandType); }

        public void Execute(INotification notification)
        {
            foreach (var type in subCommands)
                ((ICommand)Activator.CreateInstance(type)).Execute(notification);
        }
    }
}
