/*
 * Visits every index tuple of an array of any rank. ArrayTraverse keeps the current index as an
 * odometer whose first dimension turns fastest, and ForEach passes that same, mutated index array
 * to the callback each time.
 */
using System;

namespace Welrotec.PatchPublisher.Extensions
{
    public static class ArrayExtensions
    {
        public static void ForEach(this Array array, Action<Array, int[]> action)
        {
            // With no elements there is no valid first position, so the callback must not run.
            if (array.LongLength == 0) return;
            ArrayTraverse walker = new ArrayTraverse(array);
            do action(array, walker.Position);
            while (walker.Step());
        }
    }

      internal class ArrayTraverse
    {
        public int[] Position;
        private readonly int[] maxLengths;

        public ArrayTraverse(Array array)
        {
            maxLengths = new int[array.Rank];
            for (int i = 0; i < array.Rank; ++i)
            {
                maxLengths[i] = array.GetLength(i) - 1;
            }
            Position = new int[array.Rank];
        }

        /// <summary>
        /// Advances the lowest dimension still below its bound and zeroes those below it. A 2x2
        /// array yields (0,0), (1,0), (0,1) and (1,1), then returns false.
        /// </summary>
        public bool Step()
        {
            for (int i = 0; i < Position.Length; ++i)
            {
                if (Position[i] < maxLengths[i])
                {
                    Position[i]++;
                    for (int j = 0; j < i; j++)
                    {
                        Position[j] = 0;
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
