// Written for this build from its callers (the Foreach Loop configurators, SsisForEachLoopContainerTaskTranslatorBase
// and its translators, the variable wrapper); the first commit does not hold these classes. Only the members they
// call are here.
using System.Collections.Generic;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// An SSIS Foreach Loop container; VariableMappings are the variables each enumerated row or item is written to,
/// in index order. Used as is for enumerators the conversion does not support.
/// </summary>
public class SsisForEachLoopContainerTask : SsisContainerTask
{
    public SsisForEachLoopContainerTask(string name, string refId, DtsxControlFlowExecutable innerExecutable,
        IReadOnlyDictionary<string, string> propertyExpressions, IReadOnlyDictionary<string, string> variables,
        IReadOnlyList<string> variableMappings, string packageName, bool isDisabled = false,
        IReadOnlyList<SsisEventHandlerTask>? eventHandlerTasks = null)
        : base(name, refId, innerExecutable, propertyExpressions, variables, packageName, isDisabled, eventHandlerTasks)
    {
        VariableMappings = variableMappings;
    }

    public override string PlatformTaskType => "STOCK:FOREACHLOOP";

    public IReadOnlyList<string> VariableMappings { get; }
}

/// <summary>A Foreach Loop over the rows of an ADO recordset variable, with the query that filled it when known.</summary>
public class SsisForEachAdoEnumeratorContainerTask : SsisForEachLoopContainerTask
{
    public SsisForEachAdoEnumeratorContainerTask(string name, string refId, DtsxControlFlowExecutable innerExecutable,
        IReadOnlyDictionary<string, string> propertyExpressions, IReadOnlyDictionary<string, string> variables,
        IReadOnlyList<string> variableMappings, string sourceVariableValue, string enumType, string? sourceQuery,
        IReadOnlyList<EtlParameterBindingReference>? parameterBindings, string packageName, bool isDisabled = false,
        IReadOnlyList<SsisEventHandlerTask>? eventHandlerTasks = null)
        : base(name, refId, innerExecutable, propertyExpressions, variables, variableMappings, packageName, isDisabled, eventHandlerTasks)
    {
        AdoSourceVariableName = sourceVariableValue;
        EnumType = enumType;
        SourceQuery = sourceQuery;
        SourceParameterBindings = parameterBindings ?? [];
    }

    public string AdoSourceVariableName { get; }

    public string EnumType { get; }

    public string? SourceQuery { get; }

    public IReadOnlyList<EtlParameterBindingReference> SourceParameterBindings { get; }

    /// <summary>Whether SourceQuery is already Snowflake SQL, so it is parsed as is rather than converted.</summary>
    public bool SourceQueryIsSnowflakeSql { get; init; }
}

/// <summary>A Foreach Loop over the files of a folder; LandStagePath is the stage folder they land in, when known.</summary>
public class SsisForEachFileEnumeratorContainerTask : SsisForEachLoopContainerTask
{
    public SsisForEachFileEnumeratorContainerTask(string name, string refId, DtsxControlFlowExecutable innerExecutable,
        IReadOnlyDictionary<string, string> propertyExpressions, IReadOnlyDictionary<string, string> variables,
        IReadOnlyList<string> variableMappings, FileEnumeratorProperties fileEnumeratorProperties, string packageName,
        bool isDisabled = false, IReadOnlyList<SsisEventHandlerTask>? eventHandlerTasks = null)
        : base(name, refId, innerExecutable, propertyExpressions, variables, variableMappings, packageName, isDisabled, eventHandlerTasks)
    {
        FileEnumeratorProperties = fileEnumeratorProperties;
    }

    public FileEnumeratorProperties FileEnumeratorProperties { get; }

    public string? LandStagePath { get; set; }
}

/// <summary>A Foreach Loop over the items of a variable's value.</summary>
public class SsisForEachFromVarEnumeratorContainerTask : SsisForEachLoopContainerTask
{
    public SsisForEachFromVarEnumeratorContainerTask(string name, string refId, DtsxControlFlowExecutable innerExecutable,
        IReadOnlyDictionary<string, string> propertyExpressions, IReadOnlyDictionary<string, string> variables,
        IReadOnlyList<string> variableMappings, string sourceVariableName, string packageName, bool isDisabled = false,
        IReadOnlyList<SsisEventHandlerTask>? eventHandlerTasks = null)
        : base(name, refId, innerExecutable, propertyExpressions, variables, variableMappings, packageName, isDisabled, eventHandlerTasks)
    {
        SourceVariableName = sourceVariableName;
    }

    public string SourceVariableName { get; }
}
