/*
 * A read-only message with an int ID, an EValidationMessageType and text; IResults.MessageList
 * holds these.
 */
using System;

namespace OBDETIA.Contracts
{
    public interface IValidationMessage
    {
        int ID { get; }
        EValidationMessageType Type { get; }
        string Message { get; }
    }
}
