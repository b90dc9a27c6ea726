/*
 * Describes an external table as a table symbol whose `ReferencedElementKind` is
 * `CreateExternalTable`, and which is never local temporary when built through the public
 * constructor. Cloning copies the table fields one by one. The nested serializer writes ten fields
 * in a fixed order and reads them back in that same order. A field added to the class must
 * therefore be added to the clone and to both serializer methods at the same position.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.Serialization;
using static Miberia.Common.SymbolTable.Scope;

namespace Miberia.AnsiSql.SymbolTable
{
    /// <summary>
    /// Represents and external table in the database. The struct of the table is derived from a primary source.
    /// </summary>
    public class SqlExternalTableSymbol : SqlTableSymbol
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlExternalTableSymbol"/> class.
        /// The struct of the table is derived from a primary source.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="tableName"></param>
        /// <param name="schemaCustomName"></param>
        /// <param name="tableElementList"></param>
        public SqlExternalTableSymbol(
            ISymbolKey key,
            string tableName,
            string schemaCustomName,
            ImmutableList<string> tableElementList,
            string databaseName = "")
            : base(key, tableName, schemaCustomName, tableElementList, isLocalTemporary: false, databaseName: databaseName)
        {
        }

        /// <summary>
        /// Used by the serializer's `CreateObject`, which builds an empty instance and then fills
        /// every field through `DeserializeScope`.
        /// </summary>
        private SqlExternalTableSymbol()
            : base()
        { }

        /// <inheritdoc />
        public override ElementKind ReferencedElementKind => ElementKind.CreateExternalTable;

        /// <inheritdoc />
        protected override Scope CreateClone()
        {
            // `TypeElementNameList` is an immutable list assigned by reference, so the clone
            // shares it with the original without risk of one changing the other.
            return new SqlExternalTableSymbol
            {
                Key = Key,
                ObjectName = ObjectName,
                SchemaName = SchemaName,
                DatabaseName = DatabaseName,
                IsBuiltInElement = IsBuiltInElement,
                IsLocalTemporary = IsLocalTemporary,
                IsGlobalTemporary = IsGlobalTemporary,
                TypeElementNameList = TypeElementNameList,
                HasAlteredColumns = HasAlteredColumns,
                HasAddedColumns = HasAddedColumns
            };
        }

        [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
        protected new class SqlExternalTableSymbolSerializer : ScopeItemSerializer<SqlExternalTableSymbol>
        {
            /// <summary>
            /// Serialization key that ties this serializer to the stored data; the stored format
            /// depends on it staying the same.
            /// </summary>
            public override long Key => 638793048897574191;

            protected override SqlExternalTableSymbol CreateObject(SerializerContext ctx)
            {
                return new SqlExternalTableSymbol();
            }

            protected override void DeserializeScope(SqlExternalTableSymbol node, SerializerContext ctx)
            {
                // Fields are read positionally with casts. If the order here drifts from
                // `SerializeScope`, the wrong value is cast and the read fails or silently swaps
                // fields, such as `IsLocalTemporary` and `IsGlobalTemporary`.
                node.Key = (ISymbolKey)ctx.Read();
                node.ObjectName = (string)ctx.Read();
                node.SchemaName = (string)ctx.Read();
                node.DatabaseName = (string)ctx.Read();
                node.IsBuiltInElement = (bool)ctx.Read();
                node.IsLocalTemporary = (bool)ctx.Read();
                node.IsGlobalTemporary = (bool)ctx.Read();
                // The factory ignores the count and starts an empty list, and each item is read as
                // a raw string. If `ReadCollection` returns null, the `?.` leaves the list null
                // rather than empty.
                node.TypeElementNameList = ctx.ReadCollection(
                    n => new List<string>(),
                    (i, set, ctx2) => set.Add(ctx2.Reader.ReadString()))?.ToImmutableList();
                // These two flags come after the collection because `SerializeScope` writes them
                // after it.
                node.HasAlteredColumns = (bool)ctx.Read();
                node.HasAddedColumns = (bool)ctx.Read();
            }

            protected override void SerializeScope(SqlExternalTableSymbol node, SerializerContext ctx)
            {
                ctx.Write(node.Key);
                ctx.Write(node.ObjectName);
                ctx.Write(node.SchemaName);
                ctx.Write(node.DatabaseName);
                ctx.Write(node.IsBuiltInElement);
                ctx.Write(node.IsLocalTemporary);
                ctx.Write(node.IsGlobalTemporary);
                // Each item is written with `Writer.Write`, which matches the `ReadString` used
                // when reading.
                ctx.Write(node.TypeElementNameList, (item, ctx2) => ctx2.Writer.Write(item));
                ctx.Write(node.HasAlteredColumns);
                ctx.Write(node.HasAddedColumns);
            }
        }
    }
}
