/*
 * Writes a partition definition as name, strategy, value list and default flag. It reads the same
 * four items back in that order and passes them to the PartitionDefinition constructor. Each value
 * goes through its own registered serializer.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.SymbolTable;


[Export(typeof(ISerializerDelegate))]
[ExcludeFromCodeCoverage]
internal sealed class PartitionDefinitionSerializer : SerializerDelegate<PartitionDefinition>
{
    public override long Key => 638975964036900007L;

    protected override void Serialize(PartitionDefinition node, SerializerContext ctx)
    {
        ctx.Write(node.Name);
        ctx.Write(node.Strategy);
        ctx.Write(node.Values?.ToImmutableList(), (item, ctx2) => ctx2.Write(item));
        ctx.Write(node.IsDefault);
    }

    protected override PartitionDefinition CreateObject(SerializerContext ctx)
    {
        var name = ctx.Read<string>();
        var strategy = ctx.Read<string>();
        var values = ctx.ReadCollection(_ => new List<PartitionValue>(), (_, list, ctx2) => list.Add(ctx2.Read<PartitionValue>()));
        var isDefault = ctx.Read<bool>();
        // A stored value list that reads back as null becomes an empty list, so the rebuilt
        // definition never receives a null list of values.
        return new PartitionDefinition(name, strategy, values ?? new List<PartitionValue>(), isDefault);
    }
}
