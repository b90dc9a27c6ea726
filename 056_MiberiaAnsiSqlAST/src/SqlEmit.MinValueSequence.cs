/*
 * Builds a SqlMinValueSequence by pairing a Minvalue keyword, created with the given comments,
 * with the required minimum value node. The public method only adds the keyword and forwards to
 * CreateMinValueSequence.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlMinValueSequence MinValueSequence(SqlSequenceGeneratorMinValue minValue, Comments comments = default) => CreateMinValueSequence(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Minvalue, comments), minValue);

        [ExcludeFromCodeCoverage]
        internal SqlMinValueSequence CreateMinValueSequence(SqlKeyword minvalue, SqlSequenceGeneratorMinValue minValue)
            => new SqlMinValueSequence(minvalue, minValue);
    }
}
