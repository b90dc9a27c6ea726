using Zenletia.Common.Store;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.Parser;

namespace Miberia.T12Data.Script.Parser
{
    /// <summary>
    /// MEF loader provider for Teradata Script files (.bteq, .btq, .sql, .tpt)
    /// </summary>
    [Export(typeof(LoaderProvider))]
    internal class TdsLoaderProvider : LoaderProvider
    {
        /// <summary>
        /// May be null when no customizer is exported; it is handed unchanged to every parser this
        /// provider creates.
        /// </summary>
        private readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;

        /// <summary>
        /// MEF builds this export through this constructor; AllowDefault lets composition succeed
        /// when no ISqlParsingErrorMessageCustomizer is exported, passing null instead of failing.
        /// </summary>
        [ImportingConstructorAttribute]
        public TdsLoaderProvider([Import(AllowDefault = true)]
            ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer)
        {
            this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
        }

        /// <summary>
        /// Reports the dialect name for files this provider loads.
        /// </summary>
        protected override string Flavor => "Teradata";

       
        /// <summary>
        /// Gets the supported file extensions for Teradata Script files
        /// </summary>
        protected override IEnumerable<string> SupportedExtensions
        {
            // Each enumeration yields a fresh sequence in this order; the list holds no
            // duplicates, so adding an extension here claims those files for this loader.
            get
            {
                // DML/DDL extensions
                yield return ".tpt";   // Teradata Parallel Transporter
                yield return ".bteq";  // Teradata Basic Teradata Query
                yield return ".btq";   // BTEQ abbreviation
                yield return ".sql";   // Generic SQL script
                yield return ".dml";   // Data Manipulation Language (explicit)
                yield return ".ddl";   // Data Definition Language (explicit)

                // FastLoad extensions
                yield return ".fl";    // FastLoad script
                yield return ".fload"; // FastLoad (alternative)

                // MultiLoad extensions
                yield return ".ml";    // MultiLoad script
                yield return ".mld";   // MultiLoad (alternative)
                yield return ".mload"; // MultiLoad (alternative)

                // TPump extensions
                yield return ".tp";    // TPump script
                yield return ".tpump"; // TPump (alternative)
            }
        }

        /// <summary>
        /// Creates the appropriate parser/loader for the given file
        /// </summary>
        /// <param name="itemName">Path to the file</param>
        /// <param name="repo">Repository containing the file</param>
        /// <param name="host">Loader host</param>
        /// <returns>TdsParser instance</returns>
        protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host)
        {
            // Create and return the Teradata Script parser instance
            return new TdsParser(parsingErrorMessageCustomizer, false);
        }
    }
}
