/*
 * Supplies the PostgreSQL parser as the loader for PostgreSQL sources, and passes an optional
 * parsing-error message customizer through to it.
 */
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.Pg.Script.Parser;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;

namespace Miberia.Snow.PgToSnow
{
    [Export(typeof(ISqlLoaderProvider))]
    public class PgLoaderProvider : ISqlLoaderProvider
	{
        private readonly ISqlParsingErrorMessageCustomizer errorMessageCustomizer;

        /// <summary>
        /// Because the import uses AllowDefault, MEF passes null when no customizer is exported.
        /// </summary>
        [ImportingConstructor]
		public PgLoaderProvider([Import(AllowDefault = true)]ISqlParsingErrorMessageCustomizer errorMessageCustomizer)
		{
			this.errorMessageCustomizer = errorMessageCustomizer;
		}

        public SourceLanguage Language
        {
			get { return SourceLanguage.PostgreSQL; } 
		}

		public IRepoLoader GetLoader()
		{
			// Each call creates a new parser with the stored customizer and false as its second
			// argument.
			return new PgsParser(errorMessageCustomizer, false);
		}
	}
}
