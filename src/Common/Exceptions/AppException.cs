/*
 * Application exception. Every constructor marks the message as user-friendly and treats the error
 * as fatal unless the caller passes false. The parameterless form uses the base class's
 * unknown-error message.
 */
using System;

namespace Lorsalix.App.Common.Exceptions
{
    public class AppException : CustomException
    {
        public AppException(bool isFatal = true)
            : base(UnknownErrorMessage)
        {            
            IsFatal = isFatal;
            ContainsUserFriendlyMessage = true;
        }

        public AppException(string message, bool isFatal = true)
            : base(message)
        {            
            IsFatal = isFatal;
            ContainsUserFriendlyMessage = true;
        }

        public AppException(string message, Exception ex, bool isFatal = true)
            : base(message, ex)
        {
            IsFatal = isFatal;
            ContainsUserFriendlyMessage = true;
        }
    }
}
