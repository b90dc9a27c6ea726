/*
 * Supplies the parser that loads Databricks sources: each GetLoader call builds a new DbxsParser
 * with the optional error message customizer.
 */
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.Databricks.Script.Parser;
using Miberia.AnsiSql.Parser;

namespace Miberia.Snow.DbxToSnow
{
    [Export(typeof(ISqlLoaderProvider))]
    public class DbxLoaderProvider : ISqlLoaderProvider
    {
        private readonly ISqlParsingErrorMessageCustomizer errorMessageCustomizer;
        /// <summary>
        /// AllowDefault lets composition succeed with null when no customizer is exported, and that
        /// null is passed straight to each parser.
        /// </summary>
        [ImportingConstructor]
        public DbxLoaderProvider([Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer errorMessageCustomizer)
        {
            this.errorMessageCustomizer = errorMessageCustomizer;
        }

        public SourceLanguage Language => SourceLanguage.Databricks;

        public IRepoLoader GetLoader()
        {
            return new DbxsParser(this.errorMessageCustomizer);
        }
    }
}
