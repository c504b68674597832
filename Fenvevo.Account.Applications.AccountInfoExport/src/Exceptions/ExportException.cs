using System;

namespace Fenvevo.Account.Applications.AccountInfoExport.Exceptions
{
    // export failure: a message for the user and the error behind it
    public class ExportException : Exception
    {
        public ExportException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
