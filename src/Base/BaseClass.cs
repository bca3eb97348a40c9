using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RevitProject.Base
{
    /// <summary>
    /// The list itself holds the broken rules. Derived types fill it in CheckBrokenRules, and
    /// callers read it through the formatting methods below or pass it to ErrorLog.logError.
    /// </summary>
    abstract class BaseClass : List<BrokenRulesModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:System.Collections.Generic.List`1"/> class that is empty and has the default initial capacity.
        /// </summary>
        public BaseClass() : base()
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="T:System.Collections.Generic.List`1"/> class that contains elements copied from the specified collection and has sufficient capacity to accommodate the number of elements copied.
        /// </summary>
        /// <param name="pItems">The <see cref="T:System.Collections.Generic.List`1"/> previously created.</param>
        public BaseClass(IEnumerable<BrokenRulesModel> pItems) : base(pItems)
        {
        }

        /// <summary>
        /// Checks the broken rules.
        /// </summary>
        public abstract void CheckBrokenRules();

        /// <summary>
        /// Adds the broken rule.
        /// </summary>
        /// <param name="Message">The message.</param>
        /// <param name="ErrorType">Type of the error.</param>
        public void addBrokenRule(string Message, ErrorTypeEnums ErrorType)
        {
            // Entries keep insertion order, and duplicates are kept, so every formatting method
            // lists repeated rules repeatedly.
            Add(new BrokenRulesModel(ErrorType, Message));
        }
        /// <summary>
        /// Adds the broken rule.
        /// This overload add a General Error with the <paramref name="Message"/> given
        /// </summary>
        /// <param name="Message">The message.</param>
        public void addBrokenRule(string Message)
        {
            Add(new BrokenRulesModel(ErrorTypeEnums.General, Message));
        }

        /// <summary>
        /// Gets the broken rules messages with comma.
        /// </summary>
        /// <returns>List of broken rules separated by comma</returns>
        public string getBrokenRulesMessagesWithComma()
        {
            StringBuilder sb = new StringBuilder();
            ForEach(m => sb.Append(m.Message + ","));
            // TrimEnd strips every trailing comma, so a message that ends in commas loses them as
            // well. Messages "a" and "b" give "a,b"; an empty list gives "".
            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// Gets the broken rules messages with enter.
        /// </summary>
        /// <returns>List of broken rules separated by enter</returns>
        public string getBrokenRulesMessagesWithEnter()
        {
            StringBuilder sb = new StringBuilder();
            ForEach(m => sb.Append(m.Message + "\n"));
            // As above, trailing newlines inside the last message are stripped too. An empty list
            // gives "".
            return sb.ToString().TrimEnd('\n');
        }

        /// <summary>
        /// Gets the broken rules with comma.
        /// </summary>
        /// <returns></returns>
        public string getBrokenRulesWithComma()
        {
            StringBuilder sb = new StringBuilder();
            // Only commas are trimmed, so the space before the final separator remains. One
            // General rule "x" gives "x ,General " with a trailing space.
            ForEach(m => sb.Append(m.Message + " ," + m.ErrorType.ToString() + " ,"));
            return sb.ToString().TrimEnd(',');
        }
    }
}
