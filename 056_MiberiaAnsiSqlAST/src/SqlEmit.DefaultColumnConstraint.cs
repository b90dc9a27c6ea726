/*
 * Builds a default column constraint from an optional constraint name and a default clause. The
 * public method fills in what the caller leaves out and then calls the internal creator, which
 * calls the constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlDefaultColumnConstraint DefaultColumnConstraint(SqlConstraintNameDefinition nameDefinition = null, SqlDefaultClause defaultClause = null)
        {
            var nameDef = Option.New<SqlConstraintNameDefinition>(nameDefinition);
            // A null default clause is replaced by the result of Instance.DefaultClause(), so the
            // caller may omit it entirely.
            var defaultClauseDef = defaultClause ?? Instance.DefaultClause();
            return CreateDefaultColumnConstraint(nameDef, defaultClauseDef);
        }

        [ExcludeFromCodeCoverage]
        internal SqlDefaultColumnConstraint CreateDefaultColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlDefaultClause defaultClause)
            => new SqlDefaultColumnConstraint(nameDefinition, defaultClause);
    }
}
