/*
 * Represents the underscore placeholder expression as a node with a single punctuator child.
 * Construction, error nodes, slot traversal and serialization follow the same pattern as the other
 * single-expression nodes, with only one slot. The Builder has no members of its own: it either
 * copies an origin or asks SclEmit to create a fresh underscore node with the collected comments.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST;

public class SclSingleExprUnderscore : SclSingleExpr
{
    public readonly SclPunctuator Underscore;

    public const string NodeName = "SingleExprUnderscore";

    /// <summary>
    /// The name is a constant rather than being read from Underscore, so this works on error nodes
    /// too; a new array is returned on each call.
    /// </summary>
    public override string[] GetNames() => new string[1] {"_"};

    #region Factory
    private static Factory173 factory;

    private const long uniqueKey = 637673219792865988L;

    /// <summary>
    /// A null underscore punctuator throws ArgumentNullException before the base constructor runs.
    /// </summary>
    internal SclSingleExprUnderscore(SclPunctuator underscore) : this(MemberValidation(underscore) ? underscore : default, 0) { }
    private static bool MemberValidation(SclPunctuator underscore)
    {
        var argumentNullExceptionMessage = underscore is null ? "Underscore" : null;
        if (argumentNullExceptionMessage is not null)
        {
            throw new System.ArgumentNullException(argumentNullExceptionMessage, "SclSingleExprUnderscore must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The unvalidated overload, used by the serializer.
    /// </summary>
    protected SclSingleExprUnderscore(SclPunctuator underscore, int __filler) : base(0)
    {
        Underscore = underscore;
    }

    internal SclSingleExprUnderscore(SclPunctuator underscore, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(underscore) ? underscore : default) { }

    protected SclSingleExprUnderscore(ref LocationInfo locationInfo, SclPunctuator underscore) : base(ref locationInfo, isError: false)
    {
        Underscore = underscore;
    }

    protected SclSingleExprUnderscore(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    protected internal SclSingleExprUnderscore(Sequence<PlainAtom> text) : base(text) { }

    protected internal SclSingleExprUnderscore(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    protected SclSingleExprUnderscore(PlainAtom node) : base(node) { }


    protected override int AstType => SclConstants.SingleExprUnderscore;
    /// <summary>
    /// The only child is at index 0; every other index throws.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Underscore);
        }
        throw new System.ArgumentException("Index out of bounds");
    }

    protected override int SlotCount => 1;

    public static Factory<SclSingleExprUnderscore, SclSingleExprUnderscore.Builder> Factory => factory ?? (factory = new Factory173());

    /// <summary>
    /// The copy reuses the same Underscore punctuator instance and records the copy through the
    /// tracker source.
    /// </summary>
    public SclSingleExprUnderscore Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var node = SclEmit.Instance.CreateSingleExprUnderscore(Underscore);
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    protected override Compound Replace(ReplacerContext ctx) => SclEmit.Instance.CreateSingleExprUnderscore(ctx.Apply(Underscore));

    private class Factory173 : Factory<SclSingleExprUnderscore, SclSingleExprUnderscore.Builder>
    {
        protected override SclSingleExprUnderscore CreateErrorNode(ref LocationInfo location) => new SclSingleExprUnderscore(ref location);
        protected override SclSingleExprUnderscore CreateErrorNode(Sequence<PlainAtom> text) => new SclSingleExprUnderscore(text);
        public override Builder CreateBuilder(SclSingleExprUnderscore node) => new SclSingleExprUnderscore.Builder(node);
    }

    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SclSingleExprUnderscore>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(SclSingleExprUnderscore node, SerializerContext ctx)
        {
            ctx.Write(node.Underscore);
        }
        /// <summary>
        /// Reads back the single punctuator written by WriteChildren, skipping null validation.
        /// </summary>
        protected override SclSingleExprUnderscore CreateObject(SerializerContext ctx) => new SclSingleExprUnderscore(
            (SclPunctuator)ctx.Read(),
            0);
    }

    public class Builder : CompoundBuilder<SclSingleExprUnderscore>
    {
        /// <summary>
        /// No member state is copied from the origin because the node has nothing editable.
        /// </summary>
        public Builder(SclSingleExprUnderscore origin = null) : base(origin) { }
        public override int TypeId => SclConstants.SingleExprUnderscore;
        #endregion

        #region Build
        /// <summary>
        /// With an origin, the result is a copy carrying the builder's tracking token. Otherwise
        /// SclEmit supplies the punctuator, and only Comments is passed in.
        /// </summary>
        protected override SclSingleExprUnderscore BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(base.CopyTrackerToken);
            }
            try
            {
                return SclEmit.Instance.SingleExprUnderscore(Comments);
            }
            catch (System.ArgumentNullException error)
            {
                throw GetMissingMemberException(error);
            }
        }
        #endregion
    }
}
