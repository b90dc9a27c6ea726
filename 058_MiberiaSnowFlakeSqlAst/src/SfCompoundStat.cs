using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;


namespace Miberia.SnowFlake.Sql.Ast
{
		public class SfCompoundStat: SqlCompoundStat,ISfCompound
  	{
  
		/// <summary>
		/// Node name to use when creating new instances.
		/// </summary>
		public const string NodeName = "CompoundStat";
	
		#region Slots
			
		/// <summary>
		/// Declared as the first slot, so it comes before the inherited Begin keyword.
		/// </summary>
		[FirstAttribute]
		public readonly Option<SqlDeclareStatement> DeclareSection;
	
		/// <summary>
		/// Placed directly after the inherited Begin slot, between BEGIN and the statements.
		/// </summary>
		[AfterAttribute("Begin")]
		public readonly Option<SqlKeyword> Atomic;
		
  		#endregion
 
		/// <summary>
		/// To be executed before any SfCompoundStat object construction. 
		/// </summary>
		private static readonly Nil InitToken;
	
		/// <summary>
		/// Reading the language's token from the static constructor makes the Snowflake language
		/// services initialize before any node of this type exists.
		/// </summary>
		static SfCompoundStat()
		{
			// Required to force class cctor execution and ensure a language initialization.
			InitToken = SfLanguageServices.InitToken;
		}
	
		/// <summary>Validates members</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlKeyword begin, Sequence<ISqlStatement> statements, SqlKeyword end_)
		{
			// Only the first null member is reported, checked in the order Begin, Statements,
			// End_. Optional members are not checked because an empty Option stands for their
			// absence.
			string name =
				begin == null ? "Begin" : 
				statements == null ? "Statements" : 
				end_ == null ? "End_" : 
				null;
	
			if (name != null)
			{
				throw new ArgumentNullException(name, "SfCompoundStat must not contain null members.");
			}
	
			// Returns true so the check can be used inside an expression.
			return true;
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="SfCompoundStat"/> class.
		/// </summary>
  		[ExcludeFromCodeCoverage]
  		internal SfCompoundStat(Option<SqlDeclareStatement> declareSection, SqlKeyword begin, Option<SqlKeyword> atomic, Sequence<ISqlStatement> statements, Option<SqlExceptionHandlerSection> exception, SqlKeyword end_, Option<SqlName> endLabelName) : this(declareSection, begin, atomic, statements, exception, end_, endLabelName, 0) { }

  		[ExcludeFromCodeCoverage]
  		internal SfCompoundStat(Option<SqlDeclareStatement> declareSection, SqlKeyword begin, Option<SqlKeyword> atomic, Sequence<ISqlStatement> statements, Option<SqlExceptionHandlerSection> exception, SqlKeyword end_, Option<SqlName> endLabelName, ref LocationInfo locationInfo) : this(ref locationInfo, declareSection, begin, atomic, statements, exception, end_, endLabelName) { }

  		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCompoundStat(
			Option<SqlDeclareStatement> declareSection,
			SqlKeyword begin,
			Option<SqlKeyword> atomic,
			Sequence<ISqlStatement> statements,
			Option<SqlExceptionHandlerSection> exception,
			SqlKeyword end_,
			Option<SqlName> endLabelName,
			int __filler) // The filler allows to call the other constructor
			: base(
				begin,
				statements,
				exception,
				end_,
				endLabelName,
				 0 )
		{
			// Touching the static field guarantees the static constructor, and so the language
			// initialization, has run before this instance is populated.
			_ = InitToken;
			DeclareSection = declareSection;
			Atomic = atomic;
		}
	
		
  		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCompoundStat(
			ref LocationInfo locationInfo,
			Option<SqlDeclareStatement> declareSection,
			SqlKeyword begin,
			Option<SqlKeyword> atomic,
			Sequence<ISqlStatement> statements,
			Option<SqlExceptionHandlerSection> exception,
			SqlKeyword end_,
			Option<SqlName> endLabelName)
			: base(
				ref locationInfo,
				begin,
				statements,
				exception,
				end_,
				endLabelName)
		{
			_ = InitToken;
			DeclareSection = declareSection;
			Atomic = atomic;
		}
	
		/// <summary>
		/// Constructor invoked by CCI
		/// </summary>
  		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCompoundStat(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
	
		/// <summary>
		/// Constructor invoked by ISqlParser implementations
		/// </summary>
  		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfCompoundStat(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
	
		/// <summary>
		/// Constructor invoked by ErrorNode(location)
		/// </summary>
  		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfCompoundStat(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
	
  		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfCompoundStat(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}
	
	 
		#region Slots
	
  		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SfConstants.CompoundStat; }
		}
	
		/// <summary>
		/// Get the value at the specified index in the corresponding slot array
		/// </summary>
  		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes follow source order: declare section, begin, atomic, statements,
			// exception, end, end label. They must stay in step with SlotCount and with the
			// FirstAttribute/AfterAttribute placement of the new slots.
			switch (index)
			{
				case 0: 
					return DeclareSection.Fill(ref slot);
					
				case 1: 
					return slot.Fill(Begin);
					
				case 2: 
					return Atomic.Fill(ref slot);
					
				case 3: 
					return Statements.Fill(ref slot);
					
				case 4: 
					Option<SqlExceptionHandlerSection> value4 = Exception;
					return value4.Fill(ref slot);
					
				case 5: 
					return slot.Fill(End_);
					
				case 6: 
					Option<SqlName> value6 = EndLabelName;
					return value6.Fill(ref slot);
					
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Must equal the number of cases handled in GetSlot.
			get { return 7; }
		}
		
  		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private sealed class NodeFactory: Factory<SfCompoundStat, SfCompoundStat.Builder>
		{
			protected override SfCompoundStat CreateErrorNode(ref LocationInfo location)
			{
				// Error nodes built from a location pass isError true to the base class.
				return new SfCompoundStat(ref location);
			}
	
			protected override SfCompoundStat CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfCompoundStat(text);
			}
	
			public override SfCompoundStat.Builder CreateBuilder(SfCompoundStat node)
			{
				return new SfCompoundStat.Builder(node);
			}
		}
		
  		private static NodeFactory factory;
		#endregion
	
  		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SfCompoundStat, SfCompoundStat.Builder> Factory
		{
			// Lazy initialization is being used here so we allow inter field
			// dependencies.
			get
			{
				// The factory is created on first access rather than in a field initializer, so it
				// does not depend on the order in which static fields are initialized.
				return factory ?? (factory = new NodeFactory());
			}
		}
			
  		/// <summary>
  		/// Exported through MEF as a serializer delegate, so it is discovered by composition rather
  		/// than registered by hand.
  		/// </summary>
  		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<SfCompoundStat>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
	
			/// <summary>
			/// Serializes the child members of the specified node using the specified context.
			/// </summary>
			/// <param name="node">The node.</param>
			/// <param name="ctx">The context.</param>
			protected override void WriteChildren(SfCompoundStat node, SerializerContext ctx)
			{
				// The write order here must match the read order in CreateObject exactly: declare
				// section, begin, atomic, statements, exception, end, end label. Reordering either
				// side misaligns every later value.
				node.DeclareSection.Serialize(ctx);
				ctx.Write(node.Begin);
				node.Atomic.Serialize(ctx);
				node.Statements.Serialize(ctx);
  
				{
					Option<SqlExceptionHandlerSection> value = node.Exception;
					value.Serialize(ctx);
					ctx.Write(node.End_);
  
					{
						Option<SqlName> value0 = node.EndLabelName;
						value0.Serialize(ctx);
					}
				}
			}
	
			/// <summary>
			/// Creates an uninitialized instance of SfCompoundStat.
			/// </summary>
			/// <param name="ctx">The context.</param>
			/// <returns>The object.</returns>
			protected override SfCompoundStat CreateObject(SerializerContext ctx)
			{
				// The arguments are read in the same order WriteChildren wrote them. The trailing
				// 0 selects the filler constructor overload.
				return new SfCompoundStat(
					Option<SqlDeclareStatement>.Read(ctx),
(SqlKeyword)ctx.Read(),
					Option<SqlKeyword>.Read(ctx),
					Sequence<ISqlStatement>.Read(ctx),
					Option<SqlExceptionHandlerSection>.Read(ctx),
(SqlKeyword)ctx.Read(),
					Option<SqlName>.Read(ctx),
 0);
			}
		}
  
  		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<SfCompoundStat>
		{
			// Instance fields
			#region member fields
	
			Member<SqlDeclareStatement> declareSection;
			/// <summary>
			/// Three-state flag matching Copy: null keeps the existing slot, true adds ATOMIC, and
			/// false removes it.
			/// </summary>
			bool? atomic;
			Sequence<ISqlStatement> statements;
			SequenceBuilder<ISqlStatement> statementsBuilder;
			Member<SqlExceptionHandlerSection> exception;
			Member<SqlName> endLabelName;
			
			static MemberAccessor<SqlDeclareStatement, Builder> declareSectionAccessor;
			static MemberAccessor<SqlExceptionHandlerSection, Builder> exceptionAccessor;
			static MemberAccessor<SqlName, Builder> endLabelNameAccessor;
			
			#endregion
	
			public Builder(SfCompoundStat origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.DeclareSection.HasValue)
						declareSection.Value = origin.DeclareSection.Value;
					// The builder keeps only whether ATOMIC is present. A present keyword becomes
					// true and an absent one leaves null, so a later Copy keeps the origin's
					// Atomic slot unchanged.
					if (origin.Atomic.HasValue)
						atomic = origin.Atomic.HasValue;
	
					statements = origin.Statements;
  
					{
						Option<SqlExceptionHandlerSection> value = origin.Exception;
						if (value.HasValue)
						{
							exception.Value = origin.Exception.Value;
						}
  
						{
						Option<SqlName> value0 = origin.EndLabelName;
						if (value0.HasValue)
							endLabelName.Value = origin.EndLabelName.Value;
						}
					}
				}
			}
			
			public override int TypeId
			{
				get { return SfConstants.CompoundStat; }
			}
	
			#region Properties
			
			
			public SqlDeclareStatement DeclareSection
			{
				get
				{
					return declareSection.Value;
				}
				set
				{
					declareSection.SetValue(value, this);
				}
			}
	
			/// <summary>Gets a builder used to modifiy the specified node.</summary>
			/// <remarks>Use this method when you need to specify a non default factory.</remarks>
			/// <typeparam name="TNode">The type of the node being built.</typeparam>
			/// <typeparam name="TBuilder">The type of builder needed to build that node.</typeparam>
			/// <param name="factory">The factory.</param>
			/// <returns>A builder to build the specified node.</returns>
			public TBuilder GetDeclareSectionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlDeclareStatement
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref declareSection);
			}
	
			/// <summary>
			/// Sets the builder used to modify the specified node.
			/// </summary>
			public void SetDeclareSectionBuilder<TNode>(IAstBuilder<TNode> builder) where
				TNode: SqlDeclareStatement
			{
				declareSection.SetBuilder(builder, this);
			}
	
			/// <summary>
			/// Gets an interface that can be used to modify the value of the DeclareSection slot.
			/// </summary>
			/// <returns>A proxy that has the type of the slot.</returns>
			public MemberProxy<SqlDeclareStatement> GetDeclareSectionSlot()
			{
				// The accessor is cached in a static field after the first call. It hands out a
				// ref to this builder's declareSection member.
				return CreateMemberProxy(this, declareSectionAccessor ?? (declareSectionAccessor =
					new MemberAccessor<SqlDeclareStatement, Builder>(builder => ref builder.declareSection)));
			}
			
			
			public bool? Atomic
			{
				get
				{
					return atomic;
				}
				set
				{
					atomic = value;
					SetModified();
				}
			}
			
			
			public SequenceBuilder<ISqlStatement> StatementsBuilder
			{
				get
				{
					// The sequence builder is created on first use from the current statements.
					// Once it exists, BuildImpl uses its result instead of the statements field.
					return statementsBuilder ?? (statementsBuilder = CreateSequenceBuilder(statements));
				}
			}
	
			public Sequence<ISqlStatement> Statements
			{
				set
				{
					// Assigning a new sequence drops any existing sequence builder. Otherwise
					// BuildImpl would prefer the stale builder's result over this value.
					statements = value;
					SetModified();
					statementsBuilder = null;
				}
				get
				{
					return statements;
				}
			}
			
			public SqlExceptionHandlerSection Exception
			{
				get
				{
					return exception.Value;
				}
				set
				{
					exception.SetValue(value, this);
				}
			}
	
			/// <summary>Gets a builder used to modifiy the specified node.</summary>
			/// <remarks>Use this method when you need to specify a non default factory.</remarks>
			/// <typeparam name="TNode">The type of the node being built.</typeparam>
			/// <typeparam name="TBuilder">The type of builder needed to build that node.</typeparam>
			/// <param name="factory">The factory.</param>
			/// <returns>A builder to build the specified node.</returns>
			public TBuilder GetExceptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlExceptionHandlerSection
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref exception);
			}
	
			/// <summary>
			/// Gets a builder used to modify the Atom stored in the Exception slot of the current node. If that atom does not exist, a new one will be created.
			/// </summary>
			/// <returns>The builder used to modify that node.</returns>
			public SqlExceptionHandlerSection.Builder GetExceptionBuilder()
			{
				return GetExceptionBuilder<SqlExceptionHandlerSection, SqlExceptionHandlerSection.Builder>
					(SqlExceptionHandlerSection.Factory);
			}
	
			/// <summary>
			/// Sets the builder used to modify the specified node.
			/// </summary>
			public void SetExceptionBuilder<TNode>(IAstBuilder<TNode> builder) where
				TNode: SqlExceptionHandlerSection
			{
				exception.SetBuilder(builder, this);
			}
	
			/// <summary>
			/// Gets an interface that can be used to modify the value of the Exception slot.
			/// </summary>
			/// <returns>A proxy that has the type of the slot.</returns>
			public MemberProxy<SqlExceptionHandlerSection> GetExceptionSlot()
			{
				return CreateMemberProxy(this, exceptionAccessor ?? (exceptionAccessor =
					new MemberAccessor<SqlExceptionHandlerSection, Builder>(builder => ref builder.exception)));
			}
			
			public SqlName EndLabelName
			{
				get
				{
					return endLabelName.Value;
				}
				set
				{
					endLabelName.SetValue(value, this);
				}
			}
	
			/// <summary>Gets a builder used to modifiy the specified node.</summary>
			/// <remarks>Use this method when you need to specify a non default factory.</remarks>
			/// <typeparam name="TNode">The type of the node being built.</typeparam>
			/// <typeparam name="TBuilder">The type of builder needed to build that node.</typeparam>
			/// <param name="factory">The factory.</param>
			/// <returns>A builder to build the specified node.</returns>
			public TBuilder GetEndLabelNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlName
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref endLabelName);
			}
	
			/// <summary>
			/// Sets the builder used to modify the specified node.
			/// </summary>
			public void SetEndLabelNameBuilder<TNode>(IAstBuilder<TNode> builder) where
				TNode: SqlName
			{
				endLabelName.SetBuilder(builder, this);
			}
	
			/// <summary>
			/// Gets an interface that can be used to modify the value of the EndLabelName slot.
			/// </summary>
			/// <returns>A proxy that has the type of the slot.</returns>
			public MemberProxy<SqlName> GetEndLabelNameSlot()
			{
				return CreateMemberProxy(this, endLabelNameAccessor ?? (endLabelNameAccessor =
					new MemberAccessor<SqlName, Builder>(builder => ref builder.endLabelName)));
			}
			
			#endregion
			/// <summary>
			/// With an origin, the node is rebuilt through Copy, so Begin and End_ come from the
			/// origin. Without one, it is emitted from scratch. For each member, a pending child
			/// builder takes precedence over the stored value.
			/// </summary>
			protected override SfCompoundStat BuildImpl()
			{
				if (this.Origin != null)
					return Origin.Copy(
						declareSection.Builder?.Build() ?? declareSection.Value,
						atomic,
						statementsBuilder?.Build() ?? statements,
						exception.Builder?.Build() ?? exception.Value,
						endLabelName.Builder?.Build() ?? endLabelName.Value,
						CopyTrackerToken);
				// Without an origin, a missing required member shows up as an
				// ArgumentNullException from the emitter. It is turned into a missing-member
				// exception so the caller sees which slot was left unset.
				try
				{
					return SfEmit.Instance.CompoundStat(
						declareSection.Builder?.Build() ?? declareSection.Value,
						atomic,
						statementsBuilder?.Build() ?? statements,
						exception.Builder?.Build() ?? exception.Value,
						endLabelName.Builder?.Build() ?? endLabelName.Value,
						Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		
  		/// <summary>
  		/// Key returned by the serializer to identify this node type in serialized data. It must
  		/// stay unique among the exported serializers.
  		/// </summary>
  		private const long uniqueKey = 639276724022982659L;
	
  		/// <summary>
  		/// Copy replaces only the arguments that are given; a null argument keeps the current
  		/// value. Begin and End_ are always taken from this node. For atomic, true stores the
  		/// ATOMIC keyword, false clears it, and null keeps the current Atomic slot. Each Option
  		/// argument is nullable, so passing an Option that is itself empty clears the slot instead
  		/// of keeping it.
  		/// </summary>
  		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SfCompoundStat Copy(
			Option<SqlDeclareStatement>? declareSection = null,
			bool? atomic = null,
			Sequence<ISqlStatement> statements = null,
			Option<SqlExceptionHandlerSection>? exception = null,
			Option<SqlName>? endLabelName = null,
			 ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = SfEmit.Instance.CreateCompoundStat(
				declareSection != null ? declareSection.Value : DeclareSection, 
				Begin, 
				atomic != null ? (atomic.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Atomic : Option.Empty) : Atomic, 
				statements ?? Statements, 
				exception != null ? exception.Value : Exception, 
				End_, 
				endLabelName != null ? endLabelName.Value : EndLabelName);
			// The copy is registered with the tracker token source so its link back to this node
			// is recorded.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
  		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SfEmit.Instance.CreateCompoundStat(
				ctx.Apply(DeclareSection),
				ctx.Apply(Begin),
				ctx.Apply(Atomic),
				ctx.Apply(Statements),
				ctx.Apply(Exception),
				ctx.Apply(End_),
				ctx.Apply(EndLabelName));
		}
	
  		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return SfLanguageServices.Instance;
			}
		}
	}
}
