/*
 * Represents an "as" clause whose body is a select, holding the As keyword and an SfDcmSelect
 * query. The internal constructors validate that both members are non-null before assigning them,
 * while the protected ones skip the check for deserialization and error nodes. GetSlot,
 * WriteChildren, CreateObject and the constructors use the same order: keyword first, then query.
 * Copy and Replace make new nodes through SfEmit.Instance, and the nested Builder lets only the
 * query be edited.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
 

    /// <summary>
    /// This class maps the SQL: as select
    /// </summary>
    public class SfDcmAsQuery : SfDcmClause
    {
        /// As
        public readonly SqlKeyword Aas;

        /// Query
        public readonly SfDcmSelect Query;

        public const string NodeName = "DcmAsQuery";

        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key to tag serialized data written for this node type.
        /// </summary>
        private const long uniqueKey = 639300328274174347L;

        /// <summary>
        /// MemberValidation runs in the initializer, before any field is set. It returns true or
        /// throws, so aas always passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmAsQuery(SqlKeyword aas, SfDcmSelect query)
            : this(MemberValidation(aas, query) ? aas : null, query, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword aas, SfDcmSelect query)
        {
            // Aas is checked before Query, so if both are null the exception names "Aas". The
            // object casts force reference comparison.
            string n = (object)aas == null ? "Aas" : (object)query == null ? "Query" : null;
            if (n != null)
            {
                throw new ArgumentNullException(n, "SfDcmAsQuery must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The __filler argument only separates this unchecked overload from the validating one,
        /// and the Serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmAsQuery(SqlKeyword aas, SfDcmSelect query, int __filler)
            : base(0)
        {
            Aas = aas;
            Query = query;
        }

        [ExcludeFromCodeCoverage]
        internal SfDcmAsQuery(SqlKeyword aas, SfDcmSelect query, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(aas, query) ? aas : null, query)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfDcmAsQuery(ref LocationInfo locationInfo, SqlKeyword aas, SfDcmSelect query)
            : base(ref locationInfo, false)
        {
            Aas = aas;
            Query = query;
        }

        [ExcludeFromCodeCoverage]
        protected SfDcmAsQuery(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, leaving Aas and Query unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDcmAsQuery(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, with true as isError and both members unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDcmAsQuery(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfDcmAsQuery(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SfConstants.DcmAsQuery; }
        }

        /// <summary>
        /// Index 0 gives the keyword as an atom and index 1 gives the query as a compound. Any
        /// other index throws, matching SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)Aas);
            }
            if (index == 1)
            {
                return slot.Fill((ICompound)Query);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SfDcmAsQuery, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null query keeps the current Query. The As keyword is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDcmAsQuery Copy(SfDcmSelect query = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SfDcmAsQuery n = SfEmit.Instance.CreateDcmAsQuery(Aas, query ?? Query);
            TrackCopy(n, trackerTokenSource);
            return n;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, the keyword is also passed through the replacer context.
            return SfEmit.Instance.CreateDcmAsQuery(ctx.Apply<SqlKeyword>(Aas), ctx.Apply<SfDcmSelect>(Query));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfDcmAsQuery, Builder>
        {
            protected override SfDcmAsQuery CreateErrorNode(ref LocationInfo location)
            {
                return new SfDcmAsQuery(ref location);
            }

            protected override SfDcmAsQuery CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDcmAsQuery(text);
            }

            public override Builder CreateBuilder(SfDcmAsQuery node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfDcmAsQuery>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Must stay in the same order as the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(SfDcmAsQuery node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Aas);
                ctx.Write<SfDcmSelect>(node.Query);
            }

            protected override SfDcmAsQuery CreateObject(SerializerContext ctx)
            {
                // The final 0 selects the unchecked constructor, so deserialized nodes are not
                // validated.
                return new SfDcmAsQuery((SqlKeyword)ctx.Read(), (SfDcmSelect)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDcmAsQuery>
        {
            /// <summary>
            /// Can hold either a query value or a child builder for it.
            /// </summary>
            private BaseBuilder.Member<SfDcmSelect> query;

            public Builder(SfDcmAsQuery origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    query.Value = origin.Query;
                }
            }

            public override int TypeId
            {
                get { return SfConstants.DcmAsQuery; }
            }

            public SfDcmSelect Query
            {
                get { return query.Value; }
                // The query is required, so null is rejected as soon as it is set.
                set { query.SetValue(value ?? throw new ArgumentNullException("value", "Query value can't be null."), this); }
            }

            public TBuilder GetQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SfDcmSelect
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SfDcmSelect, TNode, TBuilder>(factory, ref query);
            }

            /// <summary>
            /// Shortcut that uses SfDcmSelect's own factory and builder types.
            /// </summary>
            public SfDcmSelect.Builder GetQueryBuilder()
            {
                return GetQueryBuilder<SfDcmSelect, SfDcmSelect.Builder>(SfDcmSelect.Factory);
            }

            public void SetQueryBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SfDcmSelect
            {
                query.SetBuilder((IAstBuilder<SfDcmSelect>)builder, this);
            }

            public MemberProxy<SfDcmSelect> GetQuerySlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SfDcmSelect>(this, new BaseBuilder.MemberAccessor<SfDcmSelect, Builder>(builder => ref builder.query));
            }

            /// <summary>
            /// A pending child builder is preferred over the stored value. If both are null, Copy
            /// gets null and keeps the origin's Query, so the result is an unchanged query rather
            /// than an error.
            /// </summary>
            protected override SfDcmAsQuery BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(((IBuilder<SfDcmSelect>)query.Builder)?.Build() ?? query.Value, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a new node is emitted along with the Comments. Any
                    // ArgumentNullException is rethrown through GetMissingMemberException.
                    return SfEmit.Instance.DcmAsQuery(((IBuilder<SfDcmSelect>)query.Builder)?.Build() ?? query.Value, Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
