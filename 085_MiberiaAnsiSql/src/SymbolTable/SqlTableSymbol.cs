using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.SymbolTable
{
    /// <summary>
    /// Represents a base class for table symbols in SQL.
    /// </summary>
    public class SqlTableSymbol
        : DdlSymbol, ITableSymbol, ITableReferenceSymbol, IRequireExplicitSchema, IImplicitSchemaSymbol
    {
        /// <summary>
        /// Lock for thread-safe index name operations.
        /// </summary>
        private readonly object indexNameLock = new object();

        /// <summary>
        /// Lock for thread-safe out-of-line foreign key operations.
        /// </summary>
        private readonly object outOfLineForeignKeyLock = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlTableSymbol"/> class.
        /// </summary>
        /// <param name="key">The symbol key.</param>
        /// <param name="tableName">The table name.</param>
        /// <param name="isBuiltInElement">True if the table is a built-in element; otherwise, false.</param>
        /// <param name="databaseName">The database name. Specifies the database where the table resides.</param>
        /// <param name="isGlobalTemporary">True if the table is a global temporary table; otherwise, false.</param>
        protected internal SqlTableSymbol(
            ISymbolKey key,
            string tableName,
            bool isBuiltInElement = false,
            string databaseName = "",
            bool isGlobalTemporary = false)
            : base(key, tableName, null, isBuiltInElement, databaseName)
        {
            // This constructor passes a null schema and never sets IsLocalTemporary, so such a
            // table is never local temporary unless changed later.
            this.TypeElementNameList = ImmutableList<string>.Empty;
            this.IsGlobalTemporary = isGlobalTemporary;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlTableSymbol"/> class.
        /// </summary>
        /// <param name="key">The symbol key.</param>
        /// <param name="tableName">The table name.</param>
        /// <param name="schemaCustomName">The schema to which the table belongs.</param>
        /// <param name="tableElementList">The list of table element names.</param>
        /// <param name="isBuiltInElement">True if the table is a built-in element; otherwise, false.</param>
        /// <param name="databaseName">The database name. Specifies the database where the table resides.</param>
        /// <param name="isLocalTemporary">True if the table is a local temporary table; otherwise, false.</param>
        /// <param name="isGlobalTemporary">True if the table is a global temporary table; otherwise, false.</param>
        /// <param name="requireExplicitSchema">True if the table requires an explicit schema; otherwise, false.</param>
        protected internal SqlTableSymbol(
            ISymbolKey key,
            string tableName,
            string? schemaCustomName,
            ImmutableList<string> tableElementList,
            bool isBuiltInElement = false,
            string databaseName = "",
            bool isLocalTemporary = false,
            bool isGlobalTemporary = false,
            bool requireExplicitSchema = false)
            : base(key, tableName, schemaCustomName, isBuiltInElement, databaseName)
        {
            this.IsLocalTemporary = isLocalTemporary;
            this.IsGlobalTemporary = isGlobalTemporary;
            // The list is stored as given without a copy; a null argument leaves
            // TypeElementNameList null, unlike the other constructor which uses the empty list.
            this.TypeElementNameList = tableElementList;
            this.RequireExplicitSchema = requireExplicitSchema;
        }

        /// <summary>
        /// Protected constructor used for deserialization purposes.
        /// </summary>
        protected internal SqlTableSymbol()
        {
        }

        /// <summary>
        /// The table requires an explicit schema.
        /// </summary>
        public bool RequireExplicitSchema { get; protected set; }

        /// <summary>
        /// Indicates whether the schema for this table was implicit in the source SQL.
        /// When true, the table is in the default schema but the source did not specify it.
        /// When false, an explicit schema was provided in the source script.
        /// </summary>
        public bool IsSchemaImplicit { get; protected set; }

        /// <summary>
        /// The table is a global temporary table.
        /// </summary>
        public virtual bool IsGlobalTemporary { get; protected set; }

        /// <summary>
        /// The table is a local temporary table.
        /// </summary>
        public virtual bool IsLocalTemporary { get; protected set; }

        /// <summary>
        /// Indicates whether the table is a built-in catalog object.
        /// </summary>
        public override bool IsBuiltInCatalogObject => IsBuiltInElement;

        /// <summary>
        /// List of column symbols associated with the table.
        /// </summary>
        public ImmutableList<string> TypeElementNameList { get; protected set; }

        /// <summary>
        /// Partition column name extracted from table comment metadata.
        /// </summary>
        public string PartitionColumn { get; protected set; }

        /// <summary>
        /// Partition range (e.g. start:end:increment).
        /// </summary>
        public string PartitionRange { get; protected set; }

        /// <summary>
        /// Partition range bounds extracted from PARTITION_RANGE metadata.
        /// Contains LOW, HIGH, INCREMENT keyword and INTERVAL period value.
        /// </summary>
        public PartitionRangeBounds PartitionBounds { get; protected set; }

        /// <summary>
        /// Index definitions extracted from comment metadata.
        /// </summary>
        public IReadOnlyList<SqlInlineIndexInfo> Indexes { get; protected set; }

        /// <summary>
        /// Columns checks.
        /// </summary>
        public IReadOnlyList<string> TableChecks { get; protected set; }

        /// <summary>
        /// Structured representations of <see cref="TableChecks"/> used to simplify
        /// constraint conversions. <c>null</c> when no decomposition was produced.
        /// </summary>
        public IReadOnlyList<PredicateDecomposition> TableCheckDecompositions { get; protected set; }

        /// <summary>
        /// Primary key columns extracted from comment metadata.
        /// </summary>
        public IReadOnlyList<string> PrimaryKeyColumns { get; protected set; }

        /// <summary>
        /// Partition definitions extracted from comment metadata.
        /// </summary>
        public IReadOnlyList<PartitionDefinition> Partitions { get; protected set; }

        /// <summary>
        /// Named index constraints parsed from SQL Server index DDL.
        /// </summary>
        public IReadOnlyList<string> IndexNames { get; protected set; }

        /// <summary>
        /// Out-of-line constraint definitions (for example FOREIGN KEY ... REFERENCES ...).
        /// </summary>
        public IReadOnlyList<SqlOutOfLineForeignKeyInfo> OutOfLineForeignKeys { get; protected set; }

        /// <summary>
        /// Indicates that the table has altered columns
        /// </summary>
        public bool HasAlteredColumns { get; protected set; }

        /// <summary>
        /// Indicates that the table has added columns
        /// </summary>
        public bool HasAddedColumns { get; protected set; }

        /// <summary>
        /// Set only through SetPrimaryIndex, together with IsUniquePrimaryIndex; null until that
        /// method is called.
        /// </summary>
        public IReadOnlyList<string> PrimaryIndexColumns { get; protected set; }
        public bool IsUniquePrimaryIndex { get; protected set; }

        /// <summary>
        /// Gets a list of references to tables that a table depends on, referenced in the current table DDL.
        /// The table depends on these referenced tables for view resolution and other things.
        /// </summary>
        public IReadOnlyList<SqlTableForeignKeyInfo> TableForeignKeys { get; protected set; }

        /// <summary>
        /// Sets whether the schema for this table was implicit in the source SQL.
        /// </summary>
        /// <param name="isSchemaImplicit">True if the schema was omitted in the source and defaulted; false if an explicit schema was provided.</param>
        public void SetSchemaImplicit(bool isSchemaImplicit)
        {
            // This flag is not set by either constructor, so callers must set it after creation
            // when the schema was defaulted.
            this.IsSchemaImplicit = isSchemaImplicit;
        }

        /// <summary>
        /// Sets partition information extracted from comment metadata.
        /// </summary>
        /// <param name="partitionColumn">Partition column name.</param>
        /// <param name="partitionRange">Partition range expression.</param>
        public void SetPartitionInfo(string partitionColumn, string partitionRange, PartitionRangeBounds partitionBounds = null)
        {
            this.PartitionColumn = partitionColumn;
            this.PartitionRange = partitionRange;
            // Passing no bounds clears any bounds set earlier, since all three values are always
            // overwritten together.
            this.PartitionBounds = partitionBounds;
        }

        /// <summary>
        /// Sets column checks extracted from table definition.
        /// </summary>
        /// <param name="tableChecks">Table checks.</param>
        public void SetTableChecks(IReadOnlyList<string> tableChecks)
        {
            // The list is stored by reference; TableCheckDecompositions is kept separately and is
            // not cleared here, so callers replacing checks should also replace the decompositions
            // that align with them.
            this.TableChecks = tableChecks;
        }

        /// <summary>
        /// Stores structured decompositions of the table checks.
        /// </summary>
        /// <param name="tableCheckDecompositions">Decompositions aligned with <see cref="TableChecks"/>.</param>
        public void SetTableCheckDecompositions(IReadOnlyList<PredicateDecomposition> tableCheckDecompositions)
        {
            // Entries are expected to line up by position with TableChecks; nothing here checks
            // that the counts match.
            this.TableCheckDecompositions = tableCheckDecompositions;
        }

        /// <summary>
        /// Sets primary key columns extracted from table constraints.
        /// </summary>
        /// <param name="primaryKeyColumns">Primary key column list.</param>
        public void SetPrimaryKeyColumns(IReadOnlyList<string> primaryKeyColumns)
        {
            this.PrimaryKeyColumns = primaryKeyColumns;
        }

        /// <summary>
        /// Sets columns used for the primary index (uniqueness lookup).
        /// </summary>
        /// <param name="primaryIndexColumns">The list of columns in the primary</param>
        /// <param name="isUnique">True if the primary index is unique; otherwise, false.</param>
        public void SetPrimaryIndex(IReadOnlyList<string> primaryIndexColumns, bool isUnique)
        {
            // Columns and uniqueness are set together so the uniqueness flag always describes the
            // current column list.
            this.PrimaryIndexColumns = primaryIndexColumns;
            this.IsUniquePrimaryIndex = isUnique;
        }

        /// <summary>
        /// Sets partition definitions.
        /// </summary>
        /// <param name="partitions">Partition definitions.</param>
        public void SetPartitions(IReadOnlyList<PartitionDefinition> partitions)
        {
            this.Partitions = partitions;
        }

        /// <summary>
        /// Sets inline index definitions.
        /// </summary>
        /// <param name="indexes">Inline index definitions.</param>
        public void SetIndexes(IEnumerable<SqlInlineIndexInfo> indexes)
        {
            // A null argument leaves any previously set indexes untouched rather than clearing
            // them.
            if (indexes == null)
            {
                return;
            }

            // The sequence is materialized once so it is enumerated a single time and later
            // readers get a stable list.
            var normalized = indexes.ToList();
            // An empty sequence also leaves Indexes as it was, so this method can add or replace
            // entries but never reset them to empty; Indexes stays null until a non-empty list
            // arrives.
            if (normalized.Count > 0)
            {
                this.Indexes = normalized;
            }
        }

        /// <summary>
        /// Sets normalized outbound dependencies referenced by this table.
        /// </summary>
        /// <param name="foreignKeys">Foreign key dependency metadata.</param>
        public void SetTableForeignKeys(IEnumerable<SqlTableForeignKeyInfo> foreignKeys)
        {
            // Like SetIndexes, null or empty input keeps the current value, so the foreign keys
            // can never be cleared through this method.
            if (foreignKeys == null)
            {
                return;
            }

            var normalized = foreignKeys.ToList();
            if (normalized.Count > 0)
            {
                this.TableForeignKeys = normalized;
            }
        }

        /// <summary>
        /// Adds a named index constraint parsed from SQL Server artifacts.
        /// </summary>
        /// <param name="indexName">Index or constraint name.</param>
        public void AddIndexName(string indexName)
        {
            // Null or empty names are ignored, so IndexNames stays null until the first real name
            // arrives.
            if (string.IsNullOrEmpty(indexName))
            {
                return;
            }

            // The lock makes the read-copy-assign sequence atomic; without it two concurrent adds
            // could both copy the same list and one name would be lost.
            lock (this.indexNameLock)
            {
                // The list is copied, extended and reassigned instead of mutated in place, so a
                // reader holding the previous IndexNames never sees it change, and clones that
                // share the old list are unaffected.
                var list = this.IndexNames != null
                    ? new System.Collections.Generic.List<string>(this.IndexNames)
                    : new System.Collections.Generic.List<string>();
                list.Add(indexName);
                this.IndexNames = list;
            }
        }

        /// <summary>
        /// Adds an out-of-line foreign key definition.
        /// </summary>
        /// <param name="foreignKey">Foreign key metadata.</param>
        public void AddOutOfLineForeignKey(SqlOutOfLineForeignKeyInfo foreignKey)
        {
            // A null foreign key is dropped, leaving OutOfLineForeignKeys null if nothing else was
            // added.
            if (foreignKey == null)
            {
                return;
            }

            lock (this.outOfLineForeignKeyLock)
            {
                // Same copy-then-replace pattern as AddIndexName, so earlier snapshots and clones
                // keep their own list.
                var list = this.OutOfLineForeignKeys != null
                    ? new System.Collections.Generic.List<SqlOutOfLineForeignKeyInfo>(this.OutOfLineForeignKeys)
                    : new System.Collections.Generic.List<SqlOutOfLineForeignKeyInfo>();
                list.Add(foreignKey);
                this.OutOfLineForeignKeys = list;
            }
        }

        /// <summary>
        /// Marks that this table has altered columns
        /// </summary>
        public void MarkColumnsAltered()
        {
            // This flag is only ever set to true here; nothing in this class clears it, though a
            // clone or reload carries it over.
            HasAlteredColumns = true;
        }

        /// <summary>
        /// Marks that this table has added columns
        /// </summary>
        public void MarkColumnsAdded()
        {
            HasAddedColumns = true;
        }

        #region ITableRerefenceSymbol Members

        /// <summary>
        /// Gets the element kind of the table symbol.
        /// </summary>
        public override ElementKind ReferencedElementKind => ElementKind.CreateTable;

        /// <summary>
        /// Gets the reference of the table symbol.
        /// </summary>
        public Scope TableReference => this;

        /// <summary>
        /// Gets the type name of the symbol.
        /// </summary>
        public override string SymbolTypeName => "TABLE";

        /// <summary>
        /// Resolves the symbol.
        /// </summary>
        /// <param name="symbolKey">The symbol key.</param>
        /// <param name="exceptionHandler">The global exception handler.</param>
        /// <param name="context">The context of the symbol.</param>
        /// <returns>The resolved symbol.</returns>
        protected override Miberia.Common.SymbolTable.Interfaces.ISymbol? ResolveSymbol(ISymbolKey symbolKey, SymbolResolutionContext context, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            var resolvedSymbol = base.ResolveSymbol(symbolKey, context, exceptionHandler, cancellationToken);

            // A lazily loaded scope is rooted in the caller's root scope first so that its own
            // reference lookup resolves against the right tree; a null context passes a null root.
            if ((resolvedSymbol) is ISqlLazyScope x)
            {
                x.SetRoot(context?.RootScope);
                return x
                    .GetSymbolReference(context, exceptionHandler, cancellationToken);
            }

            // Any symbol that is not a lazy scope is returned unchanged, including null.
            return resolvedSymbol;
        }

        /// <summary>
        /// Creates a clone of the table symbol scope.
        /// Used when the symbol is committed to another scope to avoid side effects.
        /// </summary>
        /// <returns>
        /// Clone of the table symbol scope
        /// </returns>
        protected override Scope CreateClone()
        {
            // The clone copies references to the same lists and bounds object, not deep copies;
            // this stays isolated only because the Add methods replace lists instead of mutating
            // them, and the Set methods assign new references.
            return new SqlTableSymbol()
            {
                Key = Key,
                ObjectName = ObjectName,
                SchemaName = SchemaName,
                IsBuiltInElement = IsBuiltInElement,
                IsLocalTemporary = IsLocalTemporary,
                IsGlobalTemporary = IsGlobalTemporary,
                TypeElementNameList = TypeElementNameList,
                DatabaseName = DatabaseName,
                RequireExplicitSchema = RequireExplicitSchema,
                PartitionColumn = PartitionColumn,
                PartitionRange = PartitionRange,
                PartitionBounds = PartitionBounds,
                TableChecks = TableChecks,
                TableCheckDecompositions = TableCheckDecompositions,
                PrimaryKeyColumns = PrimaryKeyColumns,
                Partitions = Partitions,
                Indexes = Indexes,
                IndexNames = IndexNames,
                OutOfLineForeignKeys = OutOfLineForeignKeys,
                IsSchemaImplicit = IsSchemaImplicit,
                PrimaryIndexColumns = PrimaryIndexColumns,
                IsUniquePrimaryIndex = IsUniquePrimaryIndex,
                TableForeignKeys = TableForeignKeys,
                HasAlteredColumns = HasAlteredColumns,
                HasAddedColumns = HasAddedColumns
            };
        }

        #endregion ITableRerefenceSymbol Members

        /// <summary>
        /// Serialization/Deserialization delegate for <see cref="SqlTableSymbol"/>.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected class TableSymbolSerializer : ScopeItemSerializer<SqlTableSymbol>
        {
            /// <inheritdoc/>
            public override long Key => 638975964036900002L;

            /// <inheritdoc/>
            protected override SqlTableSymbol CreateObject(SerializerContext ctx)
            {
                return new SqlTableSymbol();
            }

            /// <inheritdoc/>
            protected override void DeserializeScope(SqlTableSymbol node, SerializerContext ctx)
            {
                // Every read here must follow the exact order of the writes in SerializeScope;
                // inserting, removing or reordering one field on either side shifts all later
                // reads and corrupts the reloaded symbol.
                node.Key = ctx.Read<ISymbolKey>();
                node.ObjectName = ctx.Read<string>();
                node.SchemaName = ctx.Read<string>();
                node.IsBuiltInElement = ctx.Read<bool>();
                node.IsLocalTemporary = ctx.Read<bool>();
                node.IsGlobalTemporary = ctx.Read<bool>();
                // A collection written as null comes back as null through the null-conditional
                // ToImmutableList, so null and empty lists stay distinct after a reload.
                node.TypeElementNameList = ctx.ReadCollection(
                    n => new List<string>(),
                    (i, set, ctx) => set.Add(ctx.Reader.ReadString()))
                    ?.ToImmutableList();
                // IsGlobalTemporary is written twice, so it is read twice to stay aligned with the
                // stream; this second read is the value that is kept.
                node.IsGlobalTemporary = ctx.Read<bool>();
                node.DatabaseName = ctx.Read<string>();
                node.RequireExplicitSchema = ctx.Read<bool>();
                node.PartitionColumn = ctx.Read<string>();
                node.PartitionRange = ctx.Read<string>();
                node.TableChecks = ctx.ReadCollection(
                    n => new List<string>(),
                    (i, list, ctx) => list.Add(ctx.Reader.ReadString()))
                    ?.ToImmutableList();
                node.TableCheckDecompositions = ctx.ReadCollection(
                    n => new List<PredicateDecomposition>(),
                    (i, list, ctx) => list.Add(ctx.Read<PredicateDecomposition>()))
                    ?.ToImmutableList();
                node.PrimaryKeyColumns = ctx.ReadCollection(
                    n => new List<string>(),
                    (i, list, ctx) => list.Add(ctx.Reader.ReadString()))
                    ?.ToImmutableList();
                // The four partition bound parts are always read, even when the table had no
                // bounds, because SerializeScope always writes four values (null when
                // PartitionBounds is null).
                var pbKind = ctx.Read<string>();
                var pbLow = ctx.Read<string>();
                var pbHigh = ctx.Read<string>();
                var pbPeriod = ctx.Read<string>();
                // A null Kind marks absent bounds, so a bounds object whose Kind was null is
                // restored as no bounds at all rather than as an object with null parts.
                node.PartitionBounds = pbKind is null ? null : new PartitionRangeBounds(pbKind, pbLow, pbHigh, pbPeriod);
                node.Partitions = ctx.ReadCollection(
                    n => new List<PartitionDefinition>(),
                    (i, list, ctx) => list.Add(ctx.Read<PartitionDefinition>()))
                    ?.ToImmutableList();
                node.Indexes = ctx.ReadCollection(
                    n => new List<SqlInlineIndexInfo>(),
                    (i, list, ctx) => list.Add(ctx.Read<SqlInlineIndexInfo>()))
                    ?.ToImmutableList();
                node.IndexNames = ctx.ReadCollection(
                    n => new List<string>(),
                    (i, list, ctx) => list.Add(ctx.Reader.ReadString()))
                    ?.ToImmutableList();
                node.OutOfLineForeignKeys = ctx.ReadCollection(
                    n => new List<SqlOutOfLineForeignKeyInfo>(),
                    (i, list, ctx) => list.Add(ctx.Read<SqlOutOfLineForeignKeyInfo>()))
                    ?.ToImmutableList();
                node.PrimaryIndexColumns = ctx.ReadCollection(
                    n => new List<string>(),
                    (i, list, ctx) => list.Add(ctx.Reader.ReadString()))
                    ?.ToImmutableList();
                node.IsUniquePrimaryIndex = ctx.Read<bool>();
                node.TableForeignKeys = ctx.ReadCollection(
                    n => new List<SqlTableForeignKeyInfo>(),
                    (i, list, ctx) => list.Add(ctx.Read<SqlTableForeignKeyInfo>()))
                    ?.ToImmutableList();
                node.IsSchemaImplicit = ctx.Read<bool>();
                node.HasAlteredColumns = ctx.Read<bool>();
                node.HasAddedColumns = ctx.Read<bool>();
            }

            /// <inheritdoc/>
            protected override void SerializeScope(SqlTableSymbol node, SerializerContext ctx)
            {
                ctx.Write(node.Key);
                ctx.Write(node.ObjectName);
                ctx.Write(node.SchemaName);
                ctx.Write(node.IsBuiltInElement);
                ctx.Write(node.IsLocalTemporary);
                ctx.Write(node.IsGlobalTemporary);
                ctx.Write(node.TypeElementNameList, (item, ctx) => ctx.Writer.Write(item));
                // This second write of IsGlobalTemporary is matched by a second read in
                // DeserializeScope; dropping it on only one side misaligns every field that
                // follows.
                ctx.Write(node.IsGlobalTemporary);
                ctx.Write(node.DatabaseName);
                ctx.Write(node.RequireExplicitSchema);
                ctx.Write(node.PartitionColumn);
                ctx.Write(node.PartitionRange);
                // ToImmutableList snapshots each list before writing; a null list is passed
                // through as null so it can be restored as null.
                ctx.Write(node.TableChecks?.ToImmutableList(), (item, ctx) => ctx.Writer.Write(item));
                ctx.Write(node.TableCheckDecompositions?.ToImmutableList(), (item, ctx) => ctx.Write(item));
                ctx.Write(node.PrimaryKeyColumns?.ToImmutableList(), (item, ctx) => ctx.Writer.Write(item));
                // Bounds are flattened into four separate values instead of one nested object;
                // DeserializeScope rebuilds them only when Kind is not null.
                ctx.Write(node.PartitionBounds?.Kind);
                ctx.Write(node.PartitionBounds?.Low);
                ctx.Write(node.PartitionBounds?.High);
                ctx.Write(node.PartitionBounds?.Period);
                ctx.Write(node.Partitions?.ToImmutableList(), (item, ctx) => ctx.Write(item));
                ctx.Write(node.Indexes?.ToImmutableList(), (item, ctx) => ctx.Write(item));
                ctx.Write(node.IndexNames?.ToImmutableList(), (item, ctx) => ctx.Writer.Write(item));
                ctx.Write(node.OutOfLineForeignKeys?.ToImmutableList(), (item, ctx) => ctx.Write(item));
                ctx.Write(node.PrimaryIndexColumns?.ToImmutableList(), (item, ctx) => ctx.Writer.Write(item));
                ctx.Write(node.IsUniquePrimaryIndex);
                ctx.Write(node.TableForeignKeys?.ToImmutableList(), (item, ctx) => ctx.Write(item));
                ctx.Write(node.IsSchemaImplicit);
                ctx.Write(node.HasAlteredColumns);
                ctx.Write(node.HasAddedColumns);
            }
        }
    }
}
