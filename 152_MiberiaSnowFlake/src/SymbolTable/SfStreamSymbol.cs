/*
 * DDL symbol for a Snowflake stream; the stream loader builds it from the key, stream name and
 * schema, with an empty database name. FullName joins the database, schema and object name with
 * dots and skips empty parts. CreateClone and the MEF-exported serializer handle the same four
 * values: key, object name, schema name and database name. A copy or a reloaded symbol therefore
 * matches the source in those fields.
 */
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.SnowFlake.SymbolTable.Interfaces;
using Miberia.SnowFlake.SymbolTable.Utils;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.SymbolTable;

public class SfStreamSymbol : DdlSymbol, ISfStreamSymbol
{
    internal SfStreamSymbol(ISymbolKey key, string streamName, string schemaName, string databaseName = "")
        :base(key, streamName, schemaName, false, databaseName)
    {
    }

    /// <summary>
    /// Parameterless constructor used by CreateClone and by the serializer, which fill the fields
    /// afterwards.
    /// </summary>
    internal SfStreamSymbol()
    {
    }

    /// <summary>
    /// Example: database "", schema "RAW" and name "STR" give "RAW.STR"; with database "DB" the
    /// result is "DB.RAW.STR".
    /// </summary>
    public string FullName => SfSymbolTableUtils.CreateQualifiedName(DatabaseName, SchemaName, ObjectName);

    /// <summary>
    /// Reports ElementKind.CreateStream as the kind of element this symbol refers to.
    /// </summary>
    public override ElementKind ReferencedElementKind => ElementKind.CreateStream;

    public override string SymbolTypeName { get; }

    protected override Scope CreateClone()
    {
        // Copies exactly the four fields that the serializer persists.
        var clone = new SfStreamSymbol
        {
            Key = this.Key,
            ObjectName = this.ObjectName,
            SchemaName = this.SchemaName,
            DatabaseName = this.DatabaseName
        };
        return clone;
    }

    #region Serializer
    /// <summary>
    /// Serializer used to save and retrive a <see cref="SfStreamSymbol"/> in the
    /// context of the Zenletia.Common.Store repository.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class SfStreamSymbolSerializer : ScopeItemSerializer<SfStreamSymbol>
    {
        /// <summary>
        /// Serializer unique identifier
        /// </summary>
        public override long Key
        {
            get { return 637683344402807373; }
        }

        protected override SfStreamSymbol CreateObject(SerializerContext ctx)
        {
            return new SfStreamSymbol();
        }

        /// <summary>
        /// Read from the repository the object state.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="ctx"></param>
        protected override void DeserializeScope(SfStreamSymbol node, SerializerContext ctx)
        {
            // The read order must match SerializeScope's write order: key, object name, schema
            // name, then database name.
            node.Key = (ISymbolKey)ctx.Read();
            node.ObjectName = (string)ctx.Read();
            node.SchemaName = (string)ctx.Read();
            node.DatabaseName = (string)ctx.Read();
        }

        /// <summary>
        /// Writes to the repository the object state.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="ctx"></param>
        protected override void SerializeScope(SfStreamSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.ObjectName);
            ctx.Write(node.SchemaName);
            ctx.Write(node.DatabaseName);
        }
    }
    #endregion Serializer
}
