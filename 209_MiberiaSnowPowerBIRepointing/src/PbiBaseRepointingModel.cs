namespace Miberia.Snow.PowerBIRepointing
{
    // Base class for a power bi repointing model
    public class PbiBaseRepointingModel
    {
        /// <summary>
        /// Name of source database in data warehouse
        /// </summary>
        public string SourceDbName { get; protected internal set; }

        /// <summary>
        /// First binding of the power bi model being repointed
        /// </summary>
        public string FirstBinding { get;  }

        /// <summary>
        /// Number of variable bindings to be replaced in the query
        /// </summary>
        public int VariableBindingsCount { get; }

        /// <summary>
        /// Holds the source database name, the first binding and how many variable bindings to
        /// replace; the count defaults to 1.
        /// </summary>
        protected PbiBaseRepointingModel(string sourceDbName, string firstBinding, int variableBindingsCount = 1)
        {
            SourceDbName = sourceDbName;
            FirstBinding = firstBinding;
            VariableBindingsCount = variableBindingsCount;
        }
    }
}
