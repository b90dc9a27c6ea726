/*
 * Represents a unique-constraint definition as an AST node: the ANSI SQL form plus an optional
 * disable option that follows the closing parenthesis. Constructors that take member values reject
 * a null Unique or ColumnList through MemberValidation, while the error-node constructors build
 * placeholder nodes without members. GetSlot, Replace and the Serializer all handle the six
 * children in one fixed order: Unique, Lpar, ColumnList, OverlapsSpecification, Rpar,
 * DisableOption. Copy and Replace create new nodes through HvEmit instead of changing this one,
 * and the nested Builder gathers member values before producing a node through Copy or HvEmit.
 */
namespace Miberia.Hv.Sql.Ast
{
	using System;
	
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;
	using Miberia.AnsiSql.AST;
	
	
	public class HvUniqueConstraintDefinition : Miberia.AnsiSql.AST.SqlUniqueConstraintDefinition
	{
		/// <summary>
		/// Slot 5 in GetSlot and the last item the Serializer writes, matching its position after
		/// Rpar.
		/// </summary>
		[AfterAttribute("Rpar")]
		public readonly Zenletia.Common.AST.Option<HvDisableOption> DisableOption;
		public const string NodeName = "UniqueConstraintDefinition";
		/// <summary>
		/// Every constructor reads this and discards the value, so any instance is created after
		/// the static constructor has copied HvLanguageServices.InitToken.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;
		/// <summary>
		/// Stays null until the Factory getter creates a NodeFactory and caches it here.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723729382804L;
		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null Unique or ColumnList
		/// throws before any base constructor runs. The trailing 0 selects the protected overload
		/// that takes __filler, which has the same six members plus the int.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal HvUniqueConstraintDefinition(Miberia.AnsiSql.AST.SqlUniqueSpecification unique, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> columnList, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification> overlapsSpecification, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, Zenletia.Common.AST.Option<HvDisableOption> disableOption) : this((MemberValidation(unique, columnList) ? unique : null), lpar, columnList, overlapsSpecification, rpar, disableOption, 0)
		{
		}
		/// <summary>
		/// Unique is checked first and ColumnList second, and the first null member's name becomes
		/// ParamName. For example, a non-null unique with a null columnList throws with ParamName
		/// "ColumnList". It returns true so that it can be used inside the ternary of a constructor
		/// initializer. The Option members are value types (Copy takes them as nullable), so they
		/// are not checked.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		private static System.Boolean MemberValidation(Miberia.AnsiSql.AST.SqlUniqueSpecification unique, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> columnList)
		{
			var errorMessage = unique == null ? "Unique" : columnList == null ? "ColumnList" : null;
			if ((errorMessage is not null))
			{
				throw new System.ArgumentNullException(errorMessage, "HvUniqueConstraintDefinition must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// Does no null validation. Serializer.CreateObject calls this overload directly, so
		/// deserialized nodes skip MemberValidation.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected HvUniqueConstraintDefinition(Miberia.AnsiSql.AST.SqlUniqueSpecification unique, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> columnList, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification> overlapsSpecification, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, Zenletia.Common.AST.Option<HvDisableOption> disableOption, Int32 __filler) : base(unique, lpar, columnList, overlapsSpecification, rpar, 0)
		{
			_ = InitToken;
			this.DisableOption = disableOption;
		}
		
		/// <summary>
		/// Validates like the overload above, then chains to the protected overload that takes the
		/// location first. That different parameter order is what separates the two overloads.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal HvUniqueConstraintDefinition(Miberia.AnsiSql.AST.SqlUniqueSpecification unique, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> columnList, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification> overlapsSpecification, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, Zenletia.Common.AST.Option<HvDisableOption> disableOption, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(unique, columnList) ? unique : null), lpar, columnList, overlapsSpecification, rpar, disableOption)
		{
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected HvUniqueConstraintDefinition(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlUniqueSpecification unique, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> columnList, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification> overlapsSpecification, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, Zenletia.Common.AST.Option<HvDisableOption> disableOption) : base(ref locationInfo, unique, lpar, columnList, overlapsSpecification, rpar)
		{
			_ = InitToken;
			this.DisableOption = disableOption;
		}
		
		/// <summary>
		/// Builds an error node with no members set, so DisableOption keeps its default value.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected HvUniqueConstraintDefinition(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		/// <summary>
		/// Builds an error node from raw text atoms. NodeFactory uses this when creating an error
		/// node from text.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal HvUniqueConstraintDefinition(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}
		
		/// <summary>
		/// Builds an error node at a location by passing isError as true to the base. NodeFactory
		/// uses this overload.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal HvUniqueConstraintDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		/// <summary>
		/// Builds a node from a single PlainAtom, passed straight to the base constructor.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected HvUniqueConstraintDefinition(Zenletia.Common.AST.PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
		
		/// <summary>
		/// Uses the same constant as Builder.TypeId, so a node and its builder report the same
		/// type.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override System.Int32 AstType
		{
			get
			{
				return HvConstants.UniqueConstraintDefinition;
			}
		}
		
		/// <summary>
		/// Slot 0 holds a plain node, so the slot fills from it. The other slots are Option or
		/// Sequence wrappers that fill the slot themselves. Any index outside 0 to 5 throws, so
		/// this switch, SlotCount and the serializer order must change together.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override System.Int32 GetSlot(Int32 index, ref Slot slot)
		{
		    switch (index)
			{
				case 0:
					return slot.Fill(Unique);
		        case 1:
					return Lpar.Fill(ref slot);
		        case 2:
					return ColumnList.Fill(ref slot);
		        case 3:
					return OverlapsSpecification.Fill(ref slot);
		        case 4:
					return Rpar.Fill(ref slot);
		        case 5:
					return DisableOption.Fill(ref slot);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		/// <summary>
		/// Six slots: the five inherited members plus DisableOption.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override int SlotCount
		{
			get
			{
				return 6;
			}
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public static Factory<HvUniqueConstraintDefinition, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		
		/// <summary>
		/// A null argument keeps the current member, so Unique and ColumnList can't be cleared
		/// here. For lpar and rpar, true puts in a new Lpar or Rpar punctuator, false empties the
		/// option, and null keeps the existing token. For example, Copy(rpar: false) returns a node
		/// without Rpar that is otherwise equal. To clear overlapsSpecification or disableOption,
		/// pass an empty Option, since null means keep.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public HvUniqueConstraintDefinition Copy(Miberia.AnsiSql.AST.SqlUniqueSpecification unique = null, Boolean? lpar = null, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> columnList = null, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification>?  overlapsSpecification = null, Boolean? rpar = null, Zenletia.Common.AST.Option<HvDisableOption>?  disableOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = HvEmit.Instance.CreateUniqueConstraintDefinition((unique ?? this.Unique), (lpar.HasValue ? (lpar.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)Zenletia.Common.AST.Option.New((Miberia.AnsiSql.AST.SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar) : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)Zenletia.Common.AST.Option.Empty) : this.Lpar), (columnList ?? this.ColumnList), (overlapsSpecification.HasValue ? overlapsSpecification.Value : this.OverlapsSpecification), (rpar.HasValue ? (rpar.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)Zenletia.Common.AST.Option.New((Miberia.AnsiSql.AST.SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar) : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)Zenletia.Common.AST.Option.Empty) : this.Rpar), (disableOption.HasValue ? disableOption.Value : this.DisableOption));
			// Links the new node to this one through TrackCopy, using the given tracker token
			// source.
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each member goes through ctx.Apply in slot order, and a new node is built from the
			// results instead of this one being changed.
			return HvEmit.Instance.CreateUniqueConstraintDefinition(ctx.Apply(this.Unique), ctx.Apply(this.Lpar), ctx.Apply(this.ColumnList), ctx.Apply(this.OverlapsSpecification), ctx.Apply(this.Rpar), ctx.Apply(this.DisableOption));
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public override LanguageServices Services
		{
			get
			{
				return HvLanguageServices.Instance;
			}
		}
		
		/// <summary>
		/// Sets InitToken, which the constructors read to make sure this has run.
		/// </summary>
		static HvUniqueConstraintDefinition()
		{
			InitToken = HvLanguageServices.InitToken;
		}
		
		
		/// <summary>
		/// Creates error nodes from a location or from text, and builders seeded from an existing
		/// node.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		private class NodeFactory : Factory<HvUniqueConstraintDefinition, Builder>
		{
			protected override HvUniqueConstraintDefinition CreateErrorNode(ref LocationInfo location)
			{
				return new HvUniqueConstraintDefinition(ref location);
			}
			
			protected override HvUniqueConstraintDefinition CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new HvUniqueConstraintDefinition(text);
			}
			
			public override Builder CreateBuilder(HvUniqueConstraintDefinition node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// Exported as an ISerializerDelegate so that it can be discovered as a serializer for this
		/// node type.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		[global::System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<HvUniqueConstraintDefinition>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
			
			/// <summary>
			/// The write order must stay identical to the read order in CreateObject, or members
			/// would be read into the wrong slots.
			/// </summary>
			protected override void WriteChildren(HvUniqueConstraintDefinition node, SerializerContext ctx)
			{
				ctx.Write(node.Unique);
				node.Lpar.Serialize(ctx);
				Zenletia.Common.AST.SequenceExt.Serialize(node.ColumnList, ctx);
				node.OverlapsSpecification.Serialize(ctx);
				node.Rpar.Serialize(ctx);
				node.DisableOption.Serialize(ctx);
			}
			
			protected override HvUniqueConstraintDefinition CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the ctx reads happen in the order
				// WriteChildren wrote them. The trailing 0 picks the filler constructor, so
				// MemberValidation is not run.
				return new HvUniqueConstraintDefinition(((Miberia.AnsiSql.AST.SqlUniqueSpecification)(ctx.Read())), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), Zenletia.Common.AST.Option<HvDisableOption>.Read(ctx), 0);
			}
		}
		
		/// <summary>
		/// Collects member values, or builders for them, and turns them into a node in BuildImpl.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public class Builder : CompoundBuilder<HvUniqueConstraintDefinition>
		{
			private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlUniqueSpecification> unique;
			/// <summary>
			/// Holds whether a left parenthesis is present rather than the token itself. Null
			/// leaves the choice to Copy or HvEmit.
			/// </summary>
			private System.Boolean? lpar;
			private Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> columnList;
			/// <summary>
			/// Once created, BuildImpl builds from this instead of the plain columnList. The
			/// ColumnList setter clears it.
			/// </summary>
			private Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> columnListBuilder;
			private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification> overlapsSpecification;
			private System.Boolean? rpar;
			private BaseBuilder.Member<HvDisableOption> disableOption;
			
			/// <summary>
			/// Seeds the builder from an existing node. Lpar and Rpar are set to true only when the
			/// origin has them. Otherwise they stay null, which Copy treats as keeping the origin's
			/// absent token. Option members are copied only when they hold a value.
			/// </summary>
			public Builder(HvUniqueConstraintDefinition origin = null) : base(origin)
			{
				if ((origin is not null))
				{
					this.unique.Value = origin.Unique;
					if (origin.Lpar.HasValue)
					{
						this.lpar = origin.Lpar.HasValue;
					}
					this.columnList = origin.ColumnList;
					if (origin.OverlapsSpecification.HasValue)
					{
						this.overlapsSpecification.Value = origin.OverlapsSpecification.Value;
					}
					if (origin.Rpar.HasValue)
					{
						this.rpar = origin.Rpar.HasValue;
					}
					if (origin.DisableOption.HasValue)
					{
						this.disableOption.Value = origin.DisableOption.Value;
					}
				}
			}
			
			public override System.Int32 TypeId
			{
				get
				{
					return HvConstants.UniqueConstraintDefinition;
				}
			}
			
			public Miberia.AnsiSql.AST.SqlUniqueSpecification Unique
			{
				get
				{
					return this.unique.Value;
				}
				set
				{
					// Rejects null immediately, unlike OverlapsSpecification and DisableOption,
					// which accept any value.
					this.unique.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Unique value can't be null."), this);
				}
			}
			
			public TBuilder GetUniqueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlUniqueSpecification where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Hands out a builder for the Unique member through the base builder's shared
				// GetBuilder.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.unique);
			}
			
			public void SetUniqueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlUniqueSpecification
			{
				this.unique.SetBuilder(builder, this);
			}
			
			public MemberProxy<Miberia.AnsiSql.AST.SqlUniqueSpecification> GetUniqueSlot()
			{
				// The proxy reaches the unique field through a ref-returning accessor, so it reads
				// and writes the builder's own storage.
				return CreateMemberProxy(this, (BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlUniqueSpecification, HvUniqueConstraintDefinition.Builder>)((HvUniqueConstraintDefinition.Builder builder) => ref builder.unique));
			}
			
			public System.Boolean? Lpar
			{
				get
				{
					return this.lpar;
				}
				set
				{
					this.lpar = value;
					this.SetModified();
				}
			}
			
			public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> ColumnListBuilder
			{
				get
				{
					// Created on first access from the current columnList. Later changes through
					// it override columnList when the node is built.
					return this.columnListBuilder ?? (this.columnListBuilder = this.CreateSequenceBuilder(this.columnList));
				}
			}
			
			public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> ColumnList
			{
				get
				{
					return this.columnList;
				}
				set
				{
					this.columnList = value;
					this.SetModified();
					// Drops any existing sequence builder so that it can't override the newly
					// assigned list in BuildImpl.
					this.columnListBuilder = null;
				}
			}
			
			public Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification OverlapsSpecification
			{
				get
				{
					return this.overlapsSpecification.Value;
				}
				set
				{
					// Unlike the Unique setter, this accepts any value without a null check.
					this.overlapsSpecification.SetValue(value, this);
				}
			}
			
			public TBuilder GetOverlapsSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.overlapsSpecification);
			}
			
			public void SetOverlapsSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification
			{
				this.overlapsSpecification.SetBuilder(builder, this);
			}
			
			public MemberProxy<Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification> GetOverlapsSpecificationSlot()
			{
				return CreateMemberProxy(this, (BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification, HvUniqueConstraintDefinition.Builder>)((HvUniqueConstraintDefinition.Builder builder) => ref builder.overlapsSpecification));
			}
			
			public System.Boolean? Rpar
			{
				get
				{
					return this.rpar;
				}
				set
				{
					this.rpar = value;
					this.SetModified();
				}
			}
			
			public HvDisableOption DisableOption
			{
				get
				{
					return this.disableOption.Value;
				}
				set
				{
					// Unlike the Unique setter, this accepts any value without a null check.
					this.disableOption.SetValue(value, this);
				}
			}
			
			public TBuilder GetDisableOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvDisableOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.disableOption);
			}
			
			public void SetDisableOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvDisableOption
			{
				this.disableOption.SetBuilder(builder, this);
			}
			
			public MemberProxy<HvDisableOption> GetDisableOptionSlot()
			{
				return CreateMemberProxy(this, (BaseBuilder.MemberAccessor<HvDisableOption, HvUniqueConstraintDefinition.Builder>)((HvUniqueConstraintDefinition.Builder builder) => ref builder.disableOption));
			}
			
			/// <summary>
			/// For each member, a builder takes precedence over a stored value. With an origin, the
			/// node comes from Copy, so null lpar or rpar keeps the origin's tokens. Without one,
			/// HvEmit builds a new node from the bools and this builder's Comments.
			/// </summary>
			protected override HvUniqueConstraintDefinition BuildImpl()
			{
				if ((base.Origin is not null))
				{
					return base.Origin.Copy(this.unique.GetValue(), this.lpar, (this.columnListBuilder?.Build() ?? this.columnList), Zenletia.Common.AST.Option.New(((IBuilder<Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification>)this.overlapsSpecification.Builder)?.Build() ?? this.overlapsSpecification.Value), this.rpar, Zenletia.Common.AST.Option.New(((IBuilder<HvDisableOption>)this.disableOption.Builder)?.Build() ?? this.disableOption.Value), trackerTokenSource: this.CopyTrackerToken);
				}
				else
				{
					try
					{
						return HvEmit.Instance.UniqueConstraintDefinition(this.unique.GetValue(), this.lpar, (this.columnListBuilder?.Build() ?? this.columnList), ((IBuilder<Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification>)this.overlapsSpecification.Builder)?.Build() ?? this.overlapsSpecification.Value, this.rpar, ((IBuilder<HvDisableOption>)this.disableOption.Builder)?.Build() ?? this.disableOption.Value, this.Comments);
					}
					catch (System.ArgumentNullException __argumentNullException)
					{
						// Turns a null-member error from HvEmit into this builder's missing-member
						// exception.
						throw this.GetMissingMemberException(__argumentNullException);
					}
				}
			}
		}
	}
}
