namespace Welrotec.PatchPublisher.Commands
{
    using Controls.Core.Commands;

    /// <summary>
    /// SuggestSoftwareCommand: a ribbon key with no job in this program (see UnassignedCommandHandler).
    /// </summary>
    public class SuggestSoftwareCommand : ICommand
    {
    }
}
