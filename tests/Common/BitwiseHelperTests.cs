/*
 * Pins BitwiseHelper's single-bit and bit-field arithmetic on int values, with bit 0 as the least
 * significant bit and fields given as value, position, then length.
 */
using System;
using Lorsalix.App.Common;
using Xunit;

namespace Lorsalix.App.Tests.Common
{
    public class BitwiseHelperTests
    {
        [Fact]
        public void SingleBitOperations()
        {
            // 4 is 100 in binary, and setting bit 0 gives 101, which is 5. Likewise 7 (111) with
            // bit 1 cleared is 101, and 5 (101) with bit 2 toggled is 001.
            Assert.Equal(5, BitwiseHelper.SetBit(4, 0));
            Assert.Equal(5, BitwiseHelper.ClearBit(7, 1));
            Assert.Equal(1, BitwiseHelper.ToggleBit(5, 2));
            Assert.Equal(1, BitwiseHelper.GetBit(6, 1));
            Assert.Equal(0, BitwiseHelper.GetBit(6, 0));
            // Bit 31 is the sign bit, so setting it on 0 gives int.MinValue.
            Assert.Equal(int.MinValue, BitwiseHelper.SetBit(0, 31));
        }

        [Fact]
        public void FieldOperationsKeepOtherBits()
        {
            // 214 is 11010110, and the 3 bits from position 2 are 101, which is 5. A zero-length
            // field yields 0.
            Assert.Equal(5, BitwiseHelper.Extract(214, 2, 3));
            Assert.Equal(0, BitwiseHelper.Extract(214, 2, 0));
            // Writes 2 (binary 10) into the 2 bits from position 4 of 255 (11111111). Bit 4
            // becomes 0 and bit 5 stays 1, giving 11101111, which is 239.
            Assert.Equal(239, BitwiseHelper.Store(255, 2, 4, 2));
            // A value wider than the field loses its excess bits and leaves bits outside alone.
            Assert.Equal(6, BitwiseHelper.Store(0, 7, 1, 2));
            // 13 is 1101, and keeping only its lowest 2 bits leaves 01, which is 1.
            Assert.Equal(1, BitwiseHelper.Truncate(13, 2));
        }

        [Fact]
        public void NegativePositionOrLengthThrows()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => BitwiseHelper.Extract(1, -1, 2));
            Assert.Throws<ArgumentOutOfRangeException>(() => BitwiseHelper.Extract(1, 0, -1));
            Assert.Throws<ArgumentOutOfRangeException>(() => BitwiseHelper.Store(1, 1, -1, 2));
            Assert.Throws<ArgumentOutOfRangeException>(() => BitwiseHelper.Store(1, 1, 0, -1));
        }

        [Fact]
        public void ToBitStringPutsBitZeroRightmost()
        {
            Assert.Equal("101", BitwiseHelper.ToBitString(5));
            Assert.Equal("0", BitwiseHelper.ToBitString(0));
            Assert.Equal(new string('1', 32), BitwiseHelper.ToBitString(-1));
        }
    }
}
