/*
 * Scope symbol for a Snowflake database, carrying a symbol key next to the name given to the
 * SqlScope base. Cloning and serialization both handle only the key. CreateClone copies it into a
 * fresh instance made with the private constructor. The MEF-exported serializer writes and reads
 * the key as its single scope-specific value.
 */
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.SnowFlake.SymbolTable.Interfaces;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.SymbolTable;

/// <summary>
/// Represent a database declared in SnowFlake.
/// </summary>
public class SfDatabaseSymbol : SqlScope, ISfDatabaseSymbol
{
    internal SfDatabaseSymbol(ISymbolKey key, string name) : base(name)
    {
        this.Key = key;
    }

    private SfDatabaseSymbol()
    {
    }

    public ISymbolKey Key { get; private set; }

    protected override Scope CreateClone()
    {
        SfDatabaseSymbol clone = new SfDatabaseSymbol();
        clone.Key = this.Key;
        return clone;
    }

    #region serializer

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class DatabaseSymbolSerializer : ScopeItemSerializer<SfDatabaseSymbol>
    {
        public override long Key => 2331551702311371351;

        protected override SfDatabaseSymbol CreateObject(SerializerContext ctx)
        {
            return new SfDatabaseSymbol();
        }

        protected override void DeserializeScope(SfDatabaseSymbol node, SerializerContext ctx)
        {
            // The direct cast throws if the stored value is not an ISymbolKey, while a stored null
            // passes through.
            node.Key = (ISymbolKey)ctx.Read();
        }

        protected override void SerializeScope(SfDatabaseSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
        }
    }
    #endregion serializer
}
