/*
 * Supplies the DB2 parser as the repository loader for DB2 source, passing along an optional
 * parsing error message customizer.
 */
using System.ComponentModel.Composition;

using Miberia.DB2.Script.Parser;

using Zenletia.Common.Store;

using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.AnsiSql.Parser;

namespace Miberia.Snow.Db2ToSnow
{
    [Export(typeof(ISqlLoaderProvider))]
    public class Db2LoaderProvider : ISqlLoaderProvider
    {
        private readonly ISqlParsingErrorMessageCustomizer errorMessageCustomizer;

        [ImportingConstructor]
        public Db2LoaderProvider([Import(AllowDefault = true)]ISqlParsingErrorMessageCustomizer errorMessageCustomizer)
        {
            this.errorMessageCustomizer = errorMessageCustomizer;
        }

        public SourceLanguage Language => SourceLanguage.DB2;

        public IRepoLoader GetLoader() {
            return new Db2sParser(errorMessageCustomizer);
        }
    }
}
