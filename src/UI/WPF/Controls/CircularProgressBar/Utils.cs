/*
 * Converts an angle in degrees into a point on a circle centred at the origin, and shifts a point
 * by given amounts so it can be placed in a drawing area.
 */
using System;
using System.Windows;

namespace Lorsalix.App.UI.WPF.Controls.CircularProgressBar
{
    public static class Utils
    {
        public static Point ComputeCartesianCoordinate(double angle, double radius)
        {
            // convert to radians
            double angleRad = (Math.PI / 180.0) * (angle - 90);

            double x = radius * Math.Cos(angleRad);
            double y = radius * Math.Sin(angleRad);

            return new Point(x, y);
        }

        public static Point Offset(this Point point, double X, double Y)
        {
            return new Point(point.X + X, point.Y + Y);
        }
    }
}
