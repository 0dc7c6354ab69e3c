/*
 * Opens an existing file with the program the shell associates with it. It returns false with a
 * message when the path is empty or the file does not exist.
 */
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace Lorsalix.App.Common
{
  public class FileHelper
  {
    public static bool ViewImageFile(string filePath, out string errorMessage)
    {
      errorMessage = string.Empty;
      if (!string.IsNullOrEmpty(filePath))
      {
        var imageFile = new FileInfo(filePath);

        if (imageFile.Exists)
        {
          // Process.Start can still throw, for example when no program is associated with the file
          // type, and nothing here catches it.
          Process.Start(filePath); // open associated app

          return true;
        }
        else
        {
          errorMessage = string.Format(@"Could not find file: '{0}'", filePath);
        }
      }
      else
      {
        errorMessage = @"Layout information can not be found.";
      }

      return false;
    }
  }
}
