/*
 * Carries the outcome of an operation: validity and existence flags, a message text and a list of
 * error messages, with a generic form that also returns a Data payload.
 */
using System.Collections.Generic;

namespace teltaRo.Core.Security.Contract.Dto
{
    public class ActionResultDto
    {
        public ActionResultDto()
        {
            // The non-generic result starts with an empty error list, so callers can add messages
            // at once; the generic form below has no constructor, so its ErrorMessages stays null
            // until assigned.
            ErrorMessages = new List<string>();
        }
        public bool IsValid { get; set; }
        public bool IsExisting { get; set; }
        public string Text { get; set; }
        public virtual List<string> ErrorMessages { get; set; }
    }

    public class ActionResultDto<T>
    {
        public bool IsValid { get; set; }
        public bool IsExisting { get; set; }
        public string Text { get; set; }
        public virtual List<string> ErrorMessages { get; set; }

        public T Data { get; set; }
    }

}
