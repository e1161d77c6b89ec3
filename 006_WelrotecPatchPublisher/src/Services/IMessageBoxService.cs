namespace Welrotec.PatchPublisher.Services
{
    using System.Windows.Forms;

    /// <summary>
    /// IMessageBoxService
    /// </summary>
    public interface IMessageBoxService
    {
        /// <summary>
        /// ShowWarning
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="caption">Caption</param>
        /// <returns>DialogResult</returns>
        DialogResult ShowWarning(string message, string caption);

        /// <summary>
        /// ShowQuestion
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="caption">Caption</param>
        /// <returns>DialogResult</returns>
        DialogResult ShowQuestion(string message, string caption);

        /// <summary>
        /// ShowWarning
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="caption">Caption</param>
        /// <param name="buttons">MessageBoxButtons</param>
        /// <returns>DialogResult</returns>
        DialogResult ShowWarning(string message, string caption, MessageBoxButtons buttons);

        /// <summary>
        /// ShowError
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="caption">Caption</param>
        void ShowError(string message, string caption);

        /// <summary>
        /// ShowSessionExpiredError
        /// </summary>
        void ShowSessionExpiredError();

        /// <summary>
        /// ShowError
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="caption">Caption</param>
        /// <param name="buttons">MessageBoxButtons</param>
        /// <returns>DialogResult</returns>
        DialogResult ShowError(string message, string caption, MessageBoxButtons buttons);

        /// <summary>
        /// ShowInfo
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="caption">Caption</param>
        void ShowInfo(string message, string caption);
    }
}
