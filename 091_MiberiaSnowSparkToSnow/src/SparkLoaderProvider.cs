/*
 * Supplies the Spark parser as the repository loader for Spark source, discovered through MEF as
 * an ISqlLoaderProvider. The optional error-message customizer is injected and passed to each
 * parser created.
 */
using Zenletia.Common.Store;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.Spark.Script.Parser;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SparkToSnow
{
    [Export(typeof(ISqlLoaderProvider))]
    public class SparkLoaderProvider : ISqlLoaderProvider
    {
        private readonly ISqlParsingErrorMessageCustomizer errorMessageCustomizer;

        [ImportingConstructor]
        public SparkLoaderProvider([Import(AllowDefault = true)]ISqlParsingErrorMessageCustomizer errorMessageCustomizer)
        {
            this.errorMessageCustomizer = errorMessageCustomizer;
        }

        public SourceLanguage Language => SourceLanguage.Spark;

        /// <summary>
        /// Each call creates a fresh parser, so the loaders share only the customizer.
        /// </summary>
        public IRepoLoader GetLoader() => new SparksParser(errorMessageCustomizer, false);
    }
}
