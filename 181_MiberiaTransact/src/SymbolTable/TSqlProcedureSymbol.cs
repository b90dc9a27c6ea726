/*
 * Represents a T-SQL stored procedure in the symbol table. It extends the base procedure symbol
 * with facts gathered from the procedure body: dynamic and forwarded callees, transaction and
 * catch flags, result-set sources, table usage, row delivery, and the shape of output cursor
 * parameters. Cursor shapes live in three private collections keyed by parameter name, compared
 * case-insensitively. SetOutputCursorShape writes them and the Get methods read them. CreateClone
 * and the nested serializer rebuild an instance through the parameterless constructor and then
 * assign each stored value. The serializer's reads are positional, so its read order must stay
 * identical to its write order.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Serialization;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.SymbolTable.Interfaces;

namespace Miberia.Transact.SymbolTable;

public class TSqlProcedureSymbol : ProcedureSymbol, ITSqlProcedureSymbol
{
    /// <summary>
    /// Shorter form for callers without dynamic-call or return facts: it chains to the full
    /// constructor with no result set, an empty literal dynamic callee list and both flags false.
    /// </summary>
    public TSqlProcedureSymbol(
        ISymbolKey key,
        string procedureName, string schemaName,
        ImmutableList<string> parameterNames,
        string databaseName,
        bool containsCommit)
        : this(key, procedureName, schemaName, parameterNames, databaseName, containsCommit, false,
            ImmutableList<string>.Empty, false, false)
    {
    }

    /// <summary>
    /// Only the full constructor, CreateClone and deserialization assign this list, because the
    /// setter is private; otherwise it stays empty.
    /// </summary>
    public ImmutableList<string> LiteralDynamicCalleeNames { get; private set; }
        = ImmutableList<string>.Empty;

    public ImmutableList<string> ExecutedProcedureNames { get; set; } = ImmutableList<string>.Empty;

    public ImmutableList<(string ParameterName, ImmutableList<string> ColumnNames)> ResultSetColumnSources { get; set; }
        = ImmutableList<(string ParameterName, ImmutableList<string> ColumnNames)>.Empty;

    public TSqlProcedureTableUsage TableUsage { get; set; } = TSqlProcedureTableUsage.Empty;

    public ImmutableList<string> ForwardedCalleeNames { get; set; } = ImmutableList<string>.Empty;

    private Dictionary<string, ImmutableList<string>> outputCursorColumns =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Per cursor parameter, the ordering pairs in sequence; the bool is true for a descending key.
    /// </summary>
    private Dictionary<string, ImmutableList<(string Orderable, bool Descending)>>
        outputCursorDirectOrder = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Membership alone is the flag: a parameter name present here means its cursor requires an
    /// order column.
    /// </summary>
    private HashSet<string> outputCursorsRequiringOrderColumn = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Passes a fixed false to the base constructor next to the caller's values, then stores the
    /// three T-SQL-specific facts, which have private or read-only-style setters.
    /// </summary>
    public TSqlProcedureSymbol(
        ISymbolKey key,
        string procedureName, string schemaName,
        ImmutableList<string> parameterNames,
        string databaseName,
        bool containsCommit,
        bool producesResultSet,
        ImmutableList<string> literalDynamicCalleeNames,
        bool hasNestedLiteralDynamicProcedureExecute,
        bool hasExplicitScalarReturn)
        : base(key, procedureName, schemaName, parameterNames, false, databaseName, containsCommit, producesResultSet)
    {
        LiteralDynamicCalleeNames = literalDynamicCalleeNames;
        HasNestedLiteralDynamicProcedureExecute = hasNestedLiteralDynamicProcedureExecute;
        HasExplicitScalarReturn = hasExplicitScalarReturn;
    }

    /// <summary>
    /// Both CreateClone and the serializer's CreateObject start from this empty instance and then
    /// fill every stored value themselves.
    /// </summary>
    protected TSqlProcedureSymbol()
    {
        // for de serializing
    }

    public bool HasSimpleName { get; set; }

    /// <summary>
    /// Replaces any earlier column list for the parameter and copies the sequence into an immutable
    /// list, so later changes to the caller's collection are not seen. It leaves order data and the
    /// order-column flag untouched.
    /// </summary>
    public void SetOutputCursorColumns(string parameterName, IEnumerable<string> columnNames)
    {
        outputCursorColumns[parameterName] = columnNames.ToImmutableList();
    }

    public void SetOutputCursorShape(
        string parameterName,
        IEnumerable<string> columnNames,
        IEnumerable<(string Orderable, bool Descending)> directOrder,
        bool requiresOrderColumn)
    {
        // The three stores are overwritten together so a repeated call fully replaces an earlier
        // shape rather than mixing old and new values.
        SetOutputCursorColumns(parameterName, columnNames);
        outputCursorDirectOrder[parameterName] = directOrder.ToImmutableList();
        if (requiresOrderColumn)
        {
            outputCursorsRequiringOrderColumn.Add(parameterName);
        }
        else
        {
            // Removing on false is needed for a reshape: a first call with true adds "@c", and a
            // later call with false removes it, so OutputCursorRequiresOrderColumn("@C") then
            // returns false.
            outputCursorsRequiringOrderColumn.Remove(parameterName);
        }
    }

    /// <summary>
    /// Returns an empty list for an unknown parameter instead of throwing; callers cannot tell
    /// "never set" from "set with no columns".
    /// </summary>
    public IReadOnlyList<string> GetOutputCursorColumns(string parameterName)
    {
        return outputCursorColumns.TryGetValue(parameterName, out var columns)
            ? columns
            : ImmutableList<string>.Empty;
    }

    /// <summary>
    /// Same fallback as GetOutputCursorColumns: an unknown parameter yields an empty order list.
    /// </summary>
    public IReadOnlyList<(string Orderable, bool Descending)> GetOutputCursorDirectOrder(string parameterName)
    {
        return outputCursorDirectOrder.TryGetValue(parameterName, out var order)
            ? order
            : ImmutableList<(string Orderable, bool Descending)>.Empty;
    }

    /// <summary>
    /// False both for parameters set without the flag and for parameters never set.
    /// </summary>
    public bool OutputCursorRequiresOrderColumn(string parameterName)
    {
        return outputCursorsRequiringOrderColumn.Contains(parameterName);
    }

    /// <summary>
    /// Immutable lists, tuples and the value-typed table usage can be shared between original and
    /// clone. The two dictionaries and the set are mutable, so they are rebuilt; without that,
    /// SetOutputCursorShape on the clone would also change the original. The case-insensitive
    /// comparer must be passed again, since ToDictionary and the HashSet constructor otherwise use
    /// the default comparer and lookups differing only in case would miss.
    /// </summary>
    protected override Scope CreateClone()
    {
        return new TSqlProcedureSymbol
        {
            Key = this.Key,
            ObjectName = this.ObjectName,
            SchemaName = this.SchemaName,
            IsBuiltInElement = this.IsBuiltInElement,
            ParametersNameList = this.ParametersNameList,
            DatabaseName = this.DatabaseName,
            ContainsCommit = this.ContainsCommit,
            ProducesResultSet = this.ProducesResultSet,
            LiteralDynamicCalleeNames = this.LiteralDynamicCalleeNames,
            HasNestedLiteralDynamicProcedureExecute = this.HasNestedLiteralDynamicProcedureExecute,
            HasExplicitScalarReturn = this.HasExplicitScalarReturn,
            QuotedIdentifierCharacter = this.QuotedIdentifierCharacter,
            HasSimpleName = this.HasSimpleName,
            HasCatchWithoutLeadingRollback = this.HasCatchWithoutLeadingRollback,
            HasDynamicExecute = this.HasDynamicExecute,
            HasTransactionStatement = this.HasTransactionStatement,
            ExecutedProcedureNames = this.ExecutedProcedureNames,
            ResultSetColumnSources = this.ResultSetColumnSources,
            IsKnownToSendNoResultSet = this.IsKnownToSendNoResultSet,
            TableUsage = this.TableUsage,
            RowDelivery = this.RowDelivery,
            ForwardedCalleeNames = this.ForwardedCalleeNames,
            outputCursorColumns = this.outputCursorColumns.ToDictionary(
                pair => pair.Key,
                pair => pair.Value,
                StringComparer.OrdinalIgnoreCase),
            outputCursorDirectOrder = this.outputCursorDirectOrder.ToDictionary(
                pair => pair.Key,
                pair => pair.Value,
                StringComparer.OrdinalIgnoreCase),
            outputCursorsRequiringOrderColumn = new HashSet<string>(this.outputCursorsRequiringOrderColumn,
                StringComparer.OrdinalIgnoreCase)
        };
    }

    /// <summary>
    /// Set only through the full constructor, CreateClone or deserialization.
    /// </summary>
    public bool HasNestedLiteralDynamicProcedureExecute { get; private set; }

    public bool HasExplicitScalarReturn { get; private set; }
    public bool HasCatchWithoutLeadingRollback { get; set; }
    public bool HasDynamicExecute { get; set; }
    public bool HasTransactionStatement { get; set; }

    /// <summary>
    /// Stored independently of ProducesResultSet; no code here keeps the two consistent.
    /// </summary>
    public bool IsKnownToSendNoResultSet { get; set; }

    public TSqlProcedureRowDelivery RowDelivery { get; set; }

    #region Responsible of serialize the procedure declaration

    /// <summary>
    /// Exported through MEF as a serializer delegate, so a composition container can discover it
    /// without a direct reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    protected class TSqlProcedureSymbolSerializer : ScopeItemSerializer<TSqlProcedureSymbol>
    {
        public override long Key => 639650283200000003;

        protected override TSqlProcedureSymbol CreateObject(SerializerContext ctx)
        {
            return new TSqlProcedureSymbol();
        }

        /// <summary>
        /// Reads are positional: each value must be read at exactly the position SerializeScope
        /// wrote it. A field added, removed or reordered on one side only makes every later value
        /// misread.
        /// </summary>
        protected override void DeserializeScope(TSqlProcedureSymbol node, SerializerContext ctx)
        {
            node.Key = ctx.Read<ISymbolKey>();
            node.ObjectName = ctx.Read<string>();
            node.SchemaName = ctx.Read<string>();
            node.IsBuiltInElement = ctx.Read<bool>();
            // ReadCollection's result may be null, and the null-conditional plus fallback turn
            // that into an empty list, so ParametersNameList is never null after loading.
            node.ParametersNameList = ctx.ReadCollection(
                count => new List<string>(count), (_, items, innerContext) =>
                {
                    items.Add(innerContext.Reader.ReadString());
                })?.ToImmutableList() ?? ImmutableList<string>.Empty;
            node.DatabaseName = ctx.Read<string>();
            node.ContainsCommit = ctx.Read<bool>();
            node.ProducesResultSet = ctx.Read<bool>();
            node.LiteralDynamicCalleeNames = ctx.ReadCollection(
                count => new List<string>(count), (_, items, innerContext) =>
                {
                    items.Add(innerContext.Reader.ReadString());
                })?.ToImmutableList() ?? ImmutableList<string>.Empty;
            node.HasNestedLiteralDynamicProcedureExecute = ctx.Read<bool>();
            node.HasExplicitScalarReturn = ctx.Read<bool>();
            node.QuotedIdentifierCharacter = ctx.Read<char?>();
            node.HasSimpleName = ctx.Read<bool>();
            // Each entry is a parameter name followed by its nested column collection. The
            // dictionary is built with the case-insensitive comparer, because the stored data does
            // not carry a comparer.
            node.outputCursorColumns = ctx.ReadCollection(
                    count => new Dictionary<string, ImmutableList<string>>(count, StringComparer.OrdinalIgnoreCase),
                    (_, items, innerContext) =>
                    {
                        var name = innerContext.Reader.ReadString();
                        var columns = innerContext.ReadCollection(
                                count => new List<string>(count),
                                (_, names, columnContext) => names.Add(columnContext.Reader.ReadString()))
                            ?.ToImmutableList() ?? ImmutableList<string>.Empty;
                        // Indexer assignment rather than Add, so a repeated name keeps the last
                        // list instead of throwing.
                        items[name] = columns;
                    })
                ?? new Dictionary<string, ImmutableList<string>>(StringComparer.OrdinalIgnoreCase);
            node.outputCursorDirectOrder = ctx.ReadCollection(
                    count => new Dictionary<string, ImmutableList<(string Orderable, bool Descending)>>(
                        count, StringComparer.OrdinalIgnoreCase),
                    (_, items, innerContext) =>
                    {
                        var name = innerContext.Reader.ReadString();
                        // Each order item is read as a string and then a boolean, matching the
                        // Orderable-then-Descending write order.
                        var order = innerContext.ReadCollection(
                                count => new List<(string Orderable, bool Descending)>(count),
                                (_, columns, orderContext) => columns.Add((
                                    orderContext.Reader.ReadString(),
                                    orderContext.Reader.ReadBoolean())))
                            ?.ToImmutableList() ?? ImmutableList<(string Orderable, bool Descending)>.Empty;
                        items[name] = order;
                    })
                ?? new Dictionary<string, ImmutableList<(string Orderable, bool Descending)>>(
                    StringComparer.OrdinalIgnoreCase);
            // HashSet.Add ignores repeated names, and a null collection falls back to an empty
            // case-insensitive set.
            node.outputCursorsRequiringOrderColumn = ctx.ReadCollection(
                count => new HashSet<string>(count, StringComparer.OrdinalIgnoreCase),
                (_, items, innerContext) => items.Add(innerContext.Reader.ReadString())) ??
                                                     new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Read into a list of pairs, not a dictionary, so stored order and any repeated
            // parameter names are kept as written.
            node.ResultSetColumnSources = ctx.ReadCollection(
                    count => new List<(string ParameterName, ImmutableList<string> ColumnNames)>(count),
                    (_, items, innerContext) =>
                    {
                        var parameterName = innerContext.Reader.ReadString();
                        var columnNames = innerContext.ReadCollection(
                            count => new List<string>(count),
                            (_, tables, tableContext) => tables.Add(tableContext.Reader.ReadString()))
                            ?.ToImmutableList() ?? ImmutableList<string>.Empty;
                        items.Add((parameterName, columnNames));
                    })?.ToImmutableList()
                                  ?? ImmutableList<(string ParameterName, ImmutableList<string> ColumnNames)>.Empty;
            node.IsKnownToSendNoResultSet = ctx.Read<bool>();

            // C# evaluates constructor arguments left to right, so the five name lists, the flag
            // and the variable pairs are consumed in the order SerializeScope writes the
            // TableUsage members.
            node.TableUsage = new TSqlProcedureTableUsage(
                ReadNames(ctx),
                ReadNames(ctx),
                ReadNames(ctx),
                ReadNames(ctx),
                ReadNames(ctx),
                ctx.Read<bool>(),
                ctx.ReadCollection(
                count => new List<(string VariableName, string TypeName)>(count),
                (_, items, innerContext) => items.Add(
                    (innerContext.Reader.ReadString(), innerContext.Reader.ReadString())))?.ToImmutableList());
            // The enum travels as its integer value, so renumbering TSqlProcedureRowDelivery
            // members would change the meaning of data already stored.
            node.RowDelivery = (TSqlProcedureRowDelivery)ctx.Read<int>();
            node.ForwardedCalleeNames = ctx.ReadCollection(
                count => new List<string>(count), (_, items, innerContext) =>
                {
                    items.Add(innerContext.Reader.ReadString());
                })?.ToImmutableList() ?? ImmutableList<string>.Empty;
            node.HasCatchWithoutLeadingRollback = ctx.Read<bool>();
            node.HasDynamicExecute = ctx.Read<bool>();
            node.HasTransactionStatement = ctx.Read<bool>();
            node.ExecutedProcedureNames = ctx.ReadCollection(
                count => new List<string>(count),
                (_, items, innerContext) =>
                {
                    items.Add(innerContext.Reader.ReadString());
                })
                ?.ToImmutableList() ?? ImmutableList<string>.Empty;
        }

        /// <summary>
        /// Shared reader for a plain string collection, with the same null-to-empty fallback as the
        /// inline reads.
        /// </summary>
        private static ImmutableList<string> ReadNames(SerializerContext ctx)
        {
            return ctx.ReadCollection(
                count => new List<string>(count),
                (_, items, innerContext) =>
                {
                    items.Add(innerContext.Reader.ReadString());
                })
                ?.ToImmutableList() ?? ImmutableList<string>.Empty;
        }

        /// <summary>
        /// Writes values in the fixed order DeserializeScope expects. Lists are written through a
        /// per-item callback, and nested lists use an inner context so each nested collection is
        /// self-contained.
        /// </summary>
        protected override void SerializeScope(TSqlProcedureSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.ObjectName);
            ctx.Write(node.SchemaName);
            ctx.Write(node.IsBuiltInElement);
            ctx.Write(node.ParametersNameList, (item, innerContext) => innerContext.Writer.Write(item));
            ctx.Write(node.DatabaseName);
            ctx.Write(node.ContainsCommit);
            ctx.Write(node.ProducesResultSet);
            ctx.Write(node.LiteralDynamicCalleeNames, (item, innerContext) => innerContext.Writer.Write(item));
            ctx.Write(node.HasNestedLiteralDynamicProcedureExecute);
            ctx.Write(node.HasExplicitScalarReturn);
            ctx.Write(node.QuotedIdentifierCharacter);
            ctx.Write(node.HasSimpleName);
            // Each dictionary entry is written as its key followed by its own column collection,
            // which is the layout the nested ReadCollection in DeserializeScope unpacks.
            ctx.Write(node.outputCursorColumns, (item, innerContext) =>
            {
                innerContext.Writer.Write(item.Key);
                innerContext.Write(item.Value, (column, columnContext) => columnContext.Writer.Write(column));
            });
            ctx.Write(node.outputCursorDirectOrder, (item, innerContext) =>
            {
                innerContext.Writer.Write(item.Key);
                // Orderable then Descending per item, the order DeserializeScope reads them back
                // in.
                innerContext.Write(item.Value, (column, columnContext) =>
                {
                    columnContext.Writer.Write(column.Orderable);
                    columnContext.Writer.Write(column.Descending);
                });
            });
            ctx.Write(node.outputCursorsRequiringOrderColumn, (item, innerContext) => innerContext.Writer.Write(item));
            ctx.Write(node.ResultSetColumnSources, (item, innerContext) =>
            {
                innerContext.Writer.Write(item.ParameterName);
                innerContext.Write(item.ColumnNames, (table, tableContext) => tableContext.Writer.Write(table));
            });
            ctx.Write(node.IsKnownToSendNoResultSet);
            // The TableUsage members are written one by one, because deserialization rebuilds
            // TableUsage through its constructor from these separate values.
            ctx.Write(node.TableUsage.CreatedTemporaryTables, (item, innerContext) => innerContext.Writer.Write(item));
            ctx.Write(node.TableUsage.GuardedTemporaryTables, (item, innerContext) => innerContext.Writer.Write(item));
            ctx.Write(node.TableUsage.TableVariables, (item, innerContext) => innerContext.Writer.Write(item));
            ctx.Write(node.TableUsage.ReferencedTemporaryTables, (item, innerContext) => innerContext.Writer.Write(item));
            ctx.Write(node.TableUsage.CalleeNames, (item, innerContext) => innerContext.Writer.Write(item));
            ctx.Write(node.TableUsage.HasUnresolvedExecute);
            // Each variable is written as name then type, two strings that DeserializeScope reads
            // back as a pair.
            ctx.Write(node.TableUsage.UserDefinedTypeVariables, (item, innerContext) =>
            {
                innerContext.Writer.Write(item.VariableName);
                innerContext.Writer.Write(item.Type);
            });
            // Cast to int to match the ctx.Read<int>() and cast back in DeserializeScope.
            ctx.Write((int)node.RowDelivery);
            ctx.Write(node.ForwardedCalleeNames, (item, innerContext) => innerContext.Writer.Write(item));
            ctx.Write(node.HasCatchWithoutLeadingRollback);
            ctx.Write(node.HasDynamicExecute);
            ctx.Write(node.HasTransactionStatement);
            ctx.Write(node.ExecutedProcedureNames, (item, innerContext) => innerContext.Writer.Write(item));
        }
    }

    #endregion
}
