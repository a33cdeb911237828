// Stand-in for PureMVC's interfaces (PureMVC.Interfaces); not PureMVC's code.
namespace PureMVC.Interfaces
{
    public interface INotification
    {
        string Name { get; }
        object Body { get; }
    }

    // What the controller runs: SimpleCommand and MacroCommand.
    internal interface ICommand
    {
        void Execute(INotification notification);
    }
}
