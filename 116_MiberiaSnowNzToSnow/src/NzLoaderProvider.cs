/*
 * Provides the Netezza parser as the repository loader. The error message customizer is optional
 * and is passed to each parser this class creates.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.Parser;
using Miberia.Netezza.Script.Parser;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.NzToSnow
{
    [Export(typeof(ISqlLoaderProvider))]
    public class NzLoaderProvider : ISqlLoaderProvider
    {
        private readonly ISqlParsingErrorMessageCustomizer errorMessageCustomizer;

        [ImportingConstructor]
		public NzLoaderProvider([Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer errorMessageCustomizer)
		{
			this.errorMessageCustomizer = errorMessageCustomizer;
		}

		public SourceLanguage Language => SourceLanguage.Netezza;

		public IRepoLoader GetLoader()
        {
            // Each call returns a new parser, so no parser is shared between callers.
            return new NzsParser(errorMessageCustomizer, false);
        }
    }
}
