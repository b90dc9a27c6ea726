/*
 * Wraps a signed numeric literal in a SqlSequenceGeneratorMaxValue. No keyword is added here;
 * MaxValueSequence supplies the Maxvalue keyword around this node.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlSequenceGeneratorMaxValue SequenceGeneratorMaxValue(SqlSignedNumericLiteral value) => CreateSequenceGeneratorMaxValue(value);

        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorMaxValue CreateSequenceGeneratorMaxValue(SqlSignedNumericLiteral value)
            => new SqlSequenceGeneratorMaxValue(value);
    }
}
