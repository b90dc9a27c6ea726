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
/// Node for the error-level status keyword. It holds one child, the inherited Keyword, in slot 0.
/// Instances are immutable, so copy and replace produce new nodes.
/// </summary>
public class TdsErrorLevelStatusCode : TdsStatusCodeKeyWord
{
    /// <summary>
    /// This hides the base NodeName so that this node type reports its own name.
    /// </summary>
    public new const string NodeName = "ErrorLevelStatusCode";
    static NodeFactory factory;
    /// <summary>
    /// This key identifies this node type in serialized data. It must be distinct from the sibling
    /// status-code types' keys. It must also never change, or stored data will no longer map to
    /// this type.
    /// </summary>
    const long uniqueKey = 639276723738882468L;

    /// <summary>
    /// This is an alias for the inherited Keyword and returns the same instance.
    /// </summary>
    public TdsKeyword ErrorLevel => Keyword;
#region .ctors

    /// <summary>Initializes a new node of this type.</summary>
    /// <param name="keyword">Keyword.</param>
    /// <exception cref="ArgumentNullException">Thrown if any mandatory member is null.</exception>
    [ExcludeFromCodeCoverage]
    internal TdsErrorLevelStatusCode(TdsKeyword keyword)
        : this(MemberValidation(keyword) ? keyword : null, 0)
    { }

    /// <summary>
    /// This check is called from the constructor-chaining argument, so a null keyword throws before
    /// the base constructor runs. Returning true lets the conditional forward the keyword as is.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(TdsKeyword keyword)
    {
        // "Keyword" becomes the ParamName of the exception. The builder uses it when reporting
        // which member is missing.
        var argName = keyword == null ? "Keyword" : null;
        if (argName != null)
            throw new ArgumentNullException(argName, "TdsErrorLevelStatusCode must not contain null members.");
        return true;
    }

#pragma warning disable CS8618
    /// <summary>Initializes a new node of this type.</summary>
    /// <param name="keyword">Keyword.</param>
    [ExcludeFromCodeCoverage]
    protected TdsErrorLevelStatusCode(TdsKeyword keyword, int __filler)
        : base(keyword, 0)
    { }
#pragma warning restore CS8618

    /// <summary>
    /// This validates first, then chains to the constructor that stores the location and marks the
    /// node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsErrorLevelStatusCode(TdsKeyword keyword, ref LocationInfo locationInfo)
        :this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
    { }

    /// <summary>Initializes a new instance of this type. </summary>
    /// <param name="keyword">Keyword.</param>
    /// <param name="locationInfo">Location information.</param>
    [ExcludeFromCodeCoverage]
    protected TdsErrorLevelStatusCode(ref LocationInfo locationInfo, TdsKeyword keyword)
        : base(ref locationInfo, keyword)
    { }

    /// <summary>Initializes a new instance of this type. </summary>
    /// <param name="locationInfo">Location information.</param>
    /// <param name="isError">Is this node an error node. </param>
    [ExcludeFromCodeCoverage]
    protected TdsErrorLevelStatusCode(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    { }

    /// <summary>Initializes a new instance of this type based on an error node.</summary>
    /// <param name="text">Text of the node.</param>
    [ExcludeFromCodeCoverage]
    protected internal TdsErrorLevelStatusCode(Plainseq text)
        : base(text)
    { }

    /// <summary>Initializes a new instance of this type based on an error node.</summary>
    /// <param name="locationInfo">Location information.</param>
    [ExcludeFromCodeCoverage]
    protected internal TdsErrorLevelStatusCode(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    { }

    /// <summary>Initializes a new node of this type.</summary>
    /// <param name="node">Head node of a new AST representing the node.</param>
    [ExcludeFromCodeCoverage]
    protected TdsErrorLevelStatusCode(Plainatom node)
        : base(node)
    { }
    #endregion
    #region Node implementation

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdsConstants.ErrorLevelStatusCode; } }

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 is the only valid slot and must agree with SlotCount. Every other index throws.
        if (index == 0)
            return slot.Fill(Keyword);
        throw new ArgumentException("Index out of bounds");
    }

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        // This must match the indexes accepted by GetSlot.
        get { return 1; }
    }

    #endregion

    #region Node factory and builder

    /// <summary>Represents the standard node factory for <see cref="TdsErrorLevelStatusCode"/>.</summary>
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdsErrorLevelStatusCode, Builder>
    {
        /// <summary>
        /// This creates an error node from a location, with Keyword left null.
        /// </summary>
        protected override TdsErrorLevelStatusCode CreateErrorNode(ref LocationInfo location)
        {
            return new TdsErrorLevelStatusCode(ref location);
        }

        /// <summary>
        /// This creates an error node from raw text, with Keyword left null.
        /// </summary>
        protected override TdsErrorLevelStatusCode CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdsErrorLevelStatusCode(text);
        }

        public override Builder CreateBuilder(TdsErrorLevelStatusCode node)
        {
            return new Builder(node);
        }
    }

    /// <summary>Accessor for <see cref="TdsErrorLevelStatusCode"/> node factory to create, modify, and rebuild nodes.</summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdsErrorLevelStatusCode, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    #endregion
    #region Node copy
    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override TdsStatusCodeKeyWord CopyStatusCodeKeyWord(ICopyTrackerTokenSource trackerTokenSource)
    {
        // This lets callers holding a TdsStatusCodeKeyWord reference get a copy of this concrete
        // type.
        return Copy(trackerTokenSource);
    }

    /// <summary>Creates a copy of this node.</summary>
    /// <param name="trackerTokenSource">The source of tracker tokens.</param>
    /// <returns>Copy of the subtree rooted at this node.</returns>
    /// <remarks>Since ASTs are immutable, copies can share common nested subtrees.</remarks>
    [ExcludeFromCodeCoverage]
    public TdsErrorLevelStatusCode Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The Keyword instance is shared with the copy rather than deep-copied.
        var result = TdsEmit.Instance.CreateErrorLevelStatusCode(Keyword);
        // This links the copy to its source through trackerTokenSource, which may be null.
        TrackCopy(result, trackerTokenSource);
        return result;
    }
    #endregion
    #region Node replacement

    /// <summary>
    /// This applies the replacer to the keyword and emits a fresh node. The current node is not
    /// modified.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TdsEmit.Instance.CreateErrorLevelStatusCode(ctx.Apply(Keyword));
    }
    #endregion
    #region Serialization support
    /// <summary>Serializer of the identified node type.</summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal new class Serializer : CompoundSerializer<TdsErrorLevelStatusCode>
    {

        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(TdsErrorLevelStatusCode node, SerializerContext ctx)
        {
            // Exactly one child is written. The read in CreateObject must consume the same single
            // value.
            ctx.Write<TdsKeyword>(node.Keyword);  
        }

        protected override TdsErrorLevelStatusCode CreateObject(SerializerContext ctx)
        {
            // This uses the int overload, which skips MemberValidation on the deserialized
            // keyword.
            return new TdsErrorLevelStatusCode((TdsKeyword)ctx.Read(),0);
        }
    }

    #endregion

    #region Node builder
    /// <summary>Node builder for the corresponding node type.</summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsErrorLevelStatusCode>
    {
        /// <summary>
        /// A null origin makes the builder create a new node instead of copying one.
        /// </summary>
        public Builder(TdsErrorLevelStatusCode origin = null)
            : base(origin)
        { }

        /// <returns>Node type corresponding to this node builder.</returns>
        public override int TypeId { get { return TdsConstants.ErrorLevelStatusCode; } }

        /// <summary>Builds a new node instance with the configured members.</summary>
        /// <returns>A new node instance.</returns>
        /// <exception cref="InvalidOperationException">Thrown if any mandatory member of the node being built
        /// is null.</exception>
        protected override TdsErrorLevelStatusCode BuildImpl()
        {
            // An existing origin is returned as a copy carrying the builder's tracker token.
            if (Origin != null)
                return Origin.Copy(CopyTrackerToken);
            try
            {
                return TdsEmit.Instance.ErrorLevelStatusCode(Comments);
            }
            catch (ArgumentNullException argEx)
            {
                // An ArgumentNullException from the emitter is converted into the documented
                // missing-member error.
                throw GetMissingMemberException(argEx);
            }
        }
    }
    #endregion
}
#endregion

} // Miberia.T12Data.Script.Ast
