namespace Welrotec.PatchPublisher.Commands
{
    using System.Threading.Tasks;
    using Controls.Core.Commands;
    using Logging;

    /// <summary>
    /// The ribbon keys whose button nothing in this code base gives a job: "Suggest Software" and
    /// "WSUS Management" (enabled by default, set by no view, reaching no service, form or
    /// address), and "Modification Package" (an item of the save-as popup menu, which no button
    /// opens). A click is logged and does nothing else, as NoneCommand does.
    /// </summary>
    public class UnassignedCommandHandler : ICommandHandler<SuggestSoftwareCommand>, ICommandHandler<WsusManagementCommand>, ICommandHandler<SaveAsModificationCommand>
    {
        private readonly ILog logger;

        /// <summary>
        /// Initializes a new instance of UnassignedCommandHandler
        /// </summary>
        /// <param name="logger">ILog</param>
        public UnassignedCommandHandler(ILog logger)
        {
            this.logger = logger;
        }

        /// <inheritdoc />
        public Task HandleAsync(SuggestSoftwareCommand command, string source) => this.Log(nameof(SuggestSoftwareCommand), source);

        /// <inheritdoc />
        public Task HandleAsync(WsusManagementCommand command, string source) => this.Log(nameof(WsusManagementCommand), source);

        /// <inheritdoc />
        public Task HandleAsync(SaveAsModificationCommand command, string source) => this.Log(nameof(SaveAsModificationCommand), source);

        private Task Log(string name, string source)
        {
            this.logger.Info($"{name} ({source}) has no job in this program.");
            return Task.CompletedTask;
        }
    }
}
