/*
 * Provides the Sybase loader. Each GetLoader call returns a new SysParser that carries the
 * optional parsing error message customizer.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.Sybase.Script.Parser;

namespace Miberia.Snow.SyToSnow
{
    [Export(typeof(ISqlLoaderProvider))]
    public class SyLoaderProvider : ISqlLoaderProvider
    {
        private ISqlParsingErrorMessageCustomizer errorMessageCustomizer = null;

        /// <summary>
        /// With AllowDefault set to true, composition still succeeds when no customizer is
        /// exported, and the parameter is then null.
        /// </summary>
        [ImportingConstructor]
        public SyLoaderProvider(
            [Import(AllowDefault = true)]
            ISqlParsingErrorMessageCustomizer errorMessageCustomizer
        )
        {
            this.errorMessageCustomizer = errorMessageCustomizer;
        }

        public SourceLanguage Language => SourceLanguage.Sybase;

        /// <summary>
        /// Each call creates a new parser, so no parser state is shared between loads.
        /// </summary>
        public IRepoLoader GetLoader() => new SysParser(
            this.errorMessageCustomizer
        );
    }
}
