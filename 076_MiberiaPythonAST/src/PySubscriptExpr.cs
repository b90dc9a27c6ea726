/*
 * Defines the immutable syntax node for a bracketed subscript, holding the left bracket, the
 * subscript expression sequence and the right bracket as three ordered child slots. Validating
 * constructors reject any null child, while the filler and error constructors leave the fields
 * unchecked or unset. The builder keeps the subscripts either as a finished value or as a nested
 * builder, and BuildImpl resolves that choice before cloning the origin through Copy or emitting a
 * new node through PyEmit. The serializer writes and reads the three children in slot order.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST;


/// <summary>Gets the syntax node representing subscript access to a container object.</summary>
public class PySubscriptExpr : PyTrailerExpr
{
    public readonly PyPunctuator Lbracket;
    public readonly PyExprSequence Subscripts;
    public readonly PyPunctuator Rbracket;
    public const string NodeName = "SubscriptExpr";

    /// <summary>
    /// MemberValidation runs inside the this(...) call, so a null child throws before any field is
    /// assigned; it returns true whenever it returns, leaving lbracket unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PySubscriptExpr(PyPunctuator lbracket, PyExprSequence subscripts, PyPunctuator rbracket)
        : this(MemberValidation(lbracket, subscripts, rbracket) ? lbracket : null, subscripts, rbracket, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(PyPunctuator lbracket, PyExprSequence subscripts, PyPunctuator rbracket)
    {
        // The checks run left to right and only the first null is reported: with both brackets
        // null, the exception names "Lbracket".
        string paramName = lbracket == null ? "Lbracket" : subscripts == null ? "Subscripts" : rbracket == null ? "Rbracket" : null;
        if (paramName != null)
            throw new System.ArgumentNullException(paramName, "PySubscriptExpr must not contain null members.");
        return true;
    }

    /// <summary>
    /// No validation here; the int only selects this overload, and the serializer relies on it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySubscriptExpr(PyPunctuator lbracket, PyExprSequence subscripts, PyPunctuator rbracket, int __filler)
        : base(0)
    {
        Lbracket = lbracket;
        Subscripts = subscripts;
        Rbracket = rbracket;
    }

    [ExcludeFromCodeCoverage]
    internal PySubscriptExpr(
        PyPunctuator lbracket,
        PyExprSequence subscripts,
        PyPunctuator rbracket,
        ref LocationInfo locationInfo)
        : this(
            ref locationInfo, 
            MemberValidation(lbracket, subscripts, rbracket) ? lbracket : null, 
            subscripts, 
            rbracket)
    {
    }

    /// <summary>
    /// Passes false as the base's isError flag, unlike the single-argument location constructor,
    /// which passes true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySubscriptExpr(
        ref LocationInfo locationInfo,
        PyPunctuator lbracket,
        PyExprSequence subscripts,
        PyPunctuator rbracket)
        : base(ref locationInfo, false)
    {
        Lbracket = lbracket;
        Subscripts = subscripts;
        Rbracket = rbracket;
    }

    [ExcludeFromCodeCoverage]
    protected PySubscriptExpr(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PySubscriptExpr(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PySubscriptExpr(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PySubscriptExpr(PlainAtom node)
        : base(node)
    {
    }

    #region Syntax Node Type IDs
    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.SubscriptExpr;
    #endregion

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slots follow source order: 0 is the left bracket, 1 the subscripts and 2 the right
        // bracket; SlotCount must match this range.
        switch (index)
        {
            case 0:
                return slot.Fill(Lbracket);
            case 1:
                return slot.Fill(Subscripts);
            case 2:
                return slot.Fill(Rbracket);
            default:
                throw new System.ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    public static Factory<PySubscriptExpr, Builder> Factory => factory ?? (factory = new NodeFactory());
    static NodeFactory factory;
    const long uniqueKey = 636610514076082638L;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PySubscriptExpr, Builder>
    {
        protected override PySubscriptExpr CreateErrorNode(ref LocationInfo location) => new PySubscriptExpr(ref location);
        protected override PySubscriptExpr CreateErrorNode(Sequence<PlainAtom> text) => new PySubscriptExpr(text);
        public override Builder CreateBuilder(PySubscriptExpr node) => new Builder(node);
    }

    #region Copy Methods

    /// <summary>
    /// Both brackets always come from this node. Only the subscripts can be swapped, and null keeps
    /// the current ones.
    /// </summary>
    [ExcludeFromCodeCoverage]
    /// <summary>Creates a copy of the node, optionally with new members.</summary>
    public PySubscriptExpr Copy(PyExprSequence subscripts = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = PyEmit.Instance.CreateSubscriptExpr(
            Lbracket,
            subscripts ?? Subscripts,
            Rbracket);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => PyEmit.Instance.CreateSubscriptExpr(
            ctx.Apply(Lbracket),
            ctx.Apply(Subscripts),
            ctx.Apply(Rbracket));
    #endregion

    // Serializer and its registration
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PySubscriptExpr>
    {
        public override long Key => uniqueKey;
        /// <summary>
        /// The write order must match the read order in CreateObject: left bracket, subscripts,
        /// right bracket.
        /// </summary>
        protected override void WriteChildren(PySubscriptExpr node, SerializerContext ctx)
        {
            ctx.Write(node.Lbracket);
            ctx.Write(node.Subscripts);
            ctx.Write(node.Rbracket);
        }
        protected override PySubscriptExpr CreateObject(SerializerContext ctx)
        {
            var result = new PySubscriptExpr(
                (PyPunctuator)ctx.Read(), (PyExprSequence)ctx.Read(), (PyPunctuator)ctx.Read(), 0);
            return result;
        }
    }

    /// <summary>The builder of PySubscriptExpr.</summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PySubscriptExpr>
    {
        /// <summary>
        /// Stores either a finished sequence or a nested builder for the subscripts; clone mode
        /// seeds the value from the origin.
        /// </summary>
        private BaseBuilder.Member<PyExprSequence> subscripts;

        public Builder(PySubscriptExpr origin = null) : base(origin)
        {
            if (origin != null)
            {
                subscripts.Value = origin.Subscripts;
            }
        }

        [ExcludeFromCodeCoverage]
        public override int TypeId => PyConstants.SubscriptExpr;


        [ExcludeFromCodeCoverage]
        public PyExprSequence Subscripts
        {
            get => subscripts.Value;
            // Null throws whether or not the builder has an origin.
            set => subscripts.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Subscripts value can't be null."), this);
        }
        /// <summary>
        /// Returns the nested builder held in the subscripts member by passing the given factory to
        /// GetBuilder; the factory's node type must derive from PyExprSequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TBuilder GetSubscriptsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : PyExprSequence
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref subscripts);

        /// <summary>
        /// Same as the generic overload, but uses the PyExprSequence factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyExprSequence.Builder GetSubscriptsBuilder()
            => GetSubscriptsBuilder(PyExprSequence.Factory);

        [ExcludeFromCodeCoverage]
        public void SetSubscriptsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : PyExprSequence
            => subscripts.SetBuilder(builder, this);
        /// <summary>
        /// The static lambda yields a ref to this builder's subscripts field, which
        /// CreateMemberProxy uses to make the slot proxy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public MemberProxy<PyExprSequence> GetSubscriptsSlot()
            => CreateMemberProxy<Builder, PyExprSequence>(this, static builder => ref builder.subscripts);

        /// <summary>
        /// A nested builder takes precedence: if one is set, its Build result is used; otherwise
        /// the stored value is used. In clone mode a null result keeps the origin's subscripts.
        /// Otherwise the emit receives only the subscripts and the comments, and an
        /// ArgumentNullException is rethrown through GetMissingMemberException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PySubscriptExpr BuildImpl()
        {
            // If we are in clone mode, just pass the sub-builders down to the copy method
            if (Origin != null)
                return Origin.Copy(
                    subscripts.Builder?.Build() ?? subscripts.Value,
                    CopyTrackerToken);

            try
            {
                return PyEmit.Instance.SubscriptExpr(
                    subscripts.Builder?.Build() ?? subscripts.Value,
                    Comments);
            }
            catch (System.ArgumentNullException exc)
            {
                throw GetMissingMemberException(exc);
            }
        }
    }
}
