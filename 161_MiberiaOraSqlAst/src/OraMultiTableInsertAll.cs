/*
 * Represents one multi-table "insert all" node with three child slots: a required keyword, a
 * required sequence of insert-into bodies and an optional subquery. Public construction passes
 * null checks before fields are set, while the filler and error constructors skip them for
 * deserialization and error recovery. Readers walk children through GetSlot, and Copy, Replace and
 * the Builder produce new nodes instead of mutating this one. Serializer writes the three children
 * in the same order that CreateObject reads them back.
 */
using static Miberia.Ora.Sql.Ast.OraConstants;

#pragma warning disable
namespace Miberia.Ora.Sql.Ast
{
    public class OraMultiTableInsertAll : OraMutiTableInsertValue
    {
        /// <summary>
        /// Required: both validating constructors throw ArgumentNullException when it is null.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword All;

        /// <summary>
        /// Required like All, but it is the only list-valued child and the Builder can rebuild it
        /// item by item.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlInsertIntoBody> MultiInsert;

        /// <summary>
        /// An Option, so an absent subquery is an empty Option rather than null, and it is never
        /// checked by MemberValidation.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlSubQuery> SubQuery;

        public const string NodeName = "MultiTableInsertAll";

        /// <summary>
        /// Created on first read of Factory and then reused.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723780182726L;

        /// <summary>
        /// Validation runs inside the constructor initializer, before the base constructor;
        /// MemberValidation either throws or returns true, so the conditional always passes all
        /// through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraMultiTableInsertAll(Miberia.AnsiSql.AST.SqlKeyword all, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlInsertIntoBody> multiInsert, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlSubQuery> subQuery)
            : this(MemberValidation(all, multiInsert) ? all : null, multiInsert, subQuery, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword all, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlInsertIntoBody> multiInsert)
        {
            // All is checked first, so when both members are null the exception names "All".
            string memberName = all == null ? "All" : multiInsert == null ? "MultiInsert" : null;

            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "OraMultiTableInsertAll must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Sets fields without validation; the trailing int only separates this signature from the
        /// validating internal one, and CreateObject calls it with 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMultiTableInsertAll(Miberia.AnsiSql.AST.SqlKeyword all, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlInsertIntoBody> multiInsert, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlSubQuery> subQuery, int __filler)
            : base(0)
        {
            this.All = all;
            this.MultiInsert = multiInsert;
            this.SubQuery = subQuery;
        }

        /// <summary>
        /// Same validation as the first constructor, but it also records source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraMultiTableInsertAll(Miberia.AnsiSql.AST.SqlKeyword all, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlInsertIntoBody> multiInsert, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlSubQuery> subQuery, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(all, multiInsert) ? all : null, multiInsert, subQuery)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMultiTableInsertAll(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword all, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlInsertIntoBody> multiInsert, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlSubQuery> subQuery)
            : base(ref locationInfo, false)
        {
            this.All = all;
            this.MultiInsert = multiInsert;
            this.SubQuery = subQuery;
        }

        /// <summary>
        /// Leaves All, MultiInsert and SubQuery at their defaults, so code reading error nodes must
        /// not assume they are set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMultiTableInsertAll(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node made from raw text; its members stay unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraMultiTableInsertAll(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory for error nodes, passing isError true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraMultiTableInsertAll(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMultiTableInsertAll(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        { get { return MultiTableInsertAll; } }

        /// <summary>
        /// Indexes 0, 1 and 2 map to All, MultiInsert and SubQuery; any other index throws, so
        /// SlotCount must stay at 3.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(All);
                case 1: return this.MultiInsert.Fill(ref slot);
                case 2: return this.SubQuery.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        { get { return 3; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Zenletia.Common.AST.Factory<OraMultiTableInsertAll, Builder> Factory
        { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null argument keeps the current value; subQuery is a nullable Option so that null
        /// means keep while an empty Option clears it. All cannot be changed here. For example,
        /// Copy(subQuery: empty) keeps All and MultiInsert and drops the subquery.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraMultiTableInsertAll Copy(
            Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlInsertIntoBody> multiInsert = null,
            Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlSubQuery>? subQuery = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var copy = OraEmit.Instance.CreateMultiTableInsertAll(All, multiInsert ?? MultiInsert, subQuery.HasValue ? subQuery.Value : SubQuery);
            // Links the copy to this node through the optional token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer context to every child, including All, and builds a new node
            // from the results.
            return OraEmit.Instance.CreateMultiTableInsertAll(ctx.Apply(All), ctx.Apply(this.MultiInsert), ctx.Apply(this.SubQuery));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<OraMultiTableInsertAll, Builder>
        {
            protected override OraMultiTableInsertAll CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OraMultiTableInsertAll(ref location);
            }

            protected override OraMultiTableInsertAll CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraMultiTableInsertAll(text);
            }

            public override Builder CreateBuilder(OraMultiTableInsertAll node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraMultiTableInsertAll>
        {
            public override long Key
            { get { return uniqueKey; } }

            /// <summary>
            /// The write order of All, MultiInsert, then SubQuery must match the read order in
            /// CreateObject, or deserialized children land in the wrong members.
            /// </summary>
            protected override void WriteChildren(OraMultiTableInsertAll node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.All);
                node.MultiInsert.Serialize(ctx);
                node.SubQuery.Serialize(ctx);
            }

            protected override OraMultiTableInsertAll CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Goes through the unvalidated filler constructor, so a stream with a null keyword
                // is not rejected here.
                return new OraMultiTableInsertAll((Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlInsertIntoBody>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlSubQuery>.Read(ctx), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<OraMultiTableInsertAll>
        {
            /// <summary>
            /// Holds the sequence until MultiInsertBuilder is first requested; from then on
            /// BuildImpl prefers the builder's result.
            /// </summary>
            Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlInsertIntoBody> multiInsert;

            Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlInsertIntoBody> multiInsertBuilder;

            Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlSubQuery> subQuery;

            public Builder(OraMultiTableInsertAll origin = null)
                : base(origin)
            {
                // Seeds the builder from an existing node; the subquery is copied only when the
                // node has one.
                if (origin != null)
                {
                    this.multiInsert = origin.MultiInsert;
                    if (origin.SubQuery.HasValue)
                    {
                        subQuery.Value = origin.SubQuery.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return MultiTableInsertAll; }
            }

            public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlInsertIntoBody> MultiInsertBuilder
            {
                // Created on demand from the current multiInsert value.
                get { return multiInsertBuilder ?? (multiInsertBuilder = CreateSequenceBuilder(multiInsert)); }
            }

            public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlInsertIntoBody> MultiInsert
            {
                get { return multiInsert; }
                set
                {
                    // Marks the builder modified and drops any item builder, so the next build
                    // uses this new sequence instead of stale edits.
                    multiInsert = value;
                    SetModified();
                    multiInsertBuilder = null;
                }
            }

            public Miberia.AnsiSql.AST.SqlSubQuery SubQuery
            {
                get { return subQuery.Value; }
                // Stored through the member helper with this builder passed in.
                set { subQuery.SetValue(value, this); }
            }

            public TBuilder GetSubQueryBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : Miberia.AnsiSql.AST.SqlSubQuery
                    where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            { return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder) this).GetBuilder<Miberia.AnsiSql.AST.SqlSubQuery, TNode, TBuilder>(factory, ref subQuery); }

            public void SetSubQueryBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                    where TNode : Miberia.AnsiSql.AST.SqlSubQuery
            { subQuery.SetBuilder(builder, this); }

            /// <summary>
            /// Gives out a proxy bound by reference to the subQuery member field.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlSubQuery> GetSubQuerySlot()
            { return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlSubQuery>(this, _ => ref _.subQuery); }

            /// <summary>
            /// In both branches a pending sub-builder's result wins over the stored value for
            /// MultiInsert and SubQuery.
            /// </summary>
            protected override OraMultiTableInsertAll BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, Copy reuses its All keyword and records the copy with this
                    // builder's tracker token.
                    return Origin.Copy(multiInsertBuilder?.Build() ?? multiInsert, Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlSubQuery>(((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlSubQuery>) subQuery.Builder)?.Build() ?? subQuery.Value), CopyTrackerToken);
                }

                // Without an origin, a new node is emitted from the members and Comments, and a
                // missing required member's ArgumentNullException is turned into the builder's
                // missing-member exception.
                try
                { return OraEmit.Instance.MultiTableInsertAll(multiInsertBuilder?.Build() ?? multiInsert, ((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlSubQuery>) subQuery.Builder)?.Build() ?? subQuery.Value, Comments); }
                catch (System.ArgumentNullException e)
                { throw GetMissingMemberException(e); }
            }
        }
    }
}
