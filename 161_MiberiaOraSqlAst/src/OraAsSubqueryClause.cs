/*
 * Represents an Oracle "AS subquery" clause of a table definition as an immutable syntax-tree node
 * that extends the ANSI clause (column list, AS keyword, subquery, data-filling option) with six
 * optional Oracle-specific children. All ten children have one fixed order, and the After chain,
 * GetSlot, Replace, the serializer and the builder each repeat it, so reordering one means
 * reordering all. New nodes come from OraEmit.Instance, reached through Copy, Replace or the
 * nested Builder. The Builder holds mutable member slots and turns them back into a node in
 * BuildImpl. The nested Serializer writes and reads children in slot order, and NodeFactory
 * supplies error nodes and builders for the shared Factory property.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// The base class holds the required TableSubquery and the optional ColumnNameList, Aas and
    /// WithOrWithoutData. This class adds the six Oracle options as fields and routes construction,
    /// slots, copying and serialization over all ten children.
    /// </summary>
    public class OraAsSubqueryClause : SqlAsSubqueryClause
    {
        /// <summary>
        /// Each After attribute places its field behind the one it names, starting from the
        /// inherited ColumnNameList. This gives the order ColumnNameList, BlockchainClause,
        /// DefaultCollation, OnCommitDefinition, OnCommitRows, UsageQueue, Properties, which
        /// GetSlot repeats as indexes 0 to 6.
        /// </summary>
        [After("ColumnNameList")] public readonly Option<OraBlockchainTableClause> BlockchainClause;

        [After("BlockchainClause")] public readonly Option<OraRelationalTableDefaultCollation> DefaultCollation;

        [After("DefaultCollation")] public readonly Option<OraTableOnCommitDefinition> OnCommitDefinition;

        [After("OnCommitDefinition")] public readonly Option<OraTableOnCommitRows> OnCommitRows;

        [After("OnCommitRows")] public readonly Option<OraUsageQueue> UsageQueue;

        /// <summary>
        /// Last Oracle field, slot 6; the inherited Aas keyword follows in slot 7.
        /// </summary>
        [After("UsageQueue")] public readonly Option<OraPhysicalAndTableProperties> Properties;

        ///<summary>OraAsSubqueryClause.NodeName</summary>
        public const string NodeName = "AsSubqueryClause";

        /// <summary>
        /// Holds the value the static constructor copies from OraLanguageServices.InitToken; every
        /// instance constructor reads it and discards the result.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// Cached NodeFactory, created on the first read of the Factory property.
        /// </summary>
        private static OraAsSubqueryClause.NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key as the key of this node type's exported serializer delegate.
        /// </summary>
        private const long uniqueKey = 639276723778623448L;

        /// <summary>
        /// Throws ArgumentNullException named TableSubquery when the subquery is null, otherwise
        /// returns true. Callers put it in a ternary inside the this(...) chain so the check runs
        /// before any base constructor. Because it either throws or returns true, the ternary
        /// always passes columnNameList through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlSubQuery tableSubquery)
        {
            string name = tableSubquery != null ? null : "TableSubquery";
            if (name != null)
                throw new ArgumentNullException(name, "OraAsSubqueryClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Validating entry point without location: checks tableSubquery, then forwards to the
        /// filler overload. Example: passing null for tableSubquery throws before the base class
        /// receives any argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAsSubqueryClause(Option<SqlColumnNameList> columnNameList, Option<OraBlockchainTableClause> blockchainClause, Option<OraRelationalTableDefaultCollation> defaultCollation, Option<OraTableOnCommitDefinition> onCommitDefinition, Option<OraTableOnCommitRows> onCommitRows, Option<OraUsageQueue> usageQueue, Option<OraPhysicalAndTableProperties> properties, Option<SqlKeyword> aas, SqlSubQuery tableSubquery, Option<SqlDataFillingOption> withOrWithoutData) : this(MemberValidation(tableSubquery) ? columnNameList : default, blockchainClause, defaultCollation, onCommitDefinition, onCommitRows, usageQueue, properties, aas, tableSubquery, withOrWithoutData, 0) { }

        /// <summary>
        /// Same as the previous constructor but carries source location; after the same null check
        /// it forwards to the location-taking protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAsSubqueryClause(Option<SqlColumnNameList> columnNameList, Option<OraBlockchainTableClause> blockchainClause, Option<OraRelationalTableDefaultCollation> defaultCollation, Option<OraTableOnCommitDefinition> onCommitDefinition, Option<OraTableOnCommitRows> onCommitRows, Option<OraUsageQueue> usageQueue, Option<OraPhysicalAndTableProperties> properties, Option<SqlKeyword> aas, SqlSubQuery tableSubquery, Option<SqlDataFillingOption> withOrWithoutData, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tableSubquery) ? columnNameList : default, blockchainClause, defaultCollation, onCommitDefinition, onCommitRows, usageQueue, properties, aas, tableSubquery, withOrWithoutData) { }

        /// <summary>
        /// The trailing int only separates this overload from the internal one with the same
        /// parameter list; it is never read, and base receives 0 the same way.
        /// Serializer.CreateObject calls this overload, so values read from a stream reach the
        /// fields without MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAsSubqueryClause(Option<SqlColumnNameList> columnNameList, Option<OraBlockchainTableClause> blockchainClause, Option<OraRelationalTableDefaultCollation> defaultCollation, Option<OraTableOnCommitDefinition> onCommitDefinition, Option<OraTableOnCommitRows> onCommitRows, Option<OraUsageQueue> usageQueue, Option<OraPhysicalAndTableProperties> properties, Option<SqlKeyword> aas, SqlSubQuery tableSubquery, Option<SqlDataFillingOption> withOrWithoutData, int __filler)
          : base(columnNameList, aas, tableSubquery, withOrWithoutData, 0)
        {
            // Touches the static field; the value is discarded and nothing is stored on the
            // instance.
            _ = InitToken;
            this.BlockchainClause = blockchainClause;
            this.DefaultCollation = defaultCollation;
            this.OnCommitDefinition = onCommitDefinition;
            this.OnCommitRows = onCommitRows;
            this.UsageQueue = usageQueue;
            this.Properties = properties;
        }

        /// <summary>
        /// Location-carrying counterpart of the filler constructor; assigns the same six Oracle
        /// fields after base has stored the location and the ANSI children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAsSubqueryClause(ref LocationInfo locationInfo, Option<SqlColumnNameList> columnNameList, Option<OraBlockchainTableClause> blockchainClause, Option<OraRelationalTableDefaultCollation> defaultCollation, Option<OraTableOnCommitDefinition> onCommitDefinition, Option<OraTableOnCommitRows> onCommitRows, Option<OraUsageQueue> usageQueue, Option<OraPhysicalAndTableProperties> properties, Option<SqlKeyword> aas, SqlSubQuery tableSubquery, Option<SqlDataFillingOption> withOrWithoutData)
          : base(ref locationInfo, columnNameList, aas, tableSubquery, withOrWithoutData)
        {
            _ = InitToken;
            this.BlockchainClause = blockchainClause;
            this.DefaultCollation = defaultCollation;
            this.OnCommitDefinition = onCommitDefinition;
            this.OnCommitRows = onCommitRows;
            this.UsageQueue = usageQueue;
            this.Properties = properties;
        }

        /// <summary>
        /// Error-node constructor: base receives the isError flag, and the six Oracle fields stay
        /// at their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAsSubqueryClause(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from raw text atoms, leaving the Oracle fields at their defaults;
        /// NodeFactory's text overload of CreateErrorNode calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAsSubqueryClause(Sequence<PlainAtom> text)
          : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node from a location alone: it always passes isError as true to base.
        /// NodeFactory's location overload of CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAsSubqueryClause(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds from a single PlainAtom through base; the Oracle fields stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAsSubqueryClause(PlainAtom node)
          : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Same id that Builder.TypeId returns, both read from OraConstants.AsSubqueryClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.AsSubqueryClause;

        /// <summary>
        /// Maps a child index to its slot in the order 0 ColumnNameList through 9
        /// WithOrWithoutData. Optional children fill through their Option, which handles an absent
        /// child; the required TableSubquery fills directly as a compound. Example: index 7 gives
        /// the AS keyword slot, while index 10 or any negative index reaches the default case and
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return ColumnNameList.Fill(ref slot);
                case 1:
                    return BlockchainClause.Fill(ref slot);
                case 2:
                    return DefaultCollation.Fill(ref slot);
                case 3:
                    return OnCommitDefinition.Fill(ref slot);
                case 4:
                    return OnCommitRows.Fill(ref slot);
                case 5:
                    return UsageQueue.Fill(ref slot);
                case 6:
                    return Properties.Fill(ref slot);
                case 7:
                    return Aas.Fill(ref slot);
                case 8:
                    // TableSubquery is not an Option, so it is cast to ICompound and passed to
                    // slot.Fill itself.
                    return slot.Fill((ICompound) TableSubquery);
                case 9:
                    return WithOrWithoutData.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot: ten, covering indexes 0 to 9.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 10;

        /// <summary>
        /// Creates the NodeFactory on the first read and returns the cached instance afterwards;
        /// the null-coalescing assignment takes no lock.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraAsSubqueryClause, OraAsSubqueryClause.Builder> Factory => OraAsSubqueryClause.factory ?? (OraAsSubqueryClause.factory = new OraAsSubqueryClause.NodeFactory());

        /// <summary>
        /// A nullable parameter left null keeps the current child, while a supplied Option, even an
        /// empty one, replaces it. aas acts as a switch: null keeps Aas, true sets the AS keyword,
        /// false drops it. Example: Copy(aas: false) on a clause written with AS gives the same
        /// children with Aas empty. The new node is built by OraEmit and then passed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAsSubqueryClause Copy(Option<SqlColumnNameList>? columnNameList = null, Option<OraBlockchainTableClause>? blockchainClause = null, Option<OraRelationalTableDefaultCollation>? defaultCollation = null, Option<OraTableOnCommitDefinition>? onCommitDefinition = null, Option<OraTableOnCommitRows>? onCommitRows = null, Option<OraUsageQueue>? usageQueue = null, Option<OraPhysicalAndTableProperties>? properties = null, bool? aas = null, SqlSubQuery tableSubquery = null, Option<SqlDataFillingOption>? withOrWithoutData = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null tableSubquery falls back to the current TableSubquery.
            OraAsSubqueryClause clause = OraEmit.Instance.CreateAsSubqueryClause(columnNameList ?? ColumnNameList, blockchainClause ?? BlockchainClause, defaultCollation ?? DefaultCollation, onCommitDefinition ?? OnCommitDefinition, onCommitRows ?? OnCommitRows, usageQueue ?? UsageQueue, properties ?? Properties, aas.HasValue ? (aas.Value ? (Option<SqlKeyword>) (SqlKeyword) AnsiSql.AST.Keyword.Aas : (Option<SqlKeyword>) Option.Empty) : Aas, tableSubquery ?? TableSubquery, withOrWithoutData ?? WithOrWithoutData);
            // Runs after creation, so TrackCopy receives the finished copy together with
            // trackerTokenSource.
            this.TrackCopy(clause, trackerTokenSource);
            return clause;
        }

        /// <summary>
        /// Rebuilds through OraEmit.CreateAsSubqueryClause with ctx applied to every child in slot
        /// order, including the required TableSubquery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateAsSubqueryClause(ctx.Apply<SqlColumnNameList>(ColumnNameList), ctx.Apply<OraBlockchainTableClause>(BlockchainClause), ctx.Apply<OraRelationalTableDefaultCollation>(DefaultCollation), ctx.Apply<OraTableOnCommitDefinition>(OnCommitDefinition), ctx.Apply<OraTableOnCommitRows>(OnCommitRows), ctx.Apply<OraUsageQueue>(UsageQueue), ctx.Apply<OraPhysicalAndTableProperties>(Properties), ctx.Apply<SqlKeyword>(Aas), ctx.Apply<SqlSubQuery>(TableSubquery), ctx.Apply<SqlDataFillingOption>(WithOrWithoutData));
        }

        /// <summary>
        /// Ties the node to the Oracle language services instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        /// <summary>
        /// Runs once before the type is first used and reads OraLanguageServices.InitToken, so that
        /// type's static initialization happens before any node of this class is created.
        /// </summary>
        static OraAsSubqueryClause() => InitToken = OraLanguageServices.InitToken;

        /// <summary>
        /// Supplies error nodes and builders to the shared Factory; its location overload yields a
        /// node whose isError is true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAsSubqueryClause, OraAsSubqueryClause.Builder>
        {
            protected override OraAsSubqueryClause CreateErrorNode(ref LocationInfo location) => new OraAsSubqueryClause(ref location);

            protected override OraAsSubqueryClause CreateErrorNode(Sequence<PlainAtom> text) => new OraAsSubqueryClause(text);

            /// <summary>
            /// The builder starts from node's children and, when built, goes through Copy on that
            /// origin.
            /// </summary>
            public override OraAsSubqueryClause.Builder CreateBuilder(OraAsSubqueryClause node) => new OraAsSubqueryClause.Builder(node);
        }

        /// <summary>
        /// Exported as ISerializerDelegate through MEF composition, so a container can discover it
        /// by that contract type.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraAsSubqueryClause>
        {
            /// <summary>
            /// Ties this serializer to the node type through the class constant.
            /// </summary>
            public override long Key => OraAsSubqueryClause.uniqueKey;

            /// <summary>
            /// Writes the ten children in slot order, and CreateObject reads them back in exactly
            /// this order, so both lists must change together. Optional children serialize through
            /// their Option, while TableSubquery goes through ctx.Write.
            /// </summary>
            protected override void WriteChildren(OraAsSubqueryClause node, SerializerContext ctx)
            {
                node.ColumnNameList.Serialize(ctx);
                node.BlockchainClause.Serialize(ctx);
                node.DefaultCollation.Serialize(ctx);
                node.OnCommitDefinition.Serialize(ctx);
                node.OnCommitRows.Serialize(ctx);
                node.UsageQueue.Serialize(ctx);
                node.Properties.Serialize(ctx);
                node.Aas.Serialize(ctx);
                // Required child: written directly, not wrapped in an Option.
                ctx.Write<SqlSubQuery>(node.TableSubquery);
                node.WithOrWithoutData.Serialize(ctx);
            }

            /// <summary>
            /// Reads each Option and the subquery in the order WriteChildren wrote them, then
            /// passes the trailing 0 to choose the filler constructor.
            /// </summary>
            protected override OraAsSubqueryClause CreateObject(SerializerContext ctx)
            {
                // The cast to SqlSubQuery fails with InvalidCastException if the stream holds
                // another node type at this position.
                return new OraAsSubqueryClause(Option<SqlColumnNameList>.Read(ctx), Option<OraBlockchainTableClause>.Read(ctx), Option<OraRelationalTableDefaultCollation>.Read(ctx), Option<OraTableOnCommitDefinition>.Read(ctx), Option<OraTableOnCommitRows>.Read(ctx), Option<OraUsageQueue>.Read(ctx), Option<OraPhysicalAndTableProperties>.Read(ctx), Option<SqlKeyword>.Read(ctx), (SqlSubQuery) ctx.Read(), Option<SqlDataFillingOption>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAsSubqueryClause>
        {
            /// <summary>
            /// Each Member holds either a plain value or an attached nested builder for one child;
            /// aas below is kept as a bare bool? instead.
            /// </summary>
            private BaseBuilder.Member<SqlColumnNameList> columnNameList;
            private BaseBuilder.Member<OraBlockchainTableClause> blockchainClause;
            private BaseBuilder.Member<OraRelationalTableDefaultCollation> defaultCollation;
            private BaseBuilder.Member<OraTableOnCommitDefinition> onCommitDefinition;
            private BaseBuilder.Member<OraTableOnCommitRows> onCommitRows;
            private BaseBuilder.Member<OraUsageQueue> usageQueue;
            private BaseBuilder.Member<OraPhysicalAndTableProperties> properties;
            private bool? aas;
            private BaseBuilder.Member<SqlSubQuery> tableSubquery;
            private BaseBuilder.Member<SqlDataFillingOption> withOrWithoutData;

            /// <summary>
            /// Seeds the member slots from origin; with no origin every slot stays unset. Optional
            /// children are copied only when present.
            /// </summary>
            public Builder(OraAsSubqueryClause origin = null)
              : base(origin)
            {
                if (origin == null)
                    return;
                if (origin.ColumnNameList.HasValue)
                    this.columnNameList.Value = origin.ColumnNameList.Value;
                if (origin.BlockchainClause.HasValue)
                    this.blockchainClause.Value = origin.BlockchainClause.Value;
                if (origin.DefaultCollation.HasValue)
                    this.defaultCollation.Value = origin.DefaultCollation.Value;
                if (origin.OnCommitDefinition.HasValue)
                    this.onCommitDefinition.Value = origin.OnCommitDefinition.Value;
                if (origin.OnCommitRows.HasValue)
                    this.onCommitRows.Value = origin.OnCommitRows.Value;
                if (origin.UsageQueue.HasValue)
                    this.usageQueue.Value = origin.UsageQueue.Value;
                if (origin.Properties.HasValue)
                    this.properties.Value = origin.Properties.Value;
                // The assigned value is always true, since the branch runs only when Aas has a
                // value. An origin without AS leaves aas null, which Copy in BuildImpl reads as
                // keeping the origin's empty Aas.
                if (origin.Aas.HasValue)
                    this.aas = new bool?(origin.Aas.HasValue);
                // TableSubquery is required, so it is copied unconditionally.
                this.tableSubquery.Value = origin.TableSubquery;
                // Last member, so returning early when it is absent skips only its assignment.
                if (!origin.WithOrWithoutData.HasValue)
                    return;
                this.withOrWithoutData.Value = origin.WithOrWithoutData.Value;
            }

            public override int TypeId => OraConstants.AsSubqueryClause;

            /// <summary>
            /// Reads and writes go through the columnNameList Member, and the setter passes this
            /// builder to SetValue with the value. Every child property below follows the same
            /// pattern except Aas.
            /// </summary>
            public SqlColumnNameList ColumnNameList
            {
                get => this.columnNameList.Value;
                set => this.columnNameList.SetValue(value, this);
            }

            /// <summary>
            /// Obtains a nested builder for the column list from factory and keeps it in the same
            /// Member; BuildImpl prefers a nested builder's Build() result over the stored value.
            /// </summary>
            public TBuilder GetColumnNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlColumnNameList
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder) this).GetBuilder<SqlColumnNameList, TNode, TBuilder>(factory, ref this.columnNameList);
            }

            /// <summary>
            /// Shortcut that uses SqlColumnNameList's own Factory and Builder types.
            /// </summary>
            public SqlColumnNameList.Builder GetColumnNameListBuilder() => this.GetColumnNameListBuilder<SqlColumnNameList, SqlColumnNameList.Builder>(SqlColumnNameList.Factory);

            /// <summary>
            /// Attaches an existing builder to the slot instead of a value.
            /// </summary>
            public void SetColumnNameListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlColumnNameList => this.columnNameList.SetBuilder((IAstBuilder<SqlColumnNameList>) builder, this);

            /// <summary>
            /// Wraps the member in a MemberProxy. The static local getMember takes the builder as
            /// an argument and returns a ref to its field, so the proxy reaches the field without
            /// capturing any state.
            /// </summary>
            public MemberProxy<SqlColumnNameList> GetColumnNameListSlot()
            {
                return BaseBuilder.CreateMemberProxy<OraAsSubqueryClause.Builder, SqlColumnNameList>(this, getMember);

                static ref BaseBuilder.Member<SqlColumnNameList> getMember(OraAsSubqueryClause.Builder builder) => ref builder.columnNameList;
            }

            /// <summary>
            /// The remaining Oracle members repeat the ColumnNameList pattern: value property,
            /// generic nested-builder getter, builder setter and slot proxy.
            /// </summary>
            public OraBlockchainTableClause BlockchainClause
            {
                get => this.blockchainClause.Value;
                set => this.blockchainClause.SetValue(value, this);
            }

            public TBuilder GetBlockchainClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : OraBlockchainTableClause
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder) this).GetBuilder<OraBlockchainTableClause, TNode, TBuilder>(factory, ref this.blockchainClause);
            }

            public void SetBlockchainClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraBlockchainTableClause => this.blockchainClause.SetBuilder((IAstBuilder<OraBlockchainTableClause>) builder, this);

            public MemberProxy<OraBlockchainTableClause> GetBlockchainClauseSlot()
            {
                return BaseBuilder.CreateMemberProxy<OraAsSubqueryClause.Builder, OraBlockchainTableClause>(this, getMember);

                static ref BaseBuilder.Member<OraBlockchainTableClause> getMember(OraAsSubqueryClause.Builder builder) => ref builder.blockchainClause;
            }

            public OraRelationalTableDefaultCollation DefaultCollation
            {
                get => this.defaultCollation.Value;
                set => this.defaultCollation.SetValue(value, this);
            }

            public TBuilder GetDefaultCollationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : OraRelationalTableDefaultCollation
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder) this).GetBuilder<OraRelationalTableDefaultCollation, TNode, TBuilder>(factory, ref this.defaultCollation);
            }

            public void SetDefaultCollationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraRelationalTableDefaultCollation => this.defaultCollation.SetBuilder((IAstBuilder<OraRelationalTableDefaultCollation>) builder, this);

            public MemberProxy<OraRelationalTableDefaultCollation> GetDefaultCollationSlot()
            {
                return BaseBuilder.CreateMemberProxy<OraAsSubqueryClause.Builder, OraRelationalTableDefaultCollation>(this, getMember);

                static ref BaseBuilder.Member<OraRelationalTableDefaultCollation> getMember(OraAsSubqueryClause.Builder builder) => ref builder.defaultCollation;
            }

            public OraTableOnCommitDefinition OnCommitDefinition
            {
                get => this.onCommitDefinition.Value;
                set => this.onCommitDefinition.SetValue(value, this);
            }

            public TBuilder GetOnCommitDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : OraTableOnCommitDefinition
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder) this).GetBuilder<OraTableOnCommitDefinition, TNode, TBuilder>(factory, ref this.onCommitDefinition);
            }

            public void SetOnCommitDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraTableOnCommitDefinition => this.onCommitDefinition.SetBuilder((IAstBuilder<OraTableOnCommitDefinition>) builder, this);

            public MemberProxy<OraTableOnCommitDefinition> GetOnCommitDefinitionSlot()
            {
                return BaseBuilder.CreateMemberProxy<OraAsSubqueryClause.Builder, OraTableOnCommitDefinition>(this, getMember);

                static ref BaseBuilder.Member<OraTableOnCommitDefinition> getMember(OraAsSubqueryClause.Builder builder) => ref builder.onCommitDefinition;
            }

            public OraTableOnCommitRows OnCommitRows
            {
                get => this.onCommitRows.Value;
                set => this.onCommitRows.SetValue(value, this);
            }

            public TBuilder GetOnCommitRowsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : OraTableOnCommitRows
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder) this).GetBuilder<OraTableOnCommitRows, TNode, TBuilder>(factory, ref this.onCommitRows);
            }

            public void SetOnCommitRowsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraTableOnCommitRows => this.onCommitRows.SetBuilder((IAstBuilder<OraTableOnCommitRows>) builder, this);

            public MemberProxy<OraTableOnCommitRows> GetOnCommitRowsSlot()
            {
                return BaseBuilder.CreateMemberProxy<OraAsSubqueryClause.Builder, OraTableOnCommitRows>(this, getMember);

                static ref BaseBuilder.Member<OraTableOnCommitRows> getMember(OraAsSubqueryClause.Builder builder) => ref builder.onCommitRows;
            }

            public OraUsageQueue UsageQueue
            {
                get => this.usageQueue.Value;
                set => this.usageQueue.SetValue(value, this);
            }

            public TBuilder GetUsageQueueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : OraUsageQueue
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder) this).GetBuilder<OraUsageQueue, TNode, TBuilder>(factory, ref this.usageQueue);
            }

            public void SetUsageQueueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraUsageQueue => this.usageQueue.SetBuilder((IAstBuilder<OraUsageQueue>) builder, this);

            public MemberProxy<OraUsageQueue> GetUsageQueueSlot()
            {
                return BaseBuilder.CreateMemberProxy<OraAsSubqueryClause.Builder, OraUsageQueue>(this, getMember);

                static ref BaseBuilder.Member<OraUsageQueue> getMember(OraAsSubqueryClause.Builder builder) => ref builder.usageQueue;
            }

            public OraPhysicalAndTableProperties Properties
            {
                get => this.properties.Value;
                set => this.properties.SetValue(value, this);
            }

            public TBuilder GetPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : OraPhysicalAndTableProperties
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder) this).GetBuilder<OraPhysicalAndTableProperties, TNode, TBuilder>(factory, ref this.properties);
            }

            /// <summary>
            /// Shortcut that uses OraPhysicalAndTableProperties' own Factory and Builder types.
            /// </summary>
            public OraPhysicalAndTableProperties.Builder GetPropertiesBuilder() => this.GetPropertiesBuilder<OraPhysicalAndTableProperties, OraPhysicalAndTableProperties.Builder>(OraPhysicalAndTableProperties.Factory);

            public void SetPropertiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPhysicalAndTableProperties => this.properties.SetBuilder((IAstBuilder<OraPhysicalAndTableProperties>) builder, this);

            public MemberProxy<OraPhysicalAndTableProperties> GetPropertiesSlot()
            {
                return BaseBuilder.CreateMemberProxy<OraAsSubqueryClause.Builder, OraPhysicalAndTableProperties>(this, getMember);

                static ref BaseBuilder.Member<OraPhysicalAndTableProperties> getMember(OraAsSubqueryClause.Builder builder) => ref builder.properties;
            }

            /// <summary>
            /// When built from an origin, null leaves the origin's AS keyword as it is, true adds
            /// it and false removes it.
            /// </summary>
            public bool? Aas
            {
                get => this.aas;
                set
                {
                    this.aas = value;
                    // Unlike the Member-backed properties, this setter calls SetModified directly.
                    this.SetModified();
                }
            }

            /// <summary>
            /// Setting null throws ArgumentNullException at once, matching the non-null rule the
            /// validating node constructors enforce.
            /// </summary>
            public SqlSubQuery TableSubquery
            {
                get => this.tableSubquery.Value;
                set
                {
                    SqlSubQuery sqlSubQuery = value;
                    if (sqlSubQuery == null)
                        throw new ArgumentNullException(nameof (value), "TableSubquery value can't be null.");
                    this.tableSubquery.SetValue(sqlSubQuery, this);
                }
            }

            public TBuilder GetTableSubqueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlSubQuery
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder) this).GetBuilder<SqlSubQuery, TNode, TBuilder>(factory, ref this.tableSubquery);
            }

            public void SetTableSubqueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSubQuery => this.tableSubquery.SetBuilder((IAstBuilder<SqlSubQuery>) builder, this);

            public MemberProxy<SqlSubQuery> GetTableSubquerySlot()
            {
                return BaseBuilder.CreateMemberProxy<OraAsSubqueryClause.Builder, SqlSubQuery>(this, getMember);

                static ref BaseBuilder.Member<SqlSubQuery> getMember(OraAsSubqueryClause.Builder builder) => ref builder.tableSubquery;
            }

            public SqlDataFillingOption WithOrWithoutData
            {
                get => this.withOrWithoutData.Value;
                set => this.withOrWithoutData.SetValue(value, this);
            }

            public TBuilder GetWithOrWithoutDataBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlDataFillingOption
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder) this).GetBuilder<SqlDataFillingOption, TNode, TBuilder>(factory, ref this.withOrWithoutData);
            }

            public void SetWithOrWithoutDataBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataFillingOption => this.withOrWithoutData.SetBuilder((IAstBuilder<SqlDataFillingOption>) builder, this);

            public MemberProxy<SqlDataFillingOption> GetWithOrWithoutDataSlot()
            {
                return BaseBuilder.CreateMemberProxy<OraAsSubqueryClause.Builder, SqlDataFillingOption>(this, getMember);

                static ref BaseBuilder.Member<SqlDataFillingOption> getMember(OraAsSubqueryClause.Builder builder) => ref builder.withOrWithoutData;
            }

            /// <summary>
            /// Turns the slots into a node. Each member resolves to its nested builder's Build()
            /// result when one is attached, otherwise to its stored value. With an origin,
            /// Origin.Copy produces the node from every member plus CopyTrackerToken. Without one,
            /// OraEmit.AsSubqueryClause builds it from the same values plus Comments.
            /// </summary>
            protected override OraAsSubqueryClause BuildImpl()
            {
                // Each child is wrapped in a non-null Option?, so Copy takes it from the builder,
                // not from the origin. aas goes through as bool?, so null keeps the origin's
                // keyword.
                if (this.Origin != null)
                    return this.Origin.Copy(new Option<SqlColumnNameList>?(Option.New<SqlColumnNameList>(((IBuilder<SqlColumnNameList>) this.columnNameList.Builder)?.Build() ?? this.columnNameList.Value)), new Option<OraBlockchainTableClause>?(Option.New<OraBlockchainTableClause>(((IBuilder<OraBlockchainTableClause>) this.blockchainClause.Builder)?.Build() ?? this.blockchainClause.Value)), new Option<OraRelationalTableDefaultCollation>?(Option.New<OraRelationalTableDefaultCollation>(((IBuilder<OraRelationalTableDefaultCollation>) this.defaultCollation.Builder)?.Build() ?? this.defaultCollation.Value)), new Option<OraTableOnCommitDefinition>?(Option.New<OraTableOnCommitDefinition>(((IBuilder<OraTableOnCommitDefinition>) this.onCommitDefinition.Builder)?.Build() ?? this.onCommitDefinition.Value)), new Option<OraTableOnCommitRows>?(Option.New<OraTableOnCommitRows>(((IBuilder<OraTableOnCommitRows>) this.onCommitRows.Builder)?.Build() ?? this.onCommitRows.Value)), new Option<OraUsageQueue>?(Option.New<OraUsageQueue>(((IBuilder<OraUsageQueue>) this.usageQueue.Builder)?.Build() ?? this.usageQueue.Value)), new Option<OraPhysicalAndTableProperties>?(Option.New<OraPhysicalAndTableProperties>(((IBuilder<OraPhysicalAndTableProperties>) this.properties.Builder)?.Build() ?? this.properties.Value)), this.aas, this.tableSubquery.GetValue(), new Option<SqlDataFillingOption>?(Option.New<SqlDataFillingOption>(((IBuilder<SqlDataFillingOption>) this.withOrWithoutData.Builder)?.Build() ?? this.withOrWithoutData.Value)), this.CopyTrackerToken);
                // Only the fresh-build path is inside the try; ArgumentNullException from
                // Origin.Copy propagates unchanged.
                try
                {
                    // tableSubquery is the first argument here, ahead of the slot order used
                    // elsewhere.
                    return OraEmit.Instance.AsSubqueryClause(this.tableSubquery.GetValue(), ((IBuilder<SqlColumnNameList>) this.columnNameList.Builder)?.Build() ?? this.columnNameList.Value, ((IBuilder<OraBlockchainTableClause>) this.blockchainClause.Builder)?.Build() ?? this.blockchainClause.Value, ((IBuilder<OraRelationalTableDefaultCollation>) this.defaultCollation.Builder)?.Build() ?? this.defaultCollation.Value, ((IBuilder<OraTableOnCommitDefinition>) this.onCommitDefinition.Builder)?.Build() ?? this.onCommitDefinition.Value, ((IBuilder<OraTableOnCommitRows>) this.onCommitRows.Builder)?.Build() ?? this.onCommitRows.Value, ((IBuilder<OraUsageQueue>) this.usageQueue.Builder)?.Build() ?? this.usageQueue.Value, ((IBuilder<OraPhysicalAndTableProperties>) this.properties.Builder)?.Build() ?? this.properties.Value, this.aas, ((IBuilder<SqlDataFillingOption>) this.withOrWithoutData.Builder)?.Build() ?? this.withOrWithoutData.Value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Rethrows the exception that GetMissingMemberException builds from ex.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
