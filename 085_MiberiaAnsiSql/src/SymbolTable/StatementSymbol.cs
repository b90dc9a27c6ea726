/*
 * Represents a statement as a SQL scope whose only data of its own is a symbol key. The
 * repository-backed constructor builds a working scope. The private parameterless one lets the
 * clone and the nested serializer create an empty instance and set Key, the only field they copy
 * or save.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;


public class StatementSymbol : SqlScope, IStatementSymbol
{
    internal StatementSymbol(Repository repository) : base(repository)
    {
        
    }
    
    StatementSymbol()
    {
        
    }
    
    /// <summary>
    /// The setter is private, so only this class and its nested serializer can assign the key.
    /// </summary>
    public ISymbolKey Key { get; private set; }

    protected override Scope CreateClone() => new StatementSymbol()
    {
        Key = Key,
    };
    
    [Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected class StatementSymbolSerializer : ScopeItemSerializer<StatementSymbol>
    {
        public override long Key => 637552021507933830;
        protected override StatementSymbol CreateObject(SerializerContext ctx) => new ();
        protected override void DeserializeScope(StatementSymbol node, SerializerContext ctx)
        {
            node.Key = ctx.Read<ISymbolKey>();
        }

        protected override void SerializeScope(StatementSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
        }
    }
}
