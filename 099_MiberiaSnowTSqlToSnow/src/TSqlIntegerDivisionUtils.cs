using Miberia.Transact.Parser;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using Miberia.Snow.Common.Interfaces;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Transact.SymbolTable;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow;

public static class TSqlIntegerDivisionUtils
{
    private static readonly TSqlTypeSolver OperandTypeSolver = new TSqlDivisionOperandTypeSolver();

    /// <summary>
    /// Whether SQL Server truncates <paramref name="node"/> (its derivation is <c>int</c>).
    /// </summary>
    /// <param name="node">The node to process.</param>
    /// <param name="context">The conversion context.</param>
    public static bool IsIntegerTypedDivision(SqlDiv node, TSqlToSnowContext context)
    {
        // A decoration recorded on the original node overrides type inference; the original node
        // is preferred so rewritten copies keep the same answer.
        var provenance = TSqlDecorations.GetTableFunctionIntegerDivision(context.OriginalNode as SqlDiv ?? node, context.ItemInstance);
        if (provenance.HasValue)
        {
            return provenance.Value;
        }

        // Without a decoration, the operand types are resolved through derived-column symbols.
        return IsIntegerTypedDivision(
            node,
            TSqlDerivedColumnSymbolResolver.Create(context, OperandTypeSolver),
            context.Mappings);
    }

    /// <summary>
    /// Overload used where only a pre-processing context is available.
    /// </summary>
    /// <param name="node">The node to process.</param>
    /// <param name="context">The pre-processing context.</param>
    /// <param name="mappings">The mappings to use.</param>
    public static bool IsIntegerTypedDivision(SqlDiv node, TSqlPreProcessContext context, ILanguageMappings mappings)
    {
        return IsIntegerTypedDivision(
            node,
            TSqlDerivedColumnSymbolResolver.Create(context, OperandTypeSolver),
            mappings);
    }

    /// <summary>
    /// Core evaluation, separated for testability.
    /// </summary>
    /// <param name="node">The node to process.</param>
    /// <param name="getSymbol">The function to use to get the symbols.</param>
    /// <param name="mappings">The mappings to use.</param>
    public static bool IsIntegerTypedDivision(
        SqlDiv node,
        Func<ISymbolKey, ISymbol> getSymbol,
        ILanguageMappings mappings)
    {
        // No recursion context and no sub-symbol support are passed, so the solver resolves the
        // type from the node alone.
        var usingContext = (LazySymbolSolverRecursionContext?)null;
        var supportsRecursionContextSubSymbols = false;

        var type = OperandTypeSolver.GetType(node, getSymbol, usingContext, supportsRecursionContextSubSymbols);

        // Whether the derived type must be truncated is decided by the mappings, not here.
        return TSqlIntegerDivisionTruncation.RequiresTruncation(type, mappings);
    }

    /// <summary>
    /// Whether <paramref name="node"/> divides two literals spelled only with ASCII digits.
    /// </summary>
    /// <param name="node">The node to process.</param>
    public static bool DividesIntegerSpelledLiterals(SqlDiv node)
    {
        // Parentheses are stripped first, so (7)/(2) counts like 7/2.
        return IsIntegerSpelledLiteral(Utils.ScalarUdfIfConversion.TSqlIfConversionReader.Unparenthesized(node.Left)) && IsIntegerSpelledLiteral(Utils.ScalarUdfIfConversion.TSqlIfConversionReader.Unparenthesized(node.Right));
    }

    private static bool IsIntegerSpelledLiteral(SqlExpr expr)
    {
        if (expr is not SqlLiteralExpr literal)
        {
            return false;
        }

        var spelling = literal.Literal.Text;
        // An empty spelling is not an integer, and the loop below would otherwise accept it.
        if (spelling.Length == 0)
        {
            return false;
        }

        foreach (var c in spelling)
        {
            // Any sign, decimal point or exponent rejects the literal, so 1.0 or 1e2 are not
            // treated as integers.
            if (!char.IsAsciiDigit(c))
            {
                return false;
            }
        }

        return true;
    }
}
