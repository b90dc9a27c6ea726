/*
 * Wraps a signed numeric literal in a SqlSequenceGeneratorMinValue. No keyword is added here;
 * MinValueSequence supplies the Minvalue keyword around this node.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlSequenceGeneratorMinValue SequenceGeneratorMinValue(SqlSignedNumericLiteral value) => CreateSequenceGeneratorMinValue(value);

        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorMinValue CreateSequenceGeneratorMinValue(SqlSignedNumericLiteral value)
            => new SqlSequenceGeneratorMinValue(value);
    }
}
