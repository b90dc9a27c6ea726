namespace Miberia.Snow.PowerBIRepointing
{
    // Repointing model for a power bi entity (table or view)
    public class PbiEntityRepointingModel : PbiBaseRepointingModel, IPbiConnectionModel, IPbiEntity
    {
        /// <summary>
        /// Schema name of the entity
        /// </summary>
        public string SchemaName { get; }

        /// <summary>
        /// Entity name 
        /// </summary>
        public string EntityName { get; }

        /// <summary>
        /// Renaming targets start empty and are set only from within the assembly or derived types.
        /// </summary>
        protected internal string RenamingEntityName { get; set; } = string.Empty;
        protected internal string RenamingSchemaName { get; set; } = string.Empty;
        /// <summary>
        /// Holds the entity variable name passed to the constructor, unchanged.
        /// </summary>
        internal readonly string entityVarNameAssignment;

        /// <summary>
        /// Source database, schema and entity name identify the table or view; the binding count
        /// defaults to 1.
        /// </summary>
        public PbiEntityRepointingModel(string sourceDbName, string schemaName, string entityName, string variableNameFirstBinding, string entityVarName, int variableBindingsCount = 1)
            : base(sourceDbName, variableNameFirstBinding, variableBindingsCount)
        {
            SchemaName = schemaName;
            EntityName = entityName;
            entityVarNameAssignment = entityVarName;
        }
    }
}
