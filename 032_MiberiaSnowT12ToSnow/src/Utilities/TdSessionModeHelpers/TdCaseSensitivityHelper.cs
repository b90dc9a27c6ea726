/*
 * Decides whether a Teradata string expression or comparison should be case sensitive, and
 * rewrites an operand to match. GetExprCaseSensitivity first drops non-string expressions through
 * IsStringTypeOrCaseSpecific. It then reads an explicit specification from a case-specific node, a
 * cast decoration, or the named column symbol's constraints, and falls back to the session mode
 * when the result is Default. GetComparisonCaseSensitivity merges the results for both sides.
 * Types are resolved through TdTypeSolver and the context's symbol resolver, with one retry on a
 * substituted select alias. ApplyCaseSensitivityToExpr turns the chosen value into an RTRIM or
 * UPPER-plus-RTRIM wrapper.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Enums;
using Miberia.Snow.Common.Interfaces.CaseSensitivity;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Constants;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;

namespace Miberia.Snow.T12ToSnow.Utilities.TdSessionModeHelpers;

[Export]
public class TdCaseSensitivityHelper : ICaseSensitivityHelper
{
    /// <summary>
    /// Imported with AllowDefault, so this can be null; GetExprCaseSensitivity reads SessionMode
    /// from it, when present, whenever the specification comes back Default.
    /// </summary>
    private readonly TdSessionModeConversionService TdSessionModeConversionService;

    /// <summary>
    /// MEF builds the helper through this constructor, and the import is allowed to be missing, so
    /// the field may hold null.
    /// </summary>
    [ImportingConstructor]
    public TdCaseSensitivityHelper(
        [Import(AllowDefault = true)] TdSessionModeConversionService tdSessionModeConversionService)
    {
        TdSessionModeConversionService = tdSessionModeConversionService;
    }

    /// <summary>
    /// If the expression is not a string type, return NotSpecified. <br/>
    /// If the expression by itself has case specification explicitly, return it. <br/>
    /// If the expression is a named expression with column constraint, return case specification accordingly.
    /// Otherwise, return the default of the session mode.
    /// </summary>
    public CaseSensitivityEnum GetExprCaseSensitivity(SqlExpr expr, ToSnowContext ctx)
    {
        // This is a hard cast, so passing any other ToSnowContext type throws
        // InvalidCastException.
        var replacerContext = (T12ToSnowReplacerContext)ctx;

        // Non-string expressions, such as a column with a date format decoration, return
        // NotSpecified before any constraint lookup or session fallback.
        if (!IsExprStringType(expr, replacerContext))
        {
            return CaseSensitivityEnum.NotSpecified;
        }

        // Only a node that is neither a case-specific node nor a cast specification is looked up
        // as a column symbol, by its non-top-level name.
        var caseSpecification = expr switch
        {
            TdExprCaseSpecific castNode => GetCastCaseSpecification(castNode),
            SqlCastSpecification castNode => GetCastSpecificationCaseSpecification(castNode, replacerContext),
            _ => GetConstraintCaseSpecification(NamingUtils.GetNonTopLevelObjectName(expr), replacerContext)
        };

        // Only Default is replaced. An ANSI session gives CaseSensitive. Any other mode, or a null
        // service (the ?. yields null, which falls to the discard), gives NotCaseSensitive.
        return caseSpecification switch
        {
            CaseSensitivityEnum.Default => TdSessionModeConversionService?.SessionMode switch
            {
                TdSessionMode.Ansi => CaseSensitivityEnum.CaseSensitive,
                _ => CaseSensitivityEnum.NotCaseSensitive
            },
            _ => caseSpecification
        };
    }

    /// <summary>
    /// Gets the appropriate case sensitivity for a comparison between two expressions.
    /// Returns NotSpecified if either expression is a known non-string type.
    /// </summary>
    public CaseSensitivityEnum GetComparisonCaseSensitivity(SqlExpr left, SqlExpr right, ToSnowContext ctx)
    {
        // Unresolved types are not known non-string, so such operands still reach the per-side
        // evaluation.
        if (IsKnownNonStringType(left, ctx) || IsKnownNonStringType(right, ctx))
        {
            return CaseSensitivityEnum.NotSpecified;
        }

        var leftCaseSensitivity = GetExprCaseSensitivity(left, ctx);
        var rightCaseSensitivity = GetExprCaseSensitivity(right, ctx);

        // An explicit side wins. Example: NotSpecified and NotCaseSensitive give NotCaseSensitive;
        // NotCaseSensitive and CaseSensitive give CaseSensitive; CaseSensitive on the left is kept
        // whatever the right is.
        return leftCaseSensitivity switch
        {
            CaseSensitivityEnum.NotSpecified => rightCaseSensitivity,
            CaseSensitivityEnum.NotCaseSensitive => rightCaseSensitivity == CaseSensitivityEnum.NotSpecified ? leftCaseSensitivity : rightCaseSensitivity,
            _ => leftCaseSensitivity
        };
    }

    /// <summary>
    /// Applies case sensitivity transformation to a single operand expression.
    /// </summary>
    /// <param name="expr">The expression to transform.</param>
    /// <param name="caseSensitivity">The case sensitivity to apply.</param>
    /// <returns>Transformed expression.</returns>
    public SqlExpr ApplyCaseSensitivityToExpr(SqlExpr expr, CaseSensitivityEnum caseSensitivity)
    {
        // Enum values not listed here, such as the collate variants, fall to the discard and come
        // back unchanged.
        return caseSensitivity switch
        {
            CaseSensitivityEnum.NotSpecified => expr,
            CaseSensitivityEnum.Default => expr,
            CaseSensitivityEnum.CaseSensitive => CaseSensitivityUtils.ApplyRTrim(expr),
            CaseSensitivityEnum.NotCaseSensitive => CaseSensitivityUtils.ApplyUpperAndRtrim(expr),
            _ => expr
        };
    }

    /// <summary>
    /// Determines if an expression is a string type.
    /// </summary>
    public bool IsExprStringType(SqlExpr expr, ToSnowContext ctx)
    {
        return IsStringTypeOrCaseSpecific(expr, ctx);
    }

    internal static bool IsStringTypeOrCaseSpecific(SqlExpr expr, ToSnowContext ctx)
    {
        // A date column format decoration makes the expression non-string even if its type would
        // resolve as Character.
        if (TdDecorations.GetDateColumnFormat(expr, ctx.ItemInstance) != null)
        {
            return false;
        }

        // A case-specific node counts as a string whatever its operand's type.
        if (expr is TdExprCaseSpecific)
        {
            return true;
        }

        var exprType = ResolveExprType(expr, ctx);

        if (exprType == SqlType.Character)
        {
            return true;
        }

        // Reached only when the type is not Character, including when it could not be resolved.
        return IsUnresolvedCharacterLocal(expr, ctx);
    }

    internal static bool IsKnownNonStringType(SqlExpr expr, ToSnowContext ctx)
    {
        // This check runs before the date-format check here, so a case-specific node is never
        // reported as known non-string, even when it carries a date format.
        if (expr is TdExprCaseSpecific)
        {
            return false;
        }

        if (TdDecorations.GetDateColumnFormat(expr, ctx.ItemInstance) != null)
        {
            return true;
        }

        var exprType = ResolveExprType(expr, ctx);
        // A null type is unknown, so an expression can be neither a string nor a known non-string.
        return exprType != null && exprType != SqlType.Character;
    }

    private static SqlType? ResolveExprType(SqlExpr expr, ToSnowContext ctx)
    {
        var exprType = SolveExprType(expr, ctx);
        if (exprType != null)
        {
            return exprType;
        }

        // Alias substitution needs the replacer context, so plain contexts stop after the first
        // attempt.
        if (ctx is not T12ToSnowReplacerContext replacerContext)
        {
            return null;
        }

        var substituted = CastSpecificationUtils.SubstituteNamedSelectAlias(expr, replacerContext);

        // A null result or the same instance means nothing was substituted, and solving again
        // would repeat the failed attempt.
        if (substituted is null || ReferenceEquals(substituted, expr))
        {
            return null;
        }

        return SolveExprType(substituted, ctx);
    }

    private static SqlType? SolveExprType(SqlExpr expr, ToSnowContext ctx)
    {
        // Symbols are looked up lazily through ctx.SymbolResolver. The ?. returns null when the
        // solver finds no type.
        return TdTypeSolver.Instance.GetType(
                expr,
                key => ctx.SymbolResolver.GetSymbol(key))?
            .Value;
    }

    private static bool IsUnresolvedCharacterLocal(SqlExpr expr, ToSnowContext ctx)
    {
        // Only a bare name, or a host parameter whose identifier is a bare name, can be a local.
        var localNameExpr = expr switch
        {
            SqlSingleNameExpr single => single,
            SqlHostParameterName { Identifier: SqlSingleNameExpr single } => single,
            _ => null
        };

        if (localNameExpr is null)
        {
            return false;
        }

        if (!TdDecorations.IsSnowScriptCharacterLocal(localNameExpr, ctx.ItemInstance))
        {
            return false;
        }

        // A local counts as a string only while its type stays unresolved, because a resolved
        // Character type has already returned true.
        return ResolveExprType(expr, ctx) == null;
    }

    private static CaseSensitivityEnum GetConstraintCaseSpecification(string name, T12ToSnowReplacerContext ctx)
    {
        // A missing symbol, or one that is not a column, becomes null and ends in Default.
        var symbol = ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(name)) as IColumnSymbol;

        if (symbol?.ColumnConstraintTypes != null)
        {
            // Constraints are stored as full type-name strings. The case-specific constraint is
            // checked first, so it wins if both are present.
            if (symbol.ColumnConstraintTypes.Contains(typeof(TdCaseSpecificColumnConstraint).FullName))
            {
                return CaseSensitivityEnum.CaseSensitive;
            }
            if (symbol.ColumnConstraintTypes.Contains(typeof(TdNotCaseSpecificColumnConstraint).FullName))
            {
                return CaseSensitivityEnum.NotCaseSensitive;
            }
        }

        // Default is replaced by the session mode in GetExprCaseSensitivity.
        return CaseSensitivityEnum.Default;
    }

    private static CaseSensitivityEnum GetCastSpecificationCaseSpecification(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        return node.GetCaseSensitivity(ctx.ItemInstance);
    }

    private static CaseSensitivityEnum GetCastCaseSpecification(TdExprCaseSpecific expr)
    {
        var notKeyword = expr.CaseSpecific.Not;
        // A present Not keyword means NotCaseSensitive. Its absence means CaseSensitive.
        return notKeyword.HasValue ? CaseSensitivityEnum.NotCaseSensitive : CaseSensitivityEnum.CaseSensitive;
    }
}
