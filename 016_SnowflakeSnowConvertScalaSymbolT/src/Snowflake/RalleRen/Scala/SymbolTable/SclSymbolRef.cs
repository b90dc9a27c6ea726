/*
 * A typed repository reference to an ISclSymbol. The ItemRef base holds the link, Cast converts
 * the fetched repository item, and the exported serializer creates empty instances for the base
 * class to fill.
 */
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

[DebuggerDisplay("{Item.Name}")]
public class SclSymbolRef : ItemRef<ISclSymbol>
{
    public SclSymbolRef(ISclSymbol symbol) : base(symbol)
    {
    }

    protected SclSymbolRef()
    {
    }

#region Overrides

    /// <summary>
    /// A direct cast, so an item that is not an ISclSymbol throws InvalidCastException instead of
    /// yielding null.
    /// </summary>
    protected override ISclSymbol Cast(IRepositoryItem item)
    {
        return (ISclSymbol)item;
    }

#endregion

#region Serialization

    [ExcludeFromCodeCoverageAttribute][Export(typeof(ISerializerDelegate))]
    protected class SclSymbolRefSerializer : Serializer<SclSymbolRef>
    {
        public override long Key => 637719962852904972;

        protected override SclSymbolRef CreateObject(SerializerContext ctx)
            => new SclSymbolRef();
    }
    #endregion
}
