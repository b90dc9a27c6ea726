/*
 * Defines a syntax-tree node with three readonly children: a function expression, a keyword stored
 * as Over, and a SqlWindowNameOrSpecification. The internal constructors check all three for null
 * through MemberValidation and then hand off to protected constructors that only assign. The other
 * protected constructors make error nodes for NodeFactory. Tree walkers see the children as slots
 * 0 to 2, Copy and Replace rebuild the node through SqlEmit.Instance, and the Serializer writes
 * and reads the children in one fixed order. The nested Builder tracks the function expression and
 * the name-or-specification as editable members, but holds no member for Over.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    [Category("Query")]
    [GrammarElement("OVER")]
    public class SqlWindowFunctionExpr : SqlExpr, ISqlOverWindowClause
    {
        /// <summary>
        /// Shared NodeFactory instance, created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        public new const string NodeName = "WindowFunctionExpr";

        public readonly SqlExpr WindowFunctionType;

        public readonly SqlKeyword Over;

        public readonly SqlWindowNameOrSpecification NameOrSpecification;

        /// <summary>
        /// Returned by the nested Serializer as its Key.
        /// </summary>
        private const Int64 uniqueKey = 639276723486601128L;

        protected internal override Precedence Precedence => Precedence.Unary;
        #region Public Constructors
        /// <summary>
        /// Validates all three members before delegating; because MemberValidation throws or
        /// returns true, the null branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWindowFunctionExpr(SqlExpr windowFunctionType, SqlKeyword over, SqlWindowNameOrSpecification nameOrSpecification)
            : this(MemberValidation(windowFunctionType, over, nameOrSpecification) ? windowFunctionType : null, over, nameOrSpecification, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlExpr windowFunctionType, SqlKeyword over, SqlWindowNameOrSpecification nameOrSpecification)
        {
            // Checks the members in declaration order and reports only the first null one. For
            // example, with windowFunctionType set but over and nameOrSpecification both null, the
            // exception names Over.
            string parameterWithNullValue =
                windowFunctionType == null ? "WindowFunctionType" :
                over == null ? "Over" :
                nameOrSpecification == null ? "NameOrSpecification" :
                null;

            if (parameterWithNullValue != null)
            {
                throw new ArgumentNullException(parameterWithNullValue, "SqlWindowFunctionExpr must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns without validation; the int argument only separates this overload from the
        /// validating one. Serializer.CreateObject uses this constructor, so deserialized nodes
        /// skip the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWindowFunctionExpr(SqlExpr windowFunctionType, SqlKeyword over, SqlWindowNameOrSpecification nameOrSpecification, int __filler)
            : base(0)
        {
            this.WindowFunctionType = windowFunctionType;
            this.Over = over;
            this.NameOrSpecification = nameOrSpecification;
        }

        #endregion

        #region Internal Constructors
        [ExcludeFromCodeCoverage]
        internal SqlWindowFunctionExpr(SqlExpr windowFunctionType, SqlKeyword over, SqlWindowNameOrSpecification nameOrSpecification, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(windowFunctionType, over, nameOrSpecification) ? windowFunctionType : null, over, nameOrSpecification)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlWindowFunctionExpr(ref LocationInfo locationInfo, SqlExpr windowFunctionType, SqlKeyword over, SqlWindowNameOrSpecification nameOrSpecification)
            : base(ref locationInfo, false)
        {
            this.WindowFunctionType = windowFunctionType;
            this.Over = over;
            this.NameOrSpecification = nameOrSpecification;
        }

        /// <summary>
        /// Leaves all three children unset and passes isError through to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWindowFunctionExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text by NodeFactory, with every child null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlWindowFunctionExpr(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node built from a location by NodeFactory; it passes true as the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlWindowFunctionExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlWindowFunctionExpr(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType
        {
            get { return SqlConstants.WindowFunctionExpr; }
        }

        /// <summary>
        /// Slot order matches the constructor and serializer order: 0 is the function expression, 1
        /// is Over, 2 is the name-or-specification. Any other index throws, so SlotCount must stay
        /// 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return slot.Fill(this.WindowFunctionType);
            case 1: return slot.Fill(this.Over);
            case 2: return slot.Fill(this.NameOrSpecification);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount
        {
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlWindowFunctionExpr, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #region Copy and Replace methods
        /// <summary>
        /// An argument left null keeps this node's own child, so a caller cannot clear a member
        /// through Copy. Over is always taken from this node because Copy has no parameter for it.
        /// The new node is then recorded with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWindowFunctionExpr Copy(SqlExpr windowFunctionType = null, SqlWindowNameOrSpecification nameOrSpecification = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlWindowFunctionExpr newNode = SqlEmit.Instance.CreateWindowFunctionExpr(
                windowFunctionType ?? this.WindowFunctionType,
                (SqlKeyword)(this.Over),
                nameOrSpecification ?? this.NameOrSpecification);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Runs each of the three children through the replacer context, including Over, and builds
        /// a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateWindowFunctionExpr(ctx.Apply<SqlExpr>(this.WindowFunctionType), ctx.Apply<SqlKeyword>(this.Over), ctx.Apply<SqlWindowNameOrSpecification>(this.NameOrSpecification));
        }

        #endregion

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWindowFunctionExpr, Builder>
        {
            protected override SqlWindowFunctionExpr CreateErrorNode(ref LocationInfo location)
            {
                return new SqlWindowFunctionExpr(ref location);
            }

            protected override SqlWindowFunctionExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlWindowFunctionExpr(text);
            }

            public override Builder CreateBuilder(SqlWindowFunctionExpr node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlWindowFunctionExpr>
        {
            public override long Key { get { return SqlWindowFunctionExpr.uniqueKey; } }

            /// <summary>
            /// The write order here must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SqlWindowFunctionExpr node, SerializerContext ctx)
            {
                ctx.Write<SqlExpr>(node.WindowFunctionType);
                ctx.Write<SqlKeyword>(node.Over);
                ctx.Write<SqlWindowNameOrSpecification>(node.NameOrSpecification);
            }
            
            /// <summary>
            /// The three Read calls are evaluated left to right, so the children come back in the
            /// order they were written. They are passed to the non-validating constructor.
            /// </summary>
            protected override SqlWindowFunctionExpr CreateObject(SerializerContext ctx)
            {
                return new SqlWindowFunctionExpr((SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlWindowNameOrSpecification)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWindowFunctionExpr>
        {
            /// <summary>
            /// When an origin is given, the builder preloads both editable members from it; Over is
            /// never held by the builder.
            /// </summary>
            public Builder(SqlWindowFunctionExpr origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.windowFunctionType.Value = origin.WindowFunctionType;
                    this.nameOrSpecification.Value = origin.NameOrSpecification;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.WindowFunctionExpr; }
            }

            /// <summary>
            /// Holds either a plain value or a nested builder for the function expression;
            /// BuildImpl reads it through GetValue.
            /// </summary>
            Member<SqlExpr> windowFunctionType;

            public SqlExpr WindowFunctionType
            {
                get
                {
                    return this.windowFunctionType.Value;
                }
                set
                {
                    // Null is rejected here, so clearing this member through the setter is
                    // impossible.
                    this.windowFunctionType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "WindowFunctionType value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a nested builder of the requested kind for the function expression, created by
            /// the given factory through the base GetBuilder over this member field.
            /// </summary>
            public TBuilder GetWindowFunctionTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.windowFunctionType);
            }

            /// <summary>
            /// Makes the given builder the source of the function expression in place of a plain
            /// value.
            /// </summary>
            public void SetWindowFunctionTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.windowFunctionType.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy over the member field; the static ref-returning lambda reaches the
            /// field without capturing any builder state.
            /// </summary>
            public MemberProxy<SqlExpr> GetWindowFunctionTypeSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.windowFunctionType);
            }

            Member<SqlWindowNameOrSpecification> nameOrSpecification;

            public SqlWindowNameOrSpecification NameOrSpecification
            {
                get
                {
                    return this.nameOrSpecification.Value;
                }
                set
                {
                    this.nameOrSpecification.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NameOrSpecification value can't be null."), this);
                }
            }

            public TBuilder GetNameOrSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlWindowNameOrSpecification
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlWindowNameOrSpecification, TNode, TBuilder>(factory, ref this.nameOrSpecification);
            }

            /// <summary>
            /// Shortcut that uses SqlWindowNameOrSpecification.Factory to get a plain builder of
            /// that node type.
            /// </summary>
            public SqlWindowNameOrSpecification.Builder GetNameOrSpecificationBuilder()
            {
                return GetNameOrSpecificationBuilder<SqlWindowNameOrSpecification, SqlWindowNameOrSpecification.Builder>(SqlWindowNameOrSpecification.Factory);
            }

            public void SetNameOrSpecificationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlWindowNameOrSpecification
            {
                this.nameOrSpecification.SetBuilder(builder, this);
            }

            public MemberProxy<SqlWindowNameOrSpecification> GetNameOrSpecificationSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.nameOrSpecification);
            }

            /// <summary>
            /// With an origin, the member values go to Copy, which keeps the origin's child
            /// wherever a value is null, and Over always comes from the origin. Without an origin,
            /// SqlEmit builds the node from the two members and the comments, with no Over supplied
            /// by the builder. An ArgumentNullException raised there becomes the builder's
            /// missing-member exception.
            /// </summary>
            protected override SqlWindowFunctionExpr BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.windowFunctionType.GetValue(),
                        this.nameOrSpecification.GetValue(),
                        this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.WindowFunctionExpr(
                            this.windowFunctionType.GetValue(),
                            this.nameOrSpecification.GetValue(),
                            this.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }

    }
}
