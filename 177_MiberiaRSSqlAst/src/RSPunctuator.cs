/*
 * Represents one punctuator token as an SQL atom that stores its Punctuator kind in a ushort
 * field. Instances come either from RSEmit through the explicit conversion, with their text looked
 * up in PunctuatorExt, or from parsed text with atom metadata. A nested serializer exported
 * through MEF creates empty instances, identified by this class's key.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast;

public partial class RSPunctuator : SqlAtom
{
    private const long uniqueKey = 639276723833044894L;

    protected RSPunctuator() { }

    internal RSPunctuator(Punctuator kind, ref EmitMetadata md)
    : base(kind.ToText(), (int)kind, ref md)
    { }

    internal RSPunctuator(string text, Punctuator kind, ref AtomMetadata md)
    : base(text, (int)kind, ref md)
    { }

    /// <summary>
    /// Static field initializers run in the order written, so this value is read before nodeIndex
    /// is computed.
    /// </summary>
    static readonly Nil InitToken = RSLanguageServices.InitToken;

    static readonly int nodeIndex = GetNodeIndex();

    private ushort kind;

    [ExcludeFromCodeCoverage]
    protected override int AstType => RSConstants.Punctuator;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;

    [ExcludeFromCodeCoverage]
    public Punctuator Kind => (Punctuator)kind;

    [ExcludeFromCodeCoverage]
    protected override int IntKind => kind;

    [ExcludeFromCodeCoverage]
    protected override string SetKind(int value, bool getText)
    {
        // Values above 65535 lose their high bits under unchecked conversion; for example, 65537
        // is stored as 1.
        kind = (ushort)value;

        // Returning null here skips the PunctuatorExt lookup when the caller needs only the kind
        // stored.
        if (!getText)
            return null;

        return ((Punctuator)kind).ToText();
    }

    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
    {
        // Only the kind is compared, so the spelling in the source does not affect equality.
        return other is RSPunctuator me && me.kind == this.kind;
    }
}

public partial class RSPunctuator
{
    public static explicit operator RSPunctuator(Punctuator keyword)
    {
        return RSEmit.Instance.Punctuator(keyword);
    }
}

public partial class RSPunctuator
{
    [Export(typeof(ISerializerDelegate))]
    private class Serializer : Serializer<RSPunctuator>
    {
        protected override RSPunctuator CreateObject(SerializerContext ctx)
        { return new RSPunctuator(); }

        public override long Key => uniqueKey;
    }
}
