/*
 * Models an owner marker as an SfCallerOrOwner node whose single keyword child is stored by the
 * base class. The internal constructors reject a null keyword and then pass it to the base
 * constructors. GetSlot, Replace and the nested Serializer all work on that inherited Keyword.
 * CopyCallerOrOwner lets code holding only the base type get a typed copy. The Builder keeps no
 * member and either copies its origin or asks SfEmit for a new node carrying the comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public class SfOwner : SfCallerOrOwner
{
    /// <summary>
    /// Another name for the inherited Keyword; no separate field backs it.
    /// </summary>
    public SfKeyword Owner { get { return Keyword; } }

    public const string NodeName = "Owner";

    #region Constructor and Initialization

    internal SfOwner(SfKeyword keyword)
        : this(MemberValidation(keyword) ? keyword : null, 0)
    { }

    /// <summary>
    /// The exception names "Keyword", the base member, not Owner.
    /// </summary>
    private static bool MemberValidation(SfKeyword keyword)
    {
        if (keyword == null)
            throw new System.ArgumentNullException("Keyword", "SfOwner must not contain null members.");

        return true;
    }

    /// <summary>
    /// Passes the keyword to the base without checks; the serializer uses this overload.
    /// </summary>
    protected SfOwner(SfKeyword keyword, int __filler)
        : base(keyword, 0)
    {
    }

    internal SfOwner(SfKeyword keyword, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
    { }

    /// <summary>
    /// Location-carrying variant of the validated path.
    /// </summary>
    protected SfOwner(ref LocationInfo locationInfo, SfKeyword keyword)
        : base(ref locationInfo, keyword)
    {
    }

    /// <summary>
    /// Error nodes built here and below have no keyword.
    /// </summary>
    protected SfOwner(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    protected internal SfOwner(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    protected internal SfOwner(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    protected SfOwner(PlainAtom node)
        : base(node)
    {
    }

    #endregion

    protected override int AstType { get { return SfConstants.Owner; } }

    /// <summary>
    /// Slot 0 is the inherited keyword, and any other index throws ArgumentException.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Keyword);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    protected override int SlotCount { get { return 1; } }

    public static Factory<SfOwner, SfOwner.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    private class NodeFactory : Factory<SfOwner, SfOwner.Builder>
    {
        protected override SfOwner CreateErrorNode(ref LocationInfo location)
        {
            return new SfOwner(ref location);
        }

        protected override SfOwner CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfOwner(text);
        }

        public override SfOwner.Builder CreateBuilder(SfOwner node)
        {
            return new SfOwner.Builder(node);
        }
    }

    private static NodeFactory factory;

    /// <summary>
    /// Overrides the base hook so that copying through SfCallerOrOwner returns an SfOwner built by
    /// the typed Copy.
    /// </summary>
    protected override SfCallerOrOwner CopyCallerOrOwner(ICopyTrackerTokenSource trackerTokenSource)
    {
        return Copy(trackerTokenSource);
    }

    /// <summary>
    /// Reuses the same keyword and passes the new node to TrackCopy with the token source.
    /// </summary>
    public SfOwner Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        SfOwner node = SfEmit.Instance.CreateOwner(Keyword);
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    /// <summary>
    /// Applies the replacer context to the keyword and rebuilds the node through SfEmit.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SfEmit.Instance.CreateOwner(ctx.Apply(Keyword));
    }

    /// <summary>
    /// Serializer key for this node type; written data is matched against it.
    /// </summary>
    private const long uniqueKey = 639276724022971026L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfOwner>
    {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(SfOwner node, SerializerContext ctx)
        {
            ctx.Write(node.Keyword);
        }

        protected override SfOwner CreateObject(SerializerContext ctx)
        {
            // Reads the single keyword child and stores it without validation.
            var node = new SfOwner((SfKeyword)ctx.Read(), 0);
            return node;
        }
    }
    #region Builder
    public class Builder: CompoundBuilder<SfOwner>
    {
        public Builder(SfOwner origin = null)
            : base(origin)
        {
        }

        public override int TypeId { get { return SfConstants.Owner; } }

        /// <summary>
        /// With an origin, returns a tracked copy. Otherwise SfEmit builds the node from the
        /// comments, and a missing-member ArgumentNullException is converted by
        /// GetMissingMemberException.
        /// </summary>
        protected override SfOwner BuildImpl()
        {
            if(Origin != null)
                return Origin.Copy(CopyTrackerToken);
            try
            {
                return SfEmit.Instance.Owner(Comments);
            }
            catch (System.ArgumentNullException x)
            {
                throw GetMissingMemberException (x);
            }
        }
    }
    #endregion
}
