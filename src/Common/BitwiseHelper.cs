/*
 * Static bit operations on 32-bit ints: setting, clearing, toggling and reading one bit, reading
 * and writing a multi-bit field, truncating to a width, and rendering as a binary string.
 * Positions count from the least significant bit, which is 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorsalix.App.Common
{
  public class BitwiseHelper
  {
    /// <summary>
    /// Sets a specific bit in a generic integer number.
    /// Positions are numbered from right to left, starting at zero.
    /// Does NOT affect any bits other than the specified one.
    /// </summary>
    /// <param name="number">The generic number that we want to perform the bitwise operation on.</param>
    /// <param name="position">The position of the bit to set.</param>
    /// <returns></returns>
    public static int SetBit(int number, int position)
    {
      // Example: SetBit(4, 0) is 4 | 1 = 5. C# uses only the low five bits of a shift count, so
      // position 32 acts like 0.
      return number | (1 << position);
    }


    /// <summary>
    /// Clears a specific bit in a generic integer number.
    /// Positions are numbered from right to left, starting at zero.
    /// Does NOT affect any bits other than the specified one.
    /// </summary>
    /// <param name="number">The generic number that we want to perform the bitwise operation on.</param>
    /// <param name="position">The position of the bit to clear.</param>
    /// <returns></returns>
    public static int ClearBit(int number, int position)
    {
      // Example: ClearBit(7, 1) is 7 & ~2 = 5.
      return number & ~(1 << position);
    }


    /// <summary>
    /// Toggles a specific bit in a generic integer number.
    /// Positions are numbered from right to left, starting at zero.
    /// Does NOT affect any bits other than the specified one.
    /// </summary>
    /// <param name="number">The generic number that we want to perform the bitwise operation on.</param>
    /// <param name="position">The position of the bit to toggle.</param>
    /// <returns></returns>
    public static int ToggleBit(int number, int position)
    {
      // Example: ToggleBit(5, 2) is 5 ^ 4 = 1.
      return number ^ (1 << position);
    }


    /// <summary>
    /// Gets a specific bit (0 or 1) in a generic integer number.
    /// Positions are numbered from right to left, starting at zero.
    /// Does NOT affect any bits other than the specified one.
    /// </summary>
    /// <param name="number">The generic number that we want to perform the bitwise operation on.</param>
    /// <param name="position">The position of the bit to get.</param>
    /// <returns></returns>
    public static int GetBit(int number, int position)
    {
      // Shifting back moves the isolated bit down to position 0. Example: GetBit(6, 1) is (6 & 2)
      // >> 1 = 1. The shift is done unsigned, so bit 31 of a negative number also gives 1.
      return (int)((uint)(number & (1 << position)) >> position);
    }

    /// <summary>
    /// Extracts sub-value (i.e. a selection of bits) from a generic integer number
    /// </summary>
    /// <param name="number">The generic number that we want to extract from.</param>
    /// <param name="position">The position of the bit to start extracting at. Positions are numbered from right to left, starting at zero.</param>
    /// <param name="length">The number of bits to extract.</param>
    /// <returns></returns>
    public static int Extract(int number, int position, int length)
    {
      if (position < 0 ||
          length < 0)
      {
        throw new ArgumentOutOfRangeException("Both Position and Length must be greater than or equal to 0 (zero)");
      }

      // 2^length - 1 gives length one-bits, so length 3 gives 7 and length 0 gives 0, which makes
      // the result 0. Example: Extract(214, 2, 3) uses mask 28, 214 & 28 = 20, and 20 >> 2 = 5.
      int mask = (int)Math.Pow(2, length) - 1;
      mask = mask << position;

      int extracted = number & mask;
      extracted = extracted >> position;

      return extracted;
    }

    /// <summary>
    /// Stores a value in a generic integer number at the specified position (does not overwite bits outside the specifed bits)
    /// </summary>
    /// <param name="number">The generic number that we want to perform the bitwise operation on.</param>
    /// <param name="valueToStore">The value to store. IF this value cannot be represented in the supplied number of bits (see length below) then the excess bit are truncated.</param>
    /// <param name="position">The position of the bit to start storing at. Positions are numbered from right to left, starting at zero.</param>
    /// <param name="length">The number of bits to store. This defines the number of bits from the number that get overritten with the stored value.</param>
    /// <returns></returns>
    public static int Store(int number, int valueToStore, int position, int length)
    {
      if (position < 0 ||
          length < 0)
      {
        throw new ArgumentOutOfRangeException("Both Position and Length must be greater than or equal to 0 (zero)");
      }

      int mask = (int)Math.Pow(2, length) - 1;
      mask = mask << position;
      // Inverting the mask keeps every bit outside the target field and zeroes the field, ready
      // for the OR.
      mask = ~mask;

      int stored = number & mask;
      // Example: Store(255, 2, 4, 2) clears bits 4 and 5 to get 207, then ORs in 2 << 4 = 32,
      // giving 239.
      stored = stored | ((valueToStore << position) & ~mask);

      return stored;
    }

    /// <summary>
    /// Truncates a number into the supplied number of bits. Effectivley the most significant bits are removed.
    /// </summary>
    /// <param name="number">The generic number that we want to perform the bitwise operation on.</param>
    /// <param name="length">The number of bits to store the truncated number in.</param>
    public static int Truncate(int number, int length)
    {
      // Example: Truncate(13, 2) uses mask 3, so 13 & 3 = 1.
      int mask = (int)Math.Pow(2, length) - 1;

      return number & mask;
    }

    /// <summary>
    /// Formats a generic integer number value as bit string (i.e. 0s and 1s).
    /// WARNING - String translation (and probably formatting as well) happens _from right to left_,
    /// bit position 0 corresponds to the right-most digit in the bit string.
    /// </summary>
    public static string ToBitString(int number)
    {
      var bitchars = new List<char>();

      // The loop runs at least once, so zero gives "0". Other values have no leading zeros, so 5
      // gives "101".
      do
      {
        char nextchar = ((number & 1) == 1) ? '1' : '0';
        bitchars.Add(nextchar);
        // Casting to uint makes the shift logical. A negative number then reaches zero after 32
        // steps instead of being sign-filled forever.
        number = (int)((uint)number >> 1);
      }
      while (number != 0);

      // Reverse the char array, because the following two reasons: 
      // 1. least significant bits are at the end of the array/right of the bit string
      // 2. chars are stored back to front in the number
      var bitstr = bitchars.ToArray();
      Array.Reverse(bitstr, 0, bitchars.Count());

      return new string(bitstr);
    }
  }
}
