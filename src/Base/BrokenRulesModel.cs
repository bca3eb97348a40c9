/*
 * Holds one broken rule as a message paired with an error type, both set once by the constructor
 * and read-only afterwards.
 */
namespace RevitProject.Base
{
    class BrokenRulesModel
    {

        public BrokenRulesModel(ErrorTypeEnums ErrorType, string Message)
        {
            this.Message = Message;
            this.ErrorType = ErrorType;
        }

        /// <summary>
        /// The backing field is not nullable, so the nullable ErrorType getter always returns a
        /// value.
        /// </summary>
        ErrorTypeEnums _ErrorType;
        public ErrorTypeEnums? ErrorType
        {
            get { return _ErrorType; }
            private set
            {
                if (value == null)
                    _ErrorType = ErrorTypeEnums.General;
                else
                    _ErrorType = (ErrorTypeEnums)value;
            }

        }
        public string Message { get; private set; }
    }
}
