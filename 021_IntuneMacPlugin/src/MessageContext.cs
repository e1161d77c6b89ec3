/*
 * Wraps a report callback. PostMessage calls it directly, so the callback given to the constructor
 * must not be null.
 */
namespace IntuneMacPlugin
{

    public class MessageContext
    {
        public ReportMessageCallBack ReportMessage { get; }

        public MessageContext(ReportMessageCallBack reportMessage)
        {
            ReportMessage = reportMessage;
        }

        public void PostMessage(string message)
        {
            ReportMessage(message);
        }
    }
}
