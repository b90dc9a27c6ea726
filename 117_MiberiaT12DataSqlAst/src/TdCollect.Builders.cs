/*
 * Provides the mutable builder for TdCollect nodes. A builder either starts empty or is seeded
 * from an existing node, and callers set each member directly or through a nested child builder
 * before BuildImpl produces an immutable node. Single-node members sit in Member slots, which hold
 * either a value or a pending child builder. The two comma-separated lists are kept as a sequence
 * plus a sequence builder that is created only when first asked for. With an origin node,
 * BuildImpl goes through Origin.Copy; otherwise it calls TdEmit.Instance.Collect and turns a
 * missing required member into GetMissingMemberException.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public partial class TdCollect
	{
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdCollect>
		{
			/// <summary>
			/// Null means "keep the origin's value" when building from an origin; true adds the
			/// SUMMARY keyword and false drops it, matching how TdCollect.Copy maps its summary
			/// argument.
			/// </summary>
			private bool? summary;
			private Member<TdStatisticsStat> statistics;
			private Member<TdCollectUsing> collectUsing;
			private Sequence<TdCollectExpr, SqlComma> collectStat;
			/// <summary>
			/// Cached builder over collectStat; once it exists, BuildImpl takes its output instead
			/// of the collectStat field.
			/// </summary>
			private SequenceBuilder<TdCollectExpr, SqlComma> collectStatBuilder;
			private Member<TdTemporary> collectOnTemporary;
			private Sequence<TdCollectExpr, SqlComma> collectStat2;
			private SequenceBuilder<TdCollectExpr, SqlComma> collectStat2Builder;
			private Member<TdCollectFromOption> fromOption;
			
			public Builder(TdCollect origin = null) : base(origin)
			{
				if (origin is not null)
				{
					// Only true can be seeded here, so a builder made from a node without SUMMARY
					// starts at null rather than false.
					if (origin.Summary.HasValue)
						summary = origin.Summary.HasValue;
					statistics.Value = origin.Statistics;
					// Optional members are copied only when present; otherwise the slot stays
					// empty.
					if (origin.CollectUsing.HasValue)
						collectUsing.Value = origin.CollectUsing.Value;
					collectStat = origin.CollectStat;
					collectOnTemporary.Value = origin.CollectOnTemporary;
					collectStat2 = origin.CollectStat2;
					if (origin.FromOption.HasValue)
						fromOption.Value = origin.FromOption.Value;
				}
			}
			
			public override int TypeId => TdConstants.Collect;
			
			public bool? Summary
			{
				get => summary;
				set
				{
					summary = value;
					SetModified();
				}
			}
			
			public TdStatisticsStat Statistics
			{
				get => statistics.Value;
				// Statistics is required, so null is rejected at once; the optional CollectUsing
				// and FromOption setters accept null.
				set => statistics.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Statistics value can't be null."), this);
			}
			
			public TBuilder GetStatisticsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdStatisticsStat
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref statistics);
			}
			
			public void SetStatisticsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdStatisticsStat
			{
				statistics.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// The proxy reaches the field through a ref-returning lambda, so reads and writes
			/// through it act on this builder's own statistics slot.
			/// </summary>
			public MemberProxy<TdStatisticsStat> GetStatisticsSlot()
			{
				return CreateMemberProxy(this, x => ref x.statistics);
			}
			
			public TdCollectUsing CollectUsing
			{
				get => collectUsing.Value;
				set => collectUsing.SetValue(value, this);
			}
			
			public TBuilder GetCollectUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdCollectUsing
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref collectUsing);
			}
			
			/// <summary>
			/// Shortcut that passes TdCollectUsing.Factory as the factory.
			/// </summary>
			public TdCollectUsing.Builder GetCollectUsingBuilder()
			{
				return GetCollectUsingBuilder(TdCollectUsing.Factory);
			}
			
			public void SetCollectUsingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdCollectUsing
			{
				collectUsing.SetBuilder(builder, this);
			}
			
			public MemberProxy<TdCollectUsing> GetCollectUsingSlot()
			{
				return CreateMemberProxy(this, x => ref x.collectUsing);
			}
			
			/// <summary>
			/// Created on first access from the current collectStat, so reading CollectStatBuilder
			/// twice returns the same instance.
			/// </summary>
			public SequenceBuilder<TdCollectExpr, SqlComma> CollectStatBuilder =>
				collectStatBuilder ?? (collectStatBuilder = CreateSequenceBuilder(collectStat));
			
			public Sequence<TdCollectExpr, SqlComma> CollectStat
			{
				get => collectStat;
				set
				{
					collectStat = value;
					SetModified();
					// Drops the cached builder; without this, BuildImpl would prefer the stale
					// builder's output over the sequence just assigned.
					collectStatBuilder = null;
				}
			}
			
			public TdTemporary CollectOnTemporary
			{
				get => collectOnTemporary.Value;
				// CollectOnTemporary is required, so null is rejected here, as for Statistics.
				set => collectOnTemporary.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CollectOnTemporary value can't be null."), this);
			}

			public TBuilder GetCollectOnTemporaryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdTemporary
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref collectOnTemporary);
			}
			
			public void SetCollectOnTemporaryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdTemporary
			{
				collectOnTemporary.SetBuilder(builder, this);
			}
			
			public MemberProxy<TdTemporary> GetCollectOnTemporarySlot()
			{
				return CreateMemberProxy(this, x => ref x.collectOnTemporary);
			}
			
			public SequenceBuilder<TdCollectExpr, SqlComma> CollectStat2Builder =>
				collectStat2Builder ?? (collectStat2Builder = CreateSequenceBuilder(collectStat2));
			
			public Sequence<TdCollectExpr, SqlComma> CollectStat2
			{
				get => collectStat2;
				set
				{
					collectStat2 = value;
					SetModified();
					// As with CollectStat, a cached list builder must not outlive a newly assigned
					// sequence.
					collectStat2Builder = null;
				}
			}
			
			public TdCollectFromOption FromOption
			{
				get => fromOption.Value;
				set => fromOption.SetValue(value, this);
			}
			
			public TBuilder GetFromOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdCollectFromOption
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref fromOption);
			}
			
			public void SetFromOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdCollectFromOption
			{
				fromOption.SetBuilder(builder, this);
			}
			
			public MemberProxy<TdCollectFromOption> GetFromOptionSlot()
			{
				return CreateMemberProxy(this, x => ref x.fromOption);
			}
			
			/// <summary>
			/// Each optional or list member prefers the output of its pending child builder and
			/// falls back to the stored value.
			/// </summary>
			protected override TdCollect BuildImpl()
			{
				if (Origin is not null)
				{
					// Copy treats null arguments as "keep the origin's member", so a summary still
					// null keeps the origin's SUMMARY as it was; CopyTrackerToken links the new
					// node to the origin.
					return Origin.Copy(
						summary,
						statistics.GetValue(),
						Option.New(collectUsing.Builder?.Build() ?? collectUsing.Value),
						collectStatBuilder?.Build() ?? collectStat,
						collectOnTemporary.GetValue(),
						collectStat2Builder?.Build() ?? collectStat2,
						Option.New(fromOption.Builder?.Build() ?? fromOption.Value),
						CopyTrackerToken);
				}
				// Without an origin, required members left unset make TdEmit throw
				// ArgumentNullException, which is rethrown as the builder's missing-member
				// exception.
				try
				{
					return TdEmit.Instance.Collect(
						statistics.GetValue(),
						collectOnTemporary.GetValue(),
						summary,
						collectUsing.Builder?.Build() ?? collectUsing.Value,
						collectStatBuilder?.Build() ?? collectStat,
						collectStat2Builder?.Build() ?? collectStat2,
						fromOption.Builder?.Build() ?? fromOption.Value,
						Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
