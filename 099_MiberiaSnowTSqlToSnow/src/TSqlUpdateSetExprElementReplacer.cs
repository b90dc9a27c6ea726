using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Update;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.Transact.Sql.Ast.Operator;


namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Exported under both pipelines so the same set-element rewrite applies to Sybase and T-SQL input.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlUpdateSetExprElementReplacer : TSqlSingleReplaceAstDelegate<TSqlUpdateSetExprElement, SqlUpdateSetExprElement, TSqlToSnowContext>
{
    // Plain `=` assignments are qualified with a bare target alias when one is decorated,
    // or get their value converted for the target column. Compound assignments
    // (+= -= *= /= %=) are expanded into `name = name <op> expr`; any other operator
    // leaves the element unchanged.
    protected override SqlUpdateSetExprElement NewNode(TSqlUpdateSetExprElement node, TSqlToSnowContext ctx)
    {
        // Plain assignments never reach the compound switch below; they return from this block in
        // every case.
        if (node.AssignmentOperator.Kind == Operator.Assignment)
        {
            // A target written with a bare table alias needs the assignment qualified with it.
            var bareTargetAlias = TSqlDecorations.GetDecorationForBareTargetAlias(node, ctx.ItemInstance);
            // Alias qualification takes precedence and already applies the bit-to-character
            // wrapping, so the conversion step below is skipped for it.
            if (bareTargetAlias != null)
            {
                return QualifyAssignmentWithBareTargetAlias(node, bareTargetAlias, ctx);
            }

            // Conversions need the original T-SQL expression; without an original node the element
            // is returned as is.
            if (ctx.OriginalNode is TSqlUpdateSetExprElement original)
            {
                var convertedExpr = TSqlXmlImplicitConversion.WrapTransformedValue(node.Expr, original.Expr, ctx);
                convertedExpr = WrapBitStoredIntoCharacterColumn(convertedExpr, ctx);
                // Reference comparison: a new element is built only when a wrapper actually
                // changed the expression, otherwise the node is reused.
                if (convertedExpr != node.Expr)
                {
                    return Sql.UpdateSetExprElement(Sql.Eql(node.Name.ToNameExpr(), convertedExpr));
                }
            }
            return node;
        }

        // Used both as the assigned column and as the left operand, e.g. `x *= 2` becomes `x = x *
        // 2`.
        var leftHand = node.Name.ToNameExpr();
        // May be null; only the += branch consumes it, passing null-tolerant values so
        // string-versus-numeric plus semantics can be chosen.
        var target = ctx.OriginalNode as TSqlUpdateSetExprElement;

        return node.AssignmentOperator.Kind switch
        {
            Operator.AddAssignment => Sql.UpdateSetExprElement(Sql.Eql(
                leftHand,
                TSqlPlusSemantics.BuildAddAssignment(target?.Name.ToNameExpr(), leftHand, target?.Expr, node.Expr, ctx, EwiProcessor))),
            Operator.SubtractAssignment => Sql.UpdateSetExprElement(Sql.Eql(leftHand, Sql.Minus(leftHand, node.Expr))),
            Operator.MultiplyAssignment => Sql.UpdateSetExprElement(Sql.Eql(leftHand, Sql.Mult(leftHand, node.Expr))),
            Operator.DivideAssignment => Sql.UpdateSetExprElement(Sql.Eql(leftHand, Sql.Div(leftHand, node.Expr))),
            Operator.ModulusAssignment => Sql.UpdateSetExprElement(Sql.Eql(leftHand, Sql.Mod(leftHand, node.Expr))),
            _ => node
        };
    }

    private SqlUpdateSetExprElement QualifyAssignmentWithBareTargetAlias(
        TSqlUpdateSetExprElement node,
        BareTargetAliasInfo info,
        TSqlToSnowContext ctx)
    {
        var alias = info.Alias;
        // Names matching the alias itself or a FROM-clause source alias are left unqualified.
        var skipNames = new HashSet<string>(info.FromAliases, StringComparer.OrdinalIgnoreCase) { alias };
        // Only single-part names are qualified; names already dotted keep their existing
        // qualifier.
        SqlName newName = node.Name is SqlSimpleName simpleName && !skipNames.Contains(simpleName.GetName(NameFormat.MsUnquoted))
            ? PromoteToDotName(simpleName, alias, ctx)
            : node.Name;
        // The right side is qualified first, then wrapped, so the wrapper sees the final column
        // references.
        var newExpr = WrapBitStoredIntoCharacterColumn(QualifyRhsExpr(node.Expr, alias, skipNames, ctx), ctx);
        return node.Copy(newName, null, newExpr, ctx);
    }

    /// <summary>
    /// Wraps the rhs of an assignment according to the resolved type of the target column,
    /// so a bit value stored into a character column keeps its T-SQL rendering.
    /// </summary>
    private static SqlExpr WrapBitStoredIntoCharacterColumn(SqlExpr rhs, TSqlToSnowContext ctx)
    {
        // Without the original element the column type cannot be resolved, so the value passes
        // through unchanged.
        if (ctx.OriginalNode is not TSqlUpdateSetExprElement target)
        {
            return rhs;
        }

        // Resolve the column via its name expression.
        SqlSymbolType columnType = TSqlBitCharacterRendering.ResolveType(target.Name.ToNameExpr(), ctx);

        return TSqlBitCharacterRendering.WrapStoredValue(
            rhs, target.Expr, columnType, ctx);
    }

    /// <summary>
    /// Recursively rewrites unqualified <see cref="ISqlSingleNameExpr"/> leaves into
    /// qualified name expressions with the given alias qualifier, descending through binary
    /// operations. Bare names contained in <paramref name="skip"/> are left unqualified.
    /// </summary>
    private static SqlExpr QualifyRhsExpr(SqlExpr expr, string alias, HashSet<string> skip, ICopyTrackerTokenSource ctx) => expr switch
    {
        ISqlSingleNameExpr leaf when !skip.Contains(leaf.GetName(NameFormat.MsUnquoted)) =>
            PromoteToQualifiedNameExpr(leaf, alias, ctx),
        SqlBinaryOperation binary =>
            binary.Copy(QualifyRhsExpr(binary.Left, alias, skip, ctx), QualifyRhsExpr(binary.Right, alias, skip, ctx), ctx),
        _ => expr,
    };

    /// <summary>
    /// e.g. alias `t` and name `col` give `t.col`, with comments preceding `col` moved before
    /// `t.col`.
    /// </summary>
    private static SqlName PromoteToDotName(SqlSimpleName leaf, string alias, ICopyTrackerTokenSource ctx) =>
        WrapMovingAboveTrivia(
            leaf,
            stripped => (SqlName)Sql.DotName(Sql.SimpleName(alias), stripped),
            ctx);

    private static SqlExpr PromoteToQualifiedNameExpr(ISqlSingleNameExpr leaf, string alias, ICopyTrackerTokenSource ctx) =>
        WrapMovingAboveTrivia(
            (SqlExprName)leaf,
            stripped => (SqlExpr)Sql.QualifiedNameExpr(Sql.SingleNameExpr(alias), stripped),
            ctx);

    /// <summary>
    /// Used by <see cref="PromoteToDotName"/> and <see cref="PromoteToQualifiedNameExpr"/>:
    /// cuts the source node's comments, wraps the stripped node via the caller-supplied
    /// delegate, then attaches those comments to the wrapper.
    /// </summary>
    private static TOuter WrapMovingAboveTrivia<TLeaf, TOuter>(
        TLeaf leaf,
        Func<TLeaf, TOuter> wrap,
        ICopyTrackerTokenSource ctx)
        where TLeaf : Compound
        where TOuter : class, IAst
    {
        // Comments are cut before wrapping so they end up on the outer node once rather than
        // sitting inside the qualified name.
        var saved = CommentUtils.CutNodeComments(ref leaf, default(EmbeddedCommentsBehavior), false, ctx);
        var wrapped = wrap(leaf);
        return NodeCommentsUtils.AddOriginalComments(wrapped, saved, ctx);
    }
}
