/*
 * Decides how a cast with a FORMAT target is rewritten, based on the function call found among its
 * parents. EvaluateCastFormatParent reports when the enclosing call takes the value as is, and
 * then the cast is left unchanged. That happens for index and position, for LOCATE when the cast
 * is in its first or second argument, and for COALESCE with a numeric cast and a Varchar argument.
 * Otherwise TransformCastTypeToFormat rewrites integer operands through a numeric format picture
 * and tries time-of-day pictures for TIME and TIMESTAMP operands. Any other operand is kept bare
 * with a format-comment check. The public WillGetConvertedToString overloads expose the same
 * parent checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;

namespace Miberia.Snow.T12ToSnow;

public static class CastTypeToFormat
{
    /// <summary>
    /// Compared with the enclosing function's name while ignoring case.
    /// </summary>
    public static readonly string CoalesceFunctionName = "COALESCE";

    /// <summary>
    /// Enclosing functions in which the formatted cast is left as is. Matching ignores case, so
    /// INDEX and index both match.
    /// </summary>
    private static readonly HashSet<string> ImplicitConversionFunctions =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "index",
            "LOCATE",
            "position",
        };

    /// <summary>
    /// Names tested by the context-only WillGetConvertedToString overload; matching ignores case.
    /// </summary>
    private static readonly HashSet<string> ExplicitConversionFunctions =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "substr",
        };

    /// <summary>
    /// Uses the same decision that makes the transform leave the cast untouched, and discards the
    /// LOCATE warning flag.
    /// </summary>
    public static bool WillGetConvertedToString(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        return EvaluateCastFormatParent(node, ctx, out _);
    }

    /// <summary>
    /// Returns true when the cast should be left as is. For a function other than COALESCE, only
    /// names in the implicit set qualify. For LOCATE, only argument index 0 or 1 qualifies, and
    /// index 2 returns false but sets suppressLocateStartFormatWarning. COALESCE needs a numeric
    /// cast type and at least one argument solved as Varchar. No enclosing function, or a name that
    /// is not a single name, gives false.
    /// </summary>
    private static bool EvaluateCastFormatParent(
        SqlCastSpecification node,
        T12ToSnowReplacerContext ctx,
        out bool suppressLocateStartFormatWarning)
    {
        // Assigned before any early return so that the out parameter has a value on every path.
        suppressLocateStartFormatWarning = false;
        if (!TryGetParentSqlFunction(ctx, out SqlFunctionExpr function, out string functionName))
        {
            return false;
        }

        if (!functionName.Equals(CoalesceFunctionName, StringComparison.OrdinalIgnoreCase))
        {
            if (!ImplicitConversionFunctions.Contains(functionName))
            {
                return false;
            }
            if (functionName.Equals("LOCATE", StringComparison.OrdinalIgnoreCase))
            {
                // Example: in LOCATE(a, b, CAST(x AS FORMAT ...)) the cast sits at index 2, so it
                // is still rewritten, but with the warning suppressed. Index -1, from a wrong
                // argument count or no matching argument, returns false.
                int locateArgumentIndex = GetLocateArgumentIndex(function, ctx);
                if (locateArgumentIndex == 2)
                {
                    suppressLocateStartFormatWarning = true;
                    return false;
                }

                return locateArgumentIndex == 0 || locateArgumentIndex == 1;
            }
            return true;
        }

        var arguments = function.ArgumentList.Arguments;
        bool castTypeIsNumeric = CastSpecificationUtils.IsTypeNumeric(CastSpecificationUtils.GetTypeCasts(node, ctx));
        // Each COALESCE argument's type is solved through the context's symbol resolver, and one
        // Varchar match is enough.
        bool anyArgIsVarchar = arguments.Any(
            arg =>
            TdTypeSolver.Instance.GetType(
                                        arg,
                                        key => ctx.SymbolResolver.GetSymbol(key),
                                        null,
                                        false
            ) == SqlType.Varchar);
        return castTypeIsNumeric && anyArgIsVarchar;
    }

    private static bool TryGetParentSqlFunction(T12ToSnowReplacerContext ctx, out SqlFunctionExpr function, out string functionName)
    {
        functionName = string.Empty;
        // Takes the first SqlFunctionExpr among the context's parents; the name lookup then
        // decides whether it counts.
        function = ctx.GetParents().FirstOfType<SqlFunctionExpr>(ctx);
        return function != null && GetFunctionName(function, out functionName);
    }

    /// <summary>
    /// Returns the position of the argument that holds the cast, or -1 when the call has other than
    /// two or three arguments or no match is found. The first SqlArgumentBase among the parents is
    /// compared with each argument using ==.
    /// </summary>
    private static int GetLocateArgumentIndex(SqlFunctionExpr function, T12ToSnowReplacerContext ctx)
    {
        var arguments = function.ArgumentList.Arguments;
        if (arguments.Count != 2 && arguments.Count != 3)
        {
            return -1;
        }

        var currentArgument = ctx.GetParents().FirstOfType<SqlArgumentBase>(ctx);
        if (currentArgument == null)
        {
            return -1;
        }

        for (int i = 0; i < arguments.Count; i++)
        {
            if (arguments[i] == currentArgument)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Context-only variant that is true when the enclosing function is substr, in any case.
    /// </summary>
    public static bool WillGetConvertedToString(T12ToSnowReplacerContext ctx)
    {
        if (!TryGetParentSqlFunction(ctx, out SqlFunctionExpr function, out string functionName))
        {
            return false;
        }

        return ExplicitConversionFunctions.Contains(functionName);
    }

    /// <summary>
    /// Any operand type except Interval qualifies, provided the target is a format target.
    /// </summary>
    public static bool IsCastTypeToFormat(SqlCastSpecification node, SqlType type)
    {
        return type != SqlType.Interval &&
            CastSpecificationUtils.IsTargetFormat(node.Target);
    }

    public static SqlExpr TransformCastTypeToFormat(
        SqlType operandType,
        SqlCastSpecification node,
        T12ToSnowReplacerContext ctx)
    {
        // Check if we are inside a function that supports the implicit cast
        var isImplicitCasting = EvaluateCastFormatParent(node, ctx, out bool suppressLocateStartFormatWarning);
        // The original node is returned unchanged, and nothing is registered in the context.
        if (isImplicitCasting)
        {
            return node;
        }

        SqlExpr operand = node.CastOperand.Operand.Value1;

        // The decoration is set when LOCATE's third argument suppressed the warning, or when the
        // format text is a timestamp picture for a CREATE TABLE AS column. The rewrite below runs
        // in either case, and a missing format passes null text.
        if (suppressLocateStartFormatWarning ||
            TdFormatCastConsumer.IsTimestampPictureOfCreateTableAsColumn(
                ctx,
                CastSpecificationUtils.GetFormatAttribute(node)?.QuotedString?.Text))
        {
            TdDecorations.SetDecorationShouldRemoveCastFormatWithoutWarning(node, ctx.ItemInstance);
        }

        // Integer operands are handled first, so the time-of-day attempt sees only non-integer
        // types.
        if (ctx.TypeSolver.IsIntegerType(operandType))
        {
            return CastSpecificationUtils.ConvertAndRegisterNumericFormatPicture(node, operand, operandType, ctx);
        }

        if (TryConvertTimeOfDayPicture(operandType, node, operand, ctx, out SqlExpr convertedTimeOfDayPicture))
        {
            return convertedTimeOfDayPicture;
        }

        // Fallback: the cast is dropped and the operand is registered under its own type.
        operand = CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, operand, ctx);
        return CastSpecificationUtils.RegisterNodeWithComments(node, operandType, ctx, ref operand);
    }

    /// <summary>
    /// Returns false and leaves converted as the operand unless the operand is TIME or TIMESTAMP
    /// and the format is a time-of-day picture with a width. When the value is read as typed (a
    /// CREATE TABLE AS select item, a typed use, or a receiver of the same type), the bare operand
    /// is registered. When row text is stored into a character column of that width, a TO_CHAR with
    /// the converted format is registered as Varchar. Otherwise it returns false.
    /// </summary>
    private static bool TryConvertTimeOfDayPicture(
        SqlType operandType,
        SqlCastSpecification node,
        SqlExpr operand,
        T12ToSnowReplacerContext ctx,
        out SqlExpr converted)
    {
        converted = operand;
        string format = CastSpecificationUtils.ObtainCastFormat(node);
        if ((!CastSpecificationUtils.IsTypeTimeStamp(operandType) && !CastSpecificationUtils.IsTypeTime(operandType)) ||
            !TdTimeOfDayPicture.TryGetWidth(format, out int width))
        {
            return false;
        }

        if (TdFormatCastConsumer.IsCreateTableAsSelectListItem(ctx) ||
            TdFormatCastConsumer.UsesTypedValue(ctx) ||
            TdFormatPictureReceiver.ReadsValueAs(ctx, receiverType => receiverType == operandType))
        {
            converted = CastSpecificationUtils.RegisterNodeWithComments(node, operandType, ctx, ref operand);
            return true;
        }

        if (TdFormatPictureReceiver.StoresRowTextIntoCharacterColumn(ctx, width))
        {
            string snowflakeFormat = TimeFormatConvertUtils.Instance.ConvertTeradataTimeFormatForOutput(format, true);
            converted = TdOutputFormatToChar.BuildToChar(operand, snowflakeFormat);
            converted = CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Varchar, ctx, ref converted);
            return true;
        }

        return false;
    }

    private static bool GetFunctionName(SqlFunctionExpr function, out string functionName)
    {
        functionName = string.Empty;
        // Only single-name function expressions yield a name; any other form makes callers act as
        // if there were no enclosing function.
        if (!(function.Name is SqlSingleNameExpr funcName))
        {
            return false;
        }

        functionName = funcName.Name.Text;
        return true;
    }
}
