namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;

/// <summary>
/// Canonical DTSX (SSIS package XML) <c>refId</c> values for control-flow executables.
/// Used by workflow configurators and variable backends for consistency.
/// </summary>
public static class DtsxControlFlowExecutableTypes
{
    /// <summary>
    /// These are exact DTSX refId strings. Container kinds use the STOCK: prefix rather than
    /// Microsoft., so a match against the wrong form finds nothing. Any comparison must use these
    /// literals unchanged, because a single character difference silently drops an executable from
    /// its configurator.
    /// </summary>
    public const string Package = "Microsoft.Package";
    public const string DataFlow = "Microsoft.Pipeline";
    public const string ExecuteSQL = "Microsoft.ExecuteSQLTask";
    public const string ExecutePackage = "Microsoft.ExecutePackageTask";
    public const string SequenceContainer = "STOCK:SEQUENCE";
    public const string ForLoopContainer = "STOCK:FORLOOP";
    public const string ForEachLoopContainer = "STOCK:FOREACHLOOP";

    /// <summary>Microsoft <c>ExpressionTask</c> (control-flow; DTSX <c>refId</c> form; not <c>VARIABLE</c>).</summary>
    public const string ExpressionTask = "Microsoft.ExpressionTask";

    /// <summary>Microsoft <c>SendMailTask</c>.</summary>
    public const string SendMail = "Microsoft.SendMailTask";

    /// <summary>Microsoft <c>BulkInsertTask</c>.</summary>
    public const string BulkInsert = "Microsoft.BulkInsertTask";

    /// <summary>Microsoft <c>FileSystemTask</c> (copy, delete, rename, set attributes, etc.).</summary>
    public const string FileSystemTask = "Microsoft.FileSystemTask";

    /// <summary>Microsoft <c>ScriptTask</c> (dotnet script; same service id as <c>Microsoft.SqlServer.Dts.Tasks.ScriptTask.ScriptTask</c>).</summary>
    public const string ScriptTask = "Microsoft.ScriptTask";
}
