/*
 * MEF export that supplies the loader for Vertica source. An optional error-message customizer is
 * imported, and it is null when none is exported because of AllowDefault. That customizer is
 * passed to each VtsParser that GetLoader creates.
 */
using System.ComponentModel.Composition;

using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.Vt.Script.Parser;

using Zenletia.Common.Store;

namespace Miberia.Snow.VtToSnow
{
    [Export(typeof(ISqlLoaderProvider))]
    public class VtLoaderProvider : ISqlLoaderProvider
    {
        private readonly ISqlParsingErrorMessageCustomizer errorMessageCustomizer;

        [ImportingConstructor]
        public VtLoaderProvider([Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer errorMessageCustomizer)
        {
            this.errorMessageCustomizer = errorMessageCustomizer;
        }

        public SourceLanguage Language => SourceLanguage.Vertica;
        /// <summary>
        /// Each call returns a new parser instance, while the customizer is shared between them.
        /// </summary>
        public IRepoLoader GetLoader() => new VtsParser(errorMessageCustomizer, false);
    }
}
