/*
 * Supplies the Greenplum repository loader. Each GetLoader call creates a new GPsParser that
 * receives the optional error message customizer.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Zenletia.Common.Store;
using Miberia.GP.Script.Parser;
using Miberia.AnsiSql.Parser;

namespace Miberia.Snow.GPToSnow
{
    [Export(typeof(ISqlLoaderProvider))]
    public class GPLoaderProvider : ISqlLoaderProvider
    {
        /// <summary>
        /// Null when no customizer is exported, because the import allows a default.
        /// </summary>
        private readonly ISqlParsingErrorMessageCustomizer? errorMessageCustomizer;

        [ImportingConstructor]
        public GPLoaderProvider([Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer? errorMessageCustomizer)
        {
            this.errorMessageCustomizer = errorMessageCustomizer;
        }

        public SourceLanguage Language => SourceLanguage.Greenplum;

        public IRepoLoader GetLoader()
        {
            // A new parser is created on every call; no instance is shared between loads.
            return new GPsParser(errorMessageCustomizer);
        }
    }
}
