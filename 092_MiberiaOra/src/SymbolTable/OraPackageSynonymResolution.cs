/*
 * Follows synonym chains so that a call written through a synonym for a package can be resolved or
 * rewritten against the object the chain ends at. Each public entry point has an
 * IAnsiSymbolResolver overload that delegates to a findSynonym variant built on FindSynonym. The
 * string-based TryResolveOwner walks the chain. The SqlName variant rebuilds the resulting dotted
 * text as a name node, and TryRewriteFunctionCall uses it to swap the owner of owner.member calls.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using System.Text;

namespace Miberia.Ora.SymbolTable;

public static class OraPackageSynonymResolution
{
    public static bool TryResolveOwner(
        string ownerName,
        IAnsiSymbolResolver symbolResolver,
        out string realOwnerName)
    {
        return TryResolveOwner(ownerName, name => FindSynonym(name, symbolResolver), out realOwnerName);
    }

    public static bool TryResolveOwner(
        ISqlName ownerName,
        IAnsiSymbolResolver symbolResolver,
        out SqlName? realOwnerName)
    {
        return TryResolveOwner(ownerName, name => FindSynonym(name, symbolResolver), out realOwnerName);
    }

    public static bool TryRewriteFunctionCall(
        SqlFunctionExpr functionExpr,
        IAnsiSymbolResolver symbolResolver,
        out SqlFunctionExpr? rewrittenCall)
    {
        return TryRewriteFunctionCall(functionExpr, name => FindSynonym(name, symbolResolver), out rewrittenCall);
    }

    public static bool TryRewriteFunctionCall(
        SqlFunctionExpr functionExpr,
        Func<string, SqlSynonymSymbol?> findSynonym,
        out SqlFunctionExpr? rewrittenCall)
    {
        rewrittenCall = null;
        // Only member-access calls are rewritten, and only when the owner part is itself a name.
        if (functionExpr.Name is not SqlMemberAccessExpr memberAccess || memberAccess.Owner is not ISqlName ownerName)
        {
            return false;
        }

        if (!TryResolveOwner(ownerName, findSynonym, out var realOwnerName))
        {
            return false;
        }

        // Keeps the member and the argument list and replaces only the owner. Example: with
        // synonym s pointing to hr.pkg, s.f(x) becomes hr.pkg.f(x).
        var rewrittenName = SqlEmit.Instance.DotName(realOwnerName!, memberAccess.Member).ToNameExpr();
        rewrittenCall = SqlEmit.Instance.FunctionExpr(rewrittenName, functionExpr.ArgumentList);
        return true;
    }

    public static bool TryResolveFunctionCall(
        SqlFunctionExpr functionExpr,
        SqlSymbolKeyFactory keyFactory,
        Func<ISymbolKey, ISymbol> getSymbol,
        out IScalarFunction? scalarFunction)
    {
        // Tries the exact key built from the call first.
        var key = keyFactory.CreateKey(functionExpr, getSymbol: getSymbol);
        if (getSymbol(key) is IScalarFunction implementation)
        {
            scalarFunction = implementation;
            return true;
        }

        var arguments = functionExpr.GetParameterExpressions()?.ToList();
        // A call with no arguments gets no second attempt.
        if (arguments is null || arguments.Count == 0)
        {
            scalarFunction = null;
            return false;
        }

        var argumentTypes = new List<SqlType>(arguments.Count);
        var argumentNames = new List<string>(arguments.Count);
        foreach (var argument in arguments)
        {
            // Every type is DefaultType and the argument names are kept, so this fallback key
            // depends on the simple function name, the argument count and the argument names, not
            // on the argument types.
            argumentTypes.Add(SqlType.DefaultType);
            argumentNames.Add(argument.GetParameterName());
        }

        var functionName = functionExpr.GetName()?.GetName(NameFormat.Simple) ?? string.Empty;
        var argumentOnlyKey = keyFactory.CreateKey(
            functionName,
            argumentTypes,
            argumentNames,
            new List<bool>(),
            true);
        if (getSymbol(argumentOnlyKey) is IScalarFunction argumentOnlyImplementation)
        {
            scalarFunction = argumentOnlyImplementation;
            return true;
        }

        scalarFunction = null;
        return false;
    }

    private static bool TryResolveOwner(ISqlName ownerName, Func<string, SqlSynonymSymbol?> findSynonym, out SqlName? realOwnerName)
    {
        var success = TryResolveOwner(ownerName.GetName(Miberia.AnsiSql.AST.NameFormat.Simple), findSynonym, out var resolvedOwnerName);
        if (!success)
        {
            realOwnerName = null;
            return false;
        }

        realOwnerName = EmitSqlName(resolvedOwnerName);
        return success;
    }

    /// <summary>
    /// Turns dotted text into a left-nested DotName chain, so a.b.c becomes (a.b).c. SplitNameParts
    /// always returns at least one part, so parts[0] exists even for empty text.
    /// </summary>
    private static SqlName EmitSqlName(string fullName)
    {
        var parts = SplitNameParts(fullName);
        SqlName result = SqlEmit.Instance.SimpleName(parts[0]);
        for (var partIndex = 1; partIndex < parts.Count; partIndex++)
        {
            result = SqlEmit.Instance.DotName(result, SqlEmit.Instance.SimpleName(parts[partIndex]), default(Zenletia.Common.AST.Comments));
        }
        return result;
    }

    /// <summary>
    /// Splits on dots outside double quotes and keeps the quotes in each part, so "a.b".c yields
    /// "a.b" (quotes included) and c.
    /// </summary>
    private static List<string> SplitNameParts(string fullName)
    {
        var parts = new List<string>();
        var part = new StringBuilder();
        var insideQuotes = false;
        for (var index = 0; index < fullName.Length; index++)
        {
            var character = fullName[index];
            if (character == '"')
            {
                part.Append(character);
                // Inside quotes, a doubled quote is an escaped quote: both characters are kept and
                // quoting stays on.
                if (insideQuotes && index + 1 < fullName.Length && fullName[index + 1] == '"')
                {
                    part.Append(fullName[++index]);
                }
                else
                {
                    insideQuotes = !insideQuotes;
                }
            }
            else if (character == '.' && !insideQuotes)
            {
                parts.Add(part.ToString());
                part.Clear();
            }
            else
            {
                part.Append(character);
            }
        }

        parts.Add(part.ToString());
        return parts;
    }

    /// <summary>
    /// Follows the chain until a name has no synonym. The seen set is case-insensitive and stops
    /// the walk on a cycle. Example: with A to B and B to C, the result is C and true.
    /// </summary>
    private static bool TryResolveOwner(string ownerName, Func<string, SqlSynonymSymbol?> findSynonym, out string realOwnerName)
    {
        var seenOwners = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var currentOwner = ownerName;
        var resolved = false;

        while (seenOwners.Add(currentOwner))
        {
            var synonym = findSynonym(currentOwner);
            if (synonym is null)
            {
                break;
            }

            resolved = true;
            currentOwner = synonym.ForObjectName;
        }

        realOwnerName = currentOwner;
        // Returns true only when at least one synonym was followed and the final name is not
        // itself a synonym. A cycle such as A to B to A returns false, though realOwnerName is
        // still set to the name where the walk stopped.
        return resolved && findSynonym(currentOwner) is null;
    }

    private static SqlSynonymSymbol? FindSynonym(string name, IAnsiSymbolResolver symbolResolver)
    {
        // Tries the name as given first. On a miss it retries with the key normalized by the
        // shared SqlSymbolKeyFactory instance.
        if (symbolResolver.GetSymbol<SqlSynonymSymbol>(name) is { } resolved)
        {
            return resolved;
        }

        var key = SqlSymbolKeyFactory.Instance.CreateKey(name);
        if (symbolResolver.GetSymbol(key) as SqlSynonymSymbol is { } denormalized)
        {
            return denormalized;
        }

        return null;
    }
}
