namespace Miberia.Snow.PowerBIRepointing
{
    // Repointing model for a power bi dependent entity that requires a connection
    // note: db name is not always accurate, that's why the schema and entity names are used
    public class PbiDependentEntityRepointingModel : PbiEntityRepointingModel
    {
        /// <summary>
        /// Connection expression where the entity is referenced
        /// </summary>
        public string BaseConnectionExpressionName { get;  }

        /// <summary>
        /// Passes an empty source database name to the base, so matching relies on schema and
        /// entity names; SourceDbName can still be set later from within the assembly.
        /// </summary>
        public PbiDependentEntityRepointingModel(string schemaName, string entityName, string variableNameFirstBinding, string entityVarName, int variableBindingsCount,
            string baseConnectionExpressionName)
            : base("", schemaName, entityName, variableNameFirstBinding, entityVarName, variableBindingsCount)
        {
           // Names the connection expression that this entity depends on.
           BaseConnectionExpressionName = baseConnectionExpressionName;
        }
    }
}
