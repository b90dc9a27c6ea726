namespace Miberia.Common.Contracts.CodeProcessor
{
    /// <summary>
    /// Values start at 1, so default(ExecutionMode) is 0, which names no member and means neither
    /// mode.
    /// </summary>
    public enum ExecutionMode
    {
        Conversion = 1,

        Assessment = 2
    }
}
