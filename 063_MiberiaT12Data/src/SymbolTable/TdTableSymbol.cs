/*
 * Describes a table in the symbol table, adding a volatile flag and a list of generated index
 * names on top of the base table symbol. GetIndexSymbols turns those names back into index symbols
 * by looking them up in this symbol's own scope. CreateClone copies a fixed list of properties
 * into a new instance. The nested serializer writes and reads the symbol field by field, and the
 * two methods must use the same order because values are matched by position alone.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.T12Data.SymbolTable;

public class TdTableSymbol : SqlTableSymbol
{
    /// <summary>
    /// The base receives string.Empty as its fourth argument. A null tableElementList becomes an
    /// empty list, but a null indexNames is stored as null, which GetIndexSymbols treats as having
    /// no indexes to report.
    /// </summary>
    public TdTableSymbol(ISymbolKey key, string tableName, bool isVolatile = false, 
        ImmutableList<string> indexNames = null, bool isGlobalTemporary = false,
        ImmutableList<string> tableElementList = null)
        : base(key, tableName, isGlobalTemporary, string.Empty)
    {
        IsVolatile = isVolatile;
        GeneratedIndexSymbolNames = indexNames;
        TypeElementNameList = tableElementList ?? ImmutableList<string>.Empty;
    }

    /// <summary>
    /// Leaves every property at its default, so CreateClone and the serializer's CreateObject must
    /// fill them in afterwards.
    /// </summary>
    private TdTableSymbol() { }

    public bool IsVolatile { get; private set; }
    /// <summary>
    /// Holds only names, not symbols, so each name is resolved when GetIndexSymbols runs. It may be
    /// null, and CreateClone and the serializer both carry it across.
    /// </summary>
    private ImmutableList<string> GeneratedIndexSymbolNames { get; set; }

    /// <summary>
    /// Each value is assigned by reference, so the clone and the original share the same list
    /// instances. A property that is missing from this initializer keeps its default in the clone,
    /// so a new property must be added here as well.
    /// </summary>
    protected override Scope CreateClone() =>
        new TdTableSymbol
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
            PrimaryIndexColumns = PrimaryIndexColumns,
            IsUniquePrimaryIndex = IsUniquePrimaryIndex,
            TableForeignKeys = TableForeignKeys,
            HasAlteredColumns = HasAlteredColumns,
            HasAddedColumns = HasAddedColumns,
            IsVolatile = IsVolatile,
            GeneratedIndexSymbolNames = GeneratedIndexSymbolNames
        };

    /// <summary>
    /// Calls the callback once for each stored name that resolves in this scope to an IIndexSymbol.
    /// Names that match nothing, or match a symbol of another kind, are skipped silently. For
    /// example, with names ["ix_a", "ix_b"] where only ix_a is an index in this scope, the callback
    /// runs once.
    /// </summary>
    public void GetIndexSymbols(Action<IIndexSymbol> getIndexSymbol)
    {
        if (GeneratedIndexSymbolNames == null)
            return;

        foreach (var indexName in GeneratedIndexSymbolNames)
        {
            // The key is built from the bare name through the shared factory, so the lookup
            // depends on the name having been stored in the form the factory expects.
            if (GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(indexName)) is IIndexSymbol indexSymbol)
            {
                getIndexSymbol(indexSymbol);
            }
        }
    }

    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class TdTableSymbolSerializer : ScopeItemSerializer<TdTableSymbol>
    {
        public override long Key => 638975964036900003L;

        protected override TdTableSymbol CreateObject(SerializerContext ctx) => new();

        /// <summary>
        /// Reads follow exactly the order SerializeScope writes in. Adding, removing or moving one
        /// read without the matching write shifts every later value into the wrong property.
        /// </summary>
        protected override void DeserializeScope(TdTableSymbol node, SerializerContext ctx)
        {
            node.Key = ctx.Read<ISymbolKey>();
            node.ObjectName = ctx.Read<string>();
            node.SchemaName = ctx.Read<string>();
            // The ?. keeps a null collection result as null rather than turning it into an empty
            // list, so absent and empty can stay distinct after a round trip.
            node.GeneratedIndexSymbolNames = ctx.ReadCollection(n => new List<string>(), (i, set, ctx2) => set.Add(ctx2.Reader.ReadString()))?.ToImmutableList();
            node.IsVolatile = ctx.Read<bool>();
            node.IsGlobalTemporary = ctx.Read<bool>();
            node.PartitionColumn = ctx.Read<string>();
            node.PartitionRange = ctx.Read<string>();
            node.TableChecks = ctx.ReadCollection(n => new List<string>(), (i, list, ctx2) => list.Add(ctx2.Reader.ReadString()))?.ToImmutableList();
            node.TableCheckDecompositions = ctx.ReadCollection(n => new List<PredicateDecomposition>(), (i, list, ctx2) => list.Add(ctx2.Read<PredicateDecomposition>()))?.ToImmutableList();
            node.PrimaryKeyColumns = ctx.ReadCollection(n => new List<string>(), (i, list, ctx2) => list.Add(ctx2.Reader.ReadString()))?.ToImmutableList();
            // PartitionBounds is stored as four separate strings. A null kind on read means there
            // were no bounds, and the low, high and period values are then discarded.
            var partitionBoundsKind = ctx.Read<string>();
            var partitionBoundsLow = ctx.Read<string>();
            var partitionBoundsHigh = ctx.Read<string>();
            var partitionBoundsPeriod = ctx.Read<string>();
            // For example, when the symbol was written with PartitionBounds null, all four strings
            // come back null and this yields null. A kind with null low or high still builds a
            // bounds object.
            node.PartitionBounds = partitionBoundsKind == null
                ? null
                : new PartitionRangeBounds(partitionBoundsKind, partitionBoundsLow, partitionBoundsHigh, partitionBoundsPeriod);
            node.PrimaryIndexColumns = ctx.ReadCollection(n => new List<string>(), (i, list, ctx2) => list.Add(ctx2.Reader.ReadString()))?.ToImmutableList();
            node.IsUniquePrimaryIndex = ctx.Read<bool>();
            node.IsBuiltInElement = ctx.Read<bool>();
            node.IsLocalTemporary = ctx.Read<bool>();
            node.TypeElementNameList = ctx.ReadCollection(n => new List<string>(), (i, list, ctx2) => list.Add(ctx2.Reader.ReadString()))?.ToImmutableList();
            node.DatabaseName = ctx.Read<string>();
            node.RequireExplicitSchema = ctx.Read<bool>();
            node.Partitions = ctx.ReadCollection(n => new List<PartitionDefinition>(), (i, list, ctx2) => list.Add(ctx2.Read<PartitionDefinition>()))?.ToImmutableList();
            node.Indexes = ctx.ReadCollection(n => new List<SqlInlineIndexInfo>(), (i, list, ctx2) => list.Add(ctx2.Read<SqlInlineIndexInfo>()))?.ToImmutableList();
            node.IndexNames = ctx.ReadCollection(n => new List<string>(), (i, list, ctx2) => list.Add(ctx2.Reader.ReadString()))?.ToImmutableList();
            node.OutOfLineForeignKeys = ctx.ReadCollection(n => new List<SqlOutOfLineForeignKeyInfo>(), (i, list, ctx2) => list.Add(ctx2.Read<SqlOutOfLineForeignKeyInfo>()))?.ToImmutableList();
            node.TableForeignKeys = ctx.ReadCollection(n => new List<SqlTableForeignKeyInfo>(), (i, list, ctx2) => list.Add(ctx2.Read<SqlTableForeignKeyInfo>()))?.ToImmutableList();
            node.HasAlteredColumns = ctx.Read<bool>();
            node.HasAddedColumns = ctx.Read<bool>();
        }

        /// <summary>
        /// The order of these writes defines the stored layout, and DeserializeScope must mirror it
        /// step for step.
        /// </summary>
        protected override void SerializeScope(TdTableSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.ObjectName);
            ctx.Write(node.SchemaName);
            // GeneratedIndexSymbolNames and TypeElementNameList are passed directly, while the
            // other collections go through ?.ToImmutableList(), which gives null when the property
            // is null.
            ctx.Write(node.GeneratedIndexSymbolNames, (item, ctx2) => ctx2.Writer.Write(item));
            ctx.Write(node.IsVolatile);
            ctx.Write(node.IsGlobalTemporary);
            ctx.Write(node.PartitionColumn);
            ctx.Write(node.PartitionRange);
            ctx.Write(node.TableChecks?.ToImmutableList(), (item, ctx2) => ctx2.Writer.Write(item));
            ctx.Write(node.TableCheckDecompositions?.ToImmutableList(),
                (item, ctx2) => ctx2.Write(item));
            ctx.Write(node.PrimaryKeyColumns?.ToImmutableList(), (item, ctx2) => ctx2.Writer.Write(item));
            // All four bounds parts are written even when PartitionBounds is null, so the reader
            // always consumes the same number of values whether or not bounds exist.
            ctx.Write(node.PartitionBounds?.Kind);
            ctx.Write(node.PartitionBounds?.Low);
            ctx.Write(node.PartitionBounds?.High);
            ctx.Write(node.PartitionBounds?.Period);
            ctx.Write(node.PrimaryIndexColumns?.ToImmutableList(), (item, ctx2) => ctx2.Writer.Write(item));
            ctx.Write(node.IsUniquePrimaryIndex);
            ctx.Write(node.IsBuiltInElement);
            ctx.Write(node.IsLocalTemporary);
            ctx.Write(node.TypeElementNameList, (item, ctx2) => ctx2.Writer.Write(item));
            ctx.Write(node.DatabaseName);
            ctx.Write(node.RequireExplicitSchema);
            ctx.Write(node.Partitions?.ToImmutableList(), (item, ctx2) => ctx2.Write(item));
            ctx.Write(node.Indexes?.ToImmutableList(), (item, ctx2) => ctx2.Write(item));
            ctx.Write(node.IndexNames?.ToImmutableList(), (item, ctx2) => ctx2.Writer.Write(item));
            ctx.Write(node.OutOfLineForeignKeys?.ToImmutableList(), (item, ctx2) => ctx2.Write(item));
            ctx.Write(node.TableForeignKeys?.ToImmutableList(), (item, ctx2) => ctx2.Write(item));
            ctx.Write(node.HasAlteredColumns);
            // This is the last value in the layout, and the read side also ends with
            // HasAddedColumns.
            ctx.Write(node.HasAddedColumns);
        }
    }
}
