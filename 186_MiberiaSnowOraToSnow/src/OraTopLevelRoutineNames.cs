/*
 * Collects, ignoring case, the names of procedures and functions found at the top of a resolver's
 * scope stack. TryRead takes the last stack entry as root, ObjectContainers yields that root plus
 * schemas directly under it or under a database, and TakeRoutineNames adds each routine's scope
 * name.
 */
using System.Collections.Generic;
using System.Linq;

using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Top-level Oracle procedure/function names from the SQL symbol table after an Oracle package parse.
/// </summary>
public static class OraTopLevelRoutineNames
{
    public static HashSet<string>? TryRead(IAnsiSymbolResolver? resolver)
    {
        var scopeStack = resolver is not null ? resolver.ScopeStack : null;
        IScope? root;
        if (scopeStack is { Count: > 0 })
        {
            // The last stack entry serves as root; only its scope item is used.
            root = scopeStack.LastOrDefault().Item1;
            if (root is null)
            {
                return null;
            }
        }
        else
        {
            // Null signals no resolver or an empty stack, unlike an empty set when no routines
            // exist.
            return null;
        }
        // With OrdinalIgnoreCase, "PROC_A" and "proc_a" count as one name.
        var names = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
        foreach (var container in ObjectContainers(root))
        {
            TakeRoutineNames(names, container);
        }

        return names;
    }

    /// <summary>
    /// The procedure/function table scope (nested under the top-level schema or under a database).
    /// </summary>
    private static IEnumerable<IScope> ObjectContainers(IScope rootScope)
    {
        yield return rootScope;

        foreach (var row in rootScope.NamedSymbols())
        {
            if (row is DbSchemaSymbol schema)
            {
                yield return schema;
                continue;
            }

            if (row is DatabaseSymbol database)
            {
                // Only schemas one level below a database are yielded; deeper nesting is not
                // searched.
                foreach (var inner in database.NamedSymbols())
                {
                    if (inner is DbSchemaSymbol innerSchema)
                        yield return innerSchema;
                }
            }
        }
    }

    private static void TakeRoutineNames(HashSet<string> names, IScope container)
    {
        foreach (var sym in container.NamedSymbols())
        {
            if (sym is not IFunctionSymbol && sym is not IProcedureSymbol)
                continue;

            // Routines that are not scopes or have no name are skipped.
            if (sym is IScope scope && !string.IsNullOrEmpty(scope.ScopeName))
                names.Add(scope.ScopeName);
        }
    }
}
