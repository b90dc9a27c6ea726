/*
 * Represents a database as a named scope that holds other symbols. It can be built from a name or
 * from a repository. In the repository form only the key is set here, so ObjectName stays null.
 * Cloning and serialization keep just the key and the name.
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

public class DatabaseSymbol : SqlScope, IDatabaseSymbol
{
    internal DatabaseSymbol(ISymbolKey key, string name) : base(name)
    {
        ObjectName = name;
        Key = key;
    }

    internal DatabaseSymbol(ISymbolKey key, Repository repository) : base(repository)
    {
        Key = key;
    }

    private DatabaseSymbol() { }

    public ISymbolKey Key { get; private set; }

    public string ObjectName { get; private set; }

    public ElementKind ReferencedElementKind => ElementKind.CreateDatabase;

    /// <summary>
    /// The first two slots are always null. The database name sits in the last slot, where other
    /// symbols keep their own object name.
    /// </summary>
    public IList<string> Names => [null, null, ObjectName];

    public override string ToString()
    {
        // Null for a symbol built from a repository.
        return ObjectName;
    }

    public string SymbolTypeName => "DATABASE";

    protected override Scope CreateClone()
    {
        return new DatabaseSymbol()
        {
            Key = Key,
            ObjectName = ObjectName,
        };
    }

    #region Serialization

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class DatabaseSymbolSerializer : ScopeItemSerializer<DatabaseSymbol>
    {
        public override long Key => 637558059191448570L;

        protected override DatabaseSymbol CreateObject(SerializerContext ctx)
        {
            return new DatabaseSymbol();
        }

        protected override void DeserializeScope(DatabaseSymbol node, SerializerContext ctx)
        {
            // The read order matches SerializeScope: key, then name.
            node.Key = (ISymbolKey)ctx.Read();
            node.ObjectName = (string)ctx.Read();
        }

        protected override void SerializeScope(DatabaseSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.ObjectName);
        }
    }

    #endregion
}
