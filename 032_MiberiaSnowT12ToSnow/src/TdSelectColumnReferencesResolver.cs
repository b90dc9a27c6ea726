/*
 * Registers named scopes for select column resolution under both the name and any non-empty alias.
 * Because TryAdd is used, the first scope registered for a key wins and duplicates are ignored. A
 * dotted name also registers implicit scopes through the base helper.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common.Models;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow;

public class TdSelectColumnReferencesResolver : SelectColumnReferencesResolver
{
    public TdSelectColumnReferencesResolver(IEnumerable<SqlExpr> columnList, List<SqlFromElement> fromElementList, IAnsiSymbolResolver ansiSymbolResolver) : base(columnList, fromElementList, ansiSymbolResolver)
    {
    }

    protected override void AddNamedScope(IScope scope, string name, string alias = "")
    {
        NamedScopeDictionary.TryAdd(name, scope);

        if (!string.IsNullOrEmpty(alias))
        {
            NamedScopeDictionary.TryAdd(alias, scope);
        }

        if (name.IndexOf('.') != -1)
        {
            AddImplicitNamedScopes(name, scope);
        }
    }
}
