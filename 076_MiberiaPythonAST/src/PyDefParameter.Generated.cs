using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
    /// <summary>
    /// PyDefParameter is a PyCompound.
    /// </summary>
    public partial class PyDefParameter : PyCompound
    {
        #region Members

        /// <summary>
        /// Gets the PyParameter.
        /// </summary>
        public readonly PyParameter Param;

        /// <summary>
        /// Gets the PyAssignExpr.
        /// </summary>
        public readonly Option<PyAssignExpr> Expr;

        /// <summary>
        /// Name under which this node kind is identified; renaming it changes that identity for
        /// anything that looks nodes up by name.
        /// </summary>
        public const string NodeName = "DefParameter";

        #endregion Members

        /// <summary>
        /// Creates a new PyDefParameter instance.
        /// </summary>
        /// <exception cref="ArgumentNullException">If any of the members is null.</exception>
        /// <note type="implement">Constructors should throw an <seealso cref="ArgumentNullException"/> if a non nullable member is null. Only non-missable members should be validated.</note>
        [ExcludeFromCodeCoverage]
        internal PyDefParameter(PyParameter param, Option<PyAssignExpr> expr)
            : this(MemberValidation(param) ? param : default, expr, default)
        {
        }

        // helper method called before calling alternate constructor.
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyParameter param)
        {
            // Param is the only required member; Expr is optional and is not checked.
            var paramName = param == null ? nameof(Param) : null;
            // This throws from within the chained constructor argument, before the base
            // constructor runs, so a null Param never yields a node.
            if (paramName != null) throw new ArgumentNullException(paramName, "PyDefParameter must not contain null members.");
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
        protected PyDefParameter(PyParameter param, Option<PyAssignExpr> expr, int __filler) : base(0)
        {
            // No validation here; this overload is also used by deserialization and trusts its
            // inputs.
            Param = param;
            Expr = expr;
        }

        /// <summary>
        /// Creates a new PyDefParameter instance.
        /// </summary>
        /// <exception cref="ArgumentNullException">If any of the members is null.</exception>
        /// <note type="implement">Constructors should throw an <seealso cref="ArgumentNullException"/> if a non nullable member is null. Only non-missable members should be validated.</note>
        [ExcludeFromCodeCoverage]
        internal PyDefParameter(PyParameter param, Option<PyAssignExpr> expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(param) ? param : default, expr)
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
        protected PyDefParameter(ref LocationInfo locationInfo, PyParameter param, Option<PyAssignExpr> expr) : base(ref locationInfo, false)
        {
            // This constructor does no null check; only the internal overload validates Param
            // first.
            Param = param;
            Expr = expr;
        }

        /// <summary>
        /// This constructor must be only called by the Error Node Factory method. It's reserved for the framework.
        /// </summary>
        /// <remarks>This constructor must leave IsMissable immutability. Use a specific constructor instead.</remarks>
        [ExcludeFromCodeCoverage]
        protected PyDefParameter(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// This constructor must be only called by the Error Node Factory method that receive a Sequence of Atom. It's reserved for the framework.
        /// </summary>
        /// <remarks>The current restrictions for a error node is that it has to be a PlainAtom (i.e. !PlainAtom.IsSymbol)</remarks>
        [ExcludeFromCodeCoverage]
        protected internal PyDefParameter(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// This constructor must be only called by the Error Node Factory method. It's reserved for the framework.
        /// </summary>
        /// <remarks>For this type of node IsMissable will be alway <code>true</code>.</remarks>
        [ExcludeFromCodeCoverage]
        protected internal PyDefParameter(ref LocationInfo locationInfo) : base(ref locationInfo, true)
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
        protected PyDefParameter(PlainAtom node) : base(node)
        {
        }

        #region Properties

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.DefParameter;

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is 0 Param, 1 Expr, and must match SlotCount and the serializer's write
            // order.
            switch (index)
            {
                case 0: return slot.Fill(Param);
                // The optional Expr fills its slot through the Option, so index 1 exists even when
                // no default value is present.
                case 1: return Expr.Fill(ref slot);
                // Any index other than 0 or 1 throws.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        #endregion

        #region Factory

        /// <summary>
        /// Gets the factory instance for PyDefParameter and its builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyDefParameter, PyDefParameter.Builder> Factory
        {
            // The factory is created lazily without locking; concurrent first calls may create
            // more than one instance, and only one is kept.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyDefParameter, PyDefParameter.Builder>
        {
            /// <summary>
            /// An error node built from a location is always missable, because this constructor
            /// passes true to the base.
            /// </summary>
            protected override PyDefParameter CreateErrorNode(ref LocationInfo location) => new PyDefParameter(ref location);

            protected override PyDefParameter CreateErrorNode(Sequence<PlainAtom> text) => new PyDefParameter(text);

            /// <summary>
            /// The builder is seeded from the given node, so BuildImpl copies that node.
            /// </summary>
            public override PyDefParameter.Builder CreateBuilder(PyDefParameter node) => new PyDefParameter.Builder(node);
        }

        #endregion

        #region Serialization

        /// <summary>
        /// The serializer key identifies this node type in serialized data; changing it breaks
        /// reading data written before.
        /// </summary>
        private const long uniqueKey = 636625024530229109;
        /// <summary>
        /// PyDefParameterSerializer provides customized serialization for PyDefParameter.
        /// </summary>
        /// <note type="implement">This class must be included as a member type in every non-abstract class. The only exception to this rule are <see cref="PyCompound" /> derivated classes.</note>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyDefParameter>
        {
            /// <inheritdoc />
            public override long Key => uniqueKey;
            /// <inheritdoc />
            protected override void WriteChildren(PyDefParameter node, SerializerContext ctx)
            {
                // Param is written first and Expr second, matching the order CreateObject reads
                // them.
                ctx.Write(node.Param);
                node.Expr.Serialize(ctx);
            }

            /// <inheritdoc />
            protected override PyDefParameter CreateObject(SerializerContext ctx)
            {
                // The filler constructor bypasses the null check, so the read values are taken as
                // they are.
                var result = new PyDefParameter((PyParameter)ctx.Read(), Option<PyAssignExpr>.Read(ctx), default);
                return result;
            }
        }

        #endregion

        #region Copy

        /// <summary>
        /// Correctly copies the current node, using <see cref="PyEmit.CreateDefParameter"/> for the desired members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDefParameter Copy(PyParameter param = default, System.Nullable<Option<PyAssignExpr>> expr = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null expr argument keeps the current default; passing an empty Option removes the
            // default value.
            var result = PyEmit.Instance.CreateDefParameter(param ?? this.Param, expr == null ? this.Expr : expr.Value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
            => PyEmit.Instance.CreateDefParameter(ctx.Apply(Param), ctx.Apply(Expr));

        #endregion
    }

    /// <summary>
    /// Builder class for <see cref="PyDefParameter"/>.
    /// </summary>
    public partial class PyDefParameter
    {
        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyDefParameter>
        {
            /// <inheritdoc />
            public Builder(PyDefParameter origin = null) : base(origin)
            {
                // Without an origin both members start unset, and BuildImpl reports a missing
                // Param.
                if (origin != null)
                {
                    param.Value = origin.Param;
                    // An absent default leaves the member unset rather than storing null.
                    if (origin.Expr.HasValue) expr.Value = origin.Expr.Value;
                }
            }

            /// <inheritdoc />
            public override int TypeId => PyConstants.DefParameter;

            /// <summary>
            /// Gets / sets <see cref="PyParameter" /> node for the current node.
            /// </summary>
            /// <remarks>If the node previously contains a builder that was set by <see cref="GetParamBuilder{TNode, TBuilder}"/> or <see cref="SetParamBuilder{TNode}"/> those builders are discarted.</remarks>
            public PyParameter Param
            {
                get => param.Value;
                // Param is required, so null is refused when it is set rather than only at build
                // time.
                set => param.SetValue(value ?? throw new ArgumentNullException("value", "Param value can't be null."), this);
            }

            /// <summary>
            /// Gets a Builder initialized for the <see cref="PyParameter" /> node for the current node.
            /// </summary>
            /// <remarks>When this method is called the node's value and any builder previously set is discarded.</remarks>
            public TBuilder GetParamBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyParameter
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref param);

            /// <summary>
            /// Allows clients to set a specific builder for the <see cref="PyParameter" /> node of the current node.
            /// </summary>
            /// <remarks>When this method is called the node value and any previously assigned builder is discarded.</remarks>
            public void SetParamBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyParameter
                => param.SetBuilder(builder, this);

            /// <summary>
            /// Gets a slot that allows clients to replace the Builder <seealso cref="Param"/> of the node.
            /// </summary>
            /// <remarks>When this method is called the node value and any previously assigned builder is discarded.</remarks>
            public MemberProxy<PyParameter> GetParamSlot() => CreateMemberProxy(this, builder => ref builder.param);
            /// <summary>
            /// Gets / sets <see cref="PyAssignExpr" /> node for the current node.
            /// </summary>
            /// <remarks>If the node previously contains a builder that was set by <see cref="GetExprBuilder{TNode, TBuilder}"/> or <see cref="SetExprBuilder{TNode}"/> those builders are discarted.</remarks>
            public PyAssignExpr Expr
            {
                get => expr.Value;
                // Null is allowed because the default value is optional.
                set => expr.SetValue(value, this);
            }

            /// <summary>
            /// Gets a Builder initialized for the <see cref="PyAssignExpr" /> node for the current node.
            /// </summary>
            /// <remarks>When this method is called the node's value and any builder previously set is discarded.</remarks>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyAssignExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref expr);

            /// <summary>
            /// Allows clients to set a specific builder for the <see cref="PyAssignExpr" /> node of the current node.
            /// </summary>
            /// <remarks>When this method is called the node value and any previously assigned builder is discarded.</remarks>
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyAssignExpr
                => expr.SetBuilder(builder, this);

            /// <summary>
            /// Gets a slot that allows clients to replace the Builder <seealso cref="Expr"/> of the node.
            /// </summary>
            /// <remarks>When this method is called the node value and any previously assigned builder is discarded.</remarks>
            public MemberProxy<PyAssignExpr> GetExprSlot() => CreateMemberProxy(this, builder => ref builder.expr);
            /// <inheritdoc />
            protected override PyDefParameter BuildImpl()
            {
                // With an origin the Expr is always passed explicitly, so clearing it in the
                // builder removes it from the copy.
                if (Origin != null) return Origin.Copy(param.GetValue(), Option.New(expr.Builder?.Build() ?? expr.Value), CopyTrackerToken);
                try
                {
                    // Comments are not passed on this path, unlike the tuple builder.
                    return PyEmit.Instance.DefParameter(param.GetValue(), expr.Builder?.Build() ?? expr.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from the emitter means a required member was never
                    // set, and it is converted to the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }

            private Member<PyParameter> param;
            private Member<PyAssignExpr> expr;
        }
    }
}
