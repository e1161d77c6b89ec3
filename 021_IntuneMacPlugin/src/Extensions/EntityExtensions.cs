/*
 * Downcasts a Response to a derived type; a mismatch throws InvalidCastException.
 */
namespace IntuneMacPlugin.Extensions
{
    public static class EntityExtensions
    {
        public static T Cast<T>(this Response response) where T: Response => (T)response;
    }
}
