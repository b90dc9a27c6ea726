/*
 * Rewrites a character cast wrapped around a numeric picture FORMAT cast into a padded Varchar
 * expression that spells out a signed integer. The IsCastSignedDigitPictureToString and
 * IsRenderedByEnclosingCast predicates share the IsRendered checks;
 * TransformCastSignedDigitPictureToString then parses the picture and builds the output. Decisions
 * read the original cast from the context when one is present.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using Zenletia.Common.Tools;

namespace Miberia.Snow.T12ToSnow
{
    public static class CastSignedDigitPictureToString
    {
        public static bool IsRenderedByEnclosingCast(T12ToSnowReplacerContext ctx)
        {
            // Reports true only when the nearest enclosing cast itself passes IsRendered.
            var enclosing = TdFormatCastConsumer.EnclosingCastSpecification(ctx);
            return enclosing is not null && IsRendered(enclosing, ctx);
        }

        public static bool IsCastSignedDigitPictureToString(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
        {
            // Checking the original cast rather than node means rewrites already applied to node's
            // children cannot change the decision.
            return IsRendered(OriginalCast(node, ctx), ctx);
        }

        public static SqlExpr TransformCastSignedDigitPictureToString(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
        {
            var format = FormatOperand(OriginalCast(node, ctx));
            // With no inner format cast, or a picture that fails to parse, picture stays null and
            // node is returned unchanged.
            TdNumericPicture? picture = format is null ? null : TdNumericPicture.Parse(CastSpecificationUtils.ObtainCastFormat(format));
            if (picture is null)
            {
                return node;
            }

            SqlExpr expr = TdNumericPictureEmitter.BuildSignedInteger(node.CastOperand.Operand.Value1, picture);
            // Pads the built integer text to the string target's width before it is registered as
            // Varchar.
            expr = CastSpecificationUtils.GetStringCastToLeftOrRpad(node, expr, ctx);
            return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Varchar, ctx, ref expr);
        }

        private static bool IsRendered(SqlCastSpecification characterCast, T12ToSnowReplacerContext ctx)
        {
            // Rejects targets that are not plain type targets, targets carrying column attributes,
            // and targets with no string width.
            if (characterCast.Target is not SqlCastTargetType targetType ||
                targetType is TdCastTargetType { ColumnAttributes: { Count: > 0 } } ||
                CastSpecificationUtils.GetStringTargetWidth(characterCast) is null)
            {
                return false;
            }

            var format = FormatOperand(characterCast);
            if (format is null || !CastSpecificationUtils.IsTargetFormat(format.Target) ||
                !TdNumericPictureEmitter.CanBuildSignedInteger(TdNumericPicture.Parse(CastSpecificationUtils.ObtainCastFormat(format))))
            {
                return false;
            }

            // The formatted operand must be a bare name, as in CAST(CAST(col AS FORMAT ...) AS
            // CHAR(5)).
            if (Unparenthesize(CastSpecificationUtils.ObtainCastOperandExpr(format)) is not SqlExprName)
            {
                return false;
            }

            var type = CastSpecificationUtils.GetTypeCasts(format, ctx);
            return type is SqlType.Character or SqlType.String ||
                   Mappings.IntegerTypes.Contains(type);
        }

        private static SqlCastSpecification? FormatOperand(SqlCastSpecification characterCast)
        {
            return Unparenthesize(CastSpecificationUtils.ObtainCastOperandExpr(characterCast)) as SqlCastSpecification;
        }

        private static SqlExpr Unparenthesize(SqlExpr expr)
        {
            // Unwraps only single-expression parentheses: ((x)) becomes x, but a two-item list
            // stays wrapped.
            while (expr is SqlParenthesizedExpr paren && paren.Expr is { Count: 1 })
            {
                expr = paren.Expr.First;
            }

            return expr;
        }

        private static SqlCastSpecification OriginalCast(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
        {
            return ctx.OriginalNode is SqlCastSpecification original ? original : node;
        }

        private static readonly TdMappings Mappings = new();
    }

}
