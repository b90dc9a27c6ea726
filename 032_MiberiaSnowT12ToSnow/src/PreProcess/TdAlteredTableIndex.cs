using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    /// <summary>
    /// Collects the tables named as targets of an ALTER TABLE statement, so later rewrites can
    /// tell an altered table from an unaltered one.
    /// Exported as ITdAlteredTableIndex, as IPostTransformationCleanup (so it is cleared after
    /// transformation) and as ILineageCheckpointState (so it is stored and restored).
    /// </summary>
    [Export(typeof(ITdAlteredTableIndex))]
    [Export(typeof(IPostTransformationCleanup))]
    [Export(typeof(ILineageCheckpointState))]
    public sealed class TdAlteredTableIndex : ITdAlteredTableIndex, IPostTransformationCleanup,
        ILineageCheckpointState
    {
        public const string ItemName = "Lineage/TdAlteredTables";

        // Used as a concurrent set of qualified table names; the byte value is unused.
        private readonly ConcurrentDictionary<string, byte> alteredTables;

        /// <summary>
        /// The comparer makes lookups follow identifier-name equality rather than raw string
        /// equality.
        /// </summary>
        [ImportingConstructor]
        public TdAlteredTableIndex()
        {
            alteredTables = new ConcurrentDictionary<string, byte>(
                new Assessment.IdentifierNameComparer(SqlSymbolKeyFactory.Instance));
        }

        public void RegisterAlteredTable(Miberia.AnsiSql.AST.ISqlName tableName)
        {
            // The qualified form is the key, so IsAltered must be asked with the same qualified
            // spelling.
            string key = tableName != null ? tableName.GetName(AnsiSql.AST.NameFormat.QualifiedName) : null;
            // A null name or one with an empty qualified form is ignored rather than stored.
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            // Indexer assignment makes registering the same table twice harmless.
            alteredTables[key] = 0;
        }

        /// <summary>
        /// True iff the name was registered as the target of an ALTER TABLE statement.
        /// </summary>
        public bool IsAltered(string tableName)
        {
            // Null or empty never matches, which also keeps ContainsKey from being called with
            // null.
            return !string.IsNullOrEmpty(tableName) && alteredTables.ContainsKey(tableName);
        }

        public void Clear()
        {
            alteredTables.Clear();
        }

        public void Store(Repository repository)
        {
            // Keys are copied into a list so a snapshot is stored rather than the live concurrent
            // set.
            repository.Store(ItemName, alteredTables.Keys.ToList());
        }

        /// <summary>
        /// Restores the altered tables written by <see cref="Store"/>.
        /// </summary>
        public void Restore(Repository repository)
        {
            LineageCheckpoint.RestoreKeys(repository, ItemName, alteredTables);
        }
    }
}
