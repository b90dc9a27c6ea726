/*
 * A mutable builder for the node, either empty or seeded from an existing node. Each literal
 * member is stored in a Member that can hold either a value or a nested builder. The field list is
 * held either as a plain sequence or as a sequence builder that is created on demand. BuildImpl
 * resolves nested builders first. With an origin, it calls Copy so that the copy is tracked.
 * Without one, it creates a fresh node and turns a null required member into the base class's
 * missing-member exception.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.InfPc.AST
{
	public partial class InfPcSapTableInstanceParam
	{
		[ExcludeFromCodeCoverage]
		public class Builder
		: CompoundBuilder<InfPcSapTableInstanceParam>
		{
			private BaseBuilder.Member<InfPcLiteral> name;
			private BaseBuilder.Member<InfPcLiteral> type;
			private BaseBuilder.Member<InfPcLiteral> value;
			private BaseBuilder.Member<InfPcLiteral> valueType;
			/// <summary>
			/// When the sequence builder below exists, BuildImpl prefers its result over this
			/// sequence.
			/// </summary>
			private Sequence<InfPcSapFuncInstanceParamFld> sapFuncInstanceParamFlds;
			private SequenceBuilder<InfPcSapFuncInstanceParamFld> sapFuncInstanceParamFldsBuilder;

			/// <summary>
			/// Value is copied only when the origin holds one, so an empty Option leaves the
			/// builder's value unset.
			/// </summary>
			public Builder(InfPcSapTableInstanceParam origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.name.Value = origin.Name;
					this.type.Value = origin.Type;
					if (origin.Value.HasValue)
					{
						this.value.Value = origin.Value.Value;
					}
					this.valueType.Value = origin.ValueType;
					this.sapFuncInstanceParamFlds = origin.SapFuncInstanceParamFlds;
				}
			}

			public override int TypeId { get { return InfPcConstants.SapTableInstanceParam; } }

			// properties
			public InfPcLiteral Name
			{
				get { return this.name.Value; }
				// Name, Type and ValueType reject null here. Only the optional Value setter
				// accepts null.
				set { this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
			}

			/// <summary>
			/// Cached ref-returning lambdas let a MemberProxy read and write the builder's own
			/// field, not a copy of it.
			/// </summary>
			private static class Accessors
			{
				public static BaseBuilder.MemberAccessor<InfPcLiteral, InfPcSapTableInstanceParam.Builder> NameAccessor;
				public static BaseBuilder.MemberAccessor<InfPcLiteral, InfPcSapTableInstanceParam.Builder> TypeAccessor;
				public static BaseBuilder.MemberAccessor<InfPcLiteral, InfPcSapTableInstanceParam.Builder> ValueAccessor;
				public static BaseBuilder.MemberAccessor<InfPcLiteral, InfPcSapTableInstanceParam.Builder> ValueTypeAccessor;
			}

			/// <summary>
			/// Delegates to the base builder, passing the name member by reference so that the
			/// nested builder is stored in this builder.
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				this.name.SetBuilder(builder, this);
			}

			public MemberProxy<InfPcLiteral> GetNameSlot()
			{
				return CreateMemberProxy(this, Accessors.NameAccessor ?? (Accessors.NameAccessor = (sb) => ref sb.name));
			}

			public InfPcLiteral Type
			{
				get { return this.type.Value; }
				set { this.type.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Type value can't be null."), this); }
			}

			public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.type);
			}

			public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				this.type.SetBuilder(builder, this);
			}

			public MemberProxy<InfPcLiteral> GetTypeSlot()
			{
				return CreateMemberProxy(this, Accessors.TypeAccessor ?? (Accessors.TypeAccessor = (sb) => ref sb.type));
			}

			public InfPcLiteral Value
			{
				get { return this.value.Value; }
				// Null is allowed, because Value is optional.
				set { this.value.SetValue(value, this); }
			}

			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.value);
			}

			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				this.value.SetBuilder(builder, this);
			}

			public MemberProxy<InfPcLiteral> GetValueSlot()
			{
				return CreateMemberProxy(this, Accessors.ValueAccessor ?? (Accessors.ValueAccessor = (sb) => ref sb.value));
			}

			public InfPcLiteral ValueType
			{
				get { return this.valueType.Value; }
				set { this.valueType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ValueType value can't be null."), this); }
			}

			public TBuilder GetValueTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.valueType);
			}

			public void SetValueTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				this.valueType.SetBuilder(builder, this);
			}

			public MemberProxy<InfPcLiteral> GetValueTypeSlot()
			{
				return CreateMemberProxy(this, Accessors.ValueTypeAccessor ?? (Accessors.ValueTypeAccessor = (sb) => ref sb.valueType));
			}

			public SequenceBuilder<InfPcSapFuncInstanceParamFld> SapFuncInstanceParamFldsBuilder
			{
				// Created on first access from the current sequence. Edits made through it then
				// take precedence over the plain sequence in BuildImpl.
				get { return sapFuncInstanceParamFldsBuilder ?? (sapFuncInstanceParamFldsBuilder = CreateSequenceBuilder(sapFuncInstanceParamFlds)); }
			}

			public Sequence<InfPcSapFuncInstanceParamFld> SapFuncInstanceParamFlds
			{
				get { return this.sapFuncInstanceParamFlds; }
				// Dropping the builder is needed; otherwise BuildImpl would take the stale
				// builder's output over the sequence just assigned.
				set
				{
					this.sapFuncInstanceParamFlds = value;
					this.SetModified();
					this.sapFuncInstanceParamFldsBuilder = null;
				}
			}

			// build
			protected override InfPcSapTableInstanceParam BuildImpl()
			{
				// With an origin, Copy fills in members left null from the origin and passes
				// CopyTrackerToken so that the copy is tracked. A nested builder's result wins
				// over a stored value.
				if (Origin != null)
				{
					return Origin.Copy(
						name.GetValue(),
						type.GetValue(),
						Option.New(value.Builder?.Build() ?? value.Value),
						valueType.GetValue(),
						sapFuncInstanceParamFldsBuilder?.Build() ?? sapFuncInstanceParamFlds,
						CopyTrackerToken
					);
				}
				else
				{
					// The emitter's SapTableInstanceParam takes valueType before value, unlike the
					// Create call, so the argument order here differs from Copy.
					try
					{
						return InfPcEmit.Instance.SapTableInstanceParam(
							name.GetValue(),
							type.GetValue(),
							valueType.GetValue(),
							value.Builder?.Build() ?? value.Value,
							sapFuncInstanceParamFldsBuilder?.Build() ?? sapFuncInstanceParamFlds
						);
					}
					catch (ArgumentNullException arg)
					{
						// An ArgumentNullException caused by an unset required member is rethrown
						// as the base builder's missing-member exception.
						throw GetMissingMemberException(arg);
					}
				}
			}
		}
	}
}
