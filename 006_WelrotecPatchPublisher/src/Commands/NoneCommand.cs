namespace Welrotec.PatchPublisher.Commands
{
    using Controls.Core.Commands;

    /// <summary>
    /// NoneCommand
    /// </summary>
    public class NoneCommand : ICommand
    {
    }
}
