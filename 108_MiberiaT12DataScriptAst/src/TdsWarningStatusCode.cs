#region using
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Plainatom = Zenletia.Common.AST.PlainAtom;
using Plainseq = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;
#endregion

namespace Miberia.T12Data.Script.Ast
{
#region


/// <summary>
/// Node for the warning-code status keyword. It holds one child, the inherited Keyword, in slot 0.
/// Instances are immutable, so copy and replace yield new nodes.
/// </summary>
public class TdsWarningStatusCode : TdsStatusCodeKeyWord
{
    /// <summary>
    /// This hides the base NodeName so that this node type reports its own name.
    /// </summary>
    public new const string NodeName = "WarningStatusCode";
    static NodeFactory factory;
    /// <summary>
    /// This key identifies this node type in serialized data. It must be unique among node types
    /// and never change, or previously serialized data will not map back to this type.
    /// </summary>
    const long uniqueKey = 639276723738886489L;

    /// <summary>
    /// This is an alias for the inherited Keyword and returns the same instance.
    /// </summary>
    public TdsKeyword WarningCode => Keyword;
#region .ctors

    /// <summary>Initializes a new node of this type.</summary>
    /// <param name="keyword">Keyword.</param>
    /// <exception cref="ArgumentNullException">Thrown if any mandatory member is null.</exception>
    [ExcludeFromCodeCoverage]
    internal TdsWarningStatusCode(TdsKeyword keyword)
        : this(MemberValidation(keyword) ? keyword : null, 0)
    { }

    /// <summary>
    /// Running this check in the constructor-chaining argument makes a null keyword throw before
    /// the base constructor runs. The true result just lets the keyword pass through.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(TdsKeyword keyword)
    {
        // "Keyword" becomes the ParamName, which the builder uses to name the missing member.
        var argName = keyword == null ? "Keyword" : null;
        if (argName != null)
            throw new ArgumentNullException(argName, "TdsWarningStatusCode must not contain null members.");
        return true;
    }

#pragma warning disable CS8618
    /// <summary>Initializes a new node of this type.</summary>
    /// <param name="keyword">Keyword.</param>
    [ExcludeFromCodeCoverage]
    protected TdsWarningStatusCode(TdsKeyword keyword, int __filler)
        : base(keyword, 0)
    { }
#pragma warning restore CS8618

    /// <summary>
    /// This validates, then chains to the location constructor, which marks the node as not an
    /// error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsWarningStatusCode(TdsKeyword keyword, ref LocationInfo locationInfo)
        :this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
    { }

    /// <summary>Initializes a new instance of this type. </summary>
    /// <param name="keyword">Keyword.</param>
    /// <param name="locationInfo">Location information.</param>
    [ExcludeFromCodeCoverage]
    protected TdsWarningStatusCode(ref LocationInfo locationInfo, TdsKeyword keyword)
        : base(ref locationInfo, keyword)
    { }

    /// <summary>Initializes a new instance of this type. </summary>
    /// <param name="locationInfo">Location information.</param>
    /// <param name="isError">Is this node an error node. </param>
    [ExcludeFromCodeCoverage]
    protected TdsWarningStatusCode(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    { }

    /// <summary>Initializes a new instance of this type based on an error node.</summary>
    /// <param name="text">Text of the node.</param>
    [ExcludeFromCodeCoverage]
    protected internal TdsWarningStatusCode(Plainseq text)
        : base(text)
    { }

    /// <summary>Initializes a new instance of this type based on an error node.</summary>
    /// <param name="locationInfo">Location information.</param>
    [ExcludeFromCodeCoverage]
    protected internal TdsWarningStatusCode(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    { }

    /// <summary>Initializes a new node of this type.</summary>
    /// <param name="node">Head node of a new AST representing the node.</param>
    [ExcludeFromCodeCoverage]
    protected TdsWarningStatusCode(Plainatom node)
        : base(node)
    { }
    #endregion
    #region Node implementation

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdsConstants.WarningStatusCode; } }

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 is the only valid index and must match SlotCount. Anything else throws.
        if (index == 0)
            return slot.Fill(Keyword);
        throw new ArgumentException("Index out of bounds");
    }

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        // This must match the indexes GetSlot accepts.
        get { return 1; }
    }

    #endregion

    #region Node factory and builder

    /// <summary>Represents the standard node factory for <see cref="TdsWarningStatusCode"/>.</summary>
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdsWarningStatusCode, Builder>
    {
        /// <summary>
        /// This produces an error node from a location, with no keyword set.
        /// </summary>
        protected override TdsWarningStatusCode CreateErrorNode(ref LocationInfo location)
        {
            return new TdsWarningStatusCode(ref location);
        }

        /// <summary>
        /// This produces an error node from raw text, with no keyword set.
        /// </summary>
        protected override TdsWarningStatusCode CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdsWarningStatusCode(text);
        }

        public override Builder CreateBuilder(TdsWarningStatusCode node)
        {
            return new Builder(node);
        }
    }

    /// <summary>Accessor for <see cref="TdsWarningStatusCode"/> node factory to create, modify, and rebuild nodes.</summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdsWarningStatusCode, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    #endregion
    #region Node copy
    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override TdsStatusCodeKeyWord CopyStatusCodeKeyWord(ICopyTrackerTokenSource trackerTokenSource)
    {
        // This lets a copy made through the base type keep this concrete type.
        return Copy(trackerTokenSource);
    }

    /// <summary>Creates a copy of this node.</summary>
    /// <param name="trackerTokenSource">The source of tracker tokens.</param>
    /// <returns>Copy of the subtree rooted at this node.</returns>
    /// <remarks>Since ASTs are immutable, copies can share common nested subtrees.</remarks>
    [ExcludeFromCodeCoverage]
    public TdsWarningStatusCode Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The copy shares the existing Keyword instance rather than duplicating it.
        var result = TdsEmit.Instance.CreateWarningStatusCode(Keyword);
        // This ties the copy to its source through trackerTokenSource, which may be null.
        TrackCopy(result, trackerTokenSource);
        return result;
    }
    #endregion
    #region Node replacement

    /// <summary>
    /// This applies the replacer to the keyword and emits a new node, leaving this one as is.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TdsEmit.Instance.CreateWarningStatusCode(ctx.Apply(Keyword));
    }
    #endregion
    #region Serialization support
    /// <summary>Serializer of the identified node type.</summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal new class Serializer : CompoundSerializer<TdsWarningStatusCode>
    {

        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(TdsWarningStatusCode node, SerializerContext ctx)
        {
            // This writes the one child. The read in CreateObject must match this single value.
            ctx.Write<TdsKeyword>(node.Keyword);  
        }

        protected override TdsWarningStatusCode CreateObject(SerializerContext ctx)
        {
            // The int overload skips MemberValidation on the deserialized keyword.
            return new TdsWarningStatusCode((TdsKeyword)ctx.Read(),0);
        }
    }

    #endregion

    #region Node builder
    /// <summary>Node builder for the corresponding node type.</summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsWarningStatusCode>
    {
        /// <summary>
        /// A null origin means a fresh node is built instead of a copy.
        /// </summary>
        public Builder(TdsWarningStatusCode origin = null)
            : base(origin)
        { }

        /// <returns>Node type corresponding to this node builder.</returns>
        public override int TypeId { get { return TdsConstants.WarningStatusCode; } }

        /// <summary>Builds a new node instance with the configured members.</summary>
        /// <returns>A new node instance.</returns>
        /// <exception cref="InvalidOperationException">Thrown if any mandatory member of the node being built
        /// is null.</exception>
        protected override TdsWarningStatusCode BuildImpl()
        {
            // An origin is returned as a copy carrying the builder's tracker token.
            if (Origin != null)
                return Origin.Copy(CopyTrackerToken);
            try
            {
                return TdsEmit.Instance.WarningStatusCode(Comments);
            }
            catch (ArgumentNullException argEx)
            {
                // This converts the emitter's ArgumentNullException into the documented
                // missing-member error.
                throw GetMissingMemberException(argEx);
            }
        }
    }
    #endregion
}
#endregion

} // Miberia.T12Data.Script.Ast
