// Written for this build from its callers (SsisExecuteSqlTaskConfigurator, the Execute SQL translator, variable
// wrapper and result binding processor); the first commit does not hold this class. Only the members they call
// are here.
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Enums;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// An SSIS Execute SQL task: its statement text, the connection's database, and its parameter and result bindings.
/// </summary>
public class SsisExecuteSqlTask : SsisOrchestratorTask, IDescriptiveOrchestratorTask
{
    public SsisExecuteSqlTask(string name, string sqlCommand, string refId, string packageName, string databaseName,
        IReadOnlyList<SsisEventHandlerTask> eventHandlerTasks, IReadOnlyDictionary<string, string> propertyExpressions,
        IReadOnlyDictionary<string, string> variables, string description, SsisResultSetType resultSetType)
        : base(name, refId, eventHandlerTasks, propertyExpressions, variables, packageName)
    {
        SqlCommand = sqlCommand;
        DatabaseName = databaseName;
        Description = description;
        ResultSetType = resultSetType;
    }

    public override string PlatformTaskType => "Microsoft.ExecuteSQLTask";

    public string SqlCommand { get; }

    /// <summary>SqlCommand with its SSIS placeholders normalized for parsing.</summary>
    public string SqlCommandSanitized { get; init; } = string.Empty;

    public string DatabaseName { get; }

    public string Description { get; }

    public SsisResultSetType ResultSetType { get; }

    /// <summary>Null unless the statement comes from an expression or a variable.</summary>
    public DynamicSqlConversionResult? DynamicSqlConversion { get; init; }

    /// <summary>The variable the statement is read from, when its source type is Variable.</summary>
    public EtlVariableReference? SqlSourceVariable { get; init; }

    public bool VariableReferenceExtractionFailed { get; init; }

    public IReadOnlyList<EtlParameterBindingReference> ParameterBindings { get; set; } = [];

    public IReadOnlyList<EtlResultBindingReference> ResultBindings { get; set; } = [];

    /// <summary>The references that are neither parameter nor result bindings.</summary>
    public IReadOnlyList<EtlVariableReference> DynamicSqlVariableReferences { get; set; } = [];
}
