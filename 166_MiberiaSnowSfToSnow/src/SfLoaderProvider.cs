/*
 * Supplies the parser used to load Snowflake sources, handing each new parser the optional parsing
 * error message customizer.
 */
using Zenletia.Common.Store;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.SnowFlake.Script.Parser;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SfToSnow
{
    [Export(typeof(ISqlLoaderProvider))]
    public class SfLoaderProvider : ISqlLoaderProvider
    {
        private readonly ISqlParsingErrorMessageCustomizer errorMessageCustomizer;

        /// <summary>
        /// AllowDefault lets composition succeed when no customizer is exported. In that case the
        /// field stays null and null is what each parser receives.
        /// </summary>
        [ImportingConstructor]
        public SfLoaderProvider([Import(AllowDefault = true)]ISqlParsingErrorMessageCustomizer errorMessageCustomizer)
        {
            this.errorMessageCustomizer = errorMessageCustomizer;
        }
        public SourceLanguage Language => SourceLanguage.Snowflake;

        /// <summary>
        /// Each call builds a new parser, so callers never share one.
        /// </summary>
        public IRepoLoader GetLoader() => new SfsParser(errorMessageCustomizer);
    }
}
