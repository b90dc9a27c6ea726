/*
 * Stores and reads one TdsRunResolution per TdsRun node through a decoration identified by a fixed
 * key, and exports a binary serializer for that payload. The writer emits the kind byte, three
 * optional strings and the chained flag, and the reader consumes them in that same order.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Snow.T12ToSnow.Lineage;

/// <summary>
/// Typed accessors for the <see cref="TdsRunResolution"/> decoration on
/// <see cref="T12Data.Script.Ast.TdsRun"/> nodes, plus the serializer for
/// its payload.
/// </summary>
public static class TdsRunDecorations
{
    // Arbitrary unique keys for this codebase.
    private const long TdsRunResolutionKey = 638242100000000001L;
    /// <summary>
    /// This key is separate from the decoration key, so the serializer registration and the stored
    /// values are identified independently.
    /// </summary>
    private const long TdsRunResolutionSerializerKey = 638242100000000002L;

    public static void SetTdsRunResolution(this T12Data.Script.Ast.TdsRun node,
        IDecorable instance, TdsRunResolution resolution)
    {
        instance
            .GetDecoration<TdsRunResolution>(TdsRunResolutionKey)
            .Save(node, resolution);
    }

    public static TdsRunResolution? GetTdsRunResolution(this T12Data.Script.Ast.TdsRun node,
        IDecorable instance)
    {
        var decoration = instance.GetDecoration<TdsRunResolution>(TdsRunResolutionKey);
        // Returns null both when the instance has no such decoration and when this node was never
        // stamped, so callers can tell an unclassified run from any real kind.
        return decoration is not null &&
               decoration.TryGetValue(node, out var value)
            ? value
            : null;
    }

    /// <summary>
    /// Provides explicit binary serialization support for the
    /// <see cref="TdsRunResolution"/> decoration payload.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    private static readonly ISerializerDelegate ResolutionSerializer =
        new ValueSerializer<TdsRunResolution>(TdsRunResolutionSerializerKey,
            (item, ctx) =>
            {
                // Kind is narrowed to a byte, which holds every current enum value. The field
                // order here must match the reader below exactly.
                ctx.Writer.Write((byte)item.Kind);
                WriteOptionalString(ctx, item.Basename);
                WriteOptionalString(ctx, item.OutputBasename);
                WriteOptionalString(ctx, item.OutputPutPath);
                ctx.Writer.Write(item.IsChained);
            },
            ctx =>
            {
                // These reads mirror the write order; any field added to one side must be added at
                // the same position on the other.
                var kind = ctx.Reader.ReadByte();
                var basename = ReadOptionalString(ctx);
                var outputBasename = ReadOptionalString(ctx);
                var outputPutPath = ReadOptionalString(ctx);
                var chained = ctx.Reader.ReadBoolean();
                return new TdsRunResolution(
                    (TdsRunResolutionKind)kind,
                    basename,
                    outputBasename,
                    outputPutPath,
                    chained);
            });

    private static void WriteOptionalString(
        Zenletia.Common.Serialization.SerializerContext ctx, string? value)
    {
        // A presence byte precedes each string (0 for null, 1 followed by the text), so null and
        // an empty string survive the round trip as different values.
        if (value is null)
        {
            ctx.Writer.Write((byte)0);
            return;
        }

        ctx.Writer.Write((byte)1);
        ctx.Writer.Write(value);
    }

    /// <summary>
    /// Any nonzero presence byte is treated as a string following it.
    /// </summary>
    private static string? ReadOptionalString(
        Zenletia.Common.Serialization.SerializerContext ctx)
        => ctx.Reader.ReadByte() == 0 ? null : ctx.Reader.ReadString();
}
