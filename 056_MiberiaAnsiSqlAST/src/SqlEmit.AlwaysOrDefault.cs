/*
 * Wraps a choice between a keyword and a by-default node in a SqlAlwaysOrDefault. The public
 * AlwaysOrDefault forwards to CreateAlwaysOrDefault, which calls the constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlAlwaysOrDefault AlwaysOrDefault(Choice<SqlKeyword, SqlByDefault> value) => CreateAlwaysOrDefault(value);

        [ExcludeFromCodeCoverage]
        internal SqlAlwaysOrDefault CreateAlwaysOrDefault(Choice<SqlKeyword, SqlByDefault> value)
            => new SqlAlwaysOrDefault(value);
    }
}
