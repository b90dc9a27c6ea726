/*
 * Models a syntax-tree node of the SfVariableDeclarationMode kind that holds a single punctuator.
 * The internal constructors reject a null punctuator before storing it, and the error-node
 * constructors leave it unset. GetSlot exposes the punctuator as the only child, and the nested
 * Serializer writes and reads just that child. Copy and Replace rebuild the node through SfEmit.
 * The Builder holds no member of its own: it copies an origin or asks SfEmit for a new node
 * carrying only the gathered comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public class SfColonAssign : SfVariableDeclarationMode
{
    public readonly SfPunctuator ColonAssign;

    public const string NodeName = "ColonAssign";

    /// <summary>
    /// Validation runs in the this(...) argument list, so a null punctuator throws before the
    /// storing constructor runs.
    /// </summary>
    internal SfColonAssign(SfPunctuator colonAssign)
        : this(MemberValidation(colonAssign) ? colonAssign : null, 0)
    { }

    private static bool MemberValidation(SfPunctuator colonAssign)
    {
        string paramName = null;
        // The exception's parameter name is NodeName, "ColonAssign", which matches the field name.
        if (colonAssign == null) paramName = NodeName;

        if (paramName != null)
            throw new System.ArgumentNullException(paramName, "SfColonAssign must not contain null members.");

        return true;
    }

    /// <summary>
    /// Stores without checks; the serializer calls this overload with __filler 0.
    /// </summary>
    protected SfColonAssign(SfPunctuator colonAssign, int __filler)
        : base(0)
    {
        ColonAssign = colonAssign;
    }

    internal SfColonAssign(SfPunctuator colonAssign, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(colonAssign) ? colonAssign : null)
    { }

    /// <summary>
    /// Location-carrying variant; the base receives isError false because the member has been
    /// validated.
    /// </summary>
    protected SfColonAssign(ref LocationInfo locationInfo, SfPunctuator colonAssign)
        : base(ref locationInfo, false)
    {
        ColonAssign = colonAssign;
    }

    /// <summary>
    /// Error-node constructors like this leave ColonAssign null.
    /// </summary>
    protected SfColonAssign(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    protected internal SfColonAssign(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    protected internal SfColonAssign(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    protected SfColonAssign(PlainAtom node)
        : base(node)
    {
    }

    protected override int AstType { get { return SfConstants.ColonAssign; } }

    /// <summary>
    /// The punctuator is the only slot, so any index other than 0, such as 1, throws
    /// ArgumentException.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(ColonAssign);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    protected override int SlotCount { get { return 1; } }
    
    public static Factory<SfColonAssign, SfColonAssign.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    private class NodeFactory : Factory<SfColonAssign, SfColonAssign.Builder>
    {
        protected override SfColonAssign CreateErrorNode(ref LocationInfo location)
        {
            return new SfColonAssign(ref location);
        }

        protected override SfColonAssign CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfColonAssign(text);
        }

        public override SfColonAssign.Builder CreateBuilder(SfColonAssign node)
        {
            return new SfColonAssign.Builder(node);
        }
    }

    private static NodeFactory factory;

    /// <summary>
    /// Takes no member overrides because the single punctuator is always reused. TrackCopy receives
    /// the new node and the token source.
    /// </summary>
    public SfColonAssign Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        SfColonAssign node = SfEmit.Instance.CreateColonAssign(ColonAssign);
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    /// <summary>
    /// The punctuator goes through the replacer context, and SfEmit builds the result.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SfEmit.Instance.CreateColonAssign(ctx.Apply(ColonAssign));
    }

    /// <summary>
    /// Serializer key for this node type; written data is matched against it.
    /// </summary>
    private const long uniqueKey = 639276724022974983L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfColonAssign>
    {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(SfColonAssign node, SerializerContext ctx)
        {
            ctx.Write(node.ColonAssign);
        }

        protected override SfColonAssign CreateObject(SerializerContext ctx)
        {
            // Reads the one child written by WriteChildren and stores it through the
            // non-validating constructor.
            var node = new SfColonAssign((SfPunctuator)ctx.Read(), 0);
            return node;
        }
    }
    #region Builder
    public class Builder: CompoundBuilder<SfColonAssign>
    {
        public Builder(SfColonAssign origin = null)
            : base(origin)
        {
        }

        public override int TypeId { get { return SfConstants.ColonAssign; } }

        /// <summary>
        /// With an origin, returns a tracked copy. Otherwise SfEmit builds the node from the
        /// comments alone, and a missing-member ArgumentNullException is converted by
        /// GetMissingMemberException.
        /// </summary>
        protected override SfColonAssign BuildImpl()
        {
            if(Origin != null)
                return Origin.Copy(CopyTrackerToken);
            try
            {
                return SfEmit.Instance.ColonAssign(Comments);
            }
            catch (System.ArgumentNullException x)
            {
                throw GetMissingMemberException (x);
            }
        }
    }
    #endregion Builder
}
