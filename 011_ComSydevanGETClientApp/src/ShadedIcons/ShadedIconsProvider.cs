using System;
using System.Collections.Generic;
using System.Drawing;

namespace Com.Sydevan.GET.ClientApp.ShadedIcons
{
    /// <summary>
    /// Tints the part of a base icon that holds the fill point: every pixel connected to it and of
    /// a colour close to its own takes the fill colour, darkened or lightened as the base pixel was
    /// against the fill point, so the icon keeps its shading. The base image is left unchanged.
    /// </summary>
    public static class ShadedIconsProvider
    {
        private const int Tolerance = 96;

        public static Image ColorizeIcon(Image baseImage, Color fillColor, Point fillPoint)
        {
            Bitmap bmp = new Bitmap(baseImage);
            if (fillPoint.X < 0 || fillPoint.Y < 0 || fillPoint.X >= bmp.Width || fillPoint.Y >= bmp.Height)
            {
                return bmp;
            }
            Color seed = bmp.GetPixel(fillPoint.X, fillPoint.Y);
            float seedLum = Math.Max(1f, Luminance(seed));
            bool[,] seen = new bool[bmp.Width, bmp.Height];
            Stack<Point> todo = new Stack<Point>();
            todo.Push(fillPoint);
            seen[fillPoint.X, fillPoint.Y] = true;
            while (todo.Count > 0)
            {
                Point p = todo.Pop();
                Color c = bmp.GetPixel(p.X, p.Y);
                float k = Luminance(c) / seedLum;
                bmp.SetPixel(p.X, p.Y, Color.FromArgb(c.A, Scale(fillColor.R, k), Scale(fillColor.G, k), Scale(fillColor.B, k)));
                foreach (Point n in new Point[] { new Point(p.X + 1, p.Y), new Point(p.X - 1, p.Y), new Point(p.X, p.Y + 1), new Point(p.X, p.Y - 1) })
                {
                    if (n.X < 0 || n.Y < 0 || n.X >= bmp.Width || n.Y >= bmp.Height || seen[n.X, n.Y])
                    {
                        continue;
                    }
                    Color nc = bmp.GetPixel(n.X, n.Y);
                    if (nc.A > 0 && Math.Abs(nc.R - seed.R) + Math.Abs(nc.G - seed.G) + Math.Abs(nc.B - seed.B) <= Tolerance)
                    {
                        seen[n.X, n.Y] = true;
                        todo.Push(n);
                    }
                }
            }
            return bmp;
        }

        private static float Luminance(Color c)
        {
            return 0.299f * c.R + 0.587f * c.G + 0.114f * c.B;
        }

        private static int Scale(byte channel, float k)
        {
            return Math.Max(0, Math.Min(255, (int)(channel * k)));
        }
    }
}
