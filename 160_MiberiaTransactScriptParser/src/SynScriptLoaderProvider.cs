/*
 * Registers, through a MEF export as a LoaderProvider, a loader factory for the "AzureSynapse"
 * flavor that claims only .sql files. Each CreateLoader call builds a new TSqlScriptParser outside
 * dynamic SQL context and hands it the optional error-message customizer imported at construction.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.Parser;

namespace Miberia.Transact.Script.Parser
{
    [Export(typeof(LoaderProvider))]
    public class SynScriptLoaderProvider : LoaderProvider
    {
        private readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;

        /// <summary>
        /// AllowDefault lets composition succeed with no customizer export, leaving the field null;
        /// the parser then falls back to its base error messages.
        /// </summary>
        [ImportingConstructor]
        public SynScriptLoaderProvider([Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer)
        {
            this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
        }

        protected override string Flavor => "AzureSynapse";

        protected override IEnumerable<string> SupportedExtensions
        {
            get { yield return ".sql"; }
        }

        protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host)
        {
            return new TSqlScriptParser(parsingErrorMessageCustomizer, isDynamicSqlContext: false)
            {
                DropNestedCommentCloses =  true
            };
        }
    }
}
