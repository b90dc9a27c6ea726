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
/// Node for the error-code status keyword. It holds one child, the inherited Keyword, in slot 0.
/// Instances are immutable, so copy and replace build new nodes instead of editing this one.
/// </summary>
public class TdsErrorCodeStatusCode : TdsStatusCodeKeyWord
{
    /// <summary>
    /// This hides the base NodeName so that this node type reports its own name.
    /// </summary>
    public new const string NodeName = "ErrorCodeStatusCode";
    static NodeFactory factory;
    /// <summary>
    /// This key identifies this node type in serialized data and is returned by Serializer.Key. It
    /// must stay distinct from the other node types' keys. It must also stay unchanged, or data
    /// already serialized under it will no longer map to this type.
    /// </summary>
    const long uniqueKey = 639276723738880725L;

    /// <summary>
    /// This is an alias for the inherited Keyword, named for this node kind. It returns the same
    /// instance.
    /// </summary>
    public TdsKeyword ErrorCode => Keyword;
#region .ctors

    /// <summary>Initializes a new node of this type.</summary>
    /// <param name="keyword">Keyword.</param>
    /// <exception cref="ArgumentNullException">Thrown if any mandatory member is null.</exception>
    [ExcludeFromCodeCoverage]
    internal TdsErrorCodeStatusCode(TdsKeyword keyword)
        : this(MemberValidation(keyword) ? keyword : null, 0)
    { }

    /// <summary>
    /// This check runs inside the constructor-chaining argument, so a null keyword throws before
    /// any base constructor executes. It returns true only so that the conditional passes the
    /// keyword through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(TdsKeyword keyword)
    {
        // "Keyword" becomes the ParamName of the exception. The builder relies on that when it
        // turns the exception into a missing-member error.
        var argName = keyword == null ? "Keyword" : null;
        if (argName != null)
            throw new ArgumentNullException(argName, "TdsErrorCodeStatusCode must not contain null members.");
        return true;
    }

#pragma warning disable CS8618
    /// <summary>Initializes a new node of this type.</summary>
    /// <param name="keyword">Keyword.</param>
    [ExcludeFromCodeCoverage]
    protected TdsErrorCodeStatusCode(TdsKeyword keyword, int __filler)
        : base(keyword, 0)
    { }
#pragma warning restore CS8618

    /// <summary>
    /// This validates the keyword first and then delegates to the location-aware constructor. That
    /// constructor marks the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsErrorCodeStatusCode(TdsKeyword keyword, ref LocationInfo locationInfo)
        :this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
    { }

    /// <summary>Initializes a new instance of this type. </summary>
    /// <param name="keyword">Keyword.</param>
    /// <param name="locationInfo">Location information.</param>
    [ExcludeFromCodeCoverage]
    protected TdsErrorCodeStatusCode(ref LocationInfo locationInfo, TdsKeyword keyword)
        : base(ref locationInfo, keyword)
    { }

    /// <summary>Initializes a new instance of this type. </summary>
    /// <param name="locationInfo">Location information.</param>
    /// <param name="isError">Is this node an error node. </param>
    [ExcludeFromCodeCoverage]
    protected TdsErrorCodeStatusCode(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    { }

    /// <summary>Initializes a new instance of this type based on an error node.</summary>
    /// <param name="text">Text of the node.</param>
    [ExcludeFromCodeCoverage]
    protected internal TdsErrorCodeStatusCode(Plainseq text)
        : base(text)
    { }

    /// <summary>Initializes a new instance of this type based on an error node.</summary>
    /// <param name="locationInfo">Location information.</param>
    [ExcludeFromCodeCoverage]
    protected internal TdsErrorCodeStatusCode(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    { }

    /// <summary>Initializes a new node of this type.</summary>
    /// <param name="node">Head node of a new AST representing the node.</param>
    [ExcludeFromCodeCoverage]
    protected TdsErrorCodeStatusCode(Plainatom node)
        : base(node)
    { }
    #endregion
    #region Node implementation

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdsConstants.ErrorCodeStatusCode; } }

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 is the only slot and must agree with SlotCount. Any other index throws, including
        // negative ones.
        if (index == 0)
            return slot.Fill(Keyword);
        throw new ArgumentException("Index out of bounds");
    }

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        // This must equal the number of indexes GetSlot accepts.
        get { return 1; }
    }

    #endregion

    #region Node factory and builder

    /// <summary>Represents the standard node factory for <see cref="TdsErrorCodeStatusCode"/>.</summary>
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdsErrorCodeStatusCode, Builder>
    {
        /// <summary>
        /// This builds an error node from a location only. It carries no keyword, so Keyword stays
        /// null.
        /// </summary>
        protected override TdsErrorCodeStatusCode CreateErrorNode(ref LocationInfo location)
        {
            return new TdsErrorCodeStatusCode(ref location);
        }

        /// <summary>
        /// This builds an error node from raw text. Keyword stays null here as well.
        /// </summary>
        protected override TdsErrorCodeStatusCode CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdsErrorCodeStatusCode(text);
        }

        /// <summary>
        /// The builder starts from the given node, and BuildImpl then copies it.
        /// </summary>
        public override Builder CreateBuilder(TdsErrorCodeStatusCode node)
        {
            return new Builder(node);
        }
    }

    /// <summary>Accessor for <see cref="TdsErrorCodeStatusCode"/> node factory to create, modify, and rebuild nodes.</summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdsErrorCodeStatusCode, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    #endregion
    #region Node copy
    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override TdsStatusCodeKeyWord CopyStatusCodeKeyWord(ICopyTrackerTokenSource trackerTokenSource)
    {
        // This lets a copy through a TdsStatusCodeKeyWord reference return this concrete type.
        return Copy(trackerTokenSource);
    }

    /// <summary>Creates a copy of this node.</summary>
    /// <param name="trackerTokenSource">The source of tracker tokens.</param>
    /// <returns>Copy of the subtree rooted at this node.</returns>
    /// <remarks>Since ASTs are immutable, copies can share common nested subtrees.</remarks>
    [ExcludeFromCodeCoverage]
    public TdsErrorCodeStatusCode Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The same Keyword instance is reused rather than deep-copied, so the copy and the
        // original share that subtree.
        var result = TdsEmit.Instance.CreateErrorCodeStatusCode(Keyword);
        // This records the copy relationship, using trackerTokenSource, which may be null by
        // default.
        TrackCopy(result, trackerTokenSource);
        return result;
    }
    #endregion
    #region Node replacement

    /// <summary>
    /// The replacer is applied to the single child, and a new node is emitted from the result. The
    /// original node is left untouched.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TdsEmit.Instance.CreateErrorCodeStatusCode(ctx.Apply(Keyword));
    }
    #endregion
    #region Serialization support
    /// <summary>Serializer of the identified node type.</summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal new class Serializer : CompoundSerializer<TdsErrorCodeStatusCode>
    {

        /// <summary>
        /// This returns uniqueKey, which identifies this type in serialized data.
        /// </summary>
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(TdsErrorCodeStatusCode node, SerializerContext ctx)
        {
            // The keyword is the only child written. CreateObject reads exactly one value back, so
            // the two must stay in step.
            ctx.Write<TdsKeyword>(node.Keyword);  
        }

        protected override TdsErrorCodeStatusCode CreateObject(SerializerContext ctx)
        {
            // The int overload is used here, so MemberValidation does not run on the value read
            // back.
            return new TdsErrorCodeStatusCode((TdsKeyword)ctx.Read(),0);
        }
    }

    #endregion

    #region Node builder
    /// <summary>Node builder for the corresponding node type.</summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsErrorCodeStatusCode>
    {
        /// <summary>
        /// A null origin means the node is built from scratch rather than copied.
        /// </summary>
        public Builder(TdsErrorCodeStatusCode origin = null)
            : base(origin)
        { }

        /// <returns>Node type corresponding to this node builder.</returns>
        public override int TypeId { get { return TdsConstants.ErrorCodeStatusCode; } }

        /// <summary>Builds a new node instance with the configured members.</summary>
        /// <returns>A new node instance.</returns>
        /// <exception cref="InvalidOperationException">Thrown if any mandatory member of the node being built
        /// is null.</exception>
        protected override TdsErrorCodeStatusCode BuildImpl()
        {
            // When an origin exists, the result is a copy of it carrying the builder's tracker
            // token.
            if (Origin != null)
                return Origin.Copy(CopyTrackerToken);
            try
            {
                return TdsEmit.Instance.ErrorCodeStatusCode(Comments);
            }
            catch (ArgumentNullException argEx)
            {
                // A null member reported by the emitter is rethrown as a missing-member error,
                // matching the documented InvalidOperationException.
                throw GetMissingMemberException(argEx);
            }
        }
    }
    #endregion
}
#endregion

} // Miberia.T12Data.Script.Ast
