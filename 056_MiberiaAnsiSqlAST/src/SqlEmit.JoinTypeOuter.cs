/*
 * Builds an outer join type from a required join type keyword node and an optional OUTER keyword.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlJoinTypeOuter JoinTypeOuter(SqlOuterJoinTypeKeyword type, bool? outer = null, Comments comments = default)
    {
        // A null outer flag falls back to joinTypeOuterOuterDefaultValue, and only a true result
        // creates the OUTER keyword.
        return CreateJoinTypeOuter(type, (outer ?? joinTypeOuterOuterDefaultValue) ? Instance.Keyword(AST.Keyword.Outer, comments) : Option<SqlKeyword>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SqlJoinTypeOuter CreateJoinTypeOuter(SqlOuterJoinTypeKeyword type, Option<SqlKeyword> outer)
    {
        return new SqlJoinTypeOuter(type, outer);
    }
}
