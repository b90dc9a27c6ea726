/*
 * Collects edits to an ORDER BY node and turns them into a new immutable TSqlOrderBy. The
 * constructor seeds the fields from an existing node. Callers then either assign values directly
 * or ask for child builders. When BuildImpl runs, a pending child builder's result takes
 * precedence over a stored value. With an origin, building copies the origin with the edits;
 * without one, a fresh node is emitted through TSqlEmit, and null-member errors are reported
 * through GetMissingMemberException.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

public partial class TSqlOrderBy
{
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlOrderBy>
    {
        #region Initialization

        public Builder(TSqlOrderBy origin = null)
        : base(origin)
        {
            if (origin is not null)
            {
                // Only the sequence reference is taken here; ColumnsBuilder is created from it
                // lazily on first request.
                this.columns = origin.Columns;
                // ResultOffset is an Option on the node, so the member is set only when the origin
                // actually has a clause; otherwise it keeps its default.
                if (origin.ResultOffset.HasValue)
                    this.resultOffset.Value = origin.ResultOffset.Value;
                if (origin.Fetch.HasValue)
                    this.fetch.Value = origin.Fetch.Value;
            }
        }

        #endregion

        public override int TypeId => TSqlConstants.OrderBy;

        private Sequence<SqlOrderByValue, SqlComma> columns;
        private SequenceBuilder<SqlOrderByValue, SqlComma> columnsBuilder;

        public SequenceBuilder<SqlOrderByValue, SqlComma> ColumnsBuilder
        {
            // Created once from the current columns and then reused, so edits made through it
            // accumulate until Columns is assigned again.
            get => columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder(columns));
        }

        public Sequence<SqlOrderByValue, SqlComma> Columns
        {
            get => columns;
            set
            {
                columns = value;
                SetModified();
                // Dropping the builder matters: BuildImpl prefers columnsBuilder's output over
                // columns, so a stale builder would otherwise override the sequence just assigned.
                columnsBuilder = null;
            }
        }

        #region Member ResultOffset: an instance of Miberia.AnsiSql.AST.SqlResultOffsetClause

        Member<SqlResultOffsetClause> resultOffset;

        public SqlResultOffsetClause ResultOffset
        {
            get => resultOffset.Value;
            set => resultOffset.SetValue(value, this);
        }

        public TBuilder GetResultOffsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlResultOffsetClause
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref resultOffset);

        public void SetResultOffsetBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlResultOffsetClause
            => resultOffset.SetBuilder(builder, this);

        /// <summary>
        /// The static lambda returns a reference to the field itself, so the proxy reads and writes
        /// this builder's resultOffset slot without capturing any state.
        /// </summary>
        public MemberProxy<SqlResultOffsetClause> GetResultOffsetSlot()
            => CreateMemberProxy(this, static builder => ref builder.resultOffset);

        #endregion

        #region Member Fetch: an instance of Miberia.AnsiSql.AST.SqlFetchFirstClause

        Member<SqlFetchFirstClause> fetch;

        public SqlFetchFirstClause Fetch
        {
            get => fetch.Value;
            set => fetch.SetValue(value, this);
        }

        public TBuilder GetFetchBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlFetchFirstClause
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref fetch);

        /// <summary>
        /// Convenience overload that uses the standard SqlFetchFirstClause factory and builder
        /// types.
        /// </summary>
        public SqlFetchFirstClause.Builder GetFetchBuilder()
            => GetFetchBuilder<SqlFetchFirstClause, SqlFetchFirstClause.Builder>(SqlFetchFirstClause.Factory);

        public void SetFetchBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlFetchFirstClause
            => fetch.SetBuilder(builder, this);

        public MemberProxy<SqlFetchFirstClause> GetFetchSlot()
            => CreateMemberProxy(this, static builder => ref builder.fetch);

        #endregion

        #region Building

        protected override TSqlOrderBy BuildImpl()
        {
            // Option.New turns each optional value into a non-null argument. Copy therefore uses
            // it, even when it is empty, instead of falling back to the origin's clause.
            if (Origin is not null)
                    return Origin.Copy(
                    columns: columnsBuilder?.Build() ?? columns,
                    resultOffset: Option.New(resultOffset.Builder?.Build() ?? resultOffset.Value),
                    fetch: Option.New(fetch.Builder?.Build() ?? fetch.Value),
                    trackerTokenSource: CopyTrackerToken
                );
            try
            {
                return TSqlEmit.Instance.OrderBy(
                    columns: columnsBuilder?.Build() ?? columns, 
                    resultOffset: resultOffset.Builder?.Build() ?? resultOffset.Value, 
                    fetch: fetch.Builder?.Build() ?? fetch.Value,
                    comments: Comments
                );
            }
            catch (System.ArgumentNullException ex)
            {
                // A null Order, By or Columns surfaces as ArgumentNullException, which is rethrown
                // as the exception built by GetMissingMemberException.
                throw GetMissingMemberException(ex);
            }
        }
        #endregion
    }
}
