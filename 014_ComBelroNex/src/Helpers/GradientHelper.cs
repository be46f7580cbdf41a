using System.Drawing;
using System.Drawing.Drawing2D;

namespace Com.BelroNex.Helpers
{
    /// <summary>
    /// Colour ramps and the gradient blends named by BlendMode.
    /// </summary>
    public static class GradientHelper
    {
        /// <summary>
        /// count colours going from next to "from" up to "to": the last one is "to" itself, the
        /// first one is 1/count of the way from "from".
        /// </summary>
        public static Color[] CreateColors(Color from, Color to, int count)
        {
            Color[] colors = new Color[count];
            for (int i = 0; i < count; i++)
            {
                float f = (float)(i + 1) / count;
                colors[i] = Color.FromArgb(
                    from.A + (int)((to.A - from.A) * f),
                    from.R + (int)((to.R - from.R) * f),
                    from.G + (int)((to.G - from.G) * f),
                    from.B + (int)((to.B - from.B) * f));
            }
            return colors;
        }

        /// <summary>
        /// The blend of a two-colour brush (from the darker start to the lighter end colour) for
        /// the given mode. None gives a flat middle colour.
        /// </summary>
        public static Blend GetBlend(BlendMode mode)
        {
            switch (mode)
            {
                case BlendMode.None:
                    return MakeBlend(new float[] { 0.5f, 0.5f }, new float[] { 0f, 1f });
                case BlendMode.Blend3D:
                    return MakeBlend(new float[] { 1f, 0.6f, 0f }, new float[] { 0f, 0.5f, 1f });
                case BlendMode.BlendGlass:
                    return MakeBlend(new float[] { 1f, 0.7f, 0.2f, 0.5f }, new float[] { 0f, 0.49f, 0.5f, 1f });
                case BlendMode.BlendWindow:
                    return MakeBlend(new float[] { 0.6f, 1f, 0.6f, 0.3f }, new float[] { 0f, 0.1f, 0.6f, 1f });
                case BlendMode.BlendSunken:
                    return MakeBlend(new float[] { 0f, 0.6f, 1f }, new float[] { 0f, 0.5f, 1f });
                default:
                    return MakeBlend(new float[] { 0f, 1f }, new float[] { 0f, 1f });
            }
        }

        private static Blend MakeBlend(float[] factors, float[] positions)
        {
            Blend blend = new Blend(factors.Length);
            blend.Factors = factors;
            blend.Positions = positions;
            return blend;
        }
    }
}
