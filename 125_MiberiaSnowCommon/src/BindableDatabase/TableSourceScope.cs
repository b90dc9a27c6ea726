/*
 * Decides whether the first part of a name used under a function call matches a table source
 * declared by an enclosing SELECT body or DML statement. Each such ancestor exposes its write
 * target plus the aliases or table names in its source clauses. These names are gathered by a
 * stack walk that stops at nested SELECT bodies, and the result is cached per scope node.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using System.Runtime.CompilerServices;

namespace Miberia.Snow.Common.BindableDatabase
{
    public static class TableSourceScope
    {
        /// <summary>
        /// Weak keys let a cached name set go away with its AST node, and the Lazy wrapper builds
        /// each set only when it is first read.
        /// </summary>
        private static readonly ConditionalWeakTable<Compound, Lazy<HashSet<string>>> ExposedNamesByScope = [];

        public static bool IsColumnMethodCallee(ISqlName name, ICompound parent, ArrayList<Compound>.Array parents, IEqualityComparer<string> comparer)
        {
            if (parent is not (SqlFunctionExpr or SqlTableValuedFunctionCall) ||
                name.Names.FirstOrDefault() is not string identifier)
            {
                return false;
            }

            // For FROM f(...) AS x, the alias x would otherwise be found in the scope holding the
            // call, so that first table-source scope is passed over.
            bool skipInnermostScope = parent is SqlTableValuedFunctionCall call && IsCorrelationNameOf(call, identifier, comparer);
            return IsInScope(identifier, parents, comparer, skipInnermostScope);
        }

        public static bool IsInScope(string identifier, ArrayList<Compound>.Array parents, IEqualityComparer<string> comparer)
            => IsInScope(identifier, parents, comparer, skipInnermostScope: false);

        /// <summary>
        /// The cached set uses the comparer from the first call for a scope; a later call with a
        /// different comparer instance gets a fresh, uncached set.
        /// </summary>
        public static IReadOnlySet<string> GetExposedNames(Compound scope, IEqualityComparer<string> comparer)
        {
            if (!ExposedNamesByScope.TryGetValue(scope, out Lazy<HashSet<string>>? lazyNames))
            {
                lazyNames = ExposedNamesByScope.GetValue(scope, key => new Lazy<HashSet<string>>(() => CollectExposedNames(key, comparer)));
            }

            HashSet<string> names = lazyNames.Value;
            return ReferenceEquals(names.Comparer, comparer) ? names : CollectExposedNames(scope, comparer);
        }

        /// <summary>
        /// Ancestors that are not SELECT bodies or DML statements are skipped, and the first scope
        /// that exposes the identifier ends the search.
        /// </summary>
        private static bool IsInScope(string identifier, ArrayList<Compound>.Array parents, IEqualityComparer<string> comparer, bool skipInnermostScope)
        {
            foreach (Compound parent in parents)
            {
                if (!IsTableSourceScope(parent))
                {
                    continue;
                }

                if (skipInnermostScope)
                {
                    skipInnermostScope = false;
                    continue;
                }

                if (GetExposedNames(parent, comparer).Contains(identifier))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsCorrelationNameOf(SqlTableValuedFunctionCall call, string identifier, IEqualityComparer<string> comparer)
        {
            string? correlationName = call.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value?.Names.LastOrDefault();
            return correlationName is not null && comparer.Equals(correlationName, identifier);
        }

        private static bool IsTableSourceScope(Compound node)
            => node is SqlSelectBody or SqlDataManipulationLanguage;

        private static HashSet<string> CollectExposedNames(Compound scope, IEqualityComparer<string> comparer)
            => new(GetTableSourceNames(scope), comparer);

        private static IEnumerable<string> GetTableSourceNames(Compound scope)
        {
            // For UPDATE db.s.t, the write target contributes t, so the target can be named by its
            // last part.
            if (scope is SqlDataManipulationLanguage dml and ISqlWriteTarget writeTarget &&
                writeTarget.GetWriteTarget()?.Names.LastOrDefault() is string writeTargetName)
            {
                yield return writeTargetName;
            }

            foreach (ICompound clause in GetTableSourceClauses(scope))
            {
                foreach (string name in GetDeclaredNames(clause))
                {
                    yield return name;
                }
            }
        }

        private static IEnumerable<string> GetDeclaredNames(ICompound clause)
        {
            // Nodes under a nested SELECT body are never pushed, so a subquery's table sources
            // stay out of this scope's names; repeated names collapse in the HashSet.
            Stack<ICompound?> pending = new();
            pending.Push(clause);

            while (pending.TryPop(out ICompound? node))
            {
                if (GetDeclaredName(node)?.Names.LastOrDefault() is string declaredName)
                {
                    yield return declaredName;
                }

                foreach (Compound? child in node.Children())
                {
                    if (child is not null && child is not SqlSelectBody)
                    {
                        pending.Push(child);
                    }
                }
            }
        }

        private static IEnumerable<ICompound> GetTableSourceClauses(Compound scope)
        {
            // A null clause is dropped by OfType, and scope kinds not listed contribute no
            // clauses.
            IEnumerable<ICompound> clauses = scope switch
            {
                SqlSelectBody select => [select.FromClause],
                SqlUpdateStatement update => [.. update.TargetTable, .. update.UpdateOptions.OfType<SqlUpdateFromOption>().Select(option => option.FromClause)],
                SqlDelete delete => [delete.GetFromClause()],
                SqlMergeStatement merge => [merge.AsCorrelationName.Value, merge.MergeUsing],
                _ => []
            };

            return clauses.OfType<ICompound>();
        }

        /// <summary>
        /// An alias wins over the table name: FROM s.orders o yields o, while FROM s.orders yields
        /// orders, since callers keep only the last name part.
        /// </summary>
        private static ISqlName? GetDeclaredName(ICompound node)
            => node switch
            {
                SqlAsCorrelationName correlationName => correlationName.CorrelationName.Value,
                ISqlTableReference tableReference => tableReference.GetTableAlias() ?? tableReference.GetName(),
                _ => null
            };
    }
}
