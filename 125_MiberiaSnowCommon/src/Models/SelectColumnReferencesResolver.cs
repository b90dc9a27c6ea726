/*
 * Decides whether a column name in a SELECT refers to something local to that query: a select-list
 * alias, or a column of a table reference in the FROM list. The constructor first records alias
 * names, then resolves each FROM table reference to a scope symbol through the symbol resolver.
 * Each scope is stored under its alias, or else under its full name plus every shorter dotted
 * suffix as an implicit name. If a table name cannot be resolved, processing stops and
 * IsFunctionalResolver becomes false. IsLocalColumnReference then answers from these dictionaries
 * alone.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.Common.Models
{
    public class SelectColumnReferencesResolver : ISelectColumnReferencesResolver
    {
        protected const char NameSeparator = '.';

        public bool IsFunctionalResolver { get; set; } = true;

        public SelectColumnReferencesResolver(
            IEnumerable<SqlExpr> columnList,
            List<SqlFromElement> fromElementList,
            IAnsiSymbolResolver ansiSymbolResolver
        )
        {
            NamedScopeDictionary = new Dictionary<string, IScope>(
                StringComparer.OrdinalIgnoreCase
            );
            AliasColumnSymbolKeyList = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            ImplicitNamedScopeDictionary = new Dictionary<string, IScope>(
                StringComparer.OrdinalIgnoreCase
            );

            ExtractAliasColumns(columnList);
            ExtractFromTableElementsWithScope(fromElementList, ansiSymbolResolver);
        }

        protected HashSet<string> AliasColumnSymbolKeyList { get; set; }

        protected Dictionary<string, IScope> NamedScopeDictionary { get; set; }

        protected Dictionary<string, IScope> ImplicitNamedScopeDictionary { get; set; }

        public virtual bool IsLocalColumnReference(SqlExprName columnExprName)
        {
            var fullName = columnExprName.GetQualifiedName();
            // Qualified names split at the last dot, so "dbo.t.col" gives prefix "dbo.t" and
            // column "col".
            if (fullName.IndexOf(NameSeparator) != -1)
            {
                var leftName = fullName.Substring(0, fullName.LastIndexOf(NameSeparator));
                var rightName = fullName.Substring(fullName.LastIndexOf(NameSeparator) + 1);

                var scope = GetNamedScope(leftName);
                // Implicit suffix names are only tried when no explicit name or alias matches.
                scope ??= GetImplicitNamedScope(leftName);

                return IsValidLocalScopeSymbol(scope, rightName);
            }
            // Unqualified names match either a recorded alias or a symbol in any named scope; the
            // implicit dictionary is not searched here.
            return AliasColumnSymbolKeyList.Contains(fullName)
                || ExistsSingleSymbolKeyInSomeScope(fullName);
        }

        private IScope GetImplicitNamedScope(string parentName)
        {
            ImplicitNamedScopeDictionary.TryGetValue(parentName, out var result);
            return result;
        }

        private bool IsValidLocalScopeSymbol(IScope scope, string columnName)
        {
            // A null scope yields false; the two trailing nulls are passed through to GetSymbol
            // unchanged.
            return scope
                    ?.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(columnName), null, null)
                != null;
        }

        private IScope GetNamedScope(string parentName)
        {
            if (NamedScopeDictionary.ContainsKey(parentName))
            {
                return NamedScopeDictionary[parentName];
            }

            // On a miss the leading part is dropped and the lookup retried, so "db.dbo.t" tries
            // "dbo.t" and then "t"; it returns null once no dot remains.
            if (parentName.IndexOf(NameSeparator) != -1)
            {
                parentName = parentName.Substring(parentName.IndexOf(NameSeparator) + 1);
                return GetNamedScope(parentName);
            }

            return null;
        }

        private bool ExistsSingleSymbolKeyInSomeScope(string columnName)
        {
            var symbolKey = SqlSymbolKeyFactory.Instance.CreateKey(columnName);
            // Stops at the first scope holding the key, so a name found in several tables still
            // counts as local.
            foreach (var scopeTableKeyValue in NamedScopeDictionary)
            {
                if (scopeTableKeyValue.Value.GetSymbol(symbolKey) != null)
                {
                    return true;
                }
            }

            return false;
        }

        protected void AddImplicitNamedScopes(string name, IScope scopeSymbol)
        {
            // Registers only proper suffixes, starting at i = 1: "db.dbo.t" adds "dbo.t" and "t",
            // never the full name. The first scope registered for a suffix keeps it.
            var nameParts = name.Split(NameSeparator);
            for (var i = 1; nameParts.Length > i; i++)
            {
                var implicitName = string.Join(NameSeparator, nameParts, i, nameParts.Length - i);
                if (!ImplicitNamedScopeDictionary.ContainsKey(implicitName))
                {
                    ImplicitNamedScopeDictionary.Add(implicitName, scopeSymbol);
                }
            }
        }

        private void ExtractAliasColumns(IEnumerable<SqlExpr> columnList)
        {
            foreach (var column in columnList)
            {
                // Only expressions with an alias value are recorded; plain column expressions add
                // nothing.
                if (column is SqlExprAlias columnAlias && columnAlias.Alias.HasValue)
                {
                    AliasColumnSymbolKeyList.Add(columnAlias.Alias.Value.Name.GetName());
                }
            }
        }

        private void ExtractFromTableElementsWithScope(
            IEnumerable<SqlFromElement> fromELementList,
            IAnsiSymbolResolver ansiSymbolResolver
        )
        {
            foreach (var fromElement in fromELementList)
            {
                // The first failure returns at once, so later elements are never processed while
                // scopes added earlier stay registered.
                if (!TryAddScopeFromTableElement(fromElement, ansiSymbolResolver))
                {
                    IsFunctionalResolver = false;
                    return;
                }
            }
            IsFunctionalResolver = true;
        }

        protected virtual bool TryAddScopeFromTableElement(
            SqlFromElement fromElement,
            IAnsiSymbolResolver ansiSymbolResolver
        )
        {
            if (fromElement is not ISqlTableReference fromTable)
            {
                // Elements that are not table references are skipped and count as success.
                return true;
            }

            var name = fromTable.GetName()?.GetName() ?? string.Empty;
            var alias = fromTable.GetTableAlias()?.GetName() ?? string.Empty;

            if (string.IsNullOrEmpty(name))
            {
                // A table reference without a name is also treated as success and adds no scope.
                return true;
            }

            var scopeTableSymbol = ansiSymbolResolver.GetSymbol<IScopeSymbol>(name);
            if (scopeTableSymbol == null)
            {
                // An unresolvable table name is the only failure case, and it makes the whole
                // resolver non-functional.
                return false;
            }

            AddNamedScope(scopeTableSymbol, name, alias);
            return true;
        }

        protected virtual void AddNamedScope(IScope scope, string name, string alias = "")
        {
            // An aliased table is reachable only through its alias, not its name or suffixes.
            // TryAdd keeps the first scope when keys repeat.
            if (!string.IsNullOrEmpty(alias))
            {
                NamedScopeDictionary.TryAdd(alias, scope);
                return;
            }

            NamedScopeDictionary.TryAdd(name, scope);
            if (name.IndexOf(NameSeparator) != -1)
            {
                AddImplicitNamedScopes(name, scope);
            }
        }
    }
}
