using System;

namespace Module.Classes.Exceptions
{
    /// <summary>
    /// Raised when a call fails because of the HearForm settings; the main form answers it by opening the
    /// matching configuration dialog.
    /// </summary>
    public class HFUserSetupException : Exception
    {
        public HFUserSetupException(String pMessage, Exception pInnerException)
            : base(pMessage, pInnerException)
        {
        }
    }
}
