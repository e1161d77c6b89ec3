namespace Welrotec.PatchPublisher.Commands
{
    using Controls.Core.Commands;

    /// <summary>
    /// WsusManagementCommand: a ribbon key with no job in this program (see UnassignedCommandHandler).
    /// </summary>
    public class WsusManagementCommand : ICommand
    {
    }
}
