/*
 * Builds a SqlNoCycleNoSpaces from the single NoCycle keyword rather than separate No and Cycle
 * keywords. The comments go to that one keyword.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlNoCycleNoSpaces NoCycleNoSpaces(Comments comments = default) => CreateNoCycleNoSpaces(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.NoCycle, comments));

        [ExcludeFromCodeCoverage]
        internal SqlNoCycleNoSpaces CreateNoCycleNoSpaces(SqlKeyword noCycle)
            => new SqlNoCycleNoSpaces(noCycle);
    }
}
