using System;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
///     Provides helpers to recognize and normalize TSQL calls to the system
///     function <c>$PARTITION</c> that can be converted to Snowflake-compatible
///     CASE expressions.
/// </summary>
/// <remarks>
///     The class verifies that the call targets an application-defined
///     partition function symbol and that its boundary values can be represented
///     as SQL literals before replacing it with an enumerable CASE expression.
/// </remarks>
public static class TSqlPartitionNumberCall
{
    /// <summary>
    ///     Represents the TSQL partition number assigned to the first physical
    ///     partition.
    /// </summary>
    /// <remarks>
    ///     When a partition function declares a NULL boundary value, that NULL
    ///     boundary occupies an extra physical partition before the first ordinary
    ///     boundary value.
    /// </remarks>
    public const int FirstPartitionNumber = 1;

    /// <summary>
    ///     Resolves the TSQL partition number assigned to NULL values.
    /// </summary>
    /// <param name="function">The application-defined partition function symbol.</param>
    /// <returns>
    ///     The TSQL <c>$PARTITION</c> value returned for a NULL input.
    /// </returns>
    /// <remarks>
    ///     For RANGE RIGHT functions with a NULL boundary, the NULL input is
    ///     assigned to partition two, so it must be matched explicitly as
    ///     partition two in the generated CASE expression.
    /// </remarks>
    public static int GetNullArgumentPartitionNumber(
        TSqlPartitionFunctionSymbol function)
    {
        // A NULL boundary moves NULL inputs into partition two only for RANGE RIGHT; under RANGE
        // LEFT they stay in partition one while ordinary values still shift by one.
        if (function.HasNullBoundary && function.IsRangeRight)
        {
            return FirstPartitionNumber + 1;
        }

        return FirstPartitionNumber;
    }

    /// <summary>
    ///     Resolves the TSQL partition number assigned to values that sort before
    ///     the first ordinary boundary value.
    /// </summary>
    /// <param name="function">The application-defined partition function symbol.</param>
    /// <returns>
    ///     The TSQL <c>$PARTITION</c> value returned before the first ordinary
    ///     boundary value.
    /// </returns>
    /// <remarks>
    ///     NULL, when present, always compares below ordinary values and therefore
    ///     shifts the first ordinary boundary partition by one.
    /// </remarks>
    public static int GetFirstValuePartitionNumber(
        TSqlPartitionFunctionSymbol function)
    {
        // With a NULL boundary, values below the first ordinary boundary start at partition two
        // whatever the range direction; without one they start at partition one.
        if (function.HasNullBoundary)
        {
            return FirstPartitionNumber + 1;
        }

        return FirstPartitionNumber;
    }

    /// <summary>
    ///     Determines whether the function produces the same partition number for
    ///     every possible argument value.
    /// </summary>
    /// <param name="function">The application-defined partition function symbol.</param>
    /// <returns>true when no boundary can change the partition number; otherwise, false.</returns>
    public static bool HasSinglePartitionNumber(
        TSqlPartitionFunctionSymbol function)
    {
        // Holds with no boundaries and no NULL boundary (both numbers are 1), or with only a NULL
        // boundary under RANGE RIGHT (both are 2). A RANGE LEFT NULL-only function gives 1 and 2,
        // so it is not single.
        return function.Boundaries.Count == 0
            && GetNullArgumentPartitionNumber(function)
                == GetFirstValuePartitionNumber(function);
    }

    /// <summary>
    ///     Determines whether a SQL function expression has the
    ///     TSQL <c>$PARTITION</c> system-function shape.
    /// </summary>
    /// <param name="node">The function expression to inspect.</param>
    /// <returns>
    /// <c>true</c> when the function has the <c>$PARTITION</c> name and
    /// exactly one argument; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsPartitionNumberCall(SqlFunctionExpr node)
    {
        // Only the shape is checked (the $PARTITION prefix and one argument); no symbol is
        // resolved, so a true result does not mean the call converts.
        return TryGetFunctionName(node, out _);
    }

    /// <summary>
    ///     Attempts to obtain the partition-function symbol and argument expression
    ///     of a TSQL <c>$PARTITION</c> system-function call.
    /// </summary>
    /// <param name="node">The function expression to inspect.</param>
    /// <param name="resolver">A symbol resolver used to locate the partition function.</param>
    /// <param name="useDatabase">The effective <c>USE</c> database. Empty when none is active.</param>
    /// <param name="function">
    /// Receives the resolved partition-function symbol when the call is supported; otherwise receives <c>null</c>.
    /// </param>
    /// <param name="argument">
    /// Receives the partitioning argument expression when the call is supported; otherwise receives <c>null</c>.
    /// </param>
    /// <returns>
    /// <c>true</c> when the function is a supported TSQL <c>$PARTITION</c> call whose partition function
    /// can be resolved; otherwise, <c>false</c>.
    /// </returns>
    /// <remarks>
    /// The method requires a single regular argument and returns <c>false</c> for malformed calls or when
    /// the referenced partition function cannot be resolved.
    /// </remarks>
    public static bool TryGetFunction(
        SqlFunctionExpr node,
        IAnsiSymbolResolver resolver,
        string useDatabase,
        [NotNullWhen(true)] out TSqlPartitionFunctionSymbol? function,
        [NotNullWhen(true)] out SqlExpr? argument)
    {
        function = null;
        argument = null;

        // TryGetFunctionName has already proved there is exactly one argument, so indexing element
        // zero is within range.
        if (!TryGetFunctionName(node, out var functionName)
            || node.ArgumentList.Arguments[0] is not SqlArgument regularArgument
            || regularArgument.Expr is not { } argumentExpression)
        {
            return false;
        }

        // Resolution may return null. A symbol whose boundaries changed or whose parameter kind
        // was never set is rejected, because literal boundaries could not be produced for it.
        var partitionFunction = Resolve(functionName, resolver, useDatabase);

        if (partitionFunction is null
            || partitionFunction.HasChangedBoundaries
            || partitionFunction.ParameterKind == default)
        {
            return false;
        }

        function = partitionFunction;
        argument = argumentExpression;
        return true;
    }

    /// <summary>
    /// Succeeds only when a decoration ties this node to a source $PARTITION call, names a
    /// conversion other than Unsupported, and the source call's function resolves. The outputs
    /// describe that source call, not necessarily the given node.
    /// </summary>
    public static bool TryGetProvenCall(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        out TSqlPartitionNumberArgumentConversion conversion,
        [NotNullWhen(true)] out TSqlPartitionFunctionSymbol? function,
        [NotNullWhen(true)] out SqlExpr? sourceArgument)
    {
        conversion = TSqlPartitionNumberArgumentConversion.Unsupported;
        function = null;
        sourceArgument = null;

        // Without a locator token the decoration lookup cannot run, so the call is treated as
        // unproven.
        if (!(ctx.LocatorToken is { } locator)
            || !TSqlDecorations.TryGetPartitionNumberSource(
                node,
                ctx.ItemInstance,
                locator,
                out var partitionNode)
            || partitionNode is null)
        {
            return false;
        }

        // The conversion is returned even when resolution later fails, so callers must check the
        // boolean result before using it.
        conversion = TSqlDecorations.GetPartitionNumberArgumentConversion(
            partitionNode,
            ctx.ItemInstance);

        // The USE database recorded for the source node is used here, not the current context, so
        // lookup matches the scope where the call was declared.
        return conversion != TSqlPartitionNumberArgumentConversion.Unsupported
            && TryGetFunction(
                partitionNode,
                ctx.SymbolResolver,
                TSqlDecorations.GetPartitionNumberUseDatabase(
                    partitionNode,
                    ctx.ItemInstance),
                out function,
                out sourceArgument);
    }

    /// <summary>
    ///     Resolves a partition-function reference from the current symbol scope,
    ///     the current default schema, and the explicit <c>USE</c> database.
    /// </summary>
    /// <param name="functionName">The unqualified partition-function name referenced by <c>$PARTITION</c>.</param>
    /// <param name="resolver">The symbol resolver used to locate the partition-function symbol.</param>
    /// <param name="useDatabase">The effective <c>USE</c> database. Empty when none is active.</param>
    /// <returns>
    ///     The resolved partition function when the current scope or the qualified
    ///     database-schema path defines it; otherwise, <c>null</c>.
    /// </returns>
    /// <remarks>
    ///     The unqualified name is resolved by the symbol table first. When that
    ///     lookup misses, the name is qualified with the <c>USE</c> database and
    ///     the current <see cref="IAnsiSymbolResolver.DefaultSchema"/>.
    /// </remarks>
    private static TSqlPartitionFunctionSymbol? Resolve(
        string functionName,
        IAnsiSymbolResolver resolver,
        string useDatabase)
    {
        // Lookups use the symbol key form of the name on both attempts, including the qualified
        // fallback.
        var symbolName = TSqlPartitionFunctionSymbol.GetKeyName(functionName);

        if (resolver.GetSymbol<TSqlPartitionFunctionSymbol>(symbolName)
                is { } resolved)
        {
            return resolved;
        }

        // The fallback needs both a USE database and a non-empty default schema; if either is
        // missing, the database.schema.name key cannot be built.
        if (useDatabase.Length == 0
            || resolver.DefaultSchema is not { Length: > 0 } defaultSchema)
        {
            return null;
        }

        return resolver.GetSymbol<TSqlPartitionFunctionSymbol>(
            $"{useDatabase}.{defaultSchema}.{symbolName}");
    }

    /// <summary>
    ///     Attempts to extract the unqualified one-part function name from the
    ///     system-function shape used for TSQL's <c>$PARTITION</c> function.
    /// </summary>
    /// <param name="node">The AST function expression to inspect.</param>
    /// <param name="functionName">
    /// Receives the unqualified partition-function name when the target AST has
    /// the supported <c>$PARTITION.name</c> shape.
    /// </param>
    /// <returns>
    /// <c>true</c> when the function is the supported <c>$PARTITION</c> system
    /// shape; otherwise, <c>false</c>.
    /// </returns>
    private static bool TryGetFunctionName(
        SqlFunctionExpr node,
        [NotNullWhen(true)] out string? functionName)
    {
        functionName = null;

        // Matching of $PARTITION ignores case; the partition function name keeps its text as
        // written.
        if (node.Name is TSqlQualifiedNameExpr { Left: TSqlSingleNameExpr { Name: { } systemName }, Right: { Name: { } name } }
            && systemName.Text.Equals("$PARTITION", StringComparison.OrdinalIgnoreCase)
            && node.ArgumentList.Arguments.Count == 1)
        {
            functionName = name.Text;
            return true;
        }

        return false;
    }
}
