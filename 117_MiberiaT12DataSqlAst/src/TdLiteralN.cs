/*
 * Defines a literal token atom that carries text plus a LiteralKind held in a 16-bit field. It
 * also defines the TdLiteralValue pair, which converts into such an atom through TdEmit. SEquals
 * compares only kind and text.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public class TdLiteralN : SqlAtom, ISqlSynAtom, IUnfixedAtom, IAtomWithKind<LiteralKind>
{
    protected TdLiteralN()
    {
    }
    
    internal TdLiteralN(string? value, LiteralKind kind, ref AtomMetadata md)
        : base(value, (int)kind, ref md)
    {
    }
    
    internal TdLiteralN(TdLiteralValue value, ref EmitMetadata md)
        : base(value.Text, (int)value.Kind, ref md)
    {
    }

    /// <summary>
    /// Lets a TdLiteralValue be used where a TdLiteralN is expected, creating the atom through
    /// TdEmit.LiteralN.
    /// </summary>
    public static implicit operator TdLiteralN(TdLiteralValue value)
    => TdEmit.Instance.LiteralN(value);

    protected override Flag Flags => Flag.AllowConversion;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.LiteralN;

    private static readonly Nil InitToken = TdLanguageServices.InitToken;
    /// <summary>
    /// Taken from Atom.GetNodeIndex when the type's static fields are initialized, then returned by
    /// NodeIndex.
    /// </summary>
    private static readonly int nodeIndex = Atom.GetNodeIndex();

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public LiteralKind Kind => (LiteralKind)this.kind;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int IntKind => this.kind;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override string SetKind(int value, bool getText)
    {
        this.kind = (ushort)value;
        return null;
    }

    private ushort kind = 0;
    private const long uniqueKey = 639276723624458805L;

    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    protected class Serializer : Atom.Serializer<TdLiteralN>
    {
        protected override TdLiteralN CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Creates an atom with no text and a kind of 0.
            return new TdLiteralN();
        }

        public override long Key => uniqueKey;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
        => other is TdLiteralN ln && ln.kind == this.kind && ln.Text == this.Text;
}

/// <summary>
/// Only the private constructor sets Text and Kind, so a default value has null Text.
/// </summary>
public struct TdLiteralValue
{
    public readonly string Text;
    internal readonly LiteralKind Kind;

    private TdLiteralValue(string text, LiteralKind kind)
    {
        this.Text = text;
        this.Kind = kind;
    }
}
