namespace Welrotec.PatchPublisher.Daemon
{
    /// <summary>
    /// Values of the DBOperationForIntuneEncryptionDone setting: 0 while the Intune connection
    /// migration still has to encrypt, 1 once it is done.
    /// </summary>
    public static class EncryptionStatus
    {
        public const int CompletionInProgress = 0;
        public const int Completed = 1;
    }
}
