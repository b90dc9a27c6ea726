/*
 * Supplies the loader for Oracle sources. Each GetLoader call creates a new script parser and
 * passes it the optional error message customizer, which is null when none is exported.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.Ora.Script.Parser;

namespace Miberia.Snow.OraToSnow
{
    [Export(typeof(ISqlLoaderProvider))]
    public class OraLoaderProvider : ISqlLoaderProvider
    {
        private readonly ISqlParsingErrorMessageCustomizer errorMessageCustomizer;

        [ImportingConstructor]
        public OraLoaderProvider([Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer errorMessageCustomizer)
        {
            this.errorMessageCustomizer = errorMessageCustomizer;
        }

        public SourceLanguage Language => SourceLanguage.Oracle;

        public IRepoLoader GetLoader()
        {
            // A new parser is built on every call, so separate loads never share one parser
            // instance.
            return new ScriptParser(errorMessageCustomizer, false);
        }
    }
}
