namespace Snowflake.SnowConvert.EtlToDbt.Services
{
    /// <summary>
    /// Lightweight representation of an executable contained inside a package.
    /// </summary>
    /// <param name="RefId">Unique reference identifier for the executable within the package.</param>
    /// <param name="ExecutableType">Executable type string (e.g. DataFlowTask, ExecuteSQLTask).</param>
    public sealed record SsisCodeUnitPart(string RefId, string ExecutableType);
}
