using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Remove pg_catalog function name prefix.
/// <code>
/// SELECT pg_catalog.MYFUNC(4) FROM ATABLE
/// </code>
/// <code>
/// SELECT MYFUNC(4) FROM ATABLE
/// </code>
/// </summary>
/// <remarks>
/// There are some Pg queries where pg_catalog functions are called with schema names as prefix.Snow doesn't allow
/// schema qualified built-in function names.
/// Remove the schema prefixes so the built-in functions can be used without qualifications.
/// </remarks>
[Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class PgFunctionsNameExprReplacer : SingleReplaceAstDelegate<SqlQualifiedNameExpr, SqlExprName, PgToSnowContext>
{
    /// <summary>
    /// High priority so the prefix is dropped before other rules match on function names.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override void BeforeChildren(SqlQualifiedNameExpr node, PgToSnowContext ctx)
    {
        // the node would be nuked anyways.
        ctx.Visitor.SkipChildren(false);
        base.BeforeChildren(node, ctx);
    }

    protected override bool IsApplicable(SqlQualifiedNameExpr node, PgToSnowContext context)
    {
        // Only the name in function-call position is rewritten; a pg_catalog-qualified table or
        // column name is left as is.
        return IsPgCatalogFunction(node)
            && context.Parent is SqlFunctionExpr;
    }

    protected override SqlExprName NewNode(SqlQualifiedNameExpr node, PgToSnowContext ctx)
    {
        // Takes the name part as written in the source, without quotes, so "pg_catalog"."lower"
        // becomes LOWER.
        var nameWithoutQuotes = node
            .GetName(NameFormat.SimpleQualified)
            .RemoveQuotes();
        // Upper-cased with the invariant culture, so results do not vary by locale.
        var newName = nameWithoutQuotes.ToUpperInvariant();
        return Sql.SingleNameExpr(Sql.Ident(newName));
    }

    private static bool IsPgCatalogFunction(SqlQualifiedNameExpr node)
    {
        // Quotes are removed before comparing, so quoted and unquoted pg_catalog both match,
        // ignoring case.
        return node.Left.GetName(NameFormat.Name | NameFormat.Simple)
            .RemoveQuotes()
            .Equals("pg_catalog", StringComparison.OrdinalIgnoreCase);
    }
}
