using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
    /// <summary>
    /// PyTupleExprSeq is a PyCompound.
    /// </summary>
    public partial class PyTupleExprSeq : PyCompound
    {
        #region Members

        /// <summary>
        /// Gets the PyStarNamedExpr.
        /// </summary>
        public readonly PyStarNamedExpr StarNamedExpr;

        /// <summary>
        /// Gets the PyPunctuator.
        /// </summary>
        public readonly PyPunctuator Comma;

        /// <summary>
        /// Gets the PyStarNamedExprs.
        /// </summary>
        public readonly Option<PyStarNamedExprs> StarNamedExprs;

        /// <summary>
        /// Name under which this node kind is identified; renaming it changes that identity for
        /// anything that looks nodes up by name.
        /// </summary>
        public const string NodeName = "TupleExprSeq";

        #endregion Members

        /// <summary>
        /// Creates a new PyTupleExprSeq instance.
        /// </summary>
        /// <exception cref="ArgumentNullException">If any of the members is null.</exception>
        /// <note type="implement">Constructors should throw an <seealso cref="ArgumentNullException"/> if a non nullable member is null. Only non-missable members should be validated.</note>
        [ExcludeFromCodeCoverage]
        internal PyTupleExprSeq(PyStarNamedExpr starNamedExpr, PyPunctuator comma, Option<PyStarNamedExprs> starNamedExprs)
            : this(MemberValidation(starNamedExpr, comma) ? starNamedExpr : default, comma, starNamedExprs, default)
        {
        }

        // helper method called before calling alternate constructor.
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyStarNamedExpr starNamedExpr, PyPunctuator comma)
        {
            // Only the first null is reported: when both members are null the exception names
            // StarNamedExpr, never Comma.
            var paramName = starNamedExpr == null ? nameof(StarNamedExpr) : comma == null ? nameof(Comma) : null;
            // Throwing here, inside the chained constructor argument, rejects a null member before
            // the base constructor runs, so no half-built node is ever created.
            if (paramName != null) throw new ArgumentNullException(paramName, "PyTupleExprSeq must not contain null members.");
            return true;
        }

        /// <summary>
        /// This constructor should be only called by the Node Factory methods. It's reserved for the framework.
        /// </summary>
        /// <remarks>
        /// This constructor will leave IsMissable immutable. Use the default constructor if:
        /// -The object can be missing.
        /// -You don't want IsGroupMissable to walk the graph.
        /// </remarks>
        /// <note type="implement">Constructors must throws an ArgumentNullException for every non-missable paramenter that is null. Null authorized strictly for missable parameters.</note>
        [ExcludeFromCodeCoverage]
        protected PyTupleExprSeq(PyStarNamedExpr starNamedExpr, PyPunctuator comma, Option<PyStarNamedExprs> starNamedExprs, int __filler) : base(0)
        {
            // StarNamedExprs is an Option, so an absent trailing sequence is stored as an empty
            // Option rather than null and passes without validation.
            StarNamedExpr = starNamedExpr;
            Comma = comma;
            StarNamedExprs = starNamedExprs;
        }

        /// <summary>
        /// Creates a new PyTupleExprSeq instance.
        /// </summary>
        /// <exception cref="ArgumentNullException">If any of the members is null.</exception>
        /// <note type="implement">Constructors should throw an <seealso cref="ArgumentNullException"/> if a non nullable member is null. Only non-missable members should be validated.</note>
        [ExcludeFromCodeCoverage]
        internal PyTupleExprSeq(PyStarNamedExpr starNamedExpr, PyPunctuator comma, Option<PyStarNamedExprs> starNamedExprs, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(starNamedExpr, comma) ? starNamedExpr : default, comma, starNamedExprs)
        {
        }

        /// <summary>
        /// This constructor may be used when the IsMissable property should be immutable.
        /// </summary>
        /// <remarks>
        /// Use the default constructor if:
        /// -This will be a missable element.
        /// -The object can be missing.
        /// -You don't want IsGroupMissable to walk the graph.
        /// </remarks>
        /// <note type="implement">Constructors must throws an ArgumentNullException for every non-missable paramenter that is null. Null authorized strictly for missable parameters.</note>
        [ExcludeFromCodeCoverage]
        protected PyTupleExprSeq(ref LocationInfo locationInfo, PyStarNamedExpr starNamedExpr, PyPunctuator comma, Option<PyStarNamedExprs> starNamedExprs) : base(ref locationInfo, false)
        {
            // No null check happens in this constructor; callers outside the internal overload
            // must supply StarNamedExpr and Comma themselves.
            StarNamedExpr = starNamedExpr;
            Comma = comma;
            StarNamedExprs = starNamedExprs;
        }

        /// <summary>
        /// This constructor must be only called by the Error Node Factory method. It's reserved for the framework.
        /// </summary>
        /// <remarks>This constructor must leave IsMissable immutability. Use a specific constructor instead.</remarks>
        [ExcludeFromCodeCoverage]
        protected PyTupleExprSeq(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// This constructor must be only called by the Error Node Factory method that receive a Sequence of Atom. It's reserved for the framework.
        /// </summary>
        /// <remarks>The current restrictions for a error node is that it has to be a PlainAtom (i.e. !PlainAtom.IsSymbol)</remarks>
        [ExcludeFromCodeCoverage]
        protected internal PyTupleExprSeq(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// This constructor must be only called by the Error Node Factory method. It's reserved for the framework.
        /// </summary>
        /// <remarks>For this type of node IsMissable will be alway <code>true</code>.</remarks>
        [ExcludeFromCodeCoverage]
        protected internal PyTupleExprSeq(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// This constructor must be only called by the Error Node Factory method. It's reserved for the framework.
        /// </summary>
        /// <remarks>
        /// The current restrictions for a error node is that it has to be a PlainAtom (i.e. !PlainAtom.IsSymbol)
        /// This constructor will leave IsMissable immutable.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected PyTupleExprSeq(PlainAtom node) : base(node)
        {
        }

        #region Properties

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.TupleExprSeq;

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is 0 StarNamedExpr, 1 Comma, 2 StarNamedExprs; it must stay in step with
            // SlotCount and with the order the serializer writes children.
            switch (index)
            {
                case 0: return slot.Fill(StarNamedExpr);
                case 1: return slot.Fill(Comma);
                // The optional member fills the slot through its Option, so an absent sequence
                // still occupies index 2.
                case 2: return StarNamedExprs.Fill(ref slot);
                // Any index outside 0 to 2 throws, for example index 3 with SlotCount of 3.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        #endregion

        #region Factory

        /// <summary>
        /// Gets the factory instance for PyTupleExprSeq and its builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyTupleExprSeq, PyTupleExprSeq.Builder> Factory
        {
            // The factory is created lazily without locking; two threads may each create one, and
            // only the last assignment is kept.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyTupleExprSeq, PyTupleExprSeq.Builder>
        {
            /// <summary>
            /// An error node built from a location alone takes the constructor that passes true to
            /// the base, so it is always missable.
            /// </summary>
            protected override PyTupleExprSeq CreateErrorNode(ref LocationInfo location) => new PyTupleExprSeq(ref location);

            protected override PyTupleExprSeq CreateErrorNode(Sequence<PlainAtom> text) => new PyTupleExprSeq(text);

            /// <summary>
            /// The builder starts from the given node, so building without changes goes through
            /// Copy of that node.
            /// </summary>
            public override PyTupleExprSeq.Builder CreateBuilder(PyTupleExprSeq node) => new PyTupleExprSeq.Builder(node);
        }

        #endregion

        #region Serialization

        /// <summary>
        /// The serializer key identifies this node type in serialized data; changing it makes data
        /// written earlier unreadable as this type.
        /// </summary>
        private const long uniqueKey = 637818180029006899;
        /// <summary>
        /// PyTupleExprSeqSerializer provides customized serialization for PyTupleExprSeq.
        /// </summary>
        /// <note type="implement">This class must be included as a member type in every non-abstract class. The only exception to this rule are <see cref="PyCompound" /> derivated classes.</note>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyTupleExprSeq>
        {
            /// <inheritdoc />
            public override long Key => uniqueKey;
            /// <inheritdoc />
            protected override void WriteChildren(PyTupleExprSeq node, SerializerContext ctx)
            {
                // Children are written in the same order CreateObject reads them back:
                // StarNamedExpr, Comma, then the optional sequence.
                ctx.Write(node.StarNamedExpr);
                ctx.Write(node.Comma);
                node.StarNamedExprs.Serialize(ctx);
            }

            /// <inheritdoc />
            protected override PyTupleExprSeq CreateObject(SerializerContext ctx)
            {
                // The filler overload is used, so a deserialized node skips the null check and
                // takes whatever the stream holds, including null members.
                var result = new PyTupleExprSeq((PyStarNamedExpr)ctx.Read(), (PyPunctuator)ctx.Read(), Option<PyStarNamedExprs>.Read(ctx), default);
                return result;
            }
        }

        #endregion

        #region Copy

        /// <summary>
        /// Correctly copies the current node, using <see cref="PyEmit.CreateTupleExprSeq"/> for the desired members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTupleExprSeq Copy(PyStarNamedExpr starNamedExpr = default, System.Nullable<Option<PyStarNamedExprs>> starNamedExprs = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Comma cannot be overridden; it is always taken from this node. A null starNamedExprs
            // argument means keep the current Option, while a supplied empty Option clears it.
            var result = PyEmit.Instance.CreateTupleExprSeq(starNamedExpr ?? this.StarNamedExpr, this.Comma, starNamedExprs == null ? this.StarNamedExprs : starNamedExprs.Value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
            => PyEmit.Instance.CreateTupleExprSeq(ctx.Apply(StarNamedExpr), ctx.Apply(Comma), ctx.Apply(StarNamedExprs));

        #endregion
    }

    /// <summary>
    /// Builder class for <see cref="PyTupleExprSeq"/>.
    /// </summary>
    public partial class PyTupleExprSeq
    {
        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTupleExprSeq>
        {
            /// <inheritdoc />
            public Builder(PyTupleExprSeq origin = null) : base(origin)
            {
                // A fresh builder without an origin starts with every member unset, so BuildImpl
                // must go through the emitter and can fail on missing members.
                if (origin != null)
                {
                    // Comma has no builder member; it is only carried over through Origin when
                    // BuildImpl copies the origin node.
                    starNamedExpr.Value = origin.StarNamedExpr;
                    // Only a present sequence is copied, so the member stays unset when the origin
                    // has none.
                    if (origin.StarNamedExprs.HasValue) starNamedExprs.Value = origin.StarNamedExprs.Value;
                }
            }

            /// <inheritdoc />
            public override int TypeId => PyConstants.TupleExprSeq;

            /// <summary>
            /// Gets / sets <see cref="PyStarNamedExpr" /> node for the current node.
            /// </summary>
            /// <remarks>If the node previously contains a builder that was set by <see cref="GetStarNamedExprBuilder{TNode, TBuilder}"/> or <see cref="SetStarNamedExprBuilder{TNode}"/> those builders are discarted.</remarks>
            public PyStarNamedExpr StarNamedExpr
            {
                get => starNamedExpr.Value;
                // A null value is rejected at once instead of leaving the required member empty
                // until build time.
                set => starNamedExpr.SetValue(value ?? throw new ArgumentNullException("value", "StarNamedExpr value can't be null."), this);
            }

            /// <summary>
            /// Gets a Builder initialized for the <see cref="PyStarNamedExpr" /> node for the current node.
            /// </summary>
            /// <remarks>When this method is called the node's value and any builder previously set is discarded.</remarks>
            public TBuilder GetStarNamedExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyStarNamedExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref starNamedExpr);

            /// <summary>
            /// Allows clients to set a specific builder for the <see cref="PyStarNamedExpr" /> node of the current node.
            /// </summary>
            /// <remarks>When this method is called the node value and any previously assigned builder is discarded.</remarks>
            public void SetStarNamedExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarNamedExpr
                => starNamedExpr.SetBuilder(builder, this);

            /// <summary>
            /// Gets a slot that allows clients to replace the Builder <seealso cref="StarNamedExpr"/> of the node.
            /// </summary>
            /// <remarks>When this method is called the node value and any previously assigned builder is discarded.</remarks>
            public MemberProxy<PyStarNamedExpr> GetStarNamedExprSlot() => CreateMemberProxy(this, builder => ref builder.starNamedExpr);
            /// <summary>
            /// Gets / sets <see cref="PyStarNamedExprs" /> node for the current node.
            /// </summary>
            /// <remarks>If the node previously contains a builder that was set by <see cref="GetStarNamedExprsBuilder{TNode, TBuilder}"/> or <see cref="SetStarNamedExprsBuilder{TNode}"/> those builders are discarted.</remarks>
            public PyStarNamedExprs StarNamedExprs
            {
                get => starNamedExprs.Value;
                // Null is accepted here because StarNamedExprs is optional.
                set => starNamedExprs.SetValue(value, this);
            }

            /// <summary>
            /// Gets a Builder initialized for the <see cref="PyStarNamedExprs" /> node for the current node.
            /// </summary>
            /// <remarks>When this method is called the node's value and any builder previously set is discarded.</remarks>
            public TBuilder GetStarNamedExprsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyStarNamedExprs
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref starNamedExprs);

            /// <summary>
            /// Gets a Builder initialized for the <see cref="PyStarNamedExprs" /> node for the current node.
            /// </summary>
            /// <remarks>When this method is called the node's value and any builder previously set is discarded.</remarks>
            public PyStarNamedExprs.Builder GetStarNamedExprsBuilder() => GetStarNamedExprsBuilder(PyStarNamedExprs.Factory);

            /// <summary>
            /// Allows clients to set a specific builder for the <see cref="PyStarNamedExprs" /> node of the current node.
            /// </summary>
            /// <remarks>When this method is called the node value and any previously assigned builder is discarded.</remarks>
            public void SetStarNamedExprsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarNamedExprs
                => starNamedExprs.SetBuilder(builder, this);

            /// <summary>
            /// Gets a slot that allows clients to replace the Builder <seealso cref="StarNamedExprs"/> of the node.
            /// </summary>
            /// <remarks>When this method is called the node value and any previously assigned builder is discarded.</remarks>
            public MemberProxy<PyStarNamedExprs> GetStarNamedExprsSlot() => CreateMemberProxy(this, builder => ref builder.starNamedExprs);
            /// <inheritdoc />
            protected override PyTupleExprSeq BuildImpl()
            {
                // With an origin the optional sequence is always wrapped in Option.New and passed
                // explicitly, so the result reflects the builder's current state rather than
                // falling back to the origin's value.
                if (Origin != null) return Origin.Copy(starNamedExpr.GetValue(), Option.New(starNamedExprs.Builder?.Build() ?? starNamedExprs.Value), CopyTrackerToken);
                try
                {
                    // Without an origin the node is emitted from the parts alone, together with
                    // the builder's Comments.
                    return PyEmit.Instance.TupleExprSeq(starNamedExpr.GetValue(), starNamedExprs.Builder?.Build() ?? starNamedExprs.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null required member shows up as ArgumentNullException from the emitter
                    // and is rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }

            private Member<PyStarNamedExpr> starNamedExpr;
            private Member<PyStarNamedExprs> starNamedExprs;
        }
    }
}
