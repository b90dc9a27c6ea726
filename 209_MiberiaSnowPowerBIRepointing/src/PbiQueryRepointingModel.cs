namespace Miberia.Snow.PowerBIRepointing
{
    /// <summary>
    /// Repointing model for an embedded query; the query text is kept exactly as given.
    /// </summary>
    public class PbiQueryRepointingModel: PbiBaseRepointingModel, IPbiConnectionModel, IPbiEmbeddedQuery
    {
        /// <summary>
        /// Query in TSQL format
        /// </summary>
        public string QueryText { get; }

        /// <summary>
        /// Whether query is a concatenation query that should not be parsed along the pipeline
        /// </summary>
        public bool IsConcatenationQuery { get; }

        /// <summary>
        /// Concatenation queries are flagged so later steps can leave them unparsed.
        /// </summary>
        public PbiQueryRepointingModel(string sourceDbName, string queryText, string variableNameFirstBinding, int variableBindingsCount = 1, bool isConcatenationQuery = false)
            : base(sourceDbName, variableNameFirstBinding, variableBindingsCount)
        {
            QueryText = queryText;
            IsConcatenationQuery = isConcatenationQuery;
        }
    }
}
