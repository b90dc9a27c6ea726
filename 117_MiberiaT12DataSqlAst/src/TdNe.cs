/*
 * Represents a SQL not-equal comparison as an AST node with four children: a left expression, an
 * operator, an optional quantifier alias and a right expression. The public constructors reject
 * null left, operator or right; deserialization goes through an overload without that check. Slot
 * access, Replace and the serializer all walk the children in the same order: left, operator,
 * alias, right. Copies and replacements are made through TdEmit rather than by calling
 * constructors directly. The nested Builder collects the members. It either copies an origin node
 * or emits a new one.
 */
using Zenletia.Common.AST;
using System;

namespace Miberia.T12Data.Sql.Ast
{
    using Atom = Zenletia.Common.AST.Atom;
    using ICompound = Zenletia.Common.AST.ICompound;
    using CompoundSerializer = Zenletia.Common.AST.Compound.CompoundSerializer<TdNe>;
    using SerializerContext = Zenletia.Common.Serialization.SerializerContext;
    using ISerializerDelegate = Zenletia.Common.Serialization.ISerializerDelegate;
    using ExportAttribute = System.ComponentModel.Composition.ExportAttribute;
    using Category = Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute;
    using IDynamicGrammarElement = Miberia.Assessment.AssessmentMode.Attributes.IDynamicGrammarElement;
    using IElementsContext = Miberia.Assessment.AssessmentMode.Model.IElementsContext;
    using SqlExpr = Miberia.AnsiSql.AST.SqlExpr;
    using SqlQuantifierAlias = Miberia.AnsiSql.AST.SqlQuantifierAlias;
    using ExcludeFromCodeCoverage = global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute;
    using ReplacerContext = Zenletia.Common.Tools.ReplacerContext;
    using ICopyTrackerTokenSource = Zenletia.Common.Tools.ICopyTrackerTokenSource;

    // NODES

    #region Relational operators

    [Category("Operator", true, false)]
    public class TdNe : TdComparisonOperation, IDynamicGrammarElement
    {
        public const string NodeName = "Ne";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key, which links serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723623825727L;

        public TdOperator NEExt { get => Operator; }

        public string GetGrammarElement(IElementsContext elementsContext)
        {
            // With no alias the result is just "NE"; if the alias renders as q, the result is "NE
            // q".
            string al = Alias.HasValue ? $" {Alias.Value.GetGrammarElement(elementsContext)}" : string.Empty;
            return $"NE{al}";
        }

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the initializer so it throws before any base constructor
        /// runs. It returns true or throws, so the conditional always passes left through.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal TdNe(SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right)
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, alias, right, 0)
        {
        }

        /// <summary>
        /// Checks left, then operator, then right, and names only the first null one. For example,
        /// a non-null left with a null operator throws ArgumentNullException with parameter
        /// "Operator". The alias is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlExpr left, TdOperator @operator, SqlExpr right)
        {
            string nullMemberName = left == null ? "Left" :
                                    @operator == null ? "Operator" :
                                    right == null ? "Right" : null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, $"TdNe must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The extra int only sets this overload apart from the validating one with the same
        /// leading parameters. The serializer uses it, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TdNe(SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right, int __filler)
            : base(left, @operator, alias, right, 0)
        {
        }

        /// <summary>
        /// Same validation as the first constructor, for the path that carries location
        /// information.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal TdNe(SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                  MemberValidation(left, @operator, right) ? left : null, @operator, alias, right)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected TdNe(ref LocationInfo locationInfo, SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right)
            : base(ref locationInfo, left, @operator, alias, right)
        {
        }

        /// <summary>
        /// Builds a node flagged by isError instead of from children.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TdNe(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory to build an error node from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal TdNe(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always passes true as the error flag; NodeFactory uses it for location-based error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal TdNe(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected TdNe(PlainAtom node)
            : base(node)
        {
        }

        #endregion Constructors

        #region Base implementation

        /// <summary>
        /// Matches Builder.TypeId, so nodes and builders report the same type number.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType { get { return TdConstants.Ne; } }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index order must stay in line with SlotCount (4), Replace and the serializer's write
            // order. The alias fills the slot itself, which covers the case where it is empty.
            switch (index)
            {
                case 0: return slot.Fill(Left);
                case 1: return slot.Fill(Operator);
                case 2: return Alias.Fill(ref slot);
                case 3: return slot.Fill(Right);
            }
            // Any index outside 0 to 3 ends up here.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage()]
        public static Factory<TdNe, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TdNe, Builder>
        {
            protected override TdNe CreateErrorNode(ref LocationInfo location)
            {
                return new TdNe(ref location);
            }

            protected override TdNe CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdNe(text);
            }

            public override Builder CreateBuilder(TdNe node)
            {
                return new Builder(node);
            }
        }

        #endregion Base implementation

        #region Copy support

        /// <summary>
        /// Create a copy of the TdNe instance
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdNe Copy(SqlExpr left = null, Option<SqlQuantifierAlias>? alias = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null left or right keeps the current child, and the operator is always kept.
            // Because alias is a nullable Option, null keeps the current alias, while a given
            // Option replaces it, even an empty one. For example, Copy(right: x) emits
            // CreateNe(Left, Operator, Alias, x).
            var newSemanticToken = TdEmit.Instance.CreateNe(left ?? Left, Operator, alias.HasValue ? alias.Value : Alias, right ?? Right);
            // Links the new node to the token source so the copy can be traced.
            TrackCopy(newSemanticToken, trackerTokenSource);
            return newSemanticToken;
        }

        [ExcludeFromCodeCoverage()]
        protected override TdComparisonOperation CopyComparisonOperation(SqlExpr left, Option<SqlQuantifierAlias>? alias, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Only the comparison-level copy forwards an alias; the evaluation and binary
            // overrides below pass none, so they keep the current alias.
            return Copy(left, alias, right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage()]
        protected override TdEvaluationOperation CopyEvaluationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left: left, right: right, trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage()]
        protected override TdBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left: left, right: right, trackerTokenSource: trackerTokenSource);
        }

        #endregion Copy support

        #region Replacer support

        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child goes through the context, the operator included, in slot order.
            return TdEmit.Instance.CreateNe(
                ctx.Apply(Left),
                ctx.Apply(Operator),
                ctx.Apply(Alias),
                ctx.Apply(Right));
        }

        #endregion Replacer support

        #region Serialization support

        /// <summary>
        /// Compound serializer associated to 'TdNe'
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdNe node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject, or the children are
                // read back into the wrong places.
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                node.Alias.Serialize(ctx);
                ctx.Write(node.Right);
            }

            protected override TdNe CreateObject(SerializerContext ctx)
            {
                // C# evaluates the arguments left to right, so the reads follow the write order.
                // The filler constructor is used, so no null check runs here.
                return new TdNe((SqlExpr)ctx.Read(), (TdOperator)ctx.Read(), Option<SqlQuantifierAlias>.Read(ctx), (SqlExpr)ctx.Read(), 0);
            }
        }

        #endregion Serialization support

        #region Builder support

        /// <summary>
        /// Mutable object to create 'TdNe' instances.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<TdNe>
        {
            /// <summary>
            /// Each Member field can hold either a value or a nested builder. The alias is a plain
            /// field where null means no alias. The operator is not held here; it only comes back
            /// through Origin in BuildImpl.
            /// </summary>
            private Member<SqlExpr> left;
            private SqlQuantifierAlias alias;
            private Member<SqlExpr> right;

            public Builder(TdNe origin = null) : base(origin)
            {
                if (origin != null)
                {
                    left.Value = origin.Left;
                    if (origin.Alias.HasValue)
                        alias = origin.Alias.Value;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId { get { return TdConstants.Ne; } }

            public SqlExpr Left
            {
                get { return left.Value; }
                // A null value is rejected at once instead of at build time.
                set { left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this); }
            }

            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Hands the left field by reference so GetBuilder can work on the builder's own
                // member.
                return GetBuilder(factory, ref left);
            }

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                left.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                // The proxy reads and writes the left member through the static accessor below.
                return CreateMemberProxy(this, new MemberAccessor<SqlExpr, Builder>(GetLeftMember));
            }
            private static ref Member<SqlExpr> GetLeftMember(Builder builder)
            {
                // Returns the field by reference, so changes made through the accessor land in the
                // builder's field.
                return ref builder.left;
            }

            public SqlQuantifierAlias Alias
            {
                get { return alias; }
                set
                {
                    // Null is accepted and means no alias.
                    alias = value;
                    // Marks the builder as changed after the alias is replaced.
                    SetModified();
                }
            }

            public SqlExpr Right
            {
                get { return right.Value; }
                // Same rule as Left: a null right is rejected at once.
                set { right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this); }
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Like GetLeftBuilder, this passes the right field by reference.
                return GetBuilder(factory, ref right);
            }

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                right.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetRightSlot()
            {
                // Same pattern as GetLeftSlot, for the right member.
                return CreateMemberProxy(this, new MemberAccessor<SqlExpr, Builder>(GetRightMember));
            }
            private static ref Member<SqlExpr> GetRightMember(Builder builder)
            {
                return ref builder.right;
            }

            protected override TdNe BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the node is rebuilt through Copy: the operator comes from
                    // the origin, while left, right and alias come from the builder.
                    return Origin.Copy(left: left.GetValue(), alias: alias, right: right.GetValue(), trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin, no operator is passed, only the builder's members and
                    // comments. A null member surfaces as ArgumentNullException, which is rethrown
                    // as the builder's missing-member exception.
                    return TdEmit.Instance.Ne(left.GetValue(), right.GetValue(), alias, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion Builder support
    }

    #endregion
}
