/*
 * Registers an "Ansi" flavor loader for ".sql" and ".hql" files with MEF. Each CreateLoader call
 * returns a new AnsisParser that shares the optional error-message customizer injected here.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.Parser;

namespace Miberia.Ansi.Script.Parser
{
    [Export(typeof(LoaderProvider))]
    public class AnsisLoaderProvider : LoaderProvider
    {
        protected readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;

        /// <summary>
        /// AllowDefault lets composition succeed without an exported customizer. The field is then
        /// null and AnsisParser falls back to its base error messages.
        /// </summary>
        [ImportingConstructor]
        public AnsisLoaderProvider(
            [Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer)
        {
            this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
        }

        protected override string Flavor => "Ansi";

        protected override IEnumerable<string> SupportedExtensions
        {
            get
            {
                yield return ".sql";
                yield return ".hql";
            }
        }

        protected override IRepoLoader CreateLoader(
            string itemName, Repository repo, LoaderHost host)
        {
            return new AnsisParser(parsingErrorMessageCustomizer);
        }
    }
}
