/*
 * Rewrites a LIKE node from the T12 AST into a Snow expression, and is registered through
 * composition as an AST delegate. NewNode picks one of three paths: a SELECT subquery on the
 * right, a quantified LIKE (ANY, SOME, ALL), or a plain LIKE. Each path then branches on the
 * conversion service's UseCollateForCaseSpecification flag. Case sensitivity is read per node
 * through TdDecorations on ctx.ItemInstance. Without collate, case-insensitive matches become
 * ILIKE and case-specific ones stay LIKE. Shapes the code does not handle are returned as the
 * original node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Enums;
using Miberia.Snow.Common.Utils;
using System.ComponentModel.Composition;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.Snow.T12ToSnow.Utilities.TdSessionModeHelpers;
using Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// The three helpers arrive through the importing constructor when composition builds this
    /// delegate for the "T12-&gt;SqlSnow" contract.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdLikeExpressionReplacer : TdSingleReplaceAstDelegate<SqlLikeExpression, SqlExpr, T12ToSnowReplacerContext>
    {
        private readonly TdCaseSensitivityReplacerHelper tdCaseSensitivityReplacerHelper;
        private readonly TdSessionModeDecorationsHelper tdSessionModeDecorationsHelper;
        private readonly TdSessionModeConversionService TdSessionModeConversionService;

        [ImportingConstructor]
        public TdLikeExpressionReplacer(
            TdCaseSensitivityReplacerHelper tdCaseSensitivityReplacerHelper,
            TdSessionModeDecorationsHelper tdSessionModeDecorationsHelper,
            TdSessionModeConversionService tdSessionModeConversionService)
        {
            this.tdCaseSensitivityReplacerHelper = tdCaseSensitivityReplacerHelper;
            this.tdSessionModeDecorationsHelper = tdSessionModeDecorationsHelper;
            this.TdSessionModeConversionService = tdSessionModeConversionService;
        }

        protected override SqlExpr NewNode(SqlLikeExpression node, T12ToSnowReplacerContext ctx)
        {
            // The subquery check runs before any operand trimming, so the subquery path works on
            // the untrimmed node.Left and node.Right.
            var subQuery = CommonUtils.GetSingleInnerExpr(node.Right) as SqlSubQuery;
            if (subQuery != null && subQuery.QueryExpression is SqlSelect)
                return ProcessLikeSubQuery(node, ctx);

            // Both operands are computed here, but the quantified path uses only the trimmed left;
            // its pattern list is taken again from node.Right.
            var leftExpression = this.GetEffectiveLeft(node, ctx);
            var rightExpression = this.GetEffectiveRight(node, ctx);

            //Quantified 
            if (node is TdLikeQuantified nodeQuantified)
            {
                return ProcessLikeQuantified(leftExpression, node, nodeQuantified, ctx);
            }

            return ProcessLike(leftExpression, rightExpression, node, ctx);
        }

        protected override void BeforeChildren(SqlLikeExpression node, T12ToSnowReplacerContext ctx)
        {
            // Adds session-mode decorations for this LIKE; the Process methods later look up case
            // sensitivity for the same node through TdDecorations.
            this.tdSessionModeDecorationsHelper.AddDecorationForLike(node, ctx);
        }

        private SqlExpr ProcessLikeSubQuery(SqlLikeExpression node, T12ToSnowReplacerContext ctx)
        {
            if (!this.TdSessionModeConversionService.UseCollateForCaseSpecification)
                return ProcessLikeSubQueryWithoutCollate(node, ctx);
            else return ProcessLikeSubQueryWithCollate(node, ctx);
        }

        private SqlExpr ProcessLikeSubQueryWithoutCollate(SqlLikeExpression node, T12ToSnowReplacerContext ctx)
        {
            // The left side may be a tuple, and each element is paired by index with one case
            // sensitivity. For example, (a, b) LIKE ANY (SELECT ...) needs exactly two entries,
            // and a count mismatch leaves the node untouched.
            var leftExpressions = CommonUtils.GetExpressions(node.Left);
            List<CaseSensitivityEnum> caseSensitivities = TdDecorations.GetCaseSensitivities(node, ctx.ItemInstance);

            if (leftExpressions.Count != caseSensitivities.Count)
                return node;
            var newLeftExpressions = caseSensitivities
                .Select((cs, i) => tdCaseSensitivityReplacerHelper.ReplaceSingleExpr(leftExpressions[i], cs, ctx))
                .ToList();

            // A single element is used bare; two or more are rebuilt into a parenthesized comma
            // list so the tuple shape survives.
            SqlExpr newLeftExpr = newLeftExpressions.Count == 1
                ? newLeftExpressions[0]
                : Sql.ParenthesizedExpr((Sequence<SqlExpr, SqlComma>)newLeftExpressions);

            // A non-quantified LIKE keeps its NOT and subquery but is rebuilt with no escape
            // specifier.
            if (node is not TdLikeQuantified nodeQuantfied)
                return node.Copy(
                     left: newLeftExpr,
                     @not: node.Not,
                     right: node.Right,
                     escapeSpecifier: null,
                     trackerTokenSource: ctx);
            // SOME is normalized to ANY, while ALL and ANY pass through as they are.
            var quantifier = 
                nodeQuantfied.Alias.Kind == Keyword.Some
                ? Sql.QuantifierAlias(Quantifier.Any)
                : nodeQuantfied.Alias;

            // The quantified LIKE is built with not: null so that NOT, when present, wraps the
            // whole expression instead.
            SqlExpr newTdLikeQuantified = Td.LikeQuantified(
                left: newLeftExpr,
                alias: quantifier,
                right: (nodeQuantfied.Right),
                not: null,
                escapeSpecifier: null);

            Option<SqlNotKeywordBase> notKeyword = nodeQuantfied.Not;
            if (notKeyword.HasValue)
                return Sql.Not(newTdLikeQuantified);

            return newTdLikeQuantified;
        }

        private SqlExpr ProcessLikeSubQueryWithCollate(SqlLikeExpression node, T12ToSnowReplacerContext ctx)
        {
            // With collate enabled, a LIKE against a subquery is left as it was.
            return node;
        }

        private SqlExpr GetEffectiveLeft(SqlLikeExpression node, T12ToSnowReplacerContext ctx)
        {
            // The RTrim wrapper is added only when the operand names a symbol whose type is CHAR,
            // because fixed-length CHAR values carry trailing pad blanks. An unresolved name or
            // any other type leaves the operand unchanged.
            var name = node.Left.GetNonTopLevelObjectName();
            var symbol = ctx.GetSymbol<ISqlTypeSymbol>(name);
            if (symbol is not null && symbol.Type == SqlType.Char)
                return CaseSensitivityUtils.ApplyRTrim(node.Left);
            return node.Left;
        }

        private SqlExpr GetEffectiveRight(SqlLikeExpression node, T12ToSnowReplacerContext ctx)
        {
            var name = node.Right.GetNonTopLevelObjectName();
            var symbol = ctx.GetSymbol<ISqlTypeSymbol>(name);
            if (symbol is not null && symbol.Type == SqlType.Char)
                return CaseSensitivityUtils.ApplyRTrim(node.Right);
            return node.Right;
        }
        private SqlExpr ProcessLike(
            SqlExpr left, SqlExpr right, SqlLikeExpression node, T12ToSnowReplacerContext ctx)
        {

            if (!this.TdSessionModeConversionService.UseCollateForCaseSpecification)
                return ProcessWithoutCollate(left, right, node, ctx);
            return ProcessWithCollate(left, right, node, ctx);
        }

        private SqlExpr ProcessLikeQuantified(
            SqlExpr left, SqlLikeExpression node, TdLikeQuantified nodeQuantified, T12ToSnowReplacerContext ctx)
        {
            if (!this.TdSessionModeConversionService.UseCollateForCaseSpecification)
                return ProcessLikeQuantifiedWithoutCollate(left, node, nodeQuantified, ctx);
            else return ProcessLikeQuantifiedWithCollate(left, node, nodeQuantified, ctx);
        }

        private SqlExpr ProcessLikeQuantifiedWithCollate(
            SqlExpr left, SqlLikeExpression node, TdLikeQuantified nodeQuantified, T12ToSnowReplacerContext ctx)
        {
            var right = node.Right;
            SqlExpr result;
            // Only CaseSpecific keeps the quantified LIKE as is here; ForceCaseSpecific falls
            // through to the branches below.
            var cs = TdDecorations.GetCaseSensitivity(node, ctx.ItemInstance);
            var quantifier = nodeQuantified.Alias.Kind == Keyword.Some
                ? Sql.QuantifierAlias(Quantifier.Any)
                : nodeQuantified.Alias;

            if (cs == CaseSensitivityEnum.CaseSpecific)
            {

                result = Td.LikeQuantified(left, quantifier, right);
                var notKeyword = nodeQuantified.Not;
                if (notKeyword.HasValue)
                    return Sql.Not(result);

                return result;
            }

            //No case specific
            var noCaseSpecific = cs == CaseSensitivityEnum.ForceNotCaseSpecific;

            // For ANY, ForceNotCaseSpecific keeps LIKE ANY, and any other sensitivity becomes
            // ILIKE ANY carrying the quantifier.
            if (quantifier.Kind == Keyword.Any)
            {
                result = noCaseSpecific
                    ? Td.LikeQuantified(left, quantifier, right)
                    : Sql.ILikeExpression(left, right, alias: quantifier);

                var notKeyword = nodeQuantified.Not;
                if (notKeyword.HasValue)
                    result = Sql.Not(result);
                return result;
            }

            // For ALL with ForceNotCaseSpecific, the quantified LIKE is kept and NOT wraps it.
            if (noCaseSpecific)
            {
                result = Td.LikeQuantified(left, quantifier, right);
                var notKeyword = nodeQuantified.Not;
                if (notKeyword.HasValue)
                    result = Sql.Not(result);
                return result;
            }

            // The remaining ALL cases expand into one ILIKE per pattern joined by AND. For
            // example, x LIKE ALL ('a%', '%b') becomes x ILIKE 'a%' AND x ILIKE '%b'. A right side
            // that is not a parenthesized list is returned unchanged.
            if (node.Right is not SqlParenthesizedExpr seq)
                return node;

            // Here NOT is passed into every ILIKE rather than wrapping the AND chain.
            result = Sql.ILikeExpression(left, seq.Expr.First, node.Not.GetValueOrDefault());
            foreach (SqlExpr expr in seq.Expr.Skip(1))
                result = Sql.And(result, Sql.ILikeExpression(left, expr, node.Not.GetValueOrDefault()));

            return result;
        }

        private SqlExpr ProcessLikeQuantifiedWithoutCollate(
            SqlExpr left, SqlLikeExpression node, TdLikeQuantified nodeQuantified, T12ToSnowReplacerContext ctx)
        {
            SqlExpr result;
            // In the like-collate case, the quantifier is expanded into plain LIKEs: ALL joins
            // them with AND, and ANY or SOME joins them with OR. For example, x LIKE ANY ('a%',
            // 'b%') becomes x LIKE 'a%' OR x LIKE 'b%'.
            if (CollationUtils.IsLikeCollate(node, ctx))
            {
                if (node.Right is not SqlParenthesizedExpr expr2)
                    return node;
                var exprs = expr2.Expr;
                result = Sql.LikeExpression(left, exprs[0], node.Not.GetValueOrDefault());

                for (int i = 1; i < exprs.Count; i++)
                {
                    if (nodeQuantified.Alias.Kind == Keyword.All)
                        result = Sql.And(result, Sql.LikeExpression(left, exprs[i], node.Not.GetValueOrDefault()));
                    else result = Sql.Or(result, Sql.LikeExpression(left, exprs[i], node.Not.GetValueOrDefault()));
                }
                return result;
            }

            // Case sensitivity is read only after the collate shortcut, since that shortcut
            // ignores it.
            var cs = TdDecorations.GetCaseSensitivity(node, ctx.ItemInstance);

            SqlQuantifierAlias quantifier = nodeQuantified.Alias.Kind == Keyword.Some
                ? Sql.QuantifierAlias(Quantifier.Any)
                : nodeQuantified.Alias;
            


            if (quantifier.Kind == Keyword.Any)
            {
                // For ANY, only ForceCaseSpecific keeps LIKE ANY; every other sensitivity becomes
                // ILIKE ANY, and NOT wraps the result.
                result = cs != CaseSensitivityEnum.ForceCaseSpecific
                ? Sql.ILikeExpression(left, node.Right, alias: quantifier)
                : Td.LikeQuantified(left, quantifier, node.Right);

                result = node.Not.HasValue
                ? Sql.Not(result) : result;
                return result;
            }
            
            // An ALL that is forced case-specific keeps the quantified LIKE form.
            if (cs == CaseSensitivityEnum.ForceCaseSpecific)
            {
                result = Td.LikeQuantified(left, quantifier, node.Right);
                result = node.Not.HasValue
                    ? Sql.Not(result) : result;
                return result;
            }

            // Any other ALL becomes an AND chain of ILIKEs over the parenthesized patterns, with
            // NOT applied to each one. A non-list right side leaves the node unchanged.
            if (node.Right is not SqlParenthesizedExpr expr)
                return node;

            result = Sql.ILikeExpression(left, expr.Expr.First, node.Not.GetValueOrDefault());
            foreach (var newExpr in expr.Expr.Skip(1))
            {
                result = Sql.And(result, Sql.ILikeExpression(left, newExpr, node.Not.GetValueOrDefault()));
            }
            return result;
        }

        private SqlExpr ProcessWithCollate(SqlExpr left, SqlExpr right, SqlLikeExpression node, T12ToSnowReplacerContext ctx)
        {

            var caseSensitivity = TdDecorations.GetCaseSensitivity(node, ctx.ItemInstance);
            // The helper rewrites both operands from the decorated case sensitivity, and the LIKE
            // itself is kept. The copy drops the escape specifier.
            var (newLeft, newRight) = this.tdCaseSensitivityReplacerHelper
                .ReplaceComparisonOperands(left, right, caseSensitivity, ctx);

            return node.Copy(
                left: newLeft,
                @not: node.Not,
                right: newRight,
                escapeSpecifier: null,
                trackerTokenSource: ctx);
        }

        private SqlExpr ProcessWithoutCollate(SqlExpr left, SqlExpr right, SqlLikeExpression node, T12ToSnowReplacerContext ctx)
        {
            var caseSensitivity = TdDecorations.GetCaseSensitivity(node, ctx.ItemInstance);
            // Unlike the collate path, this path carries the original escape specifier into the
            // rebuilt expression.
            SqlEscapeSpecifier escapeSpecifier = node.EscapeSpecifier.Value;

            // Only ForceCaseSpecific stays a plain LIKE; CaseSpecific and every other value fall
            // through to ILIKE.
            if (caseSensitivity == CaseSensitivityEnum.ForceCaseSpecific)
            {
                return Sql.LikeExpression(
                    left, right, node.Not.GetValueOrDefault(), escapeSpecifier);
            }
            return Sql.ILikeExpression(
                left, right, node.Not.GetValueOrDefault(), escapeSpecifier: escapeSpecifier);
            
        }
    }
}
