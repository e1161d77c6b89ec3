/*
 * Result codes for connection operations. Success is 1, so an unset value of 0 matches no code.
 */
namespace Welrotec.PatchPublisher.Core.Model.Enum
{
    public enum SvmConnectionErrorCode
    {
        Success = 1, ConnectionAlreadyExists = 2, ConnectionDoesNotExists = 3, DaemonDoesNotExists = 4, InvalidOperation = 5, UnableToInsertUpdate = 6,
        TokenSecretInvalid = 7, NotAAdministratorForTheAccount = 8, NotConfiguredForTheAccount = 9
    }
}
