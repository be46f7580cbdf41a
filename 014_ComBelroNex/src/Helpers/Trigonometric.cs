using System;

namespace Com.BelroNex.Helpers
{
    /// <summary>
    /// Point of a circle around the origin, the angle in degrees (0 to the right, growing
    /// clockwise on screen since Y grows downwards).
    /// </summary>
    public static class Trigonometric
    {
        public static float XCoord(int radius, int angle)
        {
            return (float)(radius * Math.Cos(angle * Math.PI / 180.0));
        }

        public static float YCoord(int radius, int angle)
        {
            return (float)(radius * Math.Sin(angle * Math.PI / 180.0));
        }
    }
}
