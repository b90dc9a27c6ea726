/*
 * Saves a LikePatternToken as four strings (kind, text, set and a negation marker) and rebuilds it
 * by switching on the kind.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.SymbolTable;

[Export(typeof(ISerializerDelegate))]
[ExcludeFromCodeCoverage]
public sealed class LikePatternTokenSerializer : SerializerDelegate<LikePatternToken>
{
    public override long Key => 638975964036900014L;

    protected override void Serialize(LikePatternToken node, SerializerContext ctx)
    {
        ctx.Write(node.Kind);
        ctx.Write(node.Text);
        ctx.Write(node.Set);
        ctx.Write(NegationText(node));
    }

    protected override LikePatternToken CreateObject(SerializerContext ctx)
    {
        var kind = ctx.Read<string>();
        var text = ctx.Read<string>();
        var set = ctx.Read<string>();
        var negationText = ctx.Read<string>();

        // Kind "class" gives a character class, "any" a run and "one" a single character. Any
        // other kind, null included, falls back to a literal built from the stored text.
        return kind switch
        {
            "class" => LikePatternToken.CharacterClass(set, negationText is not null),
            "any" => LikePatternToken.AnyRun(),
            "one" => LikePatternToken.AnyChar(),
            _ => LikePatternToken.Literal(text)
        };
    }

    /// <summary>
    /// Stores negation as a string that is either present or absent. A true Negated writes
    /// bool.TrueString, false or null writes null, and reading treats any non-null value as
    /// negated.
    /// </summary>
    private static string? NegationText(LikePatternToken node)
    {
        return node.Negated == true ? bool.TrueString : null;
    }
}
