namespace Com.Sydevan.Utilities
{
    /// <summary>
    /// Arithmetic on float vectors.
    /// </summary>
    public static class MathEx
    {
        /// <summary>
        /// Sum of all the values of v.
        /// </summary>
        public static float Sum(float[] v)
        {
            float sum = 0;
            for (int i = 0; i < v.Length; i++)
                sum += v[i];
            return sum;
        }

        /// <summary>
        /// Multiplies every value of v by k, in place.
        /// </summary>
        public static void Mult(float[] v, float k)
        {
            for (int i = 0; i < v.Length; i++)
                v[i] *= k;
        }

        /// <summary>
        /// Replaces every value of v by the sum of itself and the values before it, in place:
        /// {1, 2, 3} becomes {1, 3, 6}.
        /// </summary>
        public static void AggSum(float[] v)
        {
            for (int i = 1; i < v.Length; i++)
                v[i] += v[i - 1];
        }
    }
}
