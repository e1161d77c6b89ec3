namespace Welrotec.PatchPublisher.Commands
{
    using Controls.Core.Commands;

    /// <summary>
    /// SaveAsModificationCommand: a ribbon key with no job in this program (see UnassignedCommandHandler).
    /// </summary>
    public class SaveAsModificationCommand : ICommand
    {
    }
}
