using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.BindableDatabase;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.Common.Replacers.Renaming;

[Export("SourceBindable", typeof(IExtensibleAstDelegate))]
public class SourceBindableNameReplacer : ReplaceAstDelegate<ISqlName, ISqlName, SourceBindableContext>
{
    private readonly IBindableDatabaseRegistry registry;

    [ImportingConstructor]
    public SourceBindableNameReplacer(IBindableDatabaseRegistry registry)
    {
        this.registry = registry;
    }

    /// <summary>
    /// Priority 100 orders this delegate among the others in the SourceBindable set.
    /// </summary>
    public override int Priority => 100;

    protected override bool IsApplicable(ISqlName node, SourceBindableContext context)
    {
        // Two-part names are never rewritten, because a two-part name has no database segment.
        var names = node.Names.Count();
        if (names == 1)
        {
            // A single name is only a database reference as the name of a
            // USE or CREATE DATABASE statement.
            var parent = context.Parent;
            return parent is ISqlUse or SqlCreateDatabase;
        }

        // 3-part `db.schema.table` shape. Only the leading database
        // segment is rewritten, preserving the `schema.table` tail.
        return names == 3 && IsDatabaseQualifiedThreePartName(node, context);
    }

    private bool IsDatabaseQualifiedThreePartName(ISqlName node, SourceBindableContext context)
    {
        var parent = context.Parent;

        // In a function call the name is a database reference unless it is
        // a column method callee.
        if (parent is SqlFunctionExpr or SqlTableValuedFunctionCall)
        {
            // A three-part name used as a column method callee is a column path, not a database.
            return !TableSourceScope.IsColumnMethodCallee(
                node, parent, context.GetParents(), registry.NameComparer);
        }

        // The UPDATE SET left-hand side is a column reference, never a
        // database.
        if ( parent is SqlUpdateSetElement)
        {
            return false;
        }

        // A qualified name expression is only taken inside a pivot IN item,
        // or inside another qualified name that does not name a callee.
        if (node is SqlQualifiedNameExprBase)
        {
            // A qualified name expression counts only in a pivot IN item, or nested in another
            // qualified name that is not a function callee.
            return parent is ISqlPivotInItem ||
                   (parent is SqlQualifiedNameExprBase && !QualifiesACallee(context.GetParents()));
        }

        // Qualified-name parent: the compound is a column or property
        // reference, not a database-qualified name.
        return parent is not ISqlQualifiedName;
    }

    // True when the grandparent is a function call.
    private static bool QualifiesACallee(Miberia.Common.Collections.ArrayList<Compound>.Array parents)
    {
        // The parent list starts at the direct parent, so index 1 is the grandparent.
        if (parents.Count <= 1)
        {
            return false;
        }
        var callParent = parents[1];
        return callParent is SqlFunctionExpr or SqlTableValuedFunctionCall;
    }

    protected override bool Replace(ISqlName node, SourceBindableContext ctx, out ISqlName result)
    {
        var cachedParts = node.Names.ToList();
        // Registering happens before the lookup so that the first sighting of a database name also
        // gets its token.
        registry.Register(cachedParts[0]);

        // Names rejected by Register, such as system databases, placeholders or composite names,
        // have no binding and stay as they are.
        if (!registry.TryGetSourceToken(cachedParts[0], out var token))
        {
            result = node;
            return false;
        }

        result = ReplaceLeadingSegment(node, token);
        return true;
    }

    // Rebuilds the name with its leading segment replaced by the token.
    private static ISqlName ReplaceLeadingSegment(ISqlName node, string token)
    {
        // The method recurses down the left side until it reaches the leading segment and keeps
        // every right-hand part.
        switch (node)
        {
            case SqlDotName dotName:
                return SqlEmit.Instance.DotName(
                    (SqlName)ReplaceLeadingSegment(dotName.Left, token),
                    dotName.Right);

            case SqlQualifiedNameExprBase qualified:
                return SqlEmit.Instance.QualifiedNameExpr(
                    (SqlExprName)ReplaceLeadingSegment(qualified.GetLeftPart(), token),
                    (SqlExprName)qualified.GetRightPart());

            case SqlExprName:
                return SqlEmit.Instance.SingleNameExpr(SqlEmit.Instance.Ident(token));

            default:
                return SqlEmit.Instance.SimpleName((SqlIdent)token);
        }
    }
}
