#region

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

#endregion

#pragma warning disable SA1649 // File name should match first type name.
#pragma warning disable MA0048 // File name must match type name
#pragma warning disable SA1402 // File may only contain a single type
#pragma warning disable SA1600 // Elements should be documented
#pragma warning disable IDE0032 // Use auto property
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents a CollectionDerivedTableFactor node.
    /// <para>
    /// Grammar structure:
    /// <code>Anonymous Node = keep{UnnestFunction}.keep{Options}</code>
    /// </para>
    /// </summary>
    public class SqlCollectionDerivedTableFactor : SqlTableFactor, ISqlNamedElement
    {
        /// <summary>
        /// The grammar name of this node (to use for XPath for example).
        /// </summary>
        public const string NodeName = "CollectionDerivedTableFactor";

        /// <summary>
        /// Slot 0 in GetSlot and written first by the serializer; Options is slot 1.
        /// </summary>
        [First] public readonly SqlUnnestFunction UnnestFunction;
        /// <summary>
        /// Created lazily on first access to Factory. The null-coalescing assignment is not
        /// synchronized, so two threads may each build a factory.
        /// </summary>
        private static NodeFactory factory;
        private const long uniqueKey = 639276723485824493L;

        /// <summary>
        /// Gets the name we need to use in order to reference the output of this term.
        /// </summary>
        /// <returns>The name that is used to reference this exposed element (or derived name)</returns>
        public ISqlName GetName()
            => this.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value
                ?? SqlEmit.Instance.SimpleName("f0_");

        /// <summary>
        /// Gets the alias given to this term, if any.
        /// </summary>
        /// <returns>The correlation name of this term, or null when there is none.</returns>
        public ISqlName GetTableAlias() => this.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCollectionDerivedTableFactor"/> class.
        /// This constructor is used when building a valid <see cref="SqlCollectionDerivedTableFactor"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCollectionDerivedTableFactor(SqlUnnestFunction unnestFunction, Sequence<ISqlTableFactorOption> options)
            : this(MemberValidation(unnestFunction, options) ? unnestFunction : null, options, 0)
        { }

        /// <summary>
        /// This returns true or throws, never false. It lets validation run inside the chained
        /// constructor call before the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlUnnestFunction unnestFunction, Sequence<ISqlTableFactorOption> options)
        {
            // UnnestFunction is checked first, so when both members are null the exception names
            // only UnnestFunction.
            var parameterName = unnestFunction is null ? "UnnestFunction" : options is null ? "Options" : null;

            // The exception is thrown from inside the constructor initializer. Because of that, a
            // validated node can never hold a null member.
            return parameterName is not null
                ? throw new ArgumentNullException(parameterName, $"{nameof(SqlCollectionDerivedTableFactor)} must not contain null members.")
                : true;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlCollectionDerivedTableFactor"/> class from being created.
        /// This constructor is used in derived classes or to build an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCollectionDerivedTableFactor(SqlUnnestFunction unnestFunction, Sequence<ISqlTableFactorOption> options, int __filler)
            : base(options, 0) => UnnestFunction = unnestFunction;

        /// <summary>
        /// This overload validates the members the same way the plain constructor does, and it also
        /// carries source location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCollectionDerivedTableFactor(
            SqlUnnestFunction unnestFunction,
            Sequence<ISqlTableFactorOption> options,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(unnestFunction, options) ? unnestFunction : null, options)
        { }

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlCollectionDerivedTableFactor"/> class from being created.
        /// This constructor is used in derived classes or to build an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCollectionDerivedTableFactor(ref LocationInfo locationInfo, SqlUnnestFunction unnestFunction, Sequence<ISqlTableFactorOption> options)
            : base(ref locationInfo, options) => UnnestFunction = unnestFunction;

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlCollectionDerivedTableFactor"/> class from being created.
        /// This constructor is used by derived classes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCollectionDerivedTableFactor(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        #endregion

        #region Decorators and boilerplate code

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlCollectionDerivedTableFactor"/> class from being created.
        /// This constructor is used to build a text error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected SqlCollectionDerivedTableFactor(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlCollectionDerivedTableFactor"/> class from being created.
        /// This constructor is used to build a location error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected SqlCollectionDerivedTableFactor(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlCollectionDerivedTableFactor"/> class from being created.
        /// This constructor is used by the compiler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCollectionDerivedTableFactor(PlainAtom node)
            : base(node)
        { }

        /// <summary>
        /// A numeric identifier for the element kind that this instance represents.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CollectionDerivedTableFactor;

        /// <summary>
        /// Provides generic access to this instance's children.
        /// </summary>
        /// <param name="index">The index of the slot to return. This index is zero-based.</param>
        /// <param name="slot">The slot that will receive the child.</param>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
            => index switch
            {
                0 => slot.Fill(UnnestFunction),
                1 => Options.Fill(ref slot),
                _ => throw new ArgumentException("Index out of bounds"),
            };

        /// <summary>
        /// The amount of slots that make up this instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Gets a Factory to build instances of the <see cref="SqlCollectionDerivedTableFactor"/> node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlCollectionDerivedTableFactor, Builder> Factory
            => factory ??= new NodeFactory();

        /// <summary>
        /// Lets the base table-factor logic copy this node with new options while keeping the same
        /// UnnestFunction.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlTableFactor CopyTableFactor(
            Sequence<ISqlTableFactorOption> options,
            ICopyTrackerTokenSource trackerTokenSource)
            => Copy(options: options, trackerTokenSource: trackerTokenSource);

        /// <summary>
        /// Creates a shallow copy of this node, replacing the specified children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCollectionDerivedTableFactor Copy(
            SqlUnnestFunction unnestFunction = null,
            Sequence<ISqlTableFactorOption> options = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Children passed as null keep the current value, so Copy cannot clear a child; the
            // options sequence is reused rather than rebuilt unless a new one is passed.
            var newNode = SqlEmit.Instance.CreateCollectionDerivedTableFactor(unnestFunction ?? UnnestFunction, options ?? Options);
            // The copy is registered with the tracker token source before it is returned, so
            // callers can link the new node back to this one.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Each child goes through the replacer context, and the node is rebuilt through SqlEmit so
        /// that replaced children are validated again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            SqlEmit.Instance.CreateCollectionDerivedTableFactor(
                ctx.Apply(UnnestFunction),
                ctx.Apply(Options));
        #endregion

        /// <summary>
        /// Error nodes built by this factory go through the text or location constructors and hold
        /// no UnnestFunction.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCollectionDerivedTableFactor, Builder>
        {
            protected override SqlCollectionDerivedTableFactor
            CreateErrorNode(ref LocationInfo location) => new(ref location);

            protected override SqlCollectionDerivedTableFactor
            CreateErrorNode(Sequence<PlainAtom> text) => new(text);

            /// <summary>
            /// A builder created from a node starts with that node's values, so any change builds a
            /// copy of it.
            /// </summary>
            public override Builder CreateBuilder(SqlCollectionDerivedTableFactor node)
                => new(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCollectionDerivedTableFactor>
        {
            /// <summary>
            /// This key identifies the serialized form of this node type, so it must stay unique
            /// among the exported serializers and unchanged once data has been written with it.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(
                SqlCollectionDerivedTableFactor node,
                SerializerContext ctx)
            {
                // The order of these two writes is the wire format that CreateObject reads back;
                // swapping them breaks deserialization of stored nodes.
                ctx.Write(node.UnnestFunction);
                node.Options.Serialize(ctx);
            }

            /// <summary>
            /// Reads must follow the order that WriteChildren writes: the UnnestFunction first,
            /// then the Options sequence. The filler constructor skips MemberValidation, so a
            /// stream that yields null children is not rejected here.
            /// </summary>
            protected override SqlCollectionDerivedTableFactor CreateObject(
                SerializerContext ctx)
                => new((SqlUnnestFunction)ctx.Read(), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
        }

        /// <summary>
        /// A Builder to construct <see cref="SqlCollectionDerivedTableFactor"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCollectionDerivedTableFactor>
        {
            /// <summary>
            /// Each member holds either a plain value or a child builder; a child builder wins when
            /// the node is built.
            /// </summary>
            private Member<SqlUnnestFunction> unnestFunction;
            private Sequence<ISqlTableFactorOption> options;
            /// <summary>
            /// This is created lazily on first access and reset whenever Options is assigned.
            /// </summary>
            private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;

            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class.
            /// </summary>
            public Builder(SqlCollectionDerivedTableFactor origin = null)
                : base(origin)
            {
                // Without an origin both members start out unset, and BuildImpl reports them as
                // missing unless they are assigned.
                if (origin is not null)
                {
                    unnestFunction.Value = origin.UnnestFunction;
                    options = origin.Options;
                }
            }

            /// <summary>
            /// The kind of node being built.
            /// </summary>
            public override int TypeId => SqlConstants.CollectionDerivedTableFactor;

            /// <summary>
            /// Gets or sets the <see cref="SqlUnnestFunction"/> child.
            /// </summary>
            public SqlUnnestFunction UnnestFunction
            {
                get => unnestFunction.Value;
                // Null is rejected here and not deferred to Build, so the slot is never explicitly
                // cleared.
                set => unnestFunction.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(UnnestFunction)} value can't be null."), this);
            }

            /// <summary>
            /// Gets the instance of <see cref="SqlUnnestFunction"/> builder using the provided factory;
            /// If the builder has not been created sets the provided one, then the action is discarded.
            /// </summary>
            public TBuilder GetUnnestFunctionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlUnnestFunction where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref unnestFunction);

            /// <summary>
            /// Gets the instance of <see cref="SqlUnnestFunction"/> builder, if the builder doesn't exists creates new one and returns it.
            /// </summary>
            public SqlUnnestFunction.Builder GetUnnestFunctionBuilder()
                => GetUnnestFunctionBuilder<SqlUnnestFunction, SqlUnnestFunction.Builder>(SqlUnnestFunction.Factory);

            /// <summary>
            /// Sets the builder for the <see cref="UnnestFunction"/>.
            /// </summary>
            public void SetUnnestFunctionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlUnnestFunction => unnestFunction.SetBuilder(builder, this);

            /// <summary>
            /// Gets a proxy for the <see cref="SqlUnnestFunction"/> slot to avoid populating it's builder before is needed.
            /// </summary>
            public MemberProxy<SqlUnnestFunction> GetUnnestFunctionSlot() => CreateMemberProxy(this, static b => ref b.unnestFunction);

            /// <summary>
            /// A builder for the sequence.
            /// </summary>
            public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder
                => optionsBuilder ??= CreateSequenceBuilder(options);

            /// <summary>
            /// Gets or sets the sequence of the current node.
            /// </summary>
            public Sequence<ISqlTableFactorOption> Options
            {
                // Setting the whole sequence discards any options builder already in use. The next
                // access to OptionsBuilder then starts from this value, and earlier edits made
                // through the old builder are lost.
                set
                {
                    options = value;
                    SetModified();
                    optionsBuilder = null;
                }

                get => options;
            }

            protected override SqlCollectionDerivedTableFactor BuildImpl()
            {
                // A builder made from an existing node builds through Copy so that the copy is
                // tracked against its origin. Children that were never touched fall back to the
                // origin's values.
                if (Origin is not null)
                    return Origin.Copy(
                        unnestFunction: unnestFunction.Builder?.Build() ?? unnestFunction.Value,
                        options: optionsBuilder?.Build() ?? options,
                        trackerTokenSource: CopyTrackerToken);

                // A builder without an origin may have no UnnestFunction or Options set. The
                // ArgumentNullException from the member validation is turned into a missing-member
                // error for the builder.
                try
                {
                    // A child builder, when one was requested, takes precedence over a value that
                    // was set directly.
                    return SqlEmit.Instance.CollectionDerivedTableFactor(
                        unnestFunction: unnestFunction.Builder?.Build() ?? unnestFunction.Value,
                        options: optionsBuilder?.Build() ?? options);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
