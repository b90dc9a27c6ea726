/*
 * Stores unique keys per table, grouped under the last scope enumerated from the resolver's scope
 * stack. The outer store is a ConditionalWeakTable keyed by that scope, so a group lives only as
 * long as the scope object. The inner store is a concurrent dictionary keyed by a database, schema
 * and object identity. AddKey and GetKeys derive the root and the identity the same way, so a
 * lookup finds keys only through a resolver whose stack yields the same last scope.
 */
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Registro que indexa las llaves únicas por su alcance de conversión.
    /// </summary>
    [System.ComponentModel.Composition.Export(
        typeof(IPgUniqueKeyRegistry))]
    public class PgUniqueKeyRegistry : IPgUniqueKeyRegistry
    {
        readonly ConditionalWeakTable<
            IScope,
            ConcurrentDictionary<ISymbolKey, ImmutableHashSet<PgUniqueKey>>> keysByRoot = new();

        /// <summary>
        /// Registra una llave única para la tabla dentro del alcance de conversión actual.
        /// </summary>
        public void AddKey(
            IAnsiSymbolResolver resolver,
            ITableSymbol table,
            PgUniqueKey key)
        {
            var root = GetConversionRoot(resolver);
            // Without any scope there is nowhere to store the key, so it is dropped.
            if (root == null)
            {
                return;
            }

            // Value sets are immutable, so AddOrUpdate swaps in a new set, and adding a key equal
            // to one already present leaves the set's contents unchanged.
            var keysByTable = keysByRoot.GetValue(
                root,
                _ => new ConcurrentDictionary<ISymbolKey, ImmutableHashSet<PgUniqueKey>>());
            ISymbolKey dbKey = GetTableIdentity(table, resolver.KeyFactory);
            keysByTable.AddOrUpdate(
                dbKey,
                _ => ImmutableHashSet.Create(key),
                (_, keys) => keys.Add(key));
        }

        /// <summary>
        /// Obtiene las llaves registradas para una tabla.
        /// </summary>
        public IReadOnlyCollection<PgUniqueKey> GetKeys(
            IAnsiSymbolResolver resolver,
            ITableSymbol table)
        {
            var root = GetConversionRoot(resolver);
            // A missing root, group or table yields an empty array, never null.
            return root != null &&
                keysByRoot.TryGetValue(root, out var keysByTable) &&
                keysByTable.TryGetValue(GetTableIdentity(table, resolver.KeyFactory), out var keys)
                    ? keys
                    : Array.Empty<PgUniqueKey>();
        }

        static ISymbolKey GetTableIdentity(ITableSymbol table, SqlSymbolKeyFactory keyFactory) =>
            new QualifiedSymbolKey(
            [
                CreatePartKey(table.DatabaseName, keyFactory),
                CreatePartKey(table.SchemaName, keyFactory),
                CreatePartKey(table.ObjectName, keyFactory)
            ]);

        /// <summary>
        /// A part the factory cannot turn into a key is filled with an empty-name SymbolKey, which
        /// keeps the identity at three parts.
        /// </summary>
        static ISymbolKey CreatePartKey(string name, SqlSymbolKeyFactory keyFactory) =>
            keyFactory.CreateKey(name) ?? new SymbolKey(string.Empty);

        /// <summary>
        /// Usa el último scope enumerado en la pila como raíz de la conversión.
        /// </summary>
        static IScope GetConversionRoot(IAnsiSymbolResolver resolver)
        {
            // Stays null when the stack is empty.
            IScope root = null;
            foreach (var (scope, _) in resolver.ScopeStack)
            {
                root = scope;
            }

            return root;
        }
    }
}
