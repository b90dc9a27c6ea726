/*
 * Exports, through MEF as a LoaderProvider, a loader factory for the "Transact" flavor that
 * handles only the .sql extension. CreateLoader ignores its item name, repository and host, and
 * returns a new non-dynamic TSqlScriptParser that drops nested comment closes.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.Parser;

namespace Miberia.Transact.Script.Parser {
    [Export(typeof (LoaderProvider))]
    public class TSqlScriptLoaderProvider : LoaderProvider
    {
        private readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;

        /// <summary>
        /// The customizer may be null when nothing exports one, because the import allows a
        /// default; every loader built here receives the same instance.
        /// </summary>
        [ImportingConstructor]
        public TSqlScriptLoaderProvider([Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer)
        {
            this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
        }

        protected override string Flavor => "Transact";

        protected override IEnumerable<string> SupportedExtensions {
            get { yield return ".sql"; }
        }

        protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host) 
        {
            return new TSqlScriptParser(parsingErrorMessageCustomizer, isDynamicSqlContext: false)
            {
                DropNestedCommentCloses = true
            };
        }
    }
}
