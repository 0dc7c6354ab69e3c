/*
 * Converts firmware numbers between the packed 8:8 integer form and display text: the main number
 * is shifted up by 8 bits and the module number sits in the low byte. Also cuts text to a maximum
 * length.
 */
using System;
using System.Globalization;

namespace Lorsalix.App.Common
{
  public class FormatHelper
  {
    /// <summary>
    /// Converts the firmware number from an 8:8 binary representation into a decimal.
    /// </summary>
    /// <param name="firmwareNo">Firmware No to convert</param>
    /// <returns></returns>
    public static string GetDeviceFirmwareText(int firmwareNo)
    {
      // display firmware no in decimal, dali way
      // so for 0x0802 we need to display 8.002

      var firmwareNoText = string.Format("{0}.{1:000}", firmwareNo / 256, firmwareNo & 255);

      double firmwareNoDecimal;
      // Reparsing as a double lets a zero module shrink to "8.0" (0x0800). Any other module keeps
      // its three digits, so module 80 stays "8.080" and parses back as 80.
      if (double.TryParse(firmwareNoText, NumberStyles.Float, CultureInfo.InvariantCulture, out firmwareNoDecimal))
      {
        // remove pointless zeroes on the end
        return firmwareNoDecimal.ToString((firmwareNo & 255) == 0 ? "0.0" : "0.000", CultureInfo.InvariantCulture);
      }
      else // if (somehow) cannot be converted into decimal, just display in string mode
      {
        return firmwareNoText;
      }
    }

    public static bool TryParseFirmwareNo(string firmwareNoText, out int firmwareNo)
    {
      // A null input throws inside the try and is reported as a failed parse with firmwareNo 0.
      try
      {
        // Firmware consist of 2 byte, separated by a point
        var firmwareComponent = firmwareNoText.Split(new[] { @"." }, StringSplitOptions.None);

        if (firmwareComponent.Length > 0)
        {
          // if it is likely to be in the main.module, only parse the main module
          if (firmwareComponent.Length == 1) // 8
          {
            // A bare main number is padded, so "8" parses as 8.0, which is 2048.
            firmwareComponent = new string[] { firmwareComponent[0], "0" }; // 8.0
          }

          int mainModule;
          int module;
          // Example: "8.2" gives (8 << 8) + 2 = 2050. Text after a second dot is ignored.
          if (int.TryParse(firmwareComponent[0], out mainModule) &&
            int.TryParse(firmwareComponent[1], out module))
          {
            // to display on the edit, always conver to xx.xxx
            firmwareNo = (mainModule << 8) + module;
            return true;
          }
        }
      }
      catch (Exception)
      {
      }

      // failed parse
      firmwareNo = 0;
      return false;
    }

    /// <summary>
    /// If message length is more than supplied number, truncates it
    /// </summary>
    /// <param name="text"></param>
    /// <param name="textLength"></param>
    /// <returns></returns>
    public static string LimitTextLength(string text, int textLength)
    {
      // Null or empty text is returned unchanged. "abcdef" limited to 3 gives "abc".
      if (!string.IsNullOrEmpty(text) && text.Length > textLength)
      {
        return text.Substring(0, textLength);
      }

      return text;
    }
  }
}
