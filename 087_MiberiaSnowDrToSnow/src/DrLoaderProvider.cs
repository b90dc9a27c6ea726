/*
 * Supplies the repository loader for the Druid source language. Each GetLoader call builds a new
 * DrsParser with the injected error-message customizer.
 */
using Zenletia.Common.Store;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.Druid.Script.Parser;
using Miberia.Snow.Common.Interfaces;
using System.ComponentModel.Composition;

namespace Miberia.Snow.DrToSnow
{
    [Export(typeof(ISqlLoaderProvider))]
    public class DrLoaderProvider : ISqlLoaderProvider
    {
        public SourceLanguage Language => SourceLanguage.Druid;
        private readonly ISqlParsingErrorMessageCustomizer errorMessageCustomizer;

        [ImportingConstructor]
        public DrLoaderProvider([Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer errorMessageCustomizer)
        {
            this.errorMessageCustomizer = errorMessageCustomizer;
        }

        public Zenletia.Common.Store.IRepoLoader GetLoader() => new DrsParser(errorMessageCustomizer, false);
    }
}
