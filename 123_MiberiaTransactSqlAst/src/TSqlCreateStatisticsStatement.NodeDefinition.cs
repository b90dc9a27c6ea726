/*
 * Defines the immutable syntax-tree node for a T-SQL CREATE STATISTICS statement, with six
 * required children (three keywords, two names, a column list) and two optional clauses held in
 * Option wrappers. The internal constructors null-check the required children, then chain to
 * protected constructors that only assign fields; error-node constructors leave the children
 * unset. GetSlot and SlotCount expose the children by index 0–7 in declaration order, and the
 * serializer writes and reads them in that same order. The nested Builder collects the editable
 * members and rebuilds through Copy when it has an origin, or through TSqlEmit when it has none.
 */
using System;
using System.Collections.Immutable;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// SQL statistics statement
    /// Create:Create,
    /// Statistics:Statistics,
    /// StatisticsName:SqlName,
    /// On:On,
    /// TableName:SqlName,
    /// ColumnNameList:SqlColumnNameList,
    /// WhereFileterPredicate:SqlWhereClause?,
    /// UpdateStatisticsWith:TSqlUpdateStatisticsWith?
    /// </summary>
    public partial class TSqlCreateStatisticsStatement : SqlDataDefinitionLanguage, Miberia.AnsiSql.AST.ISqlStatisticsStat
    {
        /// <summary>
        /// Required children; the internal constructors reject null for each of these six, while
        /// the two Option fields below may be empty.
        /// </summary>
        public readonly SqlKeyword Create;
        public readonly SqlKeyword Statistics;
        public readonly SqlName StatisticsName;
        public readonly SqlKeyword On;
        public readonly SqlName TableName;
        public readonly SqlColumnNameList ColumnNameList;
        /// <summary>
        /// Optional clauses; an empty Option means the clause is absent, and GetSlot, Copy and the
        /// serializer go through Option rather than null checks.
        /// </summary>
        public readonly Option<SqlWhereClause> WhereFileterPredicate;
        public readonly Option<TSqlUpdateStatisticsWith> UpdateStatisticsWith;

        #region Constructors

        /// <summary>
        /// Validating constructor: MemberValidation runs inside the constructor initializer because
        /// no statement can come before the chained call; it either throws or returns true, so
        /// create is always passed on unchanged to the unlocated protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlCreateStatisticsStatement(SqlKeyword create, SqlKeyword statistics, SqlName statisticsName, SqlKeyword on, SqlName tableName, SqlColumnNameList columnNameList, Option<SqlWhereClause> whereFileterPredicate, Option<TSqlUpdateStatisticsWith> updateStatisticsWith)
          : this(MemberValidation(create, statistics, statisticsName, on, tableName, columnNameList) ? create : default, statistics, statisticsName, on, tableName, columnNameList, whereFileterPredicate, updateStatisticsWith, 0)
        { }

        /// <summary>
        /// Throws ArgumentNullException naming the first null required member in declaration order;
        /// with both on and tableName null, for example, the reported name is On. The optional
        /// clauses are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword create, SqlKeyword statistics, SqlName statisticsName, SqlKeyword on, SqlName tableName, SqlColumnNameList columnNameList)
        {
          string invalidMember = 
            (create == null) ? nameof(Create) :
            (statistics == null) ? nameof(Statistics) :
            (statisticsName == null) ? nameof(StatisticsName) :
            (on == null) ? nameof(On) :
            (tableName == null) ? nameof(TableName) :
            (columnNameList == null) ? nameof(ColumnNameList) :
          default;
        
          // default here is null, so any non-null name means one of the required members failed
          // the check.
          if (invalidMember != default)
            throw new ArgumentNullException(invalidMember, $"{nameof(TSqlCreateStatisticsStatement)} must not contain null members.");

          return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlCreateStatisticsStatement"/> class.
        /// Protected constructor for use in initialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCreateStatisticsStatement(
            SqlKeyword create, SqlKeyword statistics, SqlName statisticsName, SqlKeyword on, SqlName tableName, SqlColumnNameList columnNameList, Option<SqlWhereClause> whereFileterPredicate, Option<TSqlUpdateStatisticsWith> updateStatisticsWith, int __filler)
            : base(0)
        {
            // The __filler argument only keeps this overload's signature apart from the internal
            // validating one. It does no null check, which is why the serializer's CreateObject
            // uses it to restore nodes as stored. Every constructor first touches InitToken, which
            // the static constructor fills from TSqlLanguageServices.
            _ = InitToken;
            Create = create;
            Statistics = statistics;
            StatisticsName = statisticsName;
            On = on;
            TableName = tableName;
            ColumnNameList = columnNameList;
            WhereFileterPredicate = whereFileterPredicate;
            UpdateStatisticsWith = updateStatisticsWith;
        }

        /// <summary>
        /// Located variant of the validating constructor: it runs the same null checks, then passes
        /// the caller's location to the protected overload, which builds a non-error node (isError
        /// false).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlCreateStatisticsStatement(SqlKeyword create, SqlKeyword statistics, SqlName statisticsName, SqlKeyword on, SqlName tableName, SqlColumnNameList columnNameList, Option<SqlWhereClause> whereFileterPredicate, Option<TSqlUpdateStatisticsWith> updateStatisticsWith, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(create, statistics, statisticsName, on, tableName, columnNameList) ? create : default, statistics, statisticsName, on, tableName, columnNameList, whereFileterPredicate, updateStatisticsWith)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlCreateStatisticsStatement"/> class.
        /// Protected constructor for use in initialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCreateStatisticsStatement(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword statistics, SqlName statisticsName, SqlKeyword on, SqlName tableName, SqlColumnNameList columnNameList, Option<SqlWhereClause> whereFileterPredicate, Option<TSqlUpdateStatisticsWith> updateStatisticsWith)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Create = create;
            Statistics = statistics;
            StatisticsName = statisticsName;
            On = on;
            TableName = tableName;
            ColumnNameList = columnNameList;
            WhereFileterPredicate = whereFileterPredicate;
            UpdateStatisticsWith = updateStatisticsWith;
        }

        /// <summary>
        /// Passes the caller's error flag to the base and assigns no children, so every child field
        /// keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCreateStatisticsStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text atoms; NodeFactory uses it, and no children are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlCreateStatisticsStatement(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location: it always passes isError true to the base, and NodeFactory
        /// creates located error nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlCreateStatisticsStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a single atom through the base; children are not assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCreateStatisticsStatement(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Node-kind identifier; Builder.TypeId returns the same constant, so built nodes and
        /// builders report the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.CreateStatisticsStatement;

        /// <summary>
        /// Maps a child index to a slot in declaration order, from 0 for Create to 7 for
        /// UpdateStatisticsWith. The six required members fill the slot directly, and the two
        /// options fill it through their own Fill. Any other index throws ArgumentException, so
        /// callers must stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return slot.Fill(Statistics);
                case 2: return slot.Fill(StatisticsName);
                case 3: return slot.Fill(On);
                case 4: return slot.Fill(TableName);
                case 5: return slot.Fill(ColumnNameList);
                case 6: return WhereFileterPredicate.Fill(ref slot);
                case 7: return UpdateStatisticsWith.Fill(ref slot);
                default:
                  throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot; adding a child means updating both.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 8;

        #endregion Properties

        #region Node Factory

        /// <summary>
        /// Supplies error nodes and builders for this node type to the shared Factory machinery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlCreateStatisticsStatement, TSqlCreateStatisticsStatement.Builder>
        {
            protected override TSqlCreateStatisticsStatement CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlCreateStatisticsStatement(ref location);
            }
            
            protected override TSqlCreateStatisticsStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlCreateStatisticsStatement(text);
            }
            
            public override Builder CreateBuilder(TSqlCreateStatisticsStatement node)
            {
                return new Builder(node);
            }
        }

        static NodeFactory factory;
        
        /// <summary>
        /// The factory is created on first read and cached in the field above; 'new' hides the
        /// inherited Factory member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<TSqlCreateStatisticsStatement, Builder> Factory => 
            factory ?? (factory = new NodeFactory());

        #endregion Node Factory

        #region Derived Members

        /// <summary>
        /// Returns a new node with selected members replaced. A null name or list argument keeps
        /// the current value. The nullable Option arguments separate "not given" (null) from an
        /// explicitly empty Option, which removes that clause. Create, Statistics and On always
        /// come from this node; for example, Copy(tableName: t) changes only TableName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlCreateStatisticsStatement Copy(SqlName statisticsName = default, SqlName tableName = default, SqlColumnNameList columnNameList = default, Option<SqlWhereClause>? whereFileterPredicate = default, Option<TSqlUpdateStatisticsWith>? updateStatisticsWith = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlCreateStatisticsStatement copy = TSqlEmit.Instance.CreateCreateStatisticsStatement(this.Create, this.Statistics, statisticsName ?? this.StatisticsName, this.On, tableName ?? this.TableName, columnNameList ?? this.ColumnNameList, whereFileterPredicate.HasValue ? whereFileterPredicate.Value : this.WhereFileterPredicate, updateStatisticsWith.HasValue ? updateStatisticsWith.Value : this.UpdateStatisticsWith);
            // Records the copy against the given token source, which BuildImpl supplies as
            // CopyTrackerToken.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with ctx applied to each of the eight children; unlike Copy, the
        /// keywords are included.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateCreateStatisticsStatement(ctx.Apply(this.Create), ctx.Apply(this.Statistics), ctx.Apply(this.StatisticsName), ctx.Apply(this.On), ctx.Apply(this.TableName), ctx.Apply(this.ColumnNameList), ctx.Apply(this.WhereFileterPredicate), ctx.Apply(this.UpdateStatisticsWith));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        #endregion Derived Members

        public const string NodeName = "CreateStatisticsStatement";

        /// <summary>
        /// Filled once by the static constructor from TSqlLanguageServices and read by every
        /// instance constructor.
        /// </summary>
        static readonly Nil InitToken;

        static TSqlCreateStatisticsStatement()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        #region Builder
        
        /// <summary>
        /// Mutable counterpart of the node. Each of its members holds either a value or a child
        /// builder. The Create, Statistics and On keywords cannot be edited here; they come from
        /// the origin or from the emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlCreateStatisticsStatement>
        {
            public Builder(TSqlCreateStatisticsStatement origin = default)
                  : base(origin)
            {
                // With an origin, the members are seeded from it; an empty origin option leaves
                // the builder member unset instead of storing anything.
                if (origin != default)
                {
                  this.statisticsName.Value = origin.StatisticsName;
                  this.tableName.Value = origin.TableName;
                  this.columnNameList.Value = origin.ColumnNameList;
                  if (origin.WhereFileterPredicate.HasValue)
                    this.whereFileterPredicate.Value = origin.WhereFileterPredicate.Value;
                  if (origin.UpdateStatisticsWith.HasValue)
                    this.updateStatisticsWith.Value = origin.UpdateStatisticsWith.Value;
                }
            }

            public override int TypeId => TSqlConstants.CreateStatisticsStatement;
            Member<SqlName> statisticsName;
            public SqlName StatisticsName
              {
                get => statisticsName.Value;
                // Required members reject null with ArgumentNullException at assignment time;
                // TableName and ColumnNameList do the same.
                set => statisticsName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(StatisticsName)} value can't be null."), this);
              }

            /// <summary>
            /// Returns a child builder for this member, obtained through the given factory, so
            /// edits can go through a nested builder; BuildImpl prefers that builder's result over
            /// the stored value.
            /// </summary>
            public TBuilder GetStatisticsNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder(factory, ref statisticsName); }

            public void SetStatisticsNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlName
            { statisticsName.SetBuilder(builder, this); }

            /// <summary>
            /// The proxy reaches the field through a static ref-returning lambda, so nothing is
            /// captured and writes go to this builder's own Member storage.
            /// </summary>
            public MemberProxy<SqlName> GetStatisticsNameSlot()
            { return CreateMemberProxy(this, static builder => ref builder.statisticsName); }

            Member<SqlName> tableName;
            public SqlName TableName
              {
                get => tableName.Value;
                set => tableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(TableName)} value can't be null."), this);
              }

            public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder(factory, ref tableName); }

            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlName
            { tableName.SetBuilder(builder, this); }

            public MemberProxy<SqlName> GetTableNameSlot()
            { return CreateMemberProxy(this, static builder => ref builder.tableName); }

            Member<SqlColumnNameList> columnNameList;
            public SqlColumnNameList ColumnNameList
              {
                get => columnNameList.Value;
                set => columnNameList.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ColumnNameList)} value can't be null."), this);
              }

            public TBuilder GetColumnNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlColumnNameList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder(factory, ref columnNameList); }

            /// <summary>
            /// Overload that uses SqlColumnNameList's default factory.
            /// </summary>
            public SqlColumnNameList.Builder GetColumnNameListBuilder()
            { return GetColumnNameListBuilder(SqlColumnNameList.Factory); }

            public void SetColumnNameListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlColumnNameList
            { columnNameList.SetBuilder(builder, this); }

            public MemberProxy<SqlColumnNameList> GetColumnNameListSlot()
            { return CreateMemberProxy(this, static builder => ref builder.columnNameList); }

            Member<SqlWhereClause?> whereFileterPredicate;
            public SqlWhereClause? WhereFileterPredicate
              {
                get => whereFileterPredicate.Value;
                // Optional members accept null, which leaves the clause absent in the built node.
                set => whereFileterPredicate.SetValue(value, this);
              }

            public TBuilder GetWhereFileterPredicateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlWhereClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder(factory, ref whereFileterPredicate); }

            public void SetWhereFileterPredicateBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlWhereClause
            { whereFileterPredicate.SetBuilder(builder, this); }

            public MemberProxy<SqlWhereClause?> GetWhereFileterPredicateSlot()
            { return CreateMemberProxy(this, static builder => ref builder.whereFileterPredicate); }

            Member<TSqlUpdateStatisticsWith?> updateStatisticsWith;
            public TSqlUpdateStatisticsWith? UpdateStatisticsWith
              {
                get => updateStatisticsWith.Value;
                set => updateStatisticsWith.SetValue(value, this);
              }

            public TBuilder GetUpdateStatisticsWithBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlUpdateStatisticsWith
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder(factory, ref updateStatisticsWith); }

            public TSqlUpdateStatisticsWith.Builder GetUpdateStatisticsWithBuilder()
            { return GetUpdateStatisticsWithBuilder(TSqlUpdateStatisticsWith.Factory); }

            public void SetUpdateStatisticsWithBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlUpdateStatisticsWith
            { updateStatisticsWith.SetBuilder(builder, this); }

            public MemberProxy<TSqlUpdateStatisticsWith?> GetUpdateStatisticsWithSlot()
            { return CreateMemberProxy(this, static builder => ref builder.updateStatisticsWith); }

            /// <summary>
            /// Builds the node from the collected members; for the column list and both optional
            /// clauses, a child builder, if one was set, wins over the stored value.
            /// </summary>
            protected override TSqlCreateStatisticsStatement BuildImpl()
            {
                if (this.Origin != default)
                {
                  // With an origin, the rebuild goes through Copy, so the origin's keywords are
                  // kept and the copy is tracked with CopyTrackerToken. Both options are wrapped
                  // with Option.New and passed as non-null, so Copy takes them as given instead of
                  // falling back to the origin's clauses.
                  return this.Origin.Copy(statisticsName.GetValue(), tableName.GetValue(), ((IBuilder<SqlColumnNameList>)columnNameList.Builder)?.Build() ?? columnNameList.Value, Option.New<SqlWhereClause>(((IBuilder<SqlWhereClause>)whereFileterPredicate.Builder)?.Build() ?? whereFileterPredicate.Value), Option.New<TSqlUpdateStatisticsWith>(((IBuilder<TSqlUpdateStatisticsWith>)updateStatisticsWith.Builder)?.Build() ?? updateStatisticsWith.Value), CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the emitter supplies the keywords and receives the names,
                    // list, clauses and collected Comments.
                    return TSqlEmit.Instance.CreateStatisticsStatement(statisticsName.GetValue(), tableName.GetValue(), ((IBuilder<SqlColumnNameList>)columnNameList.Builder)?.Build() ?? columnNameList.Value, ((IBuilder<SqlWhereClause>)whereFileterPredicate.Builder)?.Build() ?? whereFileterPredicate.Value, ((IBuilder<TSqlUpdateStatisticsWith>)updateStatisticsWith.Builder)?.Build() ?? updateStatisticsWith.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException caused by a missing required member is rethrown
                    // through GetMissingMemberException.
                    throw GetMissingMemberException(ex);
                }
            }
            
        }

        #endregion Builder

        #region Serialization
        /// <summary>
        /// Exported under the ISerializerDelegate contract so MEF composition can discover this
        /// serializer.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TSqlCreateStatisticsStatement>
        { 
            /// <summary>
            /// Constant returned as Key to identify this serializer.
            /// </summary>
            const long uniqueKey = 639276723842469417L;

            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the six required children in slot order, then the two options; CreateObject
            /// must read them back in exactly this order.
            /// </summary>
            protected override void WriteChildren(TSqlCreateStatisticsStatement node, SerializerContext ctx)
            { 
                ctx.Write(node.Create); 
                ctx.Write(node.Statistics); 
                ctx.Write(node.StatisticsName); 
                ctx.Write(node.On); 
                ctx.Write(node.TableName); 
                ctx.Write(node.ColumnNameList);
                node.WhereFileterPredicate.Serialize(ctx);
                node.UpdateStatisticsWith.Serialize(ctx);
            }

            protected override TSqlCreateStatisticsStatement CreateObject(SerializerContext ctx)
            {
                // Reads in write order and uses the filler constructor, so the restored node gets
                // no null check and no location.
                return new TSqlCreateStatisticsStatement((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlColumnNameList)ctx.Read(), Option<SqlWhereClause>.Read(ctx), Option<TSqlUpdateStatisticsWith>.Read(ctx), 0);
            }

        }
        #endregion Serialization
    }
}
