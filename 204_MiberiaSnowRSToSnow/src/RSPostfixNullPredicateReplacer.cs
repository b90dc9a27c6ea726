/*
 * Turns PostgreSQL postfix NOTNULL and ISNULL predicates into the standard IS NOT NULL and IS NULL
 * options. A node with any other keyword is returned unchanged and marked with an issue.
 */
namespace Miberia.Snow.RSToSnow;

using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSPostfixNullPredicateReplacer : SingleReplaceAstDelegate<PgNullPredicateIsOrNotNull, SqlNullPredicateOption, RSToSnowContext>
{
    protected override SqlNullPredicateOption NewNode(PgNullPredicateIsOrNotNull node, RSToSnowContext ctx)
    {
        if (IsPostfixNotNull(node))
        {
            // NOTNULL becomes IS NOT NULL by supplying the NOT keyword.
            return Sql.NullPredicateIsNotNull(not: Sql.NotKeyword());
        }
        else if (IsPostfixIsNull(node))
        {
            // ISNULL uses the same factory with no NOT keyword, which yields IS NULL.
            return Sql.NullPredicateIsNotNull(not: null);
        }

        // Reached for any keyword other than NOTNULL or ISNULL; the original node is kept and
        // decorated with PostfixNullPredicateNotSupported.
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.PostfixNullPredicateNotSupported);

        return node;
    }

    private static bool IsPostfixIsNull(PgNullPredicateIsOrNotNull node) => node.PredicateIsOrNot.Kind == Miberia.Pg.Sql.Ast.Keyword.Isnull;

    private static bool IsPostfixNotNull(PgNullPredicateIsOrNotNull node) => node.PredicateIsOrNot.Kind == Miberia.Pg.Sql.Ast.Keyword.Notnull;
}
