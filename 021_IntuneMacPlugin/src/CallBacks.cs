using Microsoft.Graph;

namespace IntuneMacPlugin
{
    /// <summary>Takes one line of progress text (MessageContext hands it on).</summary>
    public delegate void ReportMessageCallBack(string message);

    /// <summary>Builds the app update that points the app at its committed content version.</summary>
    public delegate MobileLobApp CreateAppCallBack(string contentVersionId);
}
