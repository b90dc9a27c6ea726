/*
 * Represents an SQL expression followed by a collation clause as an immutable syntax-tree node
 * with two children, Value and Collate. Nodes come from the internal constructors, which reject
 * null members before storing them, or from the serializer, which rebuilds a node from its two
 * children read back in write order. Copy and Replace return new nodes made through SqlEmit and
 * leave the existing node unchanged. The nested Builder holds editable copies of both members and
 * turns them into a node, either by copying its origin or by emitting a fresh one. GetSlot and
 * SlotCount expose the children by index, Value first.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    public class SqlExprCollate : SqlExpr
    {
        /// <summary>
        /// The new modifier hides the base constant, so SqlExprCollate.NodeName reads "ExprCollate"
        /// while SqlExpr.NodeName keeps the base class's own value.
        /// </summary>
        public new const string NodeName = "ExprCollate";
        /// <summary>
        /// Stays null until the Factory property is first read, which creates and caches it.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key as this node type's fixed serializer key.
        /// </summary>
        private const long uniqueKey = 639276723485738536L;

        #region Members
        /// <summary>
        /// Set once by the member-storing constructors; the error-node constructors leave both
        /// Value and Collate null.
        /// </summary>
        public readonly SqlExpr Value;
        public readonly SqlCollate Collate;
        #endregion Members

        protected internal override Precedence Precedence => Precedence.Unary;

        #region Constructors
        /// <summary>
        /// Validation runs inside the constructor-initializer argument, so a null member throws
        /// before any base constructor runs. The ternary always yields value because
        /// MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlExprCollate(SqlExpr value, SqlCollate collate) 
            : this(MemberValidation(value, collate) ? value : null, collate, 0)
        {
        }
        /// <summary>
        /// Checks members in declaration order and names only the first null one. For example, with
        /// value set and collate null, the exception's parameter name is "Collate".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlExpr value, SqlCollate collate) 
        {
            string name = value == null ? "Value" : collate == null ? "Collate" : null;
            if (name != null)
                throw new ArgumentNullException(name, "SqlExprCollate must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the members without validation. The trailing int only sets this signature apart
        /// from the validating internal one, and the serializer uses it to rebuild nodes from
        /// stored children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExprCollate(SqlExpr value, SqlCollate collate, int __filler) 
            : base(0)
        {
            Value = value;
            Collate = collate;
        }
        /// <summary>
        /// Applies the same validation as the first constructor but also records the given source
        /// location, passing false for the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlExprCollate(SqlExpr value, SqlCollate collate, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(value, collate) ? value : null, collate)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlExprCollate(ref LocationInfo locationInfo, SqlExpr value, SqlCollate collate) 
            : base(ref locationInfo, false)
        {
            Value = value;
            Collate = collate;
        }

        [ExcludeFromCodeCoverage]
        protected SqlExprCollate(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds a node from raw atom text; NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;)
        /// creates its error nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlExprCollate(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true as the base error flag and sets no members; NodeFactory.CreateErrorNode(ref
        /// LocationInfo) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlExprCollate(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlExprCollate(PlainAtom node) : base(node)
        {
        }
        #endregion Constructors
        #region Properties
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.ExprCollate;
        /// <summary>
        /// Index 0 yields Value and 1 yields Collate. Any other index, negatives included, throws
        /// ArgumentException, so callers must stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Value);
                case 1: return slot.Fill(Collate);
            }
            throw new ArgumentException("Index out of bounds");
        }
        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        #endregion Properties
        #region Query    
        /// <summary>
        /// Creates the NodeFactory on the first read and returns that same cached instance
        /// afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlExprCollate, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// A null argument means "keep the current member", so Copy cannot clear a member. For
        /// example, node.Copy(collate: c) yields a node with the old Value and c. The new node is
        /// emitted through CreateExprCollate and then handed to TrackCopy with the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlExprCollate Copy(
            SqlExpr value = null, 
            SqlCollate collate = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlExprCollate copy = SqlEmit.Instance.CreateExprCollate(value ?? Value, collate ?? Collate);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        #endregion Query   


        #region Methods
        /// <summary>
        /// Runs the replacer context over each child separately and emits a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateExprCollate(ctx.Apply(Value), ctx.Apply(Collate));
        }
        #endregion Methods 
        #region Nested Types
        /// <summary>
        /// Supplies this type's error nodes and builders through the shared Factory base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlExprCollate, Builder>
        {
            protected override SqlExprCollate CreateErrorNode(ref LocationInfo location)
            {
                return new SqlExprCollate(ref location);
            }
            protected override SqlExprCollate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlExprCollate(text);
            }
            public override Builder CreateBuilder(SqlExprCollate node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can find it.
        /// Children are written Value then Collate, and CreateObject must read them back in that
        /// same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlExprCollate>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlExprCollate node, SerializerContext ctx)
            {
                ctx.Write(node.Value);
                ctx.Write(node.Collate);
            }

            protected override SqlExprCollate CreateObject(SerializerContext ctx)
            {
                // Uses the int-filler constructor, so no null check runs on the values read from
                // the context.
                return new SqlExprCollate((SqlExpr)ctx.Read(), (SqlCollate)ctx.Read(), 0);
            }
        }


        /// <summary>
        /// Mutable counterpart of the node. Each Member field holds one child's current value or a
        /// nested builder for it, and BuildImpl turns them back into a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        #endregion Nested Types
        public class Builder : CompoundBuilder<SqlExprCollate>
        {
            private Member<SqlExpr> value;
            private Member<SqlCollate> collate;
            public Builder(SqlExprCollate origin = null) 
                : base(origin)
            {
                // Seeds both members from the origin so that an untouched builder rebuilds an
                // equivalent node.
                if (origin != null)
                {
                    value.Value = origin.Value;
                    collate.Value = origin.Collate;
                }
            }
            public override int TypeId => SqlConstants.ExprCollate;
            public SqlExpr Value
            {
                get { return value.Value; }
                set
                {
                    // Null is rejected at assignment, so a member is unset only if it was never
                    // assigned.
                    this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
                }
            }
            /// <summary>
            /// Gets a builder for the Value child from the given factory through the base
            /// GetBuilder, which works on the value field by reference.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref value);
            }
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                value.SetBuilder(builder, this);
            }
            /// <summary>
            /// The static lambda returns the field by reference without capturing this, so the
            /// proxy reaches the member of whichever builder it is given.
            /// </summary>
            public MemberProxy<SqlExpr> GetValueSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, static builder => ref builder.value);
            }
            public SqlCollate Collate
            {
                get { return collate.Value; }
                set
                {
                    this.collate.SetValue(value ?? throw new ArgumentNullException("value", "Collate value can't be null."), this);
                }
            }
            public TBuilder GetCollateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCollate where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref collate);
            }
            public void SetCollateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCollate
            {
                collate.SetBuilder(builder, this);
            }
            public MemberProxy<SqlCollate> GetCollateSlot()
            {
                return CreateMemberProxy<Builder, SqlCollate>(this, static builder => ref builder.collate);
            }
            /// <summary>
            /// With an origin, BuildImpl goes through Origin.Copy, whose null-coalescing keeps the
            /// origin's child wherever a member yields null. Without one, it emits a new node. If
            /// SqlEmit throws ArgumentNullException for a missing member, it is rethrown as the
            /// base's missing-member exception.
            /// </summary>
            protected override SqlExprCollate BuildImpl()
            {
                if (this.Origin != null)
                    return Origin.Copy(
                        value.GetValue(),
                        collate.GetValue(),
                        CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.ExprCollate(
                        value.GetValue(),
                        collate.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
