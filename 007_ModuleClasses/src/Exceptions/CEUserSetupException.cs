using System;

namespace Module.Classes.Exceptions
{
    /// <summary>
    /// Raised when a call fails because of the SelveRen (cloud) settings; the main form answers it by opening the
    /// matching configuration dialog.
    /// </summary>
    public class CEUserSetupException : Exception
    {
        public CEUserSetupException(String pMessage, Exception pInnerException)
            : base(pMessage, pInnerException)
        {
        }
    }
}
