/*
 * Represents a database schema, optionally qualified by its database, as a scope for the objects
 * inside it. Built-in schemas are excluded from serialization through ShouldSerialize. The text
 * form joins the non-empty names with dots. Schema s1 in database db1 prints as db1.s1, and s1
 * alone when no database is given.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

public class DbSchemaSymbol : SqlScope, IDataStorageSymbol
{
    /// <summary>
    /// The schema name is used both as the scope name and as ObjectName.
    /// </summary>
    internal DbSchemaSymbol(ISymbolKey key, string  schema, string databaseName = null) : base(schema)
    {
        DatabaseName = databaseName;
        ObjectName = schema;
        Key = key;
    }

    /// <summary>
    /// The repository form sets only the key, leaving both names null.
    /// </summary>
    internal DbSchemaSymbol(ISymbolKey key, Repository repository) : base(repository)
    {
        Key = key;
    }

    private DbSchemaSymbol() { }


    public ISymbolKey Key { get; private set; }

    public string ObjectName { get; private set; }


    public string DatabaseName { get; private set; }

    public ElementKind ReferencedElementKind => ElementKind.CreateSchema;
    /// <summary>
    /// Return all the names that define the schema
    /// </summary>
    public IList<string> Names => [DatabaseName, null, ObjectName];

    public string SymbolTypeName => "SCHEMA";

    /// <summary>
    /// Settable by any caller; when true, the schema is left out of serialized output.
    /// </summary>
    public bool IsBuiltInElement { get; set; }

    protected override bool ShouldSerialize => !IsBuiltInElement;

    public override string ToString()
    {
        // The middle slot is always null and is dropped, together with a null or empty database
        // name.
        return string.Join('.',Names.Where(x => !string.IsNullOrEmpty(x)));
    }

    protected override Scope CreateClone()
    {
        return new DbSchemaSymbol()
        {
            Key = Key,
            ObjectName = ObjectName,
            DatabaseName = DatabaseName,
        };
    }

    #region Serialization

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class DbSchemaSymbolSerializer : ScopeItemSerializer<DbSchemaSymbol>
    {
        public override long Key => 636955964140251945L;

        protected override DbSchemaSymbol CreateObject(SerializerContext ctx)
        {
            return new DbSchemaSymbol();
        }

        protected override void DeserializeScope(DbSchemaSymbol node, SerializerContext ctx)
        {
            // Reads follow SerializeScope's order: key, schema name, database name.
            node.Key = (ISymbolKey)ctx.Read();
            node.ObjectName = (string)ctx.Read();
            node.DatabaseName = (string)ctx.Read();
        }

        protected override void SerializeScope(DbSchemaSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.ObjectName);
            ctx.Write(node.DatabaseName);
        }
    }

    #endregion
}
