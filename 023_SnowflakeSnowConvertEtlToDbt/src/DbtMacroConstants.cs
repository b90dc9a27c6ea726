/*
 * Groups dbt macro names, shared-model naming, and macro parameter names into nested constant
 * classes.
 */
namespace Snowflake.SnowConvert.EtlToDbt;

public static class DbtMacroConstants
{
    public static class MacroNames
    {
        public const string UpdateRowCountVariable = "m_update_row_count_variable";
        public const string GenerateSchemaName = "generate_schema_name";
        public const string GenerateDatabaseName = "generate_database_name";
    }

    public static class SharedModels
    {
        /// <summary>
        /// This value is FolderName followed by a double underscore. Prepending it to a model name
        /// "customers" gives "shared_models__customers".
        /// </summary>
        public const string Prefix = "shared_models__";

        /// <summary>
        /// The folder name for shared models.
        /// </summary>
        public const string FolderName = "shared_models";
    }

    public static class ParameterNames
    {
        public const string VariableName = "variable_name";
        public const string TargetRelation = "target_relation";
        public const string VariableScope = "variable_scope";
    }
}
