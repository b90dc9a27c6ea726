/*
 * A mutable builder for GPEndPartitionElement, seeded from an optional existing node. It holds
 * each of the three children in a Member slot that can carry either a plain value or a nested
 * child builder. BuildImpl turns the slots into a node: when there is an origin it copies the
 * origin with the current values, and otherwise it creates a fresh node through GPEmit. EndBody is
 * required, while PartitionName and EveryBody are optional.
 */
using System;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
	public partial class GPEndPartitionElement // GENERATOR
	{
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<GPEndPartitionElement>
		{
			/// <summary>
			/// Optional members are copied from the origin only when present, so absent ones leave
			/// their slot unset, while EndBody is copied unconditionally.
			/// </summary>
			public Builder(GPEndPartitionElement origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.PartitionName.HasValue)
					{
						partitionName.Value = origin.PartitionName.Value;
					}
					endBody.Value = origin.EndBody;
					if (origin.EveryBody.HasValue)
					{
						everyBody.Value = origin.EveryBody.Value;
					}
				}
			}

			public override int TypeId => GPConstants.EndPartitionElement;

			private BaseBuilder.Member<GPPartitionName> partitionName;

			public GPPartitionName PartitionName { get => partitionName.Value; set => partitionName.SetValue(value, this); }

			/// <summary>
			/// Passes the slot by ref so the base GetBuilder can store the child builder it returns
			/// into this field.
			/// </summary>
			public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPPartitionName where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<GPPartitionName, TNode, TBuilder>(factory, ref partitionName);
			public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPPartitionName => partitionName.SetBuilder(builder, this);
			/// <summary>
			/// The ref-returning lambda lets the proxy read and write this builder's field in place
			/// rather than a copy of it.
			/// </summary>
			public MemberProxy<GPPartitionName> GetPartitionNameSlot() => CreateMemberProxy<Builder, GPPartitionName>(this, builder => ref builder.partitionName);

			private BaseBuilder.Member<GPStartOrEndPartitionElement> endBody;

			/// <summary>
			/// Null is rejected here because the node requires EndBody; the optional members'
			/// setters accept null.
			/// </summary>
			public GPStartOrEndPartitionElement EndBody { get => endBody.Value; set => endBody.SetValue(value ?? throw new ArgumentNullException("value", "EndBody value can't be null."), this); }

			public TBuilder GetEndBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPStartOrEndPartitionElement where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<GPStartOrEndPartitionElement, TNode, TBuilder>(factory, ref endBody);
			public void SetEndBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPStartOrEndPartitionElement => endBody.SetBuilder(builder, this);
			public MemberProxy<GPStartOrEndPartitionElement> GetEndBodySlot() => CreateMemberProxy<Builder, GPStartOrEndPartitionElement>(this, builder => ref builder.endBody);

			private BaseBuilder.Member<GPEveryPartitionElement> everyBody;

			public GPEveryPartitionElement EveryBody { get => everyBody.Value; set => everyBody.SetValue(value, this); }

			public TBuilder GetEveryBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPEveryPartitionElement where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<GPEveryPartitionElement, TNode, TBuilder>(factory, ref everyBody);
			public void SetEveryBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPEveryPartitionElement => everyBody.SetBuilder(builder, this);
			public MemberProxy<GPEveryPartitionElement> GetEveryBodySlot() => CreateMemberProxy<Builder, GPEveryPartitionElement>(this, builder => ref builder.everyBody);

			/// <summary>
			/// For optional members, a pending child builder wins over a stored value, because of
			/// Builder?.Build() ?? Value.
			/// </summary>
			protected override GPEndPartitionElement BuildImpl()
			{
				// Wrapping each chosen value with Option.New makes Copy's nullable parameters
				// HasValue, so Copy treats them as replacements instead of keeping the origin's
				// members. CopyTrackerToken links the copy to the origin.
				if (Origin != null)
{
					return Origin.Copy(Zenletia.Common.AST.Option.New<GPPartitionName>(partitionName.Builder?.Build() ?? partitionName.Value), endBody.GetValue(), Zenletia.Common.AST.Option.New<GPEveryPartitionElement>(everyBody.Builder?.Build() ?? everyBody.Value), CopyTrackerToken);
}

				// Any ArgumentNullException raised while creating the node is rethrown as the
				// exception that GetMissingMemberException produces.
				try
{
					return GPEmit.Instance.EndPartitionElement(endBody.GetValue(), partitionName.Builder?.Build() ?? partitionName.Value, everyBody.Builder?.Build() ?? everyBody.Value);
				}
				catch (ArgumentNullException ex)
{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
