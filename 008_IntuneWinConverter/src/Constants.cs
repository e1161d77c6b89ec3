/*
 * Shared values: the package extension and the code returned on conversion timeout.
 */
namespace IntuneWinConverter
{
    static class Constants
    {
        public const string INTUNEWIN = "intunewin";
        public const int OPERATION_TIMEOUT_PERIOD_EXPIRED_CODE = 1460;
    }
}
