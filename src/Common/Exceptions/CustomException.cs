/*
 * Abstract base for the application's exceptions. It carries a fatal flag, which defaults to true,
 * and a user-friendly-message flag, which every constructor sets to true.
 */
using System;

namespace Lorsalix.App.Common.Exceptions
{
  public abstract class CustomException : Exception
  {
    public const string UnknownErrorMessage = "Unknown Error";

    public bool IsFatal { get; protected set; }
    public bool ContainsUserFriendlyMessage { get; protected set; }

    /// <summary>
    /// Without a message argument, Message becomes UnknownErrorMessage.
    /// </summary>
    protected CustomException(bool isFatal = true)
      : base(UnknownErrorMessage)
    {
      IsFatal = isFatal;

      ContainsUserFriendlyMessage = true;
    }

    protected CustomException(string message, bool isFatal = true)
      : base(message)
    {
      IsFatal = isFatal;

      ContainsUserFriendlyMessage = true;
    }

    protected CustomException(string message, Exception ex, bool isFatal = true)
      : base(message, ex)
    {
      IsFatal = isFatal;

      ContainsUserFriendlyMessage = true;
    }
  }
}
