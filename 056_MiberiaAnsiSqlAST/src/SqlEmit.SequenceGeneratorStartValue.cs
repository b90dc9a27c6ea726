/*
 * Wraps a signed numeric literal in a SqlSequenceGeneratorStartValue. No keyword is added here;
 * SequenceGeneratorStartWithOption supplies the Startt keyword and the optional With keyword.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlSequenceGeneratorStartValue SequenceGeneratorStartValue(SqlSignedNumericLiteral startValue) => CreateSequenceGeneratorStartValue(startValue);

        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorStartValue CreateSequenceGeneratorStartValue(SqlSignedNumericLiteral startValue)
            => new SqlSequenceGeneratorStartValue(startValue);
    }
}
