/*
 * Exported through MEF as the ISqlLoaderProvider for Teradata sources, this class hands out a new
 * TdsParser on each GetLoader call, sharing the error message customizer injected at construction.
 */
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.T12Data.Script.Parser;
using System.ComponentModel.Composition;


namespace Miberia.Snow.T12ToSnow
{
    [Export(typeof(ISqlLoaderProvider))]
    public class T12LoaderProvider : ISqlLoaderProvider
    {
        private readonly ISqlParsingErrorMessageCustomizer errorMessageCustomizer;

        /// <summary>
        /// AllowDefault lets composition succeed when no customizer is exported; the field is then
        /// null and is passed to every parser as is.
        /// </summary>
        [ImportingConstructor]
        public T12LoaderProvider([Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer errorMessageCustomizer)
        {
            this.errorMessageCustomizer = errorMessageCustomizer;
        }

        public SourceLanguage Language => SourceLanguage.Teradata;

        public Zenletia.Common.Store.IRepoLoader GetLoader() => new TdsParser(errorMessageCustomizer, false);

    }
}
