using System;

namespace Module.Classes.Exceptions
{
    /// <summary>
    /// Raised when a call fails because of the IxmeTia OMS settings; the main form answers it by opening the
    /// matching configuration dialog.
    /// </summary>
    public class SHUserSetupException : Exception
    {
        public SHUserSetupException(String pMessage, Exception pInnerException)
            : base(pMessage, pInnerException)
        {
        }
    }
}
