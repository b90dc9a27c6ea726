/*
 * Wraps a signed numeric literal in a SqlSequenceGeneratorIncrement. No keyword is added here; the
 * Increment keyword and the optional By keyword are built by SequenceGeneratorIncrementByOption.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlSequenceGeneratorIncrement SequenceGeneratorIncrement(SqlSignedNumericLiteral incrementValue) => CreateSequenceGeneratorIncrement(incrementValue);

        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorIncrement CreateSequenceGeneratorIncrement(SqlSignedNumericLiteral incrementValue)
            => new SqlSequenceGeneratorIncrement(incrementValue);
    }
}
