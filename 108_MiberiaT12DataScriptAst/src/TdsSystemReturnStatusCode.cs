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
/// Node for the system-return-code status keyword. It holds one child, the inherited Keyword, in
/// slot 0. Instances are immutable, so copy and replace create new nodes.
/// </summary>
public class TdsSystemReturnStatusCode : TdsStatusCodeKeyWord
{
    /// <summary>
    /// This hides the base NodeName so that this node type reports its own name.
    /// </summary>
    public new const string NodeName = "SystemReturnStatusCode";
    static NodeFactory factory;
    /// <summary>
    /// This key identifies this node type in serialized data. It must stay distinct from the other
    /// status-code keys. Changing it would stop existing serialized data from mapping to this type.
    /// </summary>
    const long uniqueKey = 639276723738884719L;

    /// <summary>
    /// This is an alias for the inherited Keyword and returns the same instance.
    /// </summary>
    public TdsKeyword SystemReturnCode => Keyword;
#region .ctors

    /// <summary>Initializes a new node of this type.</summary>
    /// <param name="keyword">Keyword.</param>
    /// <exception cref="ArgumentNullException">Thrown if any mandatory member is null.</exception>
    [ExcludeFromCodeCoverage]
    internal TdsSystemReturnStatusCode(TdsKeyword keyword)
        : this(MemberValidation(keyword) ? keyword : null, 0)
    { }

    /// <summary>
    /// This is called inside the constructor-chaining argument so that a null keyword throws before
    /// any base constructor executes. It returns true only so the conditional yields the keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(TdsKeyword keyword)
    {
        // "Keyword" becomes the ParamName of the exception. The builder relies on it to name the
        // missing member.
        var argName = keyword == null ? "Keyword" : null;
        if (argName != null)
            throw new ArgumentNullException(argName, "TdsSystemReturnStatusCode must not contain null members.");
        return true;
    }

#pragma warning disable CS8618
    /// <summary>Initializes a new node of this type.</summary>
    /// <param name="keyword">Keyword.</param>
    [ExcludeFromCodeCoverage]
    protected TdsSystemReturnStatusCode(TdsKeyword keyword, int __filler)
        : base(keyword, 0)
    { }
#pragma warning restore CS8618

    /// <summary>
    /// This validates, then delegates to the location constructor, which marks the node as not an
    /// error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsSystemReturnStatusCode(TdsKeyword keyword, ref LocationInfo locationInfo)
        :this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
    { }

    /// <summary>Initializes a new instance of this type. </summary>
    /// <param name="keyword">Keyword.</param>
    /// <param name="locationInfo">Location information.</param>
    [ExcludeFromCodeCoverage]
    protected TdsSystemReturnStatusCode(ref LocationInfo locationInfo, TdsKeyword keyword)
        : base(ref locationInfo, keyword)
    { }

    /// <summary>Initializes a new instance of this type. </summary>
    /// <param name="locationInfo">Location information.</param>
    /// <param name="isError">Is this node an error node. </param>
    [ExcludeFromCodeCoverage]
    protected TdsSystemReturnStatusCode(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    { }

    /// <summary>Initializes a new instance of this type based on an error node.</summary>
    /// <param name="text">Text of the node.</param>
    [ExcludeFromCodeCoverage]
    protected internal TdsSystemReturnStatusCode(Plainseq text)
        : base(text)
    { }

    /// <summary>Initializes a new instance of this type based on an error node.</summary>
    /// <param name="locationInfo">Location information.</param>
    [ExcludeFromCodeCoverage]
    protected internal TdsSystemReturnStatusCode(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    { }

    /// <summary>Initializes a new node of this type.</summary>
    /// <param name="node">Head node of a new AST representing the node.</param>
    [ExcludeFromCodeCoverage]
    protected TdsSystemReturnStatusCode(Plainatom node)
        : base(node)
    { }
    #endregion
    #region Node implementation

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdsConstants.SystemReturnStatusCode; } }

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 is the only slot and must stay consistent with SlotCount. Other indexes throw.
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

    /// <summary>Represents the standard node factory for <see cref="TdsSystemReturnStatusCode"/>.</summary>
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdsSystemReturnStatusCode, Builder>
    {
        /// <summary>
        /// This creates an error node from a location, and Keyword remains null.
        /// </summary>
        protected override TdsSystemReturnStatusCode CreateErrorNode(ref LocationInfo location)
        {
            return new TdsSystemReturnStatusCode(ref location);
        }

        /// <summary>
        /// This creates an error node from raw text, and Keyword remains null.
        /// </summary>
        protected override TdsSystemReturnStatusCode CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdsSystemReturnStatusCode(text);
        }

        public override Builder CreateBuilder(TdsSystemReturnStatusCode node)
        {
            return new Builder(node);
        }
    }

    /// <summary>Accessor for <see cref="TdsSystemReturnStatusCode"/> node factory to create, modify, and rebuild nodes.</summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdsSystemReturnStatusCode, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    #endregion
    #region Node copy
    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override TdsStatusCodeKeyWord CopyStatusCodeKeyWord(ICopyTrackerTokenSource trackerTokenSource)
    {
        // This gives base-typed callers a copy of this concrete type.
        return Copy(trackerTokenSource);
    }

    /// <summary>Creates a copy of this node.</summary>
    /// <param name="trackerTokenSource">The source of tracker tokens.</param>
    /// <returns>Copy of the subtree rooted at this node.</returns>
    /// <remarks>Since ASTs are immutable, copies can share common nested subtrees.</remarks>
    [ExcludeFromCodeCoverage]
    public TdsSystemReturnStatusCode Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The copy reuses the same Keyword instance, so the subtree is shared rather than
        // duplicated.
        var result = TdsEmit.Instance.CreateSystemReturnStatusCode(Keyword);
        // This records the copy against trackerTokenSource, which may be null.
        TrackCopy(result, trackerTokenSource);
        return result;
    }
    #endregion
    #region Node replacement

    /// <summary>
    /// This rewrites the single child through the replacer and emits a new node. This node stays
    /// unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TdsEmit.Instance.CreateSystemReturnStatusCode(ctx.Apply(Keyword));
    }
    #endregion
    #region Serialization support
    /// <summary>Serializer of the identified node type.</summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal new class Serializer : CompoundSerializer<TdsSystemReturnStatusCode>
    {

        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(TdsSystemReturnStatusCode node, SerializerContext ctx)
        {
            // Only the keyword is written. CreateObject reads back exactly one value in the same
            // position.
            ctx.Write<TdsKeyword>(node.Keyword);  
        }

        protected override TdsSystemReturnStatusCode CreateObject(SerializerContext ctx)
        {
            // The int overload bypasses MemberValidation for the value read back.
            return new TdsSystemReturnStatusCode((TdsKeyword)ctx.Read(),0);
        }
    }

    #endregion

    #region Node builder
    /// <summary>Node builder for the corresponding node type.</summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsSystemReturnStatusCode>
    {
        /// <summary>
        /// A null origin means the node is built fresh rather than copied.
        /// </summary>
        public Builder(TdsSystemReturnStatusCode origin = null)
            : base(origin)
        { }

        /// <returns>Node type corresponding to this node builder.</returns>
        public override int TypeId { get { return TdsConstants.SystemReturnStatusCode; } }

        /// <summary>Builds a new node instance with the configured members.</summary>
        /// <returns>A new node instance.</returns>
        /// <exception cref="InvalidOperationException">Thrown if any mandatory member of the node being built
        /// is null.</exception>
        protected override TdsSystemReturnStatusCode BuildImpl()
        {
            // With an origin, the result is a copy of it using the builder's tracker token.
            if (Origin != null)
                return Origin.Copy(CopyTrackerToken);
            try
            {
                return TdsEmit.Instance.SystemReturnStatusCode(Comments);
            }
            catch (ArgumentNullException argEx)
            {
                // This turns the emitter's ArgumentNullException into the documented
                // missing-member error.
                throw GetMissingMemberException(argEx);
            }
        }
    }
    #endregion
}
#endregion

} // Miberia.T12Data.Script.Ast
