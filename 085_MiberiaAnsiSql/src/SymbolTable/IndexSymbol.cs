/*
 * Holds an index's name, its symbol key and its list of referential constraint names, and saves
 * them through a nested serializer delegate exported for discovery. The internal constructor fills
 * all three values. The parameterless one leaves them unset so the serializer can create a blank
 * instance and then assign the properties through their private setters, which the nested class
 * can reach. Serialize writes key, name and constraints, and Deserialize reads them back in that
 * same order.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

[System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S2094:Classes should not be empty", Justification = "This class is used for a serializer")]
public class IndexSymbol : IIndexSymbol
{
    internal IndexSymbol(ISymbolKey key, string indexName, ImmutableList<string> referentialConstraints)
    {
        Name = indexName;
        Key = key;
        ReferentialConstraints = referentialConstraints;
    }
    IndexSymbol()
    {
    }
    public string Name { get; private set; }
    public ImmutableList<string> ReferentialConstraints { get; private set; }
    public ISymbolKey Key { get; private set; }
    [Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected class IndexSymbolSerializer : SerializerDelegate<IndexSymbol>
    {
        public override long Key => 636955964140251949;
        protected override IndexSymbol CreateObject(SerializerContext ctx) => new ();
        protected override void Deserialize(IndexSymbol node, SerializerContext ctx)
        {
            base.Deserialize(node, ctx);
            node.Key = ctx.Read<ISymbolKey>();
            node.Name = ctx.Read<string>();
            // If the stored collection reads back as null, the null-conditional leaves
            // ReferentialConstraints null rather than an empty list.
            node.ReferentialConstraints = ctx.ReadCollection(_ => new List<string>(), (i, set, ctx2) => set.Add(ctx2.Reader.ReadString()))?.ToImmutableList();
        }

        protected override void Serialize(IndexSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.Name);
            ctx.Write(node.ReferentialConstraints, (item, ctx2) => ctx2.Writer.Write(item));
        }
    }
}
