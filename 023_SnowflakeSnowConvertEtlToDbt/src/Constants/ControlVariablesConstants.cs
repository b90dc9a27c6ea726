namespace Snowflake.SnowConvert.EtlToDbt.Constants;

/// <summary>
/// Shared Snowflake identifiers for the control-variable Snowflake Scripting
/// environment. The control table, UDFs, and procedures are referenced by name from multiple
/// producers, so the names live here rather than as magic strings.
/// </summary>
public static class ControlVariablesConstants
{
    #region Control-variables table

    /// <summary>
    /// Every control-variable object lives in this schema; the FullyQualified forms below repeat it
    /// literally and must be kept in step.
    /// </summary>
    public const string SchemaName = "public";

    public const string TableName = "control_variables";

    /// <summary>
    /// Written out as a literal instead of being built from SchemaName and TableName, so a change
    /// to either must be made here too.
    /// </summary>
    public const string FullyQualifiedTableName = "public.control_variables";

    /// <summary>
    /// Column names of the control-variable store.
    /// </summary>
    public const string VariableName = "variable_name";

    /// <summary>
    /// Column names shared by every SQL producer; a rename must be matched in the generated table
    /// DDL.
    /// </summary>
    public const string VariableValue = "variable_value";

    public const string VariableType = "variable_type";

    public const string VariableScope = "variable_scope";

    public const string IsParameter = "is_parameter";

    public const string IsPersistent = "is_persistent";

    public const string LastUpdatedAt = "last_updated_at";

    #endregion

    #region Environment object names

    /// <summary>
    /// The variable resolver UDF.
    /// </summary>
    public const string GetControlVariableUdfFunctionName = "GetControlVariableUDF";

    /// <summary>
    /// The scope-wide dbt-vars JSON builder UDF.
    /// </summary>
    public const string BuildDbtVarsJsonUdfFunctionName = "BuildDbtVarsJsonUDF";

    /// <summary>
    /// Bare names; emitted calls use the FullyQualified variants further down.
    /// </summary>
    public const string UpdateControlVariableProcedureName = "UpdateControlVariable";

    public const string InsertControlVariableProcedureName = "InsertControlVariable";

    public const string ClearVariablesProcedureName = "ClearVariables";

    /// <summary>
    /// The scoped variable-table initialization procedure.
    /// </summary>
    public const string InitVariablesFromConfigProcedureName = "InitVariablesFromConfig";

    /// <summary>
    /// The variable inheritance procedure.
    /// </summary>
    public const string ApplyInheritedVariablesProcedureName = "ApplyInheritedVariables";

    /// <summary>
    /// The cross-leg workflow-variable handoff producer.
    /// </summary>
    public const string StageParentVariableHandoffProcedureName = "StageParentVariableHandoff";

    /// <summary>
    /// The cross-leg workflow-variable handoff consumer.
    /// </summary>
    public const string ApplyParentVariableHandoffProcedureName = "ApplyParentVariableHandoff";

    /// <summary>
    /// The paramfile loader procedure.
    /// </summary>
    public const string LoadParameterFileProcedureName = "LoadParameterFile";

    /// <summary>
    /// The variable placeholder resolver UDF.
    /// </summary>
    public const string ResolveVariablePlaceholdersFunctionName = "ResolveVariablePlaceholders";

    /// <summary>
    /// Must equal SchemaName + "." + ResolveVariablePlaceholdersFunctionName.
    /// </summary>
    public const string FullyQualifiedResolveVariablePlaceholdersFunctionName = "public.ResolveVariablePlaceholders";

    /// <summary>
    /// The run paramfile UDF.
    /// </summary>
    public const string GetRunParameterFileFunctionName = "GetRunParameterFile";

    /// <summary>
    /// Must equal SchemaName + "." + GetRunParameterFileFunctionName.
    /// </summary>
    public const string FullyQualifiedGetRunParameterFileFunctionName = "public.GetRunParameterFile";

    /// <summary>
    /// The runtime scope-prefix resolver UDF.
    /// </summary>
    public const string GetRunScopePrefixFunctionName = "GetRunScopePrefix";

    /// <summary>
    /// Must equal SchemaName + "." + GetRunScopePrefixFunctionName.
    /// </summary>
    public const string FullyQualifiedGetRunScopePrefixFunctionName = "public.GetRunScopePrefix";

    /// <summary>
    /// The run-context populator procedure.
    /// </summary>
    public const string SetRunContextProcedureName = "SetRunContext";

    /// <summary>
    /// Must equal SchemaName + "." + SetRunContextProcedureName.
    /// </summary>
    public const string FullyQualifiedSetRunContextProcedureName = "public.SetRunContext";

    /// <summary>
    /// The persisted table holding the per-run context.
    /// </summary>
    public const string RunContextTableName = "run_context";

    /// <summary>
    /// Must equal SchemaName + "." + RunContextTableName.
    /// </summary>
    public const string FullyQualifiedRunContextTableName = "public.run_context";

    #endregion

    #region Procedure parameter names

    /// <summary>
    /// Parameter names have to match the declared signatures of the generated procedures.
    /// </summary>
    public const string InheritedVarsParameterName = "p_inherited_vars";

    public const string ScopeProcedureParameterName = "p_scope";

    public const string AncestorScopesProcedureParameterName = "p_ancestor_scopes";

    public const string ParamfilePathProcedureParameterName = "p_paramfile_path";

    #endregion

    #region Fully qualified environment object names

    /// <summary>
    /// Each value is SchemaName, a dot, and the bare name given above, e.g. "public" + "." +
    /// "GetControlVariableUDF".
    /// </summary>
    public const string FullyQualifiedGetControlVariableUdfFunctionName = "public.GetControlVariableUDF";

    public const string FullyQualifiedBuildDbtVarsJsonUdfFunctionName = "public.BuildDbtVarsJsonUDF";

    public const string FullyQualifiedUpdateControlVariableProcedureName = "public.UpdateControlVariable";

    public const string FullyQualifiedInsertControlVariableProcedureName = "public.InsertControlVariable";

    public const string FullyQualifiedClearVariablesProcedureName = "public.ClearVariables";

    public const string FullyQualifiedInitVariablesFromConfigProcedureName = "public.InitVariablesFromConfig";

    public const string FullyQualifiedApplyInheritedVariablesProcedureName = "public.ApplyInheritedVariables";

    public const string FullyQualifiedStageParentVariableHandoffProcedureName = "public.StageParentVariableHandoff";

    public const string FullyQualifiedApplyParentVariableHandoffProcedureName = "public.ApplyParentVariableHandoff";

    public const string FullyQualifiedLoadParameterFileProcedureName = "public.LoadParameterFile";

    #endregion

    #region Synthetic Snowscript variable names

    /// <summary>
    /// Snowscript LET-bound variables that mediate the visit's UDF/SP calls.
    /// </summary>
    public const string ScopeVariableName = "scope";

    /// <summary>
    /// LET-bound name; it must not collide with any variable name taken from the source package.
    /// </summary>
    public const string ConfigVariableName = "config";

    /// <summary>
    /// Snowscript LET-bound variable carrying the paramfile path.
    /// </summary>
    public const string ParamfilePathLetName = "paramfile_path";

    #endregion

    #region Configuration keys

    /// <summary>
    /// Configuration keys read when a scope's variables are initialized.
    /// </summary>
    public const string WorkflowConfigKey = "workflow";

    public const string PackageConfigKey = "package";

    public const string ParamFileConfigKey = "param_file";

    public const string ProjectConfigKey = "project";

    #endregion

    #region Tiered variables

    /// <summary>
    /// Reserved key under which a folder conversion's merged global-tier configuration is
    /// registered, and the namespace qualifier used to read it back.
    /// </summary>
    public const string ProjectNamespace = "Project";

    /// <summary>
    /// Snowscript variable holding the folder's merged global-tier variable setup.
    /// </summary>
    public const string ProjectConfigVariableName = "project_config";

    #endregion
}
