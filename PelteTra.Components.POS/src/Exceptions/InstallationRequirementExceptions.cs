/*
 * Base exception for the setup and update checks. It can carry an error number, a resource code
 * and a default message through IExceptionWithResourceCode. The parameterless constructor and the
 * message-plus-inner constructor leave the number at -1 and the code empty, so HasResourceCode is
 * false for them. Only the three-argument constructor fills all three.
 */
using PelteTra.Components.POS.Contracts;

namespace PelteTra.Components.POS.Exceptions
{
    public class InstallationRequirementExceptions : Exception, IExceptionWithResourceCode
    {
        public InstallationRequirementExceptions() : base()
        {

        }

        /// <summary>
        /// Passes an empty message to the base exception. Callers read DefaultErrorMessage or look
        /// up ResourceCode instead of Message.
        /// </summary>
        public InstallationRequirementExceptions(
            int errorNumber,
            string resourceCode,
            string defaultErrorMessage
        ) : base("")
        {
            _errorNumber = errorNumber;
            _resourceCode = resourceCode;
            _defaultErrorMessage = defaultErrorMessage;
        }

        public InstallationRequirementExceptions(string message, Exception innerException) : base(message, innerException)
        {
        }

        private readonly string _resourceCode = "";
        private readonly int _errorNumber = -1;
        private readonly string _defaultErrorMessage = "";

        public string ResourceCode { 
            get => _resourceCode;
        }

        public bool HasResourceCode { 
            get => !String.IsNullOrEmpty(ResourceCode); 
        }

        public int ExceptionNumber 
        {
            get => _errorNumber;
        }

        public string DefaultErrorMessage { 
            get => _defaultErrorMessage; 
        }

        /// <summary>
        /// The number as text, for example "1" for the not-connected case or "-1" when no number
        /// was given.
        /// </summary>
        public string ErrorCode 
        { 
            get => _errorNumber.ToString(); 
        }
    }
}
