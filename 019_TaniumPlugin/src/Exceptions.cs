using System;

namespace TaniumPlugin
{
    /// <summary>
    /// Invalid connection parameters or application details found by the plug-in itself.
    /// </summary>
    public class TaniumSystemException : Exception
    {
        public TaniumSystemException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The plug-in's content set could be neither found nor created on the Tanium server.
    /// </summary>
    public class ContentSetMissingException : Exception
    {
        public ContentSetMissingException(string message) : base(message)
        {
        }
    }
}
