/*
 * Tracks procedure declarations per nested compound statement as a stack of lists, with the
 * innermost block on top. CreateScope and RemoveScope bracket each block. With no scope open,
 * adding or updating returns false, and GetCurrentDeclarations hands back a fresh empty list that
 * is not stored. Name lookup scans every open scope, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    using DeclarationItem = SqlDeclarationItemWithSemiColon;
    using DeclarationItems = List<SqlDeclarationItemWithSemiColon>;

    public class TdProcedureDeclarationItemTracker : ITdProcedureDeclarationItemTracker
    {
        private readonly Stack<DeclarationItems> compoundStatementScopes = new();

        public void CreateScope()
        {
            compoundStatementScopes.Push(new DeclarationItems());
        }

        public DeclarationItems? RemoveScope()
        {
            // Returns null instead of throwing when no scope is open.
            compoundStatementScopes.TryPop(out var declarationItems);
            return declarationItems;
        }

        public DeclarationItems GetCurrentDeclarations()
        {
            compoundStatementScopes.TryPeek(out var currentScope);

            // When a scope exists this is the live list, so a caller's edits change that scope.
            return currentScope ?? new DeclarationItems();
        }

        public bool UpdateDeclarationItemAtIndex(int index, DeclarationItem newDeclarationItem)
        {
            compoundStatementScopes.TryPeek(out var currentScope);

            // A negative index, an out-of-range index or a missing scope all return false and
            // change nothing.
            if (currentScope == null || index < 0 || index >= currentScope.Count)
            {
                return false;
            }

            currentScope[index] = newDeclarationItem;
            compoundStatementScopes.TryPop(out _);
            compoundStatementScopes.Push(currentScope);
            return true;
        }

        public bool AddDeclaration(DeclarationItem declarationItem)
        {
            compoundStatementScopes.TryPeek(out var currentScope);

            if (currentScope == null)
            {
                return false;
            }

            currentScope.Add(declarationItem);
            return true;
        }

        public bool AddDeclarationToOutermostScope(DeclarationItem declarationItem)
        {
            if (compoundStatementScopes.Count == 0)
            {
                return false;
            }

            // A Stack enumerates from top to bottom, so Last() is the bottom entry: the first
            // scope created.
            compoundStatementScopes.Last().Add(declarationItem);
            return true;
        }

        public bool HasDeclarationNamed(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }

            // Searches from the innermost scope outward and stops at the first match, comparing
            // each item by NamingUtils.GetNonTopLevelObjectName.
            foreach (var scope in compoundStatementScopes)
            {
                foreach (var declaration in scope)
                {
                    if (NamingUtils.GetNonTopLevelObjectName(declaration.Item)
                        .Equals(name, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
