using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// The generated AST node for <c>CursorFetchOrientation</c>.
    /// </summary>
    public class SqlCursorFetchOrientation : SqlCompound, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
    {
        /// <summary>
        /// Created on first access to Factory and then cached for later calls.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Serialization key for this node type. It must differ from every other exported
        /// serializer's key, and changing it stops previously written data from being matched here.
        /// </summary>
        private const long uniqueKey = 639276723485805634L;

        /// <summary>
        /// Child <c>Orientation</c>, which can be of type <c>Option<SqlFetchOrientation></c>.
        /// </summary>
        public readonly Option<SqlFetchOrientation> Orientation;

        /// <summary>
        /// Child <c>FromOrIn</c>, which can be of type <c>Option<SqlFromOrInKeyword></c>.
        /// </summary>
        public readonly Option<SqlFromOrInKeyword> FromOrIn;
        /// <summary>
        /// Name of the dialect specific node type.
        /// </summary>
        public const string NodeName = "CursorFetchOrientation";

        /// <summary>
        /// Both children are Option values, so there is no member to check and this always returns
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            string nullMemberName =
                null;

            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "SqlCursorFetchOrientation must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Sets the members of this node to the given values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCursorFetchOrientation(Option<SqlFetchOrientation> orientation, Option<SqlFromOrInKeyword> fromOrIn) : this(MemberValidation() ? orientation : default, fromOrIn, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlCursorFetchOrientation(Option<SqlFetchOrientation> orientation, Option<SqlFromOrInKeyword> fromOrIn, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? orientation : default, fromOrIn) { }

        [ExcludeFromCodeCoverage]
        protected SqlCursorFetchOrientation(Option<SqlFetchOrientation> orientation, Option<SqlFromOrInKeyword> fromOrIn, int __filler) : base(default(int))
        {
            // The unused int argument selects this overload. It assigns both options without any
            // checks.
            this.Orientation = orientation;
            this.FromOrIn = fromOrIn;
        }

        /// <summary>
        /// Sets the location and the members of this node to the given values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCursorFetchOrientation(ref LocationInfo locationInfo, Option<SqlFetchOrientation> orientation, Option<SqlFromOrInKeyword> fromOrIn) : base(ref locationInfo, false)
        {
            this.Orientation = orientation;
            this.FromOrIn = fromOrIn;
        }

        /// <summary>
        /// Creates a node at the given location, optionally marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCursorFetchOrientation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates an error node from the given text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCursorFetchOrientation(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Creates an error node at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCursorFetchOrientation(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Creates a node from the given atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCursorFetchOrientation(PlainAtom node) : base(node)
        {
        }
        
        /// <summary>
        /// Returns this node's AST type id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.CursorFetchOrientation; }
        }

        /// <summary>
        /// Fills the given slot structure to describe its typed contents.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                // Each Option fills the slot itself, which also covers the case where it holds no
                // value.
                case 0: return this.Orientation.Fill(ref slot);
                case 1: return this.FromOrIn.Fill(ref slot);         
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Gets the number of slots in this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases handled in GetSlot.
            get { return 2; }
        }

        /// <summary>
        /// A factory for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlCursorFetchOrientation, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Returns a node of the same type as this node with the provided children, and no location assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCursorFetchOrientation Copy(Option<SqlFetchOrientation>? orientation = default(Option<SqlFetchOrientation>?), FromOrInKeyword? fromOrIn = default(FromOrInKeyword?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Nullable parameters separate "not given" (null, which keeps the current child) from
            // a supplied value. A FromOrIn keyword is turned into a keyword node and then wrapped
            // in an Option, so passing null cannot clear an existing FromOrIn.
            SqlCursorFetchOrientation result = SqlEmit.Instance.CreateCursorFetchOrientation(orientation.HasValue ? orientation.Value : this.Orientation, fromOrIn.HasValue ? (Option<SqlFromOrInKeyword>)(SqlFromOrInKeyword)fromOrIn.Value : this.FromOrIn);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Returns an instance of type Compound, in which this Compound's children are replaced by other compounds if the transformer has one for a given child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node through SqlEmit with each optional child passed through the
            // context.
            return SqlEmit.Instance.CreateCursorFetchOrientation(ctx.Apply<SqlFetchOrientation>(this.Orientation ), ctx.Apply<SqlFromOrInKeyword>(this.FromOrIn ));
        }

        /// <summary>
        /// Supplies error nodes and builders for this type through the shared Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCursorFetchOrientation, Builder>
        {
            protected override SqlCursorFetchOrientation CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCursorFetchOrientation(ref location);
            }

            protected override SqlCursorFetchOrientation CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCursorFetchOrientation(text);
            }

            public override Builder CreateBuilder(SqlCursorFetchOrientation node)
            {
                return new Builder(node);
            }
        }
    
        /// <summary>
        /// Serializer responsible for reading and writing this node instance's data to an IO stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCursorFetchOrientation>
        {
            public override long Key
            {
                get { return SqlCursorFetchOrientation.uniqueKey; }
            }

            protected override void WriteChildren(SqlCursorFetchOrientation node, SerializerContext ctx)
            {
                // The write order must match CreateObject, which reads the orientation option
                // first and then FromOrIn.
                node.Orientation.Serialize(ctx);
                node.FromOrIn.Serialize(ctx);
            }

            protected override SqlCursorFetchOrientation CreateObject(SerializerContext ctx)
            {
            // Both options are read back in the order they were written and stored without
            // validation.
            return new SqlCursorFetchOrientation(Option<SqlFetchOrientation>.Read(ctx), Option<SqlFromOrInKeyword>.Read(ctx), default(int));
            }
        }
        /// <summary>
        /// A <see cref="CompoundBuilder">Compound builder</see> for instances of type <see cref="SqlCursorFetchOrientation">SqlCursorFetchOrientation</see>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCursorFetchOrientation>
        {
            private Member<SqlFetchOrientation> orientation;
            /// <summary>
            /// FromOrIn is held as a plain keyword value rather than a node member. That is why its
            /// setter has to report the change itself.
            /// </summary>
            private FromOrInKeyword? fromOrIn;

            /// <summary>
            /// Creates an instance of this type of builder.
            /// </summary>
            /// <param name="origin">The origin node for this builder.</param>
            public Builder(SqlCursorFetchOrientation origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Members are copied only when the origin's option holds a value. An empty
                    // option leaves the builder member unset.
                    if (origin.Orientation.HasValue)
                    {
                        this.orientation.Value = origin.Orientation.Value;
                    }
                    if (origin.FromOrIn.HasValue)
                    {
                        // Only the keyword kind is kept. Any other data on the origin's keyword
                        // node is not carried into the builder.
                        this.fromOrIn = (FromOrInKeyword)origin.FromOrIn.Value.Kind;
                    }
                }
            }

            /// <summary>
            /// Returns an integer that identifies the <see cref="IAstClass.AstType">ast type</see> for this node.
            /// </summary>
            public override int TypeId
            {
                get { return SqlConstants.CursorFetchOrientation; }
            }

            /// <summary>
            /// Gets or sets the value of the <see cref="SqlCursorFetchOrientation.Orientation">Orientation</see> child.
            /// </summary>
            public SqlFetchOrientation Orientation
            {
                get { return this.orientation.Value; }
                // No null check here, since the orientation child is optional.
                set { this.orientation.SetValue(value, this); }
            }

            /// <summary>
            /// Returns the builder associated with the node assigned to this node's Orientation child, if any, or creates one from the given factory, assigns it to the child, and returns it otherwise.
            /// </summary>
            /// <param name="factory">The factory used to create a builder, if necessary</param>
            public TBuilder GetOrientationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlFetchOrientation where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlFetchOrientation, TNode, TBuilder>(factory, ref this.orientation);
            }

            /// <summary>
            /// Defines the given builder as the builder for this node's Orientation child.
            /// </summary>
            /// <param name="builder">The builder to assign as memeber.</param>
            public void SetOrientationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFetchOrientation
            {
                this.orientation.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a proxy object that allows external code to safely modify a the node assigned to a child using a builder.
            /// </summary>
            public MemberProxy<SqlFetchOrientation> GetOrientationSlot()
            {
                return CreateMemberProxy(this, (m) => ref m.orientation);
            }

            /// <summary>
            /// Gets or sets the value of the <see cref="SqlCursorFetchOrientation.FromOrIn">FromOrIn</see> child.
            /// </summary>
            public FromOrInKeyword? FromOrIn
            {
                get { return this.fromOrIn; } 
                // There is no Member wrapper to track this change, so SetModified must be called
                // explicitly.
                set { this.fromOrIn = value; SetModified(); }
            }

            /// <summary>
            /// Returns this builder's product. If a node is the origin of this builder, returns a copy of the specified node with the provided children, otherwise, verifies that none of this builder's members are null, then returns a new instance of type node with this builder's children.
            /// </summary>
            /// <throws cref="MissingMemberException">If an exception of type <see cref="ArgumentNullException"/> is thrown by the node's constructor or factory method.</throws>
            protected override SqlCursorFetchOrientation BuildImpl()
            {
                if (this.Origin != null)
                {
                    // The resolved orientation is wrapped with Option.New before it is passed to
                    // Copy. A null fromOrIn keeps the origin's FromOrIn.
                    return this.Origin.Copy(orientation: Option.New<SqlFetchOrientation>(((IBuilder<SqlFetchOrientation>)this.orientation.Builder)?.Build() ?? this.orientation.Value), fromOrIn: this.fromOrIn, trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // This path also forwards the builder's comments. The origin path does not
                        // pass comments through Copy.
                        return SqlEmit.Instance.CursorFetchOrientation(orientation: ((IBuilder<SqlFetchOrientation>)this.orientation.Builder)?.Build() ?? this.orientation.Value, fromOrIn: this.fromOrIn, comments: this.Comments);
                    }
                    catch (ArgumentNullException cause)
                    {
                        // Converts a null-argument failure from the factory method into the
                        // builder's missing-member error.
                        throw GetMissingMemberException(cause);
                    }
                }
            }
        }
    };

}
