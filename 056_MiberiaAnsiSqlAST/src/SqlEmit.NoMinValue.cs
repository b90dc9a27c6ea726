/*
 * Builds a SqlNoMinValue from two separate keywords, No then Minvalue, both created with the same
 * comments. NoMinValueNoSpaces differs in using the single NoMinValue keyword.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlNoMinValue NoMinValue(Comments comments = default) => CreateNoMinValue(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Minvalue, comments));

        [ExcludeFromCodeCoverage]
        internal SqlNoMinValue CreateNoMinValue(SqlKeyword no, SqlKeyword minvalue)
            => new SqlNoMinValue(no, minvalue);
    }
}
