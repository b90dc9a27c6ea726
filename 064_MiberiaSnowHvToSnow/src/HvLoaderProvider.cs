/*
 * Supplies the loader for Hive source. It reports SourceLanguage.Hive and returns a new HvsParser
 * on each GetLoader call, passing along the optional error-message customizer.
 */
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Script.Parser;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.HvToSnow
{
    [Export(typeof(ISqlLoaderProvider))]
    public class HvLoaderProvider : ISqlLoaderProvider
    {
        private readonly ISqlParsingErrorMessageCustomizer errorMessageCustomizer;

        [ImportingConstructor]
        public HvLoaderProvider([Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer errorMessageCustomizer)
        {
            this.errorMessageCustomizer = errorMessageCustomizer;
        }
        public SourceLanguage Language => SourceLanguage.Hive;

        public IRepoLoader GetLoader()
        {
            return new HvsParser(errorMessageCustomizer);
        }
    }
}
