namespace Snowflake.SnowConvert.EtlToDbt.Constants;

/// <summary>
/// PowerCenter-specific additional-info keys carried on <c>EtlFunctionalElement</c> instances that
/// originate from InfPc mappings and orchestrators. The keys are exposed as constants so visitors and the
/// assessment service agree on the spelling.
/// </summary>
public static class InfPcAssessmentReportConstants
{
    /// <summary>
    /// dbt model name of a functional element synthesized from an InfPc mapping.
    /// </summary>
    public const string DbtModelKey = "dbtModel";

    /// <summary>
    /// Physical Snowflake table accessed through an InfPc source / target / lookup.
    /// </summary>
    public const string TargetTableKey = "targetTable";

    /// <summary>
    /// Schema qualifier of <see cref="TargetTableKey"/>.
    /// </summary>
    public const string TargetSchemaKey = "targetSchema";

    /// <summary>
    /// Lookup transform's source table. Sister of <see cref="LookupSqlOverrideKey"/>.
    /// </summary>
    public const string LookupTableKey = "lookupTable";

    /// <summary>
    /// Lookup transform's overridden SQL body. Sister of <see cref="LookupTableKey"/>.
    /// </summary>
    public const string LookupSqlOverrideKey = "lookupSqlOverride";

    /// <summary>
    /// Additional-info key whose value lists converted-dbt successor models.
    /// </summary>
    public const string SuccessorsAdditionalInfo = "successors";

    /// <summary>
    /// Snowflake procedure call text on Call-type <c>ExecuteTask</c> AST nodes.
    /// </summary>
    public const string SpCallTextKey = "callText";

    /// <summary>
    /// <c>SP_TYPE</c> classification of a Call-type <c>ExecuteTask</c>.
    /// </summary>
    public const string SpTypeKey = "spType";

    /// <summary>
    /// Connection information on a Call-type <c>ExecuteTask</c>.
    /// </summary>
    public const string SpConnectionInfoKey = "connectionInfo";

    /// <summary>
    /// Source-element location under the dbt project root that receives the generated
    /// hook call, for elements that originate from a converted dbt model.
    /// </summary>
    public const string DbtHookLocationKey = "dbtHookLocation";
}
