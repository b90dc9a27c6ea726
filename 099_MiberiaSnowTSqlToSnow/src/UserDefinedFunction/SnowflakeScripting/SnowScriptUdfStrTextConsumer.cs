/*
 * Walks a SnowflakeScripting UDF body once with an explicit stack, visiting each node before its
 * children and again after them. The first visit passes the node to the caller's callback and
 * collects variable reads and STR calls, each with its ancestor chain. The second visit marks
 * nodes holding an STR result, so a parent sees its children already marked, and decorates each
 * two-argument CONVERT to DATE with whether its operand is such a node. Afterwards each read
 * variable is classified from all of its reads, and each STR call gets a decoration from the same
 * ancestor climb.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;

/// <summary>
/// Analysis for SnowflakeScripting user defined functions. After walking the whole body it decides,
/// for each <c>STR</c> call, whether its result is read as text, and, for each <c>CONVERT</c> to
/// <c>DATE</c>, whether its operand holds an <c>STR</c> result. Both results are stored as
/// decorations for the replacers.
/// </summary>
public static class SnowScriptUdfStrTextConsumer
{
    /// <summary>
    /// CONVERT(DATE, expr) has exactly the type and the operand; a third style argument excludes
    /// the call.
    /// </summary>
    private const int TrimmedDateConversionArgumentCount = 2;

    /// <summary>
    /// Whether the <c>STR</c> call was proven to be read as text.
    /// </summary>
    public static bool IsReadAsText(SqlFunctionExpr strCall, TSqlToSnowContext ctx) =>
        TSqlStrTextConsumerDecorations.IsStrTextReadAsText(strCall, ctx.ItemInstance);

    public static void Analyze(SqlCreateFunction function, TSqlPreProcessContext ctx, Action<Compound> onSourceNode)
    {
        // Without a body nothing is collected and no decoration is set.
        if (function?.Body is not { HasValue: true } body)
            return;

        // Reads and stored-text results share this comparer, so names are grouped as the symbol
        // resolver's key factory matches them.
        var comparer = new IdentifierNameComparer(ctx.SymbolResolver.KeyFactory);
        var reads = new Dictionary<string, List<(SqlExprName Read, IReadOnlyList<Compound> Ancestors)>>(comparer);
        var strCalls = new List<(SqlFunctionExpr StrCall, IReadOnlyList<Compound> Ancestors)>();
        // The nodes that hold an STR result: the STR call itself, or any node above one.
        var strResults = new HashSet<Compound>(ReferenceEqualityComparer.Instance);

        // Each node is pushed twice: the Post entry is pushed before its children, so the stack
        // pops it only after all of them are done.
        var pending = new Stack<(Compound Node, AncestorChain Ancestors, bool Post)>();
        pending.Push((body.Value, null, false));
        while (pending.Count > 0)
        {
            var (node, ancestors, post) = pending.Pop();
            if (post)
            {
                // Parentheses and enclosing calls are added too, so in CONVERT(DATE, (STR(x))) the
                // parenthesized operand is found in the set.
                if (node is SqlFunctionExpr strFunction && FunctionArgumentUtils.CompareFunctionName(strFunction, "STR", StringComparison.OrdinalIgnoreCase)
                    || node.Children(false).Any(strResults.Contains))
                    strResults.Add(node);

                if (node is SqlFunctionExpr { } convert && IsTrimmedDateConversion(convert))
                {
                    // Argument 1 is the operand; it is looked up by reference.
                    var source = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(convert, 1)?.Expr;
                    TSqlStrTextConsumerDecorations.SetDateConversionOperandContainsStr(convert, ctx.ItemInstance, source is not null && strResults.Contains(source));
                }
                continue;
            }

            onSourceNode(node);

            if (node is SqlExprName read)
            {
                var name = read.GetName(NameFormat.IncludeQualifiers);
                if (!reads.TryGetValue(name, out var list))
                    reads.Add(name, list = new List<(SqlExprName, IReadOnlyList<Compound>)>());
                // The list runs from the immediate parent up to the body root.
                list.Add((read, AncestorChain.ToList(ancestors)));
            }
            if (node is SqlFunctionExpr { } strCall && FunctionArgumentUtils.CompareFunctionName(strCall, "STR", StringComparison.OrdinalIgnoreCase))
                strCalls.Add((strCall, AncestorChain.ToList(ancestors)));

            pending.Push((node, ancestors, true));
            // Siblings share one chain object; it is only turned into a list when a read or STR
            // call needs it.
            var chain = new AncestorChain(node, ancestors);
            foreach (var child in node.Children(false))
                pending.Push((child, chain, false));
        }

        // A variable stores text when it has a character type and every read of it is read as text.
        var storedReaders = new Dictionary<string, bool>(comparer);
        // A read counts only if it reaches a text use, a character return or a store into the same
        // variable, so SET @v = @v + 'a' keeps @v as text.
        foreach (var (name, list) in reads)
            storedReaders[name] = IsCharacterVariable(name, ctx.SymbolResolver)
                && list.All(read => IsReadAsText(read.Read, read.Ancestors, function, name, ctx, storedReaders));

        foreach (var (strCall, ancestors) in strCalls)
        {
            // With no stored-in name, an assignment target is looked up in the results built
            // above.
            TSqlStrTextConsumerDecorations.SetStrTextReadAsText(strCall, ctx.ItemInstance, IsReadAsText(strCall, ancestors, function, null, ctx, storedReaders));
        }
    }

    public static bool IsTrimmedDateConversion(SqlFunctionExpr convert)
    {
        if (!FunctionArgumentUtils.CompareFunctionName(convert, "CONVERT", StringComparison.OrdinalIgnoreCase)
            || convert.ArgumentList.Arguments.Count != TrimmedDateConversionArgumentCount)
            return false;

        return convert.ArgumentList.Arguments[0] is TSqlDataTypeArgument { DataType.Value: SqlType.Date };
    }

    /// <summary>
    /// Climbs from the expression through its ancestors until a node settles whether the value
    /// is read as text.
    /// </summary>
    private static bool IsReadAsText(SqlExpr start, IReadOnlyList<Compound> ancestors, SqlCreateFunction function, string storedIn, TSqlPreProcessContext ctx, Dictionary<string, bool> storedReaders)
    {
        // The tracked expression rises through parentheses, additions, CONCAT and text functions,
        // so a later function can check whether the value is its first argument.
        var continuous = start;
        foreach (var ancestor in ancestors)
        {
            switch (ancestor)
            {
                // Argument wrappers pass through without changing the tracked expression.
                case SqlArgumentBase:
                    break;
                case SqlParenthesizedExpr:
                    continuous = ancestor as SqlExpr ?? continuous;
                    break;
                case SqlPlus plus:
                    // Both sides must be character; otherwise the addition is not string
                    // concatenation and the climb fails.
                    if (!IsCharacter(plus.Left, ctx) || !IsCharacter(plus.Right, ctx))
                        return false;
                    continuous = ancestor as SqlExpr ?? continuous;
                    break;
                case SqlFunctionExpr call:
                    // CONCAT takes the value at any position; text functions only as their first
                    // argument. Any other call settles the climb: LEN(STR(x)) is true, ABS(STR(x))
                    // is false, and a trimmed DATE conversion counts only for STR calls.
                    if (!FunctionArgumentUtils.CompareFunctionName(call, "CONCAT", StringComparison.OrdinalIgnoreCase)
                        && !IsTextArgumentOf(call, continuous, TextFunctions))
                        return IsTextArgumentOf(call, continuous, LengthFunctions)
                               || (storedIn is null && IsTrimmedDateConversion(call));
                    continuous = ancestor as SqlExpr ?? continuous;
                    break;
                case SqlExpr:
                    // Any other expression settles the climb.
                    return false;
                case SqlLocalVariableDeclare declare:
                    // Every declared name must store text.
                    return declare.VariablesNames.Names.All(name => IsStoredAsText(name, function, storedIn, ctx, storedReaders));
                case TSqlSetLocalVariableStatement set:
                    return IsStoredAsText(set.VariableName, function, storedIn, ctx, storedReaders);
                case SqlReturnStatement:
                    // Only a declared scalar return type can match; a character type makes the
                    // returned value read as text.
                    return function?.ReturnsClause is { HasValue: true, Value.ReturnsType: SqlReturnsDataType { DataType: { Value: var returnType } } }
                           && TSqlPlusSemantics.IsCharacterType(returnType);
                case SqlStat:
                    // Any other statement settles the climb.
                    return false;
            }
        }
        // Reaching the root without a settling node means not read as text.
        return false;
    }

    private static bool IsStoredAsText(ISqlName name, SqlCreateFunction function, string storedIn, TSqlPreProcessContext ctx, Dictionary<string, bool> storedReaders)
    {
        var variable = name.GetName(NameFormat.IncludeQualifiers);
        // While a variable's own reads are classified, a store counts only into that same
        // variable, so other variables' results are never consulted.
        if (storedIn is not null)
            return storedReaders.Comparer.Equals(variable, storedIn);
        // A cached result is reused when one exists.
        if (storedReaders.TryGetValue(variable, out var alreadyEvaluated))
            return alreadyEvaluated;

        // A variable not cached yet is classified by its type alone and cached, so a character
        // variable that is assigned but never read counts as storing text.
        var storesText = IsCharacterVariable(variable, ctx.SymbolResolver) && function is not null && function.Body.HasValue;
        storedReaders.Add(variable, storesText);
        return storesText;
    }

    private static bool IsTextArgumentOf(SqlFunctionExpr function, SqlExpr child, HashSet<string> names)
    {
        var name = FunctionArgumentUtils.GetFunctionName(function);
        // The value must be the function's first argument by reference; a match at another
        // position does not count.
        return !string.IsNullOrEmpty(name)
               && names.Contains(name)
               && ReferenceEquals(FunctionArgumentUtils.GetArgumentAt<SqlArgument>(function, 0)?.Expr, child);
    }

    /// <summary>
    /// Whether the operand of an addition is character.
    /// </summary>
    private static bool IsCharacter(SqlExpr operand, TSqlPreProcessContext ctx) =>
        TSqlPlusSemantics.IsCharacterOperand(operand, operand, ctx.SymbolResolver, ctx.ItemInstance);

    /// <summary>
    /// Whether the local variable, or else the parameter, with the given name has a character type.
    /// </summary>
    private static bool IsCharacterVariable(string variableName, IAnsiSymbolResolver symbolResolver)
    {
        // The local variable is tried first, then the parameter.
        var type = symbolResolver.GetSymbol<ILocalVariableSymbol>(variableName)?.Type
                   ?? symbolResolver.GetSymbol<IParameterSymbol>(variableName)?.Type;
        return type is { } sqlType && TSqlPlusSemantics.IsCharacterType(sqlType.Value);
    }

    private static readonly HashSet<string> TextFunctions = new(StringComparer.OrdinalIgnoreCase)
    {
        "LEFT", "LOWER", "LTRIM", "REPLACE", "REVERSE", "RIGHT", "RTRIM", "SUBSTRING", "TRIM", "UPPER"
    };

    private static readonly HashSet<string> LengthFunctions = new(StringComparer.OrdinalIgnoreCase)
    {
        "DATALENGTH", "LEN"
    };

    /// <summary>
    /// The path from a node to the root of the body.
    /// </summary>
    private sealed record AncestorChain(Compound Node, AncestorChain Parent)
    {
        /// <summary>
        /// Nodes are listed nearest first, ending at the root.
        /// </summary>
        public static IReadOnlyList<Compound> ToList(AncestorChain chain)
        {
            var list = new List<Compound>();
            for (var current = chain; current is not null; current = current.Parent)
                list.Add(current.Node);
            return list;
        }
    }
}
