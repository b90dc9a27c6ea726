/*
 * An immutable syntax-tree node for a Hive SHOW PARTITIONS statement. It holds three required
 * members (two keywords and a table name) and four optional clauses: partition, WHERE, ORDER BY
 * and LIMIT. The node exposes its children as seven indexed slots in statement order. It can be
 * copied, rewritten through a replacer context, and serialized in that same fixed order. The
 * nested Builder gathers members, either starting fresh or seeded from an existing node. It then
 * produces a node through HvEmit, or through Copy when it has an origin.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>
    /// Represents show partitions in Hive.
    /// </summary>
    [GrammarElement("SHOW PARTITIONS", true, false)]
    [Category("DDL", true, false)]
    public class HvShowPartitions
        : HvCompound, ISqlQuery
    {


        /// <summary>
        /// The SHOW keyword. The validating constructors reject null here, but the unvalidated and
        /// error-node constructors can leave it null.
        /// </summary>
        public readonly SqlKeyword Show;

        public readonly SqlKeyword Partitions;

        public readonly SqlName Name;

        /// <summary>
        /// The optional clauses are wrapped in Option. An absent clause is a valid state, unlike
        /// the three keyword and name members above.
        /// </summary>
        public readonly Option<HvPartitionClause> PartitionClause;

        public readonly Option<SqlWhereClause> WhereClause;

        public readonly Option<SqlOrderBy> OrderBy;

        public readonly Option<SqlLimitClause> LimitClause;

        public const string NodeName = "ShowPartitions";

        #region
        
        /// <summary>
        /// MemberValidation runs inside the chained-constructor argument, so the null checks happen
        /// before the base constructor executes. It either throws or returns true, so show is
        /// always passed through unchanged. The trailing 0 only selects the unvalidated overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvShowPartitions(SqlKeyword show, SqlKeyword partitions, SqlName name, Option<HvPartitionClause> partitionClause, Option<SqlWhereClause> whereClause, Option<SqlOrderBy> orderBy, Option<SqlLimitClause> limitClause)
            : this(MemberValidation(show, partitions, name) ? show : null, partitions, name, partitionClause, whereClause, orderBy, limitClause, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword show, SqlKeyword partitions, SqlName name)
        {
            // The checks run in member order, and only the first null one is reported. For
            // example, a non-null show with a null partitions and a null name throws with the
            // parameter name "Partitions".
            var nullness = show is null ? nameof(Show) : partitions is null ? nameof(Partitions) : name is null ? nameof(Name) : null;
            if (nullness is { }) { throw new ArgumentNullException(nullness, "HvShowPartitions must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Assigns the members without any null checks. The Serializer's CreateObject reaches this
        /// overload through the trailing 0 argument, so deserialized nodes skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvShowPartitions(SqlKeyword show, SqlKeyword partitions, SqlName name, Option<HvPartitionClause> partitionClause, Option<SqlWhereClause> whereClause, Option<SqlOrderBy> orderBy, Option<SqlLimitClause> limitClause, int @__filler)
            : base(0)
        {
                            Show = show;
            Partitions = partitions;
            Name = name;
            PartitionClause = partitionClause;
            WhereClause = whereClause;
            OrderBy = orderBy;
            LimitClause = limitClause;
        }

        /// <summary>
        /// Same validation as the first internal constructor, but it forwards source location
        /// information to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        #pragma warning disable CS3001
        internal HvShowPartitions(SqlKeyword show, SqlKeyword partitions, SqlName name, Option<HvPartitionClause> partitionClause, Option<SqlWhereClause> whereClause, Option<SqlOrderBy> orderBy, Option<SqlLimitClause> limitClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(show, partitions, name) ? show : null, partitions, name, partitionClause, whereClause, orderBy, limitClause)
        { } 
        #pragma warning restore CS3001

        /// <summary>
        /// The second base argument is the error flag, as the isError overload below shows. Here it
        /// is false, because this path builds a well-formed node with members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvShowPartitions(ref LocationInfo locationInfo, SqlKeyword show, SqlKeyword partitions, SqlName name, Option<HvPartitionClause> partitionClause, Option<SqlWhereClause> whereClause, Option<SqlOrderBy> orderBy, Option<SqlLimitClause> limitClause)
            : base(ref locationInfo, false)
        {
            Show = show;
            Partitions = partitions;
            Name = name;
            PartitionClause = partitionClause;
            WhereClause = whereClause;
            OrderBy = orderBy;
            LimitClause = limitClause;
        }

        /// <summary>
        /// Leaves every member unassigned, so Show, Partitions and Name stay null. Callers must not
        /// expect the required members on such a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvShowPartitions(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Used by NodeFactory to make an error node from raw text. No members are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvShowPartitions(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Passes true as the error flag. NodeFactory uses this overload to create an error node
        /// from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvShowPartitions(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        /// <summary>
        /// Builds from a PlainAtom through the base, with all members left unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvShowPartitions(PlainAtom node)
            : base(node) { }
        #endregion

        /// <summary>
        /// The type identifier shared with Builder.TypeId, so a node and its builder report the
        /// same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => HvConstants.ShowPartitions;

        /// <summary>
        /// Maps a slot index to a child in statement order. Slots 0 to 2 fill directly from the
        /// required members. Slots 3 to 6 delegate to Option.Fill, which deals with an absent
        /// clause. Any other index, including negative ones, throws ArgumentException. These
        /// indexes must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch {
                0 => slot.Fill(Show)
                , 1 => slot.Fill(Partitions)
                , 2 => slot.Fill(Name)
                , 3 => PartitionClause.Fill(ref slot)
                , 4 => WhereClause.Fill(ref slot)
                , 5 => OrderBy.Fill(ref slot)
                , 6 => LimitClause.Fill(ref slot)
                , _ => throw new ArgumentException("Index out of bounds")
            };
        }

        /// <summary>
        /// Must equal the number of indexes GetSlot accepts (0 through 6).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;




        #region
        /// <summary>
        /// Cached after the first read of the Factory property.
        /// </summary>
        private static HvShowPartitions.NodeFactory? factory;

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723729552359L;

        [ExcludeFromCodeCoverage]
        public static Factory<HvShowPartitions, HvShowPartitions.Builder> Factory => factory ?? (factory = new HvShowPartitions.NodeFactory());

        /// <summary>
        /// A null argument keeps the current member. The Option parameters are nullable, so the
        /// caller can tell "keep" (null) apart from "clear" (an Option holding no value). Show and
        /// Partitions are always taken from this node. For example, Copy(orderBy: an empty Option)
        /// returns a node identical except that it has no ORDER BY.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvShowPartitions Copy(
            SqlName? name = null,
            Option<HvPartitionClause>? partitionClause = null,
            Option<SqlWhereClause>? whereClause = null,
            Option<SqlOrderBy>? orderBy = null,
            Option<SqlLimitClause>? limitClause = null,
            ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // Each optional clause falls back to this node's value only when its nullable argument
            // has no value.
            var output = HvEmit.Instance.CreateShowPartitions(Show, Partitions, name ?? Name, partitionClause.HasValue ? partitionClause.Value : PartitionClause, whereClause.HasValue ? whereClause.Value : WhereClause, orderBy.HasValue ? orderBy.Value : OrderBy, limitClause.HasValue ? limitClause.Value : LimitClause);
            // Registers the new node as a copy of this one, using the optional token source.
            base.TrackCopy(output, trackerTokenSource);
            return output;
        }

        /// <summary>
        /// Passes every child, including both keywords, through ctx.Apply, then rebuilds the node
        /// from the results. Unlike Copy, this lets a replacement reach Show and Partitions too.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
            HvEmit.Instance.CreateShowPartitions(
                ctx.Apply<SqlKeyword>(Show),
                ctx.Apply<SqlKeyword>(Partitions),
                ctx.Apply<SqlName>(Name),
                ctx.Apply<HvPartitionClause>(PartitionClause),
                ctx.Apply<SqlWhereClause>(WhereClause),
                ctx.Apply<SqlOrderBy>(OrderBy),
                ctx.Apply<SqlLimitClause>(LimitClause)
        );

        /// <summary>
        /// Serves the static Factory property. It creates error nodes from a location or from text,
        /// and creates builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<HvShowPartitions, HvShowPartitions.Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override HvShowPartitions CreateErrorNode(ref LocationInfo location) => new HvShowPartitions(ref location);

            [ExcludeFromCodeCoverage]
            protected override HvShowPartitions CreateErrorNode(Sequence<PlainAtom> text) => new HvShowPartitions(text);

            [ExcludeFromCodeCoverage]
            public override HvShowPartitions.Builder CreateBuilder(HvShowPartitions node) => new HvShowPartitions.Builder(node);
        }

        /// <summary>
        /// Exported as an ISerializerDelegate through System.ComponentModel.Composition, so it can
        /// be discovered through composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal sealed class Serializer
            : Zenletia.Common.AST.Compound.CompoundSerializer<HvShowPartitions>
        {
            [ExcludeFromCodeCoverage]
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the required members first and then the four options. CreateObject must read
            /// them back in exactly this order, or members would be cast to the wrong types.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(HvShowPartitions node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Show);
                ctx.Write(node.Partitions);
                ctx.Write(node.Name);
                node.PartitionClause.Serialize(ctx);
                node.WhereClause.Serialize(ctx);
                node.OrderBy.Serialize(ctx);
                node.LimitClause.Serialize(ctx);
            }

            /// <summary>
            /// Reads in the same order WriteChildren wrote. It builds through the unvalidated
            /// constructor, so a stream holding nulls produces a node with null required members
            /// instead of throwing.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override HvShowPartitions CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
                => new HvShowPartitions((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlName) ctx.Read(), Option<HvPartitionClause>.Read(ctx), Option<SqlWhereClause>.Read(ctx), Option<SqlOrderBy>.Read(ctx), Option<SqlLimitClause>.Read(ctx), 0);
        }
        #endregion


        #region Builder
        /// <summary>
        /// Collects members for a new or modified node. It holds no fields for Show or Partitions:
        /// a copy reuses the origin's keywords, and a fresh build leaves them to
        /// HvEmit.ShowPartitions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<HvShowPartitions>
        {
            #region Builder members
            /// <summary>
            /// Each member holds either a direct value or a nested builder. BuildImpl prefers the
            /// builder's result when one is set.
            /// </summary>
            private BaseBuilder.Member<SqlName> name = default!;
            private BaseBuilder.Member<HvPartitionClause> partitionClause = default!;
            private BaseBuilder.Member<SqlWhereClause> whereClause = default!;
            private BaseBuilder.Member<SqlOrderBy> orderBy = default!;
            private BaseBuilder.Member<SqlLimitClause> limitClause = default!;
            #endregion

            /// <summary>
            /// With an origin, copies Name unconditionally but copies each optional clause only
            /// when present. Absent clauses keep their default member state.
            /// </summary>
            public Builder(HvShowPartitions? origin = null) : base(origin)
            {
                if ((object?) origin is not { })
                    return;

                name.Value = origin.Name;
                if (origin.PartitionClause.HasValue)
                    partitionClause.Value = origin.PartitionClause.Value;
                if (origin.WhereClause.HasValue)
                    whereClause.Value = origin.WhereClause.Value;
                if (origin.OrderBy.HasValue)
                    orderBy.Value = origin.OrderBy.Value;
                if (origin.LimitClause.HasValue)
                    limitClause.Value = origin.LimitClause.Value;
            }

            public override int TypeId => HvConstants.ShowPartitions;

            public SqlName Name
            {
                [ExcludeFromCodeCoverage]
                set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
                [ExcludeFromCodeCoverage]
                get => name.Value;
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref name);

            [ExcludeFromCodeCoverage]
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
                => name.SetBuilder(builder, this);

            /// <summary>
            /// Returns a proxy bound by reference to the name member field, so writes through it
            /// land in this builder.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
                => CreateMemberProxy(this, b => ref b.name);

            public HvPartitionClause PartitionClause
            {
                [ExcludeFromCodeCoverage]
                set => partitionClause.SetValue(value, this);
                [ExcludeFromCodeCoverage]
                get => partitionClause.Value;
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetPartitionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvPartitionClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref partitionClause);

            [ExcludeFromCodeCoverage]
            public HvPartitionClause.Builder GetPartitionClauseBuilder()
                => GetPartitionClauseBuilder(HvPartitionClause.Factory);

            [ExcludeFromCodeCoverage]
            public void SetPartitionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvPartitionClause
                => partitionClause.SetBuilder(builder, this);

            public MemberProxy<HvPartitionClause> GetPartitionClauseSlot()
                => CreateMemberProxy(this, b => ref b.partitionClause);

            public SqlWhereClause WhereClause
            {
                [ExcludeFromCodeCoverage]
                set => whereClause.SetValue(value, this);
                [ExcludeFromCodeCoverage]
                get => whereClause.Value;
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetWhereClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWhereClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref whereClause);

            [ExcludeFromCodeCoverage]
            public void SetWhereClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWhereClause
                => whereClause.SetBuilder(builder, this);

            public MemberProxy<SqlWhereClause> GetWhereClauseSlot()
                => CreateMemberProxy(this, b => ref b.whereClause);

            public SqlOrderBy OrderBy
            {
                [ExcludeFromCodeCoverage]
                set => orderBy.SetValue(value, this);
                [ExcludeFromCodeCoverage]
                get => orderBy.Value;
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOrderBy where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref orderBy);

            [ExcludeFromCodeCoverage]
            public SqlOrderBy.Builder GetOrderByBuilder()
                => GetOrderByBuilder(SqlOrderBy.Factory);

            [ExcludeFromCodeCoverage]
            public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrderBy
                => orderBy.SetBuilder(builder, this);

            public MemberProxy<SqlOrderBy> GetOrderBySlot()
                => CreateMemberProxy(this, b => ref b.orderBy);

            public SqlLimitClause LimitClause
            {
                [ExcludeFromCodeCoverage]
                set => limitClause.SetValue(value, this);
                [ExcludeFromCodeCoverage]
                get => limitClause.Value;
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetLimitClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLimitClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref limitClause);

            [ExcludeFromCodeCoverage]
            public void SetLimitClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLimitClause
                => limitClause.SetBuilder(builder, this);

            public MemberProxy<SqlLimitClause> GetLimitClauseSlot()
                => CreateMemberProxy(this, b => ref b.limitClause);

            [ExcludeFromCodeCoverage]
            protected override HvShowPartitions BuildImpl()
            {
                // With an origin, the build goes through Copy. A null from name.GetValue() then
                // keeps the origin's Name, because of the ?? in Copy. Each optional clause uses a
                // nested builder's output when one exists, otherwise the stored value, wrapped in
                // Option.New.
                if (base.Origin is { })
                    return base.Origin.Copy(
                        name.GetValue(),
                        Option.New(partitionClause.Builder?.Build() ?? partitionClause.Value),
                        Option.New(whereClause.Builder?.Build() ?? whereClause.Value),
                        Option.New(orderBy.Builder?.Build() ?? orderBy.Value),
                        Option.New(limitClause.Builder?.Build() ?? limitClause.Value),
                        CopyTrackerToken
                    );

                // Without an origin, the node is created from scratch along with the collected
                // Comments.
                try
                {
                    return HvEmit.Instance.ShowPartitions(
                        name.GetValue(),
                        partitionClause.Builder?.Build() ?? partitionClause.Value,
                        whereClause.Builder?.Build() ?? whereClause.Value,
                        orderBy.Builder?.Build() ?? orderBy.Value,
                        limitClause.Builder?.Build() ?? limitClause.Value,
                        Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                    // Turns a null-argument failure from HvEmit into the builder's missing-member
                    // exception, for example when Name was never set.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion
    }
}
