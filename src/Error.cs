using System;

namespace BRAMEDEX
{
    /// <summary>
    /// Error codes are returned in response to the Err? command.
    /// Default error codes are defined here, but each product may subclass
    /// Error to define custom error codes and responses.
    /// </summary>
    public class Error
    {
        public Error() { } // make no assumptions about initial state

        // Default error descriptions - to be overridden in subclasses for products

        public virtual string GetDescription(string reply)
        {
            // A null or empty reply is reported as "No response"; any other reply is returned
            // unchanged as its own description.
            if (reply == null || reply == "")
                return "No response";

            return reply;
        }

        public virtual string GetDescription(Int32 code)
        {
            return "Error " + code.ToString();
        }

        /// <summary>
        /// parse the reply string from Err? (string will look something like "Error #")
        /// </summary>
        /// <param name="reply">string sent in response to "ERR?"</param>
        /// <returns>integer code (or -1 if reply cannot be parsed)</returns>
        public virtual Int32 GetCode(string reply)
        {
            Int32 code = -1;

            // Only an exact two-word reply such as "Error 5" parses, with the first word matched
            // case-insensitively; a null reply gives -1.
            string[] words = (reply ?? "").Split(' ');
            if (words.Length == 2 && words[0].ToUpper() == "ERROR")
                if (!Int32.TryParse(words[1], out code))
                    code = -1;
            // Returns -1 for a failed parse, so -1 cannot also serve as a real device code.
            return code;
        }
    }
}
