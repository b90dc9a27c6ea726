// Added: SsisExprLiteralValue, a token of the SSIS expression AST, is used by the first commit (SsisExprEmit, the parser
// (195), the node classes and the delegate provider) but not held by it; written from those callers on the
// pattern of the generated twin InfExprLiteralValue of 097.
namespace Snowflake.SnowConvert.SsisExpr.AST;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

public class SsisExprLiteralValue : SsisExprAtom, ISsisExprAtom, IUnfixedAtom, IAtomWithKind<LiteralKind>
{
    ushort kind;
    /// <summary>
    /// Serializer key for this node type; it must stay unique among all node serializers.
    /// </summary>
    const long uniqueKey = 639276725215000103;

    public SsisExprLiteralValue()
    {
    }

    public SsisExprLiteralValue(
        string text,
        int kind,
        ref AtomMetadata md) : base(text, kind, ref md)
    {
    }

    public SsisExprLiteralValue(int kind, ref EmitMetadata md) : base(kind, ref md)
    {
    }

    public SsisExprLiteralValue(string text, int kind, ref EmitMetadata md) : base(text, kind, ref md)
    {
    }

    /// <summary>
    /// Marked unfixed because a literal's text varies per instance and cannot be derived from its
    /// kind.
    /// </summary>
    protected override Atom.Flag Flags => base.Flags | Atom.Flag.Unfixed;

    [ExcludeFromCodeCoverage]
    protected override int AstType => SsisExprConstants.LiteralValue;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;

    [ExcludeFromCodeCoverage]
    public LiteralKind Kind
    {
        get => (LiteralKind)kind;
    }

    [ExcludeFromCodeCoverage]
    protected override int IntKind
    {
        get => kind;
    }

    /// <summary>
    /// Returns null even when text is requested, since the literal keeps its own text instead of
    /// one derived from the kind.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override string? SetKind(int value, bool getText)
    {
        kind = (ushort)value;
        return null;
    }

    /// <summary>
    /// Both kind and text must match, so 1 and 01 of the same kind are different literals.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
        => other is SsisExprLiteralValue i && i.kind == kind && i.Text == Text;

    static readonly int nodeIndex = Atom.GetNodeIndex();

    [Export(typeof(ISerializerDelegate))]
    protected new class Serializer : Atom.Serializer<SsisExprLiteralValue>
    {
        protected override SsisExprLiteralValue CreateObject(SerializerContext ctx)
            => new SsisExprLiteralValue();

        public override long Key => uniqueKey;
    }
}
