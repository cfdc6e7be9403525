/*
 * Holds one validation result, made of an ID, a type and a text, and gives it value equality. The
 * hash uses only type and ID, so two messages that differ only in text still hash alike, which
 * Equals needs.
 */
using System;
using OBDETIA.Contracts;

namespace OBDETIA.Project
{
    [Serializable]
    public class ValidationMessage : IValidationMessage
    {
        public ValidationMessage(EValidationMessageID id, EValidationMessageType type, string message)
        {
            this.ValidationID = id;
            this.Type = type;
            this.Message = message;
        }

        /// <summary>
        /// Gets the Id as int value
        /// </summary>
        public int ID
        {
            get
            {
                return (int)ValidationID;
            }
        }
        
        /// <summary>
        /// Gets the type of the error.
        /// </summary>
        public EValidationMessageType Type { get; private set; }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Gets the id of the described error.
        /// </summary>
        public EValidationMessageID ValidationID { get; private set; }

        public override int GetHashCode()
        {
            // Example: a type hash of 2 and an ID of 5 give (2*397)^5 = 794^5 = 799.
            return (this.Type.GetHashCode() * 397) ^ this.ID;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as IValidationMessage);
        }

        public bool Equals(IValidationMessage obj)
        {
            // An empty text on the argument matches any text, and then only Type and ID are
            // compared. Only the argument is checked for emptiness, so with a = "x" and b = "",
            // a.Equals(b) is true while b.Equals(a) compares the texts and is false.
            if (obj != null &&
                obj.Message == "")
                return obj != null &&
                this.Type == obj.Type &&
                this.ID == obj.ID;
            else
                return obj != null &&
                this.Type == obj.Type &&
                this.ID == obj.ID &&
                string.Equals(this.Message, obj.Message);
        }
    }
}
