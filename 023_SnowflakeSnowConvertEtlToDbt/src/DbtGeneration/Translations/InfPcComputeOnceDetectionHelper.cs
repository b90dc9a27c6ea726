using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.EtlToDbt.Constants;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.InfExpr.Parser;
using Snowflake.SnowConvert.InfExpr.Tools.PrettyPrinter;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Row-independence analysis and shape matching for the Informatica compute-once
/// simplification: a LOCAL VARIABLE with a compute-then-default shape
/// (<c>IIF(Self == own_default, &lt;calc&gt;, Self)</c>, or the empty/null guard
/// <c>IIF(ISNULL(Self) OR LENGTH(Self) = 0, &lt;calc&gt;, Self)</c>) whose
/// <c>&lt;calc&gt;</c> is row-INDEPENDENT is computed once and every later row
/// reuses it.
///
/// Eligibility is determined on the raw Informatica expression text. A variable is
/// simplified only when its computation is PROVEN row-independent: every leaf is a
/// literal or built-in variable, and every identifier resolves to a local variable
/// that is itself provably row-independent. Anything row-varying leaves the variable
/// untouched.
/// </summary>
internal static class InfPcComputeOnceDetectionHelper
{
    /// <summary>
    /// Maps each simplifiable local variable to the row-independent calculation
    /// expression, stripped of its compute-once shape (both forms).
    /// </summary>
    internal static Dictionary<string, string> DetectComputeOnceSimplifications(
        List<ColumnExpression> localVars,
        Dictionary<string, string> localVarExpressionLookup,
        HashSet<string> rowVaryingNames)
    {
        var calculationLookup =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        // ToDictionary throws on two local variables whose names differ only in case, so names
        // must be unique under ordinal ignore-case comparison.
        var localVarsByName =
            localVars.ToDictionary(v => v.Name, StringComparer.OrdinalIgnoreCase);

        foreach (var localVar in localVars)
        {
            // Variables with no raw expression are skipped, since eligibility is judged only on
            // expression text.
            if (!localVarExpressionLookup.TryGetValue(localVar.Name, out var rawExpression))
                continue;

            if (!TryMatchComputeOnceShape(rawExpression, localVar.Name, localVar.DefaultValue,
                    localVar.DataType,
                    out var calculationNode, out var isEmptyOrNullGuard))
                continue;

            // Seeding visited with the variable itself makes any self reference inside its own
            // calculation fail the invariance check as a cycle.
            var visited = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { localVar.Name };

            // For the empty/null-guard shape, a lookup calculation is held once: only
            // its ARGUMENTS must be row-invariant, not the lookup call itself.
            var rowInvariant = isEmptyOrNullGuard
                && calculationNode is InfExprLookupCall calculationLookupCall
                ? LookupArgsAreHeldInvariant(calculationLookupCall, localVarExpressionLookup,
                    localVarsByName, rowVaryingNames, visited)
                : IsRowInvariant(calculationNode, localVarExpressionLookup,
                    localVarsByName, rowVaryingNames, visited);
            if (!rowInvariant)
                continue;

            // The printed text is the calculation alone, without the IIF wrapper or the
            // self-reference fallback.
            calculationLookup[localVar.Name] = PrintExpr(calculationNode);
        }

        return calculationLookup;
    }

    /// <summary>
    /// Accepts both Informatica compute-once conditions:
    ///
    /// (1) default form:     <c>IIF(Self == own_default, &lt;calc&gt;, Self)</c>
    /// (2) empty/null form:  <c>IIF(ISNULL(Self) OR LENGTH(Self) = 0, &lt;calc&gt;, Self)</c>
    ///
    /// The comparison in (1) may be written in either operand order. The third
    /// argument must be a bare self reference.
    /// </summary>
    private static bool TryMatchComputeOnceShape(string expression, string varName,
        string ownDefaultValue, string dataType,
        out InfExprExpression calculationNode, out bool isEmptyOrNullGuard)
    {
        calculationNode = null;
        isEmptyOrNullGuard = false;

        InfExprExpression ast;
        try
        {
            // An unparsable expression is treated as not matching rather than failing the whole
            // detection run.
            ast = new InfExprParser().ParseExpr(expression);
        }
        catch (Exception)
        {
            return false;
        }

        if (ast is not InfExprCall call
            || !call.FunctionName.Text.Equals("iif", StringComparison.OrdinalIgnoreCase)
            || call.Args.Count != 3)
        {
            return false;
        }

        // Self-reference fallback branch (3rd iif argument).
        if (!IsBareSelfReference(call.Args[2], varName))
            return false;

        var conditionArg = call.Args[0];

        // Form (1): Self == own_default.
        bool hasDefaultMatch = ownDefaultValue != null
            && IsSelfEqualsOwnDefault(conditionArg, varName, ownDefaultValue, dataType);

        // Form (2): ISNULL(Self) OR LENGTH(Self) = 0.
        isEmptyOrNullGuard = IsEmptyOrNullSelfGuard(conditionArg, varName);

        if (!hasDefaultMatch && !isEmptyOrNullGuard)
            return false;

        calculationNode = call.Args[1];
        return true;
    }

    private static bool IsSelfEqualsOwnDefault(InfExprExpression node, string varName,
        string ownDefaultValue, string dataType)
    {
        if (node is not InfExprEqualsThan equalsThan)
            return false;

        // Both operand orders are accepted, so "Self = 0" and "0 = Self" match the same default.
        return (IsBareSelfReference(equalsThan.Left, varName)
                && IsOwnDefaultLiteral(equalsThan.Right, ownDefaultValue, dataType))
            || (IsBareSelfReference(equalsThan.Right, varName)
                && IsOwnDefaultLiteral(equalsThan.Left, ownDefaultValue, dataType));
    }

    /// <summary>
    /// Exact self reference: a bare identifier naming the variable itself.
    /// </summary>
    private static bool IsBareSelfReference(InfExprExpression node, string varName)
    {
        return node is InfExprIdAccess idAccess
            && idAccess.Id.Text.Equals(varName, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Whether the given condition text is the empty/null guard of form (2) for the
    /// variable. Any parse failure yields false.
    /// </summary>
    internal static bool IsLookupDefaultEmptyGuard(string condition, string varName)
    {
        // Blank or whitespace-only conditions are rejected before parsing is attempted.
        if (string.IsNullOrWhiteSpace(condition))
            return false;

        InfExprExpression ast;
        try
        {
            ast = new InfExprParser().ParseExpr(condition);
        }
        catch (Exception)
        {
            return false;
        }

        return ast != null && IsEmptyOrNullSelfGuard(ast, varName);
    }

    /// <summary>
    /// Form (2): <c>ISNULL(Self) OR LENGTH(Self) = 0</c>, in either operand order, or
    /// any OR chain / nesting containing guard terms (including <c>Self = ''</c>).
    /// </summary>
    private static bool IsEmptyOrNullSelfGuard(InfExprExpression node, string varName)
    {
        switch (node)
        {
            // Parenthesized condition: unwrap.
            case InfExprNestedExpr nested:
                return IsEmptyOrNullSelfGuard(nested.Expr, varName);

            // An OR of a guard and a guard-like operand, in either order.
            case InfExprOr orNode when
                (IsEmptyOrNullSelfGuard(orNode.Left, varName)
                    && IsOrOperandEmptyGuard(orNode.Right, varName))
                || (IsOrOperandEmptyGuard(orNode.Left, varName)
                    && IsEmptyOrNullSelfGuard(orNode.Right, varName)):
                return true;

            // ISNULL(Self) built-in call.
            case InfExprCall call
            when call.FunctionName.Text.Equals("isnull", StringComparison.OrdinalIgnoreCase)
                && call.Args.Count == 1
                && IsBareSelfReference(call.Args[0], varName):
                return true;

            // LENGTH(Self) = 0 in either operand order.
            case InfExprEqualsThan eq when
                (IsLengthOfSelf(eq.Left, varName) && IsZeroNumericLiteral(eq.Right))
                || (IsLengthOfSelf(eq.Right, varName) && IsZeroNumericLiteral(eq.Left)):
                return true;
        }

        return false;
    }

    /// <summary>
    /// One operand of a guard OR: the guard itself or a <c>Self = ''</c> check.
    /// See <see cref="IsEmptyOrNullSelfGuard"/>.
    /// </summary>
    private static bool IsOrOperandEmptyGuard(InfExprExpression node, string varName)
    {
        return IsEmptyOrNullSelfGuard(node, varName) || IsSelfEqualsBlank(node, varName);
    }

    /// <summary>
    /// <c>Self = ''</c> / <c>'' = Self</c>, optionally parenthesized.
    /// </summary>
    private static bool IsSelfEqualsBlank(InfExprExpression node, string varName)
    {
        switch (node)
        {
            case InfExprNestedExpr nested:
                return IsSelfEqualsBlank(nested.Expr, varName);
            case InfExprEqualsThan eq
            when (IsBareSelfReference(eq.Left, varName) && IsBlankStringLiteral(eq.Right))
                || (IsBareSelfReference(eq.Right, varName) && IsBlankStringLiteral(eq.Left)):
                return true;
            default:
                return false;
        }
    }

    private static bool IsBlankStringLiteral(InfExprExpression node)
    {
        return node is InfExprLiteralExpr literal
            && literal.Value.Kind == LiteralKind.String
            && GetLiteralStaticValue(literal) == string.Empty;
    }

    private static bool IsLengthOfSelf(InfExprExpression node, string varName)
    {
        return node is InfExprCall call
            && call.FunctionName.Text.Equals("length", StringComparison.OrdinalIgnoreCase)
            && call.Args.Count == 1
            && IsBareSelfReference(call.Args[0], varName);
    }

    /// <summary>
    /// A literal whose static value equals the given value (case-insensitive).
    /// </summary>
    private static bool IsLiteralEqualTo(InfExprExpression node, string value)
    {
        return node is InfExprLiteralExpr literal
            && string.Equals(GetLiteralStaticValue(literal), value, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The variable's own default literal; for an empty default on a numeric port, a
    /// numeric zero literal also matches.
    /// </summary>
    private static bool IsOwnDefaultLiteral(InfExprExpression node, string ownDefaultValue, string dataType)
    {
        // Example: a numeric port whose default is an empty string still matches "Self = 0" or
        // "Self = 0.0", since both parse as decimal zero; a string port with an empty default
        // needs the literal ''.
        return IsLiteralEqualTo(node, ownDefaultValue)
               || (ownDefaultValue.Length == 0
                   && InfPcToSnowflakeTypeMapper.Instance.IsNumericDataType(dataType)
                   && IsZeroNumericLiteral(node));
    }

    private static bool IsZeroNumericLiteral(InfExprExpression node)
    {
        // A quoted '0' is a string literal and never counts as numeric zero.
        return node is InfExprLiteralExpr literal
            && literal.Value.Kind != LiteralKind.String
            && decimal.TryParse(literal.Value.Text, out var numeric)
            && numeric == 0;
    }

    /// <summary>
    /// The static value of a literal: a string literal's quotes are stripped,
    /// everything else is its text as-is.
    /// </summary>
    private static string GetLiteralStaticValue(InfExprLiteralExpr literal)
    {
        return literal.Value.Kind == LiteralKind.String
            ? literal.Value.Text.Trim('\'')
            : literal.Value.Text;
    }

    /// <summary>
    /// Strict row-independence: true IFF no leaf of the computation can vary per row.
    /// </summary>
    private static bool IsRowInvariant(InfExprExpression node,
        Dictionary<string, string> localVarExpressionLookup,
        Dictionary<string, ColumnExpression> localVarsByName,
        HashSet<string> rowVaryingNames,
        HashSet<string> visited)
    {
        switch (node)
        {
            case InfExprLiteralExpr:
                return true;
            case InfExprVarRefAccess varRef:
                // A $-prefixed variable is row-invariant only if it is one of the built-in
                // variables once its prefix is stripped; any other variable reference fails.
                return InfPcBuiltInVariables.All.Contains(
                    InfPcNameUtilities.StripVariablePrefix(varRef.VarRef.Text));
            case InfExprIdAccess idAccess:
                return IsIdentifierInvariant(
                    idAccess.Id.Text, localVarExpressionLookup, localVarsByName,
                    rowVaryingNames, visited);
            case InfExprNegative negative:
                return IsRowInvariant(negative.Expr, localVarExpressionLookup,
                    localVarsByName, rowVaryingNames, visited);
            case InfExprPositive positive:
                return IsRowInvariant(positive.Expr, localVarExpressionLookup,
                    localVarsByName, rowVaryingNames, visited);
            case InfExprNot not:
                return IsRowInvariant(not.Expr, localVarExpressionLookup,
                    localVarsByName, rowVaryingNames, visited);
            case InfExprNestedExpr nested:
                return IsRowInvariant(nested.Expr, localVarExpressionLookup,
                    localVarsByName, rowVaryingNames, visited);
            case InfExprBinaryOperation binaryOp:
            {
                // The cast assumes every InfExprBinaryOperation is the operator-typed generic
                // form; an operation of another shape would throw here rather than return false.
                var operation = (InfExprBinaryOperation<InfExprOperator>)binaryOp;
                return IsRowInvariant(operation.Left, localVarExpressionLookup,
                        localVarsByName, rowVaryingNames, visited)
                    && IsRowInvariant(operation.Right, localVarExpressionLookup,
                        localVarsByName, rowVaryingNames, visited);
            }
            case InfExprCall call:
                return call.Args.All(arg => IsRowInvariant(arg, localVarExpressionLookup,
                    localVarsByName, rowVaryingNames, visited));
            case InfExprLookupCall:
                // A lookup reads external state per call -- never row-invariant by itself.
                return false;
            case InfExprUdfCall udfCall:
                return udfCall.Args.All(arg => IsRowInvariant(arg, localVarExpressionLookup,
                    localVarsByName, rowVaryingNames, visited));
            case InfExprSpCall spCall:
                return spCall.Args.All(arg => IsRowInvariant(arg, localVarExpressionLookup,
                    localVarsByName, rowVaryingNames, visited));
            default:
                return false;
        }
    }

    private static bool IsIdentifierInvariant(string name,
        Dictionary<string, string> localVarExpressionLookup,
        Dictionary<string, ColumnExpression> localVarsByName,
        HashSet<string> rowVaryingNames,
        HashSet<string> visited)
    {
        // Row-varying names, identifiers without a local-variable expression and
        // cyclic references disqualify.
        if (rowVaryingNames.Contains(name)
            || !localVarExpressionLookup.TryGetValue(name, out var referencedExpression)
            || !visited.Add(name))
        {
            return false;
        }

        try
        {
            // A referenced local variable with a compute-once shape is judged by its
            // calculation; otherwise its whole expression must be row-invariant.
            var referencedVar = localVarsByName.GetValueOrDefault(name);
            // The referenced variable's shape is matched without requiring the empty/null form, so
            // a default-shaped lookup referenced from elsewhere is judged by its arguments, unlike
            // the same variable checked directly in DetectComputeOnceSimplifications.
            if (referencedVar != null
                && TryMatchComputeOnceShape(referencedExpression, name,
                    referencedVar.DefaultValue, referencedVar.DataType,
                    out var referencedCalculationNode, out _))
            {
                // A lookup calculation is invariant if its ARGUMENTS are.
                return referencedCalculationNode is InfExprLookupCall referencedLookupCall
                    ? LookupArgsAreHeldInvariant(referencedLookupCall, localVarExpressionLookup,
                        localVarsByName, rowVaryingNames, visited)
                    : IsRowInvariant(referencedCalculationNode, localVarExpressionLookup,
                        localVarsByName, rowVaryingNames, visited);
            }

            InfExprExpression referencedAst;
            try
            {
                referencedAst = new InfExprParser().ParseExpr(referencedExpression);
            }
            catch (Exception)
            {
                return false;
            }

            return referencedAst != null
                && IsRowInvariant(referencedAst, localVarExpressionLookup,
                    localVarsByName, rowVaryingNames, visited);
        }
        finally
        {
            // Removing the name on exit makes visited a path set, not a global one: a variable
            // referenced twice on different branches is re-checked each time, while a true cycle
            // (A uses B uses A) still fails because A is on the path.
            visited.Remove(name);
        }
    }

    /// <summary>
    /// Every argument of a lookup is row-invariant. Nested lookups recurse.
    /// </summary>
    private static bool LookupArgsAreHeldInvariant(InfExprLookupCall lookup,
        Dictionary<string, string> localVarExpressionLookup,
        Dictionary<string, ColumnExpression> localVarsByName,
        HashSet<string> rowVaryingNames,
        HashSet<string> visited)
    {
        foreach (var arg in lookup.Args)
        {
            switch (arg)
            {
                // A lookup nested as an argument is checked through its own arguments instead of
                // IsRowInvariant, which would reject it outright.
                case InfExprLookupCall nestedLookup:
                    if (!LookupArgsAreHeldInvariant(nestedLookup, localVarExpressionLookup,
                            localVarsByName, rowVaryingNames, visited))
                        return false;
                    break;
                default:
                    if (!IsRowInvariant(arg, localVarExpressionLookup,
                            localVarsByName, rowVaryingNames, visited))
                        return false;
                    break;
            }
        }
        return true;
    }

    private static string PrintExpr(InfExprExpression node)
    {
        using var writer = new StringWriter();
        InfExprPrettyPrinter.Instance.Print(node, writer,
            PrettyPrinterOptions.Spaced(2, 2, null, false, null, 1000, null, null),
            null, default);
        writer.Flush();
        return writer.ToString();
    }
}
