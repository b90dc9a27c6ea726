/*
 * Mutable builder for SparkTimeSeriesColumnItem nodes that holds a column name and a nullable flag
 * for the TIMESERIES keyword. Both values start from an origin node when one is given. Building
 * from an origin copies it with the builder's current values. Without an origin, SparkEmit creates
 * a new node together with the builder's comments.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	partial class SparkTimeSeriesColumnItem
	{
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkTimeSeriesColumnItem>
        {
        	BaseBuilder.Member<SqlName> columnName;
			/// <summary>
			/// When building from an origin, null keeps the origin's keyword, true adds it and
			/// false removes it, following how the node's Copy maps the flag.
			/// </summary>
			bool? timeseries;

            public Builder(SparkTimeSeriesColumnItem origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.columnName.Value = origin.ColumnName;
                    // A present keyword sets the flag to true; an absent one leaves it null.
                    if (origin.Timeseries.HasValue)
                    {
                    	timeseries = origin.Timeseries.HasValue;
                    }
                }
            }

            public override int TypeId { get { return SparkConstants.TimeSeriesColumnItem; } }

        	public SqlName ColumnName
            {
                get { return this.columnName.Value; }
                set { this.columnName.SetValue(value ?? throw new System.ArgumentNullException("value", "ColumnName value can't be null."), this); }
            }

            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.columnName);
            }

            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.columnName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetColumnNameSlot()
            {
                return CreateMemberProxy(
                    this,
                    new BaseBuilder.MemberAccessor<SqlName, Builder>(
                        static (Builder builder) => ref builder.columnName));
            }

           	public bool? Timeseries
            {
                get { return timeseries; }
                // Null is accepted here, unlike ColumnName, and keeps the origin's keyword when
                // building from an origin.
                set
                {
                    timeseries = value;
                    SetModified();
                }
            }

			protected override SparkTimeSeriesColumnItem BuildImpl()
            {
                // With an origin, the result is a copy carrying the current name and flag. This
                // path passes no Comments and skips the missing-member translation below.
                if(this.Origin != null)
                {
                    return Origin.Copy(columnName.GetValue(), timeseries, this.CopyTrackerToken);
                }

                try
                {
                    return SparkEmit.Instance.TimeSeriesColumnItem(
                          columnName.GetValue()
                        , timeseries
                        , this.Comments
                    );
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
	}
}
