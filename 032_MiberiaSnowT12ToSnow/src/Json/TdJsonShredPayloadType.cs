#nullable enable
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Zenletia.Common.Tools;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow.Json;

/// <summary>
/// Decides whether an expression has a VARCHAR type, either directly through a
/// cast target or by following aliases, names and resolved column symbols.
/// </summary>
public static class TdJsonShredPayloadType
{
    private const int MaxSymbolHops = 256;

    /// <summary>
    /// <c>true</c> when <paramref name="expression"/>, in itself or after following
    /// aliases and resolved symbols, is a cast to VARCHAR or a symbol typed as VARCHAR.
    /// </summary>
    public static bool IsVarchar(SqlExpr expression, IAnsiSymbolResolver resolver)
    {
        // Tracks every node and symbol visited so a chain that loops back on itself ends as not
        // VARCHAR.
        var seen = new HashSet<object>();
        Func<ISymbolKey, ISymbol?> DefaultResolve = key => resolver.GetSymbol(key);

        var pending = new Stack<object>();
        pending.Push(expression);
        // The hop limit also stops long chains; reaching it falls through to false.
        while (pending.TryPop(out var node) && seen.Count < MaxSymbolHops)
        {
            if (!seen.Add(node))
            {
                return false; // circular alias/symbol chain
            }

            // A `CAST(expr AS VARCHAR(n))`
            if (node is SqlCastSpecification { Target: SqlCastTargetType castTarget })
            {
                var dataType = castTarget.TypeTarget;
                // A cast decides the answer at once; a cast with no type target counts as not
                // VARCHAR.
                return dataType is not null && dataType.Value == SqlType.Varchar;
            }

            // Bare alias
            if (node is SqlExprAlias alias)
            {
                pending.Push(alias.Expr);
                continue;
            }

            // Bare name — resolve to its symbol
            if (node is SqlExprName name)
            {
                // Names are resolved with the current resolver, which a lazy column expression may
                // have replaced with its parent scope.
                var symbol = DefaultResolve(SqlSymbolKeyFactory.Instance.CreateKey(name.GetName(NameFormat.All)));
                if (symbol is null)
                {
                    return false;
                }
                pending.Push(symbol);
                continue;
            }

            // Lazy column expression — resolve further names through its parent scope
            if (node is ILazyColumnExpressionSymbol lazyColumnExpressionSymbol)
            {
                var parent = lazyColumnExpressionSymbol.Parent;
                if (parent is null)
                {
                    // Without a parent scope the expression cannot be resolved further, so the
                    // result is false.
                    break;
                }
                // Later names belong to the expression's own scope, so resolution switches to that
                // parent for the rest of the walk.
                DefaultResolve = key => parent.GetSymbol(key);
                pending.Push(lazyColumnExpressionSymbol.NodeReference);
                continue;
            }

            // Lazy column name — `IScope.GetSymbol` for the column
            if (node is ILazyColumnNameSymbol lazyColumnNameSymbol)
            {
                var scope = lazyColumnNameSymbol.Parent;
                if (scope is null)
                {
                    break;
                }
                // Looks the column up by its reference in the owning scope; an unresolved column
                // means false.
                var resolved = scope.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(lazyColumnNameSymbol.ColumnReference));
                if (resolved is null)
                {
                    return false;
                }
                pending.Push(resolved);
                continue;
            }

            // Lazy column — can't narrow further
            if (node is ILazyColumn)
            {
                break;
            }

            // Type symbol — terminal typed symbol
            if (node is ISqlTypeSymbol typeSymbol)
            {
                var sqlType = typeSymbol.Type;
                return sqlType is not null && sqlType.Value == SqlType.Varchar;
            }

            // Anything else — not an accepted shape
            break;
        }

        return false;
    }
}
