using System;

namespace Welrotec.PatchPublisher.Daemon.Wsus
{
    public partial class WsusApi
    {
        /// <summary>
        /// Applies f to item; an exception of type TException gives default(TResult) instead.
        /// </summary>
        private static TResult Squash<TException, TItem, TResult>(TItem item, Func<TItem, TResult> f)
            where TException : Exception
        {
            try
            {
                return f(item);
            }
            catch (TException)
            {
                return default(TResult);
            }
        }
    }
}
