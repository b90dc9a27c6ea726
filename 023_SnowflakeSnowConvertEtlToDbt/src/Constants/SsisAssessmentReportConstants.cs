namespace Snowflake.SnowConvert.EtlToDbt.Constants;

/// <summary>
/// Additional-info keys the SSIS pipeline emits on <c>EtlFunctionalElement</c> instances and on
/// declared <c>EtlDataObjectSchemaEntry.Variables</c>. Sister of the equivalent set in
/// <c>InfPcAssessmentReportConstants</c>.
/// </summary>
public static class SsisAssessmentReportConstants
{

    /// <summary>
    /// Subtype value for functional elements synthesized from SSIS Event Handlers.
    /// </summary>
    public const string EventHandlerSubtype = "EventHandler";

    /// <summary>
    /// Subtype value for functional elements synthesized from SSIS connection managers.
    /// </summary>
    public const string ConnectionManagerSubtype = "ConnectionManager";

    /// <summary>
    /// Subtype value for functional elements synthesized from SSIS paths.
    /// </summary>
    public const string PathSubtype = "Path";

    /// <summary>
    /// Subtype value for functional elements synthesized from SSIS precedence constraints.
    /// </summary>
    public const string PrecedenceConstraintSubtype = "PrecedenceConstraint";

    /// <summary>
    /// Access mode of an OLE DB component.
    /// </summary>
    public const string AccessModeAdditionalInfo = "accessMode";

    /// <summary>
    /// Downstream converted SSIS models of an element.
    /// </summary>
    public const string SuccessorsAdditionalInfo = "successors";

    /// <summary>
    /// <c>AdditionalInfo</c> key that stores the control-flow container wrapping the element.
    /// </summary>
    public const string ControlFlowContainerAdditionalInfo = "controlFlowContainer";

    /// <summary>
    /// The DTSID of the SSIS pipeline (container) a relationship edge was emitted within.
    /// </summary>
    public const string PipelineDtsId = "pipelineDtsId";

    /// <summary>
    /// Marks a property whose value is overridden by a property expression.
    /// </summary>
    public const string PropertyExpressionAdditionalInfo = "overriddenByExpr";

    /// <summary>
    /// Result set type of an Execute SQL task.
    /// </summary>
    public const string ResultSetTypeAdditionalInfo = "resultSetType";


    /// <summary>
    /// Script language of an SSIS script task.
    /// </summary>
    public const string ScriptLanguageAdditionalInfo = "scriptLanguage";

    /// <summary>
    /// Keys used to partition SSIS variables into those with and without an expression.
    /// </summary>
    public const string Variables            = "variables";
    /// <summary>
    /// Sub-keys under Variables that split variables by whether they carry an expression.
    /// </summary>
    public const string VariablesWithExpression    = "withExpression";
    /// <summary>
    /// The two sub-keys must stay distinct so both partitions are kept.
    /// </summary>
    public const string VariablesWithoutExpression = "withoutExpression";

    /// <summary>
    /// Marker value for elements routed to Snowflake tasks.
    /// </summary>
    public const string SnowflakeTaskAdditionalInfoValue = "SNOWFLAKE_TASK";

    /// <summary>
    /// Marker value for elements routed to Snowflake Scripting as a synthesized SQL script statement.
    /// </summary>
    public const string SnowflakeScriptStatementAdditionalInfoValue = "SNOWFLAKE_SCRIPT_STATEMENT";

    /// <summary>
    /// <c>AdditionalInfo</c> key for the file name of a generated artifact.
    /// </summary>
    public const string GeneratedElementFileNameKey = "fileName";

    /// <summary>
    /// <c>AdditionalInfo</c> key for the kind of a generated artifact.
    /// </summary>
    public const string GeneratedElementKindKey = "kind";

    /// <summary>
    /// <c>AdditionalInfo</c> key holding the child SSIS containers covered by a merged component.
    /// </summary>
    public const string TargetElementsKey = "targetElements";

    /// <summary>
    /// Key for the segment a component is merged into by default.
    /// </summary>
    public const string DefaultOutputKey = "DEFAULT";
}
