/*
 * Represents a syntax-tree node with a required TSqlKeywordEqualsExpr child and an optional
 * TSqlContextSpecificationWithClause child, and provides ways to create, copy, rebuild and
 * serialize it. Checked internal constructors reject a null EqualsExpr, then delegate to protected
 * constructors that only store fields; the other protected constructors produce error nodes from a
 * location, text or atom. Tree walkers read the two children through GetSlot and SlotCount,
 * Replace rebuilds the node from transformed children, and the nested Serializer writes and reads
 * the children in one fixed order. The Builder collects members, possibly as nested builders, and
 * produces a node either as a Copy of its origin or through TSqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.ComponentModel.Composition;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    public class TSqlContextSpecification : TSqlCompound
    {
        /// <summary>
        /// Required child; the checked constructors and the Builder setter both reject null for it.
        /// </summary>
        public readonly TSqlKeywordEqualsExpr EqualsExpr;
        /// <summary>
        /// Optional child held as an Option that may be empty, which is why no constructor checks
        /// it.
        /// </summary>
        public readonly Option<TSqlContextSpecificationWithClause> ContextSpecificationWithClause;
        public const string NodeName = "ContextSpecification";
        /// <summary>
        /// Runs MemberValidation inside the constructor initializer so the null check happens
        /// before the protected constructor stores anything. MemberValidation either returns true
        /// or throws, so the ternary always passes equalsExpr through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlContextSpecification(TSqlKeywordEqualsExpr equalsExpr, Option<TSqlContextSpecificationWithClause> contextSpecificationWithClause) : this(MemberValidation(equalsExpr) ? equalsExpr : null, contextSpecificationWithClause, 0)
        {
        }
        /// <summary>
        /// Throws ArgumentNullException with parameter name "EqualsExpr" when the argument is null;
        /// otherwise returns true so it can sit inside a constructor-initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeywordEqualsExpr equalsExpr)
        {
            string node = (null == equalsExpr ? "EqualsExpr" : null);
            if (null != node)
            {
                throw new System.ArgumentNullException(node, "TSqlContextSpecification must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Unchecked constructor; the int parameter only separates this overload from the internal
        /// one with the same leading parameters. The serializer uses it, so deserialized nodes skip
        /// the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlContextSpecification(TSqlKeywordEqualsExpr equalsExpr, Option<TSqlContextSpecificationWithClause> contextSpecificationWithClause, int __filler) : base(0)
        {
            EqualsExpr = equalsExpr;
            ContextSpecificationWithClause = contextSpecificationWithClause;
        }
        [ExcludeFromCodeCoverage]
        internal TSqlContextSpecification(TSqlKeywordEqualsExpr equalsExpr, Option<TSqlContextSpecificationWithClause> contextSpecificationWithClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(equalsExpr) ? equalsExpr : null, contextSpecificationWithClause)
        {
        }
        /// <summary>
        /// Unchecked form that also records a source location and passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlContextSpecification(ref LocationInfo locationInfo, TSqlKeywordEqualsExpr equalsExpr, Option<TSqlContextSpecificationWithClause> contextSpecificationWithClause) : base(ref locationInfo, false)
        {
            EqualsExpr = equalsExpr;
            ContextSpecificationWithClause = contextSpecificationWithClause;
        }
        /// <summary>
        /// Location-based error constructors leave both children unset; the one-argument form
        /// further down always passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlContextSpecification(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error-node constructor from raw text, used by NodeFactory.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlContextSpecification(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TSqlContextSpecification(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlContextSpecification(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.ContextSpecification;
            }
        }
        /// <summary>
        /// Maps a child index to a child: 0 is EqualsExpr, 1 is the optional clause, filled through
        /// the Option itself so an empty Option is handled there. Any other index throws
        /// ArgumentException, so valid indexes run from 0 to SlotCount minus one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(EqualsExpr);
                case 1:
                    return ContextSpecificationWithClause.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of indexes GetSlot accepts; changing one without the other breaks
        /// index-based traversal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        /// <summary>
        /// Cached NodeFactory, created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlContextSpecification, TSqlContextSpecification.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Each null argument keeps the current value. The clause parameter is a nullable Option,
        /// so HasValue tells "not passed" apart from a passed empty Option: Copy() keeps the
        /// clause, while passing an empty Option drops it. The result is then registered through
        /// TrackCopy with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlContextSpecification Copy(TSqlKeywordEqualsExpr equalsExpr = null, Option<TSqlContextSpecificationWithClause>? contextSpecificationWithClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlContextSpecification result = TSqlEmit.Instance.CreateContextSpecification(equalsExpr ?? EqualsExpr, contextSpecificationWithClause.HasValue ? contextSpecificationWithClause.Value : ContextSpecificationWithClause);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Builds a new node from each child after ctx.Apply, keeping the child order EqualsExpr
        /// then clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateContextSpecification(ctx.Apply<TSqlKeywordEqualsExpr>(EqualsExpr), ctx.Apply<TSqlContextSpecificationWithClause>(ContextSpecificationWithClause));
        }
        /// <summary>
        /// Returned as Serializer.Key to identify this node type.
        /// </summary>
        private const long uniqueKey = 639276723842280811L;
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so composition can discover it without a
        /// direct reference.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TSqlContextSpecification>
        {
            public override long Key
            {
                get
                {
                    return TSqlContextSpecification.uniqueKey;
                }
            }
            /// <summary>
            /// Writes EqualsExpr first and then the Option. CreateObject reads them back in the
            /// same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TSqlContextSpecification node, SerializerContext ctx)
            {
                ctx.Write<TSqlKeywordEqualsExpr>(node.EqualsExpr);
                node.ContextSpecificationWithClause.Serialize(ctx);
            }
            /// <summary>
            /// Goes through the unchecked constructor, so MemberValidation is not run on
            /// deserialized data.
            /// </summary>
            protected override TSqlContextSpecification CreateObject(SerializerContext ctx)
            {
                return new TSqlContextSpecification((TSqlKeywordEqualsExpr)ctx.Read(), Option<TSqlContextSpecificationWithClause>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Supplies error nodes from a location or from text, and wraps an existing node in a
        /// Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlContextSpecification, TSqlContextSpecification.Builder>
        {
            protected override TSqlContextSpecification CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlContextSpecification(ref location);
            }
            protected override TSqlContextSpecification CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlContextSpecification(text);
            }
            public override TSqlContextSpecification.Builder CreateBuilder(TSqlContextSpecification node)
            {
                return new TSqlContextSpecification.Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlContextSpecification>
        {
            /// <summary>
            /// Each Member slot holds either a plain value or a nested builder for that child.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<TSqlKeywordEqualsExpr> equalsExpr;
            private Zenletia.Common.AST.BaseBuilder.Member<TSqlContextSpecificationWithClause> contextSpecificationWithClause;
            /// <summary>
            /// Seeds members from the origin. The clause is copied only when the origin's Option
            /// has a value, so an empty Option leaves that member unset.
            /// </summary>
            public Builder(TSqlContextSpecification origin = null) : base(origin)
            {
                if (null != origin)
                {
                    equalsExpr.Value = origin.EqualsExpr;
                    if (origin.ContextSpecificationWithClause.HasValue)
                    {
                        contextSpecificationWithClause.Value = origin.ContextSpecificationWithClause.Value;
                    }
                }
            }
            public override int TypeId
            {
                get
                {
                    return TSqlConstants.ContextSpecification;
                }
            }
            public TSqlKeywordEqualsExpr EqualsExpr
            {
                get
                {
                    return equalsExpr.Value;
                }
                // Null is rejected here, matching the constructor check; the clause setter below
                // accepts null.
                set
                {
                    equalsExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "EqualsExpr value can't be null."), this);
                }
            }
            /// <summary>
            /// Obtains a nested builder for EqualsExpr from the given factory, passing the member
            /// by reference so GetBuilder can update it in place.
            /// </summary>
            public TBuilder GetEqualsExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: TSqlKeywordEqualsExpr where TBuilder: Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlKeywordEqualsExpr, TNode, TBuilder>(factory, ref equalsExpr);
            }
            public void SetEqualsExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TSqlKeywordEqualsExpr
            {
                equalsExpr.SetBuilder(builder, this);
            }
            /// <summary>
            /// Returns a proxy that reaches the equalsExpr field through a ref-returning lambda, so
            /// reads and writes go to the field itself.
            /// </summary>
            public MemberProxy<TSqlKeywordEqualsExpr> GetEqualsExprSlot()
            {
                return CreateMemberProxy<TSqlContextSpecification.Builder, TSqlKeywordEqualsExpr>(this, (TSqlContextSpecification.Builder builder) => ref builder.equalsExpr);
            }
            public TSqlContextSpecificationWithClause ContextSpecificationWithClause
            {
                get
                {
                    return contextSpecificationWithClause.Value;
                }
                set
                {
                    contextSpecificationWithClause.SetValue(value, this);
                }
            }
            public TBuilder GetContextSpecificationWithClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: TSqlContextSpecificationWithClause where TBuilder: Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlContextSpecificationWithClause, TNode, TBuilder>(factory, ref contextSpecificationWithClause);
            }
            public void SetContextSpecificationWithClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TSqlContextSpecificationWithClause
            {
                contextSpecificationWithClause.SetBuilder(builder, this);
            }
            public MemberProxy<TSqlContextSpecificationWithClause> GetContextSpecificationWithClauseSlot()
            {
                return CreateMemberProxy<TSqlContextSpecification.Builder, TSqlContextSpecificationWithClause>(this, (TSqlContextSpecification.Builder builder) => ref builder.contextSpecificationWithClause);
            }
            /// <summary>
            /// With an origin, returns a copy of it using the current EqualsExpr and clause, taking
            /// a nested builder's result ahead of a plain value. The clause is wrapped with
            /// Option.New so Copy treats it as passed. Without an origin, builds through TSqlEmit
            /// and turns an ArgumentNullException into the builder's missing-member exception.
            /// </summary>
            protected override TSqlContextSpecification BuildImpl()
            {
                if (null != Origin)
                {
                    return Origin.Copy(equalsExpr.GetValue(), Zenletia.Common.AST.Option.New(contextSpecificationWithClause.Builder?.Build() ?? contextSpecificationWithClause.Value), CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.ContextSpecification(equalsExpr.GetValue(), contextSpecificationWithClause.Builder?.Build() ?? contextSpecificationWithClause.Value);
                }
                catch (System.ArgumentNullException throwEx)
                {
                    throw GetMissingMemberException(throwEx);
                }
            }
        }
    }
}
