/*
 * Builds a SqlConstraintNameDefinition. It creates the Constraint keyword with the supplied
 * comments and passes it, keyword first, with the given name to CreateConstraintNameDefinition.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlConstraintNameDefinition ConstraintNameDefinition(SqlName name, Comments comments = default) => CreateConstraintNameDefinition(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Constraint, comments), name);

        [ExcludeFromCodeCoverage]
        internal SqlConstraintNameDefinition CreateConstraintNameDefinition(SqlKeyword constraint, SqlName name)
            => new SqlConstraintNameDefinition(constraint, name);
    }
}
