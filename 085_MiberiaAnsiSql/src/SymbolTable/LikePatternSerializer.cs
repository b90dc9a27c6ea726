/*
 * Writes a LikePattern as its token list followed by its case-insensitivity flag, and rebuilds it
 * through LikePattern.Of. Each token goes through its own registered serializer.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.SymbolTable;

[Export(typeof(ISerializerDelegate))]
[ExcludeFromCodeCoverage]
public sealed class LikePatternSerializer : SerializerDelegate<LikePattern>
{
    public override long Key => 638975964036900013L;

    protected override void Serialize(LikePattern node, SerializerContext ctx)
    {
        ctx.Write(node.Tokens?.ToImmutableList(), (item, ctx2) => ctx2.Write(item));
        ctx.Writer.Write(node.CaseInsensitive);
    }

    /// <summary>
    /// All reading happens here, with no separate deserialize step, because the pattern is built by
    /// a factory from its parts. The reads must stay in the order Serialize writes them.
    /// </summary>
    protected override LikePattern CreateObject(SerializerContext ctx)
    {
        var tokens = ctx.ReadCollection(_ => new List<LikePatternToken>(), (_, list, ctx2) => list.Add(ctx2.Read<LikePatternToken>()));
        var caseInsensitive = ctx.Reader.ReadBoolean();
        return LikePattern.Of(tokens, caseInsensitive);
    }
}
