/*
 * Literal value atom for InfExpr that keeps both a literal kind and its source text, and is
 * flagged as unfixed. Unlike the keyword, operator and punctuator atoms, it never derives text
 * from its kind, so its text always comes from the constructor.
 */
namespace Snowflake.SnowConvert.InfExpr.AST;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

public class InfExprLiteralValue : InfExprAtom, IInfExprAtom, IUnfixedAtom, IAtomWithKind<LiteralKind>
{
    ushort kind;
    const long uniqueKey = 639276723443620489;

    public InfExprLiteralValue()
    {
    }

    public InfExprLiteralValue(
        string text,
        int kind,
        ref AtomMetadata md) : base(text, kind, ref md)
    {
    }

    public InfExprLiteralValue(int kind, ref EmitMetadata md) : base(kind, ref md)
    {
    }

    public InfExprLiteralValue(string text, int kind, ref EmitMetadata md) : base(text, kind, ref md)
    {
    }

    /// <summary>
    /// Adds Atom.Flag.Unfixed to whatever flags the base reports.
    /// </summary>
    protected override Atom.Flag Flags => base.Flags | Atom.Flag.Unfixed;

    [ExcludeFromCodeCoverage]
    protected override int AstType => InfExprConstants.LiteralValue;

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
    /// Records the kind and returns null whether or not text was requested, so no text is ever
    /// produced from the kind.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override string? SetKind(int value, bool getText)
    {
        kind = (ushort)value;
        return null;
    }

    /// <summary>
    /// Requires both the same kind and the same text; two literals with equal kind but different
    /// text are not equal.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
        => other is InfExprLiteralValue i && i.kind == kind && i.Text == Text;

    static readonly int nodeIndex = Atom.GetNodeIndex();

    [Export(typeof(ISerializerDelegate))]
    protected new class Serializer : Atom.Serializer<InfExprLiteralValue>
    {
        protected override InfExprLiteralValue CreateObject(SerializerContext ctx)
            => new InfExprLiteralValue();

        public override long Key => uniqueKey;
    }
}
