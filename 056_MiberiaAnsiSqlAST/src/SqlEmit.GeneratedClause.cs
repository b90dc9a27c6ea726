/*
 * Builds a SqlGeneratedClause. The Generated keyword is created with the comments, and
 * alwaysOrDefault becomes optional through Option.New. The required value comes last in the node,
 * although it is the first parameter of the public method.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlGeneratedClause GeneratedClause(SqlGeneratedClauseValue value, SqlAlwaysOrDefault alwaysOrDefault = null, Comments comments = default) => CreateGeneratedClause(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Generated, comments), Option.New<SqlAlwaysOrDefault>(alwaysOrDefault), value);

        [ExcludeFromCodeCoverage]
        internal SqlGeneratedClause CreateGeneratedClause(SqlKeyword generated, Option<SqlAlwaysOrDefault> alwaysOrDefault, SqlGeneratedClauseValue value)
            => new SqlGeneratedClause(generated, alwaysOrDefault, value);
    }
}
