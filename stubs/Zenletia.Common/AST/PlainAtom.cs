// Replaces Zenletia.Common.AST.PlainAtom of the maker's framework (not in the first commit): a raw token
// of source text, kept by error nodes for the text that did not parse.
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Zenletia.Common.AST;

/// <summary>A raw source token, without kind.</summary>
public sealed class PlainAtom : Atom
{
    /// <summary>The node kind of raw tokens (outside every language's table).</summary>
    public const int PlainAtomType = -1;

    private static readonly int nodeIndex = GetNodeIndex();

    private PlainAtom()
    {
    }

    public PlainAtom(string text, ref AtomMetadata md)
        : base(text, ref md)
    {
    }

    public PlainAtom(string text)
        : base(text, ref EmptyMetadata)
    {
    }

    private static AtomMetadata EmptyMetadata;

    protected override int AstType => PlainAtomType;

    protected override int NodeIndex => nodeIndex;

    public override LanguageServices Services => null;

    public override bool SEquals(IAst other) => other is PlainAtom p && p.Text == Text;

    [Export(typeof(ISerializerDelegate))]
    internal sealed class PlainAtomSerializer : Serializer<PlainAtom>
    {
        public override long Key => 0x506C61696E41746DL;

        protected override PlainAtom CreateObject(SerializerContext ctx) => new PlainAtom();
    }
}
