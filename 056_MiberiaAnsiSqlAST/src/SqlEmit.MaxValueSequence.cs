/*
 * Builds a SqlMaxValueSequence by pairing a Maxvalue keyword, created with the given comments,
 * with the required maximum value node. The public method only adds the keyword and forwards to
 * CreateMaxValueSequence.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlMaxValueSequence MaxValueSequence(SqlSequenceGeneratorMaxValue generatorMaxValue, Comments comments = default) => CreateMaxValueSequence(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Maxvalue, comments), generatorMaxValue);

        [ExcludeFromCodeCoverage]
        internal SqlMaxValueSequence CreateMaxValueSequence(SqlKeyword maxvalue, SqlSequenceGeneratorMaxValue generatorMaxValue)
            => new SqlMaxValueSequence(maxvalue, generatorMaxValue);
    }
}
