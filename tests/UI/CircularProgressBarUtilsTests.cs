/*
 * Checks that ComputeCartesianCoordinate puts angle 0 straight up (negative Y, as on screen) and
 * 90 degrees to the right, and that Offset adds its two values to X and Y: (3, -10) shifted by 10
 * and 4 gives (13, -6).
 */
using System.Windows;
using Lorsalix.App.UI.WPF.Controls.CircularProgressBar;
using Xunit;

namespace Lorsalix.App.Tests.UI
{
    public class CircularProgressBarUtilsTests
    {
        [Fact]
        public void ComputeCartesianCoordinate_PointsUpAtZeroAndTurnsClockwise_AndOffsetShifts()
        {
            var top = Utils.ComputeCartesianCoordinate(0, 10);
            var right = Utils.ComputeCartesianCoordinate(90, 10);

            Assert.Equal(0, top.X, 9);
            Assert.Equal(-10, top.Y, 9);
            Assert.Equal(10, right.X, 9);
            Assert.Equal(0, right.Y, 9);
            Assert.Equal(new Point(13, -6), Utils.Offset(new Point(3, -10), 10, 4));
        }
    }
}
