using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing;

/// <summary>
/// Thrown when a workflow/task property has no Snowflake equivalent (e.g. $arg / $$arg in
/// Command Task).
/// </summary>
public class UnsupportedTaskPropertyException : Exception
{
    /// <summary>
    /// The issue name travels with the exception so that callers can report the specific
    /// unsupported-property issue.
    /// </summary>
    public UnsupportedTaskPropertyException(string originalExpression, IssueName issueName)
        : base($"Task property '{originalExpression}' has no Snowflake equivalent.")
    {
        OriginalExpression = originalExpression;
        IssueName = issueName;
    }

    public string OriginalExpression { get; }
    public IssueName IssueName { get; }
}
