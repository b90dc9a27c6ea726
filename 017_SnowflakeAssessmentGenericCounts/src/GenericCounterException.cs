/*
 * Exception type for the counter, with message and inner-exception constructors plus the
 * serialization constructor. GetObjectData adds no fields of its own; it only calls the base,
 * behind a demand for the serialization formatter permission.
 */
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Snowflake.Assessment.GenericCounts;

[Serializable]
public class GenericCounterException : Exception
{
    public GenericCounterException(string message) : base(message) { }
    public GenericCounterException(string message, Exception inner) : base(message, inner) { }

    protected GenericCounterException(
 SerializationInfo info,
 StreamingContext context) : base(info, context) { }

    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
    }
}
