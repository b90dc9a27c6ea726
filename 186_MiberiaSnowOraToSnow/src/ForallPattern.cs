/*
 * Collects what a bulk FORALL conversion needs and packs it into a serializable record. ForAllInfo
 * is filled step by step. Set(above, below, ...) captures the surrounding statements and numbers
 * the BULK COLLECT targets, and Set(dml) stores the DML statement. Set(columns) then turns the
 * DML's columns into positional $n references using those numbers, so the bulk-collect call has to
 * come before the column call. ForAllPattern copies these values, plus the cursor's query, name
 * and parameters from CursorInfo, and its nested serializer writes and reads every property in one
 * fixed order. Both types hold the same list, set and dictionary objects, not copies of them.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Mutable struct: each Set call changes the instance it is called on. Setting properties on a
    /// temporary copy, such as one returned from a method, leaves the original unchanged.
    /// </summary>
    public struct ForAllInfo
    {
        /// <summary>
        /// Only an explicit new ForAllInfo() runs this constructor. A default(ForAllInfo) value
        /// leaves ForAllLimits null. The limits set built here compares names case-insensitively.
        /// </summary>
        public ForAllInfo()
        {
            BulkedCollections = null;
            StatementsAbove = null;
            StatementsBelow = null;
            SupportedCount = 0;
            UnsupportedCount = 0;
            Dml = null;
            DmlColumns = null;
            CollectionName = string.Empty;
            IndexName = string.Empty;
            HasSaveExceptions = false;
            ColumnAliases = null;
            ForAllLimits = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Maps each BULK COLLECT INTO target, by case-insensitive name, to its 1-based position in
        /// the INTO list. It stays null until a bulk-collect clause is given.
        /// </summary>
        public Dictionary<string, int> BulkedCollections { get; private set; }

        public IList<ISqlStatement> StatementsAbove { get; private set; }
        public IList<ISqlStatement> StatementsBelow { get; private set; }

        public int SupportedCount { get; set; }

        public int UnsupportedCount { get; private set; }

        public ISqlDml Dml { get; set; }

        public IList<SqlExpr> DmlColumns { get; private set; }

        public string CollectionName { get; set; }

        public string IndexName { get; set; }

        public bool HasSaveExceptions { get; set; }

        /// <summary>
        /// Maps the record field names of the single bulked collection's element type to 1-based
        /// positions. It stays null unless exactly one collection was bulked and its type resolved
        /// to a collection of records.
        /// </summary>
        public IDictionary<string, int> ColumnAliases { get; private set; }
        /// <summary>
        /// Get-only, so callers add names to this set rather than replace it. ForAllPattern takes
        /// the same set object and tests it in IsCallingCollectionProperty.
        /// </summary>
        public ISet<string> ForAllLimits { get; }

        public bool Set(IEnumerable<ISqlStatement> above, IEnumerable<ISqlStatement> below, SqlFetchStatement node, IAnsiSymbolResolver resolver)
        {
            // A null fetch returns false and leaves the statement lists untouched. A fetch without
            // BULK COLLECT passes a null clause on, so the lists are captured but
            // BulkedCollections keeps its earlier value.
            return (node == null) ? false
                : Set(above, below, (node.Action.Value as OraFetchBulkCollect)?.BulkCollect, resolver);
        }

        public bool Set(IEnumerable<ISqlStatement> above, IEnumerable<ISqlStatement> below, OraPlBulkCollectIntoClause node, IAnsiSymbolResolver resolver)
        {
            Set(above, below);
            Set(node, resolver);

            return true;
        }

        public bool Set(IEnumerable<ISqlStatement> above, IEnumerable<ISqlStatement> below)
        {
            // ToList snapshots both sequences, so later changes to the caller's lists do not reach
            // this struct.
            StatementsAbove = above.ToList();
            StatementsBelow = below.ToList();

            return true;
        }

        public bool Set(OraPlBulkCollectIntoClause node, IAnsiSymbolResolver resolver)
        {
            // A null clause keeps any earlier BulkedCollections and ColumnAliases.
            if (node == null) return true;

            BulkedCollections = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            int index = 1;

            foreach (var bulkIntoCollection in node.Arguments.OfType<OraPlBulkCollectionItem>())
            {
                // Items that are not plain names are skipped and do not use up a position, so BULK
                // COLLECT INTO a, b numbers a as 1 and b as 2. Dictionary.Add throws on a repeated
                // name, including one that differs only in case.
                if (bulkIntoCollection.Item.Value is ISqlName item)
                {
                    BulkedCollections.Add(item.GetName(NameFormat.CaseInsensitive), index++);
                }
            }

            // Field aliases are looked up only when exactly one collection is bulked. With two or
            // more, Set(columns) falls back to one $n per collection.
            if (BulkedCollections.Count == 1)
            {
                var collectionName = BulkedCollections.First().Key;
                TrySetColumnAliases(collectionName, resolver);
            }

            return true;
        }

        /// <summary>
        /// Tries three ways in order: member-access columns such as rec(i).id, then the single
        /// collection's record fields, then one $n per bulked collection written as a call. Always
        /// returns true. Example: with BULK COLLECT INTO ids, names and columns ids(i), names(i),
        /// the first try fails on the call shape and the second fails on two collections, so
        /// DmlColumns becomes $1, $2.
        /// </summary>
        public bool Set(IEnumerable<SqlExpr> columns)
        {
            if (TrySetDmlColumns(columns) || TrySetDmlColumns()) { }
            else
            {
                DmlColumns = new List<SqlExpr>();
                // Columns that are not calls, or whose name is not a bulked collection, are
                // dropped, so DmlColumns can end up shorter than the input.
                foreach (var column in columns.OfType<SqlFunctionExpr>())
                {
                    if (column.Name is ISqlName name && BulkedCollections.TryGetValue(name.GetName(NameFormat.CaseInsensitive), out int index))
                    {
                        DmlColumns.Add(SqlEmit.Instance.DollarExpression(index));
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The DML is stored even when it is not supported. The return value only reports whether
        /// it is an INSERT, UPDATE, DELETE or MERGE.
        /// </summary>
        public bool Set(ISqlDml dml)
        {
            Dml = dml;
            return IsSupportedDml(dml);
        }

        /// <summary>
        /// Returns false only when two or more collections are bulked. With no record aliases it
        /// returns true without touching DmlColumns, so a null left by a failed member-access try
        /// stays null. Otherwise it emits one "$n AS field" per record field: fields id, name give
        /// $1 AS id, $2 AS name.
        /// </summary>
        public bool TrySetDmlColumns()
        {
            if (BulkedCollections?.Count > 1)
            {
                return false;
            }
            if (ColumnAliases == null) return true;

            DmlColumns = new List<SqlExpr>();
            var emitter = SqlEmit.Instance;
            foreach (var column in ColumnAliases)
            {
                var dollar = emitter.DollarExpression(column.Value);
                var exprAlias = emitter.ExprAlias(dollar, emitter.AsClause(emitter.SimpleName(column.Key)));
                DmlColumns.Add(exprAlias);
            }

            return true;
        }

        /// <summary>
        /// Succeeds only when every column is a member access; the first other shape sets
        /// DmlColumns back to null and fails. A member name found in ColumnAliases becomes "$n AS
        /// name": rec(i).name with name at position 2 gives $2 AS name. A name missing from the
        /// aliases is emitted as a bare column name. An empty input succeeds with an empty list.
        /// </summary>
        private bool TrySetDmlColumns(IEnumerable<SqlExpr> columns)
        {
            var emitter = SqlEmit.Instance;
            DmlColumns = new List<SqlExpr>();

            foreach (var column in columns)
            {
                if (column is not SqlMemberAccessExpr)
                {
                    DmlColumns = null;
                    return false;
                }

                var columnName = GetColumnName(column);

                SqlExpr dmlColumn;

                if (ColumnAliases == null || !ColumnAliases.TryGetValue(columnName, out int index))
                {
                    dmlColumn = emitter.SingleNameExpr(columnName);
                }
                else
                {
                    dmlColumn = emitter.ExprAlias(emitter.DollarExpression(index), emitter.AsClause(emitter.SimpleName(columnName)));
                }
                DmlColumns.Add(dmlColumn);
            }

            return true;
        }

        /// <summary>
        /// Walks from the symbol to its collection type and then to that type's element record
        /// type. Any missing link returns early and leaves ColumnAliases null. Field positions are
        /// 1-based in TypeElementNameList order, matching the positional $n columns built from
        /// them.
        /// </summary>
        private void TrySetColumnAliases(string collectionName, IAnsiSymbolResolver resolver)
        {
            var bulkCollectionSymbol = resolver.GetSymbol<ISqlTypeSymbol>(collectionName);

            if (bulkCollectionSymbol == null) return;
            if (!resolver.IsTypeOf<ISqlCollectionCustomSymbolType>(bulkCollectionSymbol.Type.Name, out var symbolType)) return;

            var type = (ISqlCollectionCustomSymbolType)symbolType;

            if (type.ContentType == null) return;
            if (!resolver.IsTypeOf<IOraRecordCustomTypeSymbol>(type.ContentType.Name, out symbolType)) return;

            var ct = (IOraRecordCustomTypeSymbol)symbolType;

            ColumnAliases = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            int index = 1;
            foreach (var element in ct.TypeElementNameList)
            {
                ColumnAliases.Add(element, index++);
            }
        }

        /// <summary>
        /// Unwraps aliases recursively down to a member access and returns its member name. Any
        /// other expression yields an empty string.
        /// </summary>
        private string GetColumnName(SqlExpr node)
        {
            return (node) switch
            {
                SqlMemberAccessExpr access => (string)access.Member.Name,
                SqlExprAlias alias => GetColumnName(alias.Expr),
                _ => string.Empty,
            };
        }

        private bool IsSupportedDml(ISqlDml dml)
        {
            return dml switch
            {
                SqlInsertStatement or SqlUpdateStatement or SqlDeleteStatement or SqlMergeStatement => true,
                _ => false
            };
        }
    }

    /// <summary>
    /// Records one identified FORALL conversion. It holds the cursor query the rows come from, the
    /// DML that consumes them, and how the DML's columns map onto the query's positional columns.
    /// </summary>
    public class ForAllPattern
    {
        /// <summary>
        /// Copies values out of both ref structs, but the lists, sets and dictionaries are shared
        /// with forAllInfo and cursorInfo, so later edits made through either are visible here.
        /// DeclarationStatements is left null.
        /// </summary>
        public ForAllPattern(ForAllTransformation forAllTransformation, ref ForAllInfo forAllInfo, ref CursorInfo cursorInfo, bool isFirstInLoop)
        {
            CursorQuery = cursorInfo.Query;
            Dml = forAllInfo.Dml;
            ForAllTransformation = forAllTransformation;
            SupportedForAllCount = forAllInfo.SupportedCount;
            UnsupportedForAllCount = forAllInfo.UnsupportedCount;
            DmlColumns = forAllInfo.DmlColumns;
            CursorParameters = cursorInfo.Parameters;
            StatementsAbove = forAllInfo.StatementsAbove;
            StatementsBelow = forAllInfo.StatementsBelow;
            CollectionName = forAllInfo.CollectionName;
            IndexName = forAllInfo.IndexName;
            HasSaveExceptions = forAllInfo.HasSaveExceptions;
            CursorName = cursorInfo.CursorName;
            ForAllLimits = forAllInfo.ForAllLimits;
            FetchedCollections = forAllInfo.BulkedCollections;
            OpenForStatement = cursorInfo.OpenForStatement;
            IsFirstInLoop = isFirstInLoop;
        }

        /// <summary>
        /// Used when deserializing. ForAllLimits starts empty with default case-sensitive
        /// comparison, and Deserialize replaces it.
        /// </summary>
        public ForAllPattern()
        {
            ForAllLimits = new HashSet<string>();
        }

        public string CollectionName { get; set; } = string.Empty;

        public string IndexName { get; set; } = string.Empty;

        public ICompound CursorQuery { get; private set; }

        public ISqlDml Dml { get; private set; }

        public string CursorName { get; set; } = string.Empty;

        public ForAllTransformation ForAllTransformation { get; set; }

        public int SupportedForAllCount { get; private set; }

        public int UnsupportedForAllCount { get; private set; }

        public IList<SqlExpr> DmlColumns { get; private set; }

        public IDictionary<string, SqlExpr> CursorParameters { get; private set; }

        public IList<SqlDeclarationItemWithSemiColon> DeclarationStatements { get; private set; }

        public IList<ISqlStatement> StatementsAbove { get; private set; }

        public IList<ISqlStatement> StatementsBelow { get; private set; }

        public bool HasSaveExceptions { get; set; }

        public ISet<string> ForAllLimits { get; set; }
        public Dictionary<string, int> FetchedCollections { get; set; }
        public bool IsFirstInLoop { get; set; }
        public ICompound OpenForStatement { get; set; }

        /// <summary>
        /// Collection methods recognised on limit collections, matched case-insensitively.
        /// </summary>
        private static HashSet<string> collectionProperties = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "DELETE" ,
            "COUNT"
        };

        internal bool IsCallingCollectionProperty(ISqlName collection, ISqlName property)
            => IsCallingCollectionProperty(collection.GetName(NameFormat.CaseInsensitive), property.GetName(NameFormat.CaseInsensitive));

        /// <summary>
        /// True only when the collection is one of the ForAllLimits and the property is DELETE or
        /// COUNT; a null ForAllLimits gives false. Collection names are matched by the set's own
        /// comparer, which is case-insensitive when the set came from ForAllInfo.
        /// </summary>
        internal bool IsCallingCollectionProperty(string collection, string property)
            => ForAllLimits?.Contains(collection) == true
                && collectionProperties.Contains(property);

        /// <summary>
        /// Returns the collection name when there is one. Otherwise it derives a name from the
        /// cursor: cursor C1 gives C1_CURSOR_QUERY, and an empty cursor name gives just
        /// _CURSOR_QUERY.
        /// </summary>
        public string GetNewQueryAlias()
        {
            if (!string.IsNullOrEmpty(CollectionName))
            {
                return CollectionName;
            }

            return CursorName + "_CURSOR_QUERY";
        }

        /// <summary>
        /// Moves the fetch-bulk flag from the cursor onto this pattern's DML once. Clearing the
        /// flag on the caller's CursorInfo means a later pattern built from the same cursor does
        /// not get the decoration again. Nothing happens when there is no DML.
        /// </summary>
        public void PreserveDynamicSqlDecoration(IDecorable decorable, ref CursorInfo cursorInfo)
        {
            if (Dml != null && cursorInfo.HasFetchBulkUsage)
            {
                Decorations.SetIsFetchBulkUsage(Dml, decorable);
                cursorInfo.HasFetchBulkUsage = false;
            }
        }

        /// <summary>
        /// Values are read back by position, so Serialize and Deserialize must list the properties
        /// in the same order. A new property has to be added at the same place in both.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class ForAllPatternSerializer : SerializerDelegate<ForAllPattern>
        {
            public override long Key
            {
                get
                {
                    return 638066116694782365L;
                }
            }

            protected override ForAllPattern CreateObject(SerializerContext ctx)
            {
                return new ForAllPattern();
            }

            protected override void Deserialize(ForAllPattern node, SerializerContext ctx)
            {
                // Written as a packed uint and read back through int before the enum cast.
                node.ForAllTransformation = (ForAllTransformation)(int)ctx.ReadPacked();
                node.SupportedForAllCount = (int)ctx.Read();
                node.UnsupportedForAllCount = (int)ctx.Read();
                node.CursorQuery = (ICompound)ctx.Read();
                node.Dml = (ISqlDml)ctx.Read();
                node.DmlColumns = (IList<SqlExpr>)ctx.Read();
                node.CursorParameters = (IDictionary<string, SqlExpr>)ctx.Read();
                node.DeclarationStatements = (IList<SqlDeclarationItemWithSemiColon>)ctx.Read();
                node.StatementsAbove = (IList<ISqlStatement>)ctx.Read();
                node.StatementsBelow = (IList<ISqlStatement>)ctx.Read();
                node.CollectionName = (string)ctx.Read();
                node.IndexName = (string)ctx.Read();
                node.CursorName = (string)ctx.Read();
                node.ForAllLimits = (ISet<string>)ctx.Read();
                node.FetchedCollections = (Dictionary<string, int>)ctx.Read();
                node.IsFirstInLoop = (bool)ctx.Read();
                node.OpenForStatement = (ICompound)ctx.Read();
                node.HasSaveExceptions = (bool)ctx.Read();
            }

            protected override void Serialize(ForAllPattern node, SerializerContext ctx)
            {
                ctx.WritePacked((uint)node.ForAllTransformation);
                ctx.Write(node.SupportedForAllCount);
                ctx.Write(node.UnsupportedForAllCount);
                ctx.Write(node.CursorQuery);
                ctx.Write(node.Dml);
                ctx.Write(node.DmlColumns);
                ctx.Write(node.CursorParameters);
                ctx.Write(node.DeclarationStatements);
                ctx.Write(node.StatementsAbove);
                ctx.Write(node.StatementsBelow);
                ctx.Write(node.CollectionName);
                ctx.Write(node.IndexName);
                ctx.Write(node.CursorName);
                ctx.Write(node.ForAllLimits);
                ctx.Write(node.FetchedCollections);
                ctx.Write(node.IsFirstInLoop);
                ctx.Write(node.OpenForStatement);
                ctx.Write(node.HasSaveExceptions);
            }
        }
    }
}
