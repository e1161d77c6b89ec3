/*
 * Holds one checkable file path and its status text.
 */
using Welrotec.PatchPublisher.Core.Model;

namespace Welrotec.PatchPublisher.ViewModels
{
    public class FilePathToInclude : ICheckablePathItem
    {
        public string Path { get; set; }
        public string Status { get; set; }
        public bool Check { get; set; }
        /// <summary>
        /// New items always start checked, with the given status or the default text.
        /// </summary>
        public FilePathToInclude(string filepath, string status = "To be dynamically downloaded")
        {
            Path = filepath;
            Status = status;
            Check = true;
        }
    }
}
