/*
 * Ties SfSampleSeed nodes to the Snowflake dialect's shared language services.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;

using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfSampleSeed
    {
        /// <summary>
        /// The property only forwards to a shared instance, so it is kept out of coverage.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;
    }
}
