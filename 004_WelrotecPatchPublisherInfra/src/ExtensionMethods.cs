/*
 * Copies part of an array into a new array.
 */
namespace Welrotec.PatchPublisher.Infra
{
    public static class ExtensionMethods
    {
        public static T[] Slice<T>(this T[] source, int start, int end)
        {
            // A negative end counts back from the array's end. For length 5, end -1 becomes 4, so
            // Slice(1, -1) copies indices 1 to 3.
            if (end < 0)
            {
                end = source.Length + end;
            }
            int len = end - start;

            T[] res = new T[len];
            for (int i = 0; i < len; i++)
            {
                res[i] = source[i + start];
            }
            return res;
        }
    }
}
