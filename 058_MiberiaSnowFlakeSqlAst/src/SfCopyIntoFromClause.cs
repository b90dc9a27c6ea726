/*
 * Wraps one subquery as the only child of a node derived from SfCopyIntoSourceElement. The
 * validating internal constructors reject a null subquery, and the error constructors leave it
 * null. GetSlot, the serializer, Copy and Replace each handle exactly that one child. Copy
 * forwards its optional arguments to the subquery's own Copy, so changes to parentheses or to the
 * inner query are made by copying the child. The nested Builder keeps the subquery in a member
 * that can hold either a node or a child builder, and it always builds through SfEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfCopyIntoFromClause : SfCopyIntoSourceElement
    {
        // NOTE: AST class members are define as public readonly
        //       fields to allow direct access to children.
        //
        public readonly SqlSubQuery SubQuery;

        public const string NodeName = @"CopyIntoFromClause";
        /// <summary>
        /// MemberValidation throws on null before the chained constructor runs. When it returns,
        /// the value passed on is the original subQuery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCopyIntoFromClause(SqlSubQuery subQuery) : this(MemberValidation(subQuery) ? subQuery : null, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlSubQuery subQuery)
        {
            // With only one member, the exception always names SubQuery.
            var nullMemberName = subQuery == null ? @"SubQuery" : null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "SfCopyIntoFromClause must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int parameter only selects this overload, which skips the null check. CreateObject
        /// in the serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCopyIntoFromClause(SqlSubQuery subQuery, int __filler)
            :   base(0)
        {
            this.SubQuery = subQuery;
        }
        [ExcludeFromCodeCoverage]
        internal SfCopyIntoFromClause(SqlSubQuery subQuery, ref LocationInfo locationInfo)
            :   this(ref locationInfo, MemberValidation(subQuery) ? subQuery : null) { }
        [ExcludeFromCodeCoverage]
        protected SfCopyIntoFromClause(ref LocationInfo locationInfo, SqlSubQuery subQuery)
            :   base(ref locationInfo, false)
        {
            this.SubQuery = subQuery;
        }
        /// <summary>
        /// Error nodes leave SubQuery null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCopyIntoFromClause(ref LocationInfo locationInfo, bool isError)
            :   base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal SfCopyIntoFromClause(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SfCopyIntoFromClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SfCopyIntoFromClause(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.CopyIntoFromClause; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid, which matches SlotCount of 1.
            switch (index)
            {
            case 0: return slot.Fill(SubQuery);
            default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }
        [ExcludeFromCodeCoverage]
        public new static Factory<SfCopyIntoFromClause, Builder> Factory
        {
            // Created on first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public SfCopyIntoFromClause Copy(bool? lpar = default(bool?), ISqlQuery queryExpression = null, bool? rpar = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The null or default arguments are passed to SubQuery.Copy unchanged, so that method
            // decides what they keep. The same tracker source is given to both the child's copy
            // and this node's TrackCopy.
            var copy = SfEmit.Instance.CreateCopyIntoFromClause(SubQuery.Copy(lpar, queryExpression, rpar, trackerTokenSource));
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The subquery is passed through ctx.Apply, and a new node is built around the result.
            return SfEmit.Instance.CreateCopyIntoFromClause(
                ctx.Apply(SubQuery)
               );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfCopyIntoFromClause, Builder>
        {
            protected override SfCopyIntoFromClause CreateErrorNode(ref LocationInfo location)
            {
                return new SfCopyIntoFromClause(ref location);
            }
            protected override SfCopyIntoFromClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfCopyIntoFromClause(text);
            }
            public override Builder CreateBuilder(SfCopyIntoFromClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfCopyIntoFromClause>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SfCopyIntoFromClause node, SerializerContext ctx)
            {
                // Writes the single child. CreateObject reads it back in the same position.
                ctx.Write(node.SubQuery);
            }
            protected override SfCopyIntoFromClause CreateObject(SerializerContext ctx)
            {
                return new SfCopyIntoFromClause((SqlSubQuery)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// This value is reported as the serializer's Key, so it must stay distinct from the keys
        /// of other node types.
        /// </summary>
        const long uniqueKey = 639276724022866634L;

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SfCopyIntoFromClause>
        {
            /// <summary>
            /// Holds either a plain SqlSubQuery value or a child builder supplied through
            /// SetSubQueryBuilder or GetSubQueryBuilder.
            /// </summary>
            private BaseBuilder.Member<SqlSubQuery> subQuery;
            public Builder(SfCopyIntoFromClause origin = null)
                :   base(origin)
            {
                if (origin != null)
                {
                    // Seeds the member with the origin's subquery, so an unchanged builder
                    // rebuilds the same child.
                    subQuery.Value = origin.SubQuery;
                }
            }
            public override int TypeId { get { return SfConstants.CopyIntoFromClause; } }
            public SqlSubQuery SubQuery
            {
                get { return subQuery.Value; }
                // A null value is rejected immediately with ArgumentNullException rather than at
                // build time.
                set { subQuery.SetValue(value ?? throw new ArgumentNullException("value", "SubQuery value can't be null."), this); }
            }
            public TBuilder GetSubQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSubQuery where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member by reference to GetBuilder, so the child builder obtained
                // through the factory is bound to this slot.
                return GetBuilder(factory, ref subQuery);
            }
            public void SetSubQueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSubQuery
            {
                subQuery.SetBuilder(builder, this);
            }
            public MemberProxy<SqlSubQuery> GetSubQuerySlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes this
                // builder's subQuery member directly.
                return CreateMemberProxy<Builder, SqlSubQuery>(this, builder => ref builder.subQuery);
            }

            protected override SfCopyIntoFromClause BuildImpl()
            {
                try
                {
                    // Unlike the other builders in this document, this one does not call
                    // Origin.Copy when it has an origin. It always creates the node through SfEmit
                    // from GetValue, and any ArgumentNullException becomes the missing-member
                    // exception.
                    return SfEmit.Instance.CopyIntoFromClause(subQuery.GetValue());
                }
                catch (ArgumentNullException x) { throw GetMissingMemberException(x); }
            }
        }
    }
}
