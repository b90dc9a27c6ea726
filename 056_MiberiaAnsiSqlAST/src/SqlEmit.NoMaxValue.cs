/*
 * Builds a SqlNoMaxValue from two separate keywords, No then Maxvalue, both created with the same
 * comments. NoMaxValueNoSpaces differs in using the single NoMaxValue keyword.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlNoMaxValue NoMaxValue(Comments comments = default) => CreateNoMaxValue(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Maxvalue, comments));

        [ExcludeFromCodeCoverage]
        internal SqlNoMaxValue CreateNoMaxValue(SqlKeyword no, SqlKeyword maxvalue)
            => new SqlNoMaxValue(no, maxvalue);
    }
}
