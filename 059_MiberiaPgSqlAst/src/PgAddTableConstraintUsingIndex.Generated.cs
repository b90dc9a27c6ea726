/*
 * Represents one ALTER TABLE action as an immutable syntax-tree node with five children: an add
 * keyword, an optional constraint name, a unique specification, a using-index clause and a
 * sequence of constraint characteristics. The internal constructors null-check the required
 * members and then hand off to protected constructors that only assign fields. The remaining
 * constructors build error nodes from a location or from raw text and leave the members unset.
 * Children are exposed through numbered slots and written and read by the nested serializer in the
 * same fixed order. Copy, Replace and the nested Builder all create new nodes through PgEmit
 * instead of changing this one.
 */
namespace Miberia.Pg.Sql.Ast
{
	using Zenletia.Common.AST;
	using Miberia.Assessment.AssessmentMode;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	
	using global::Miberia.AnsiSql.AST; 
	using Zenletia.Common;
	public class PgAddTableConstraintUsingIndex 
		: SqlAlterTableAction, IPgAst, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable
	{
		/// <summary>
		/// Declared with new so it hides the base action's node name with this node's own name.
		/// </summary>
		public new const string NodeName = @"AddTableConstraintUsingIndex";
		
		/// <summary>
		/// Returned by the nested Serializer as its Key, which identifies this node type in
		/// serialized data.
		/// </summary>
		private const long uniqueKey = 639276723731423128L;
		
		/// <summary>
		/// Add, ConstraintValue, UsingIndex and Characteristics are required and non-null after the
		/// validating constructors; Characteristics may still be an empty sequence.
		/// </summary>
		public readonly SqlKeyword Add;
		/// <summary>
		/// The only member that is not null-checked, because absence is expressed by the Option
		/// itself.
		/// </summary>
		public readonly Option<SqlConstraintNameDefinition> ConstraintName;
		public readonly SqlUniqueSpecification ConstraintValue;
		public readonly PgUsingIndex UsingIndex;
		public readonly Sequence<ISqlConstraintCharacteristics> Characteristics;
		
		
		#region Constructor
		
		/// <summary>
		/// Validation runs inside the this(...) argument list, so it happens before any field is
		/// assigned; the conditional always yields add, because MemberValidation either returns
		/// true or throws. The trailing 0 selects the protected overload that has no location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgAddTableConstraintUsingIndex(
			SqlKeyword add
			, Option<SqlConstraintNameDefinition> constraintName
			, SqlUniqueSpecification constraintValue
			, PgUsingIndex usingIndex
			, Sequence<ISqlConstraintCharacteristics> characteristics
			)
			: this(MemberValidation(add, constraintValue, usingIndex, characteristics) ? add : null, constraintName, constraintValue, usingIndex, characteristics, 0)
		{ }
		/// <summary>
		/// Checks members in a fixed order and reports only the first null; if add and usingIndex
		/// are both null, the exception names "Add".
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword add, SqlUniqueSpecification constraintValue, PgUsingIndex usingIndex, Sequence<ISqlConstraintCharacteristics> characteristics)
		{
			string nullValueParam = add == null ? "Add" : constraintValue == null ? "ConstraintValue" : usingIndex == null ? "UsingIndex" : characteristics == null ? "Characteristics" : null;
			if(nullValueParam != null)
			{
				throw new System.ArgumentNullException(nullValueParam, "PgAddTableConstraintUsingIndex must not contain null members.");
			}
			
			return true;
		}
		
		/// <summary>
		/// Assigns fields without validation and passes 0 to the base; __filler only gives this
		/// overload a signature distinct from the internal one. Serializer.CreateObject calls it
		/// directly, so deserialized nodes skip MemberValidation.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgAddTableConstraintUsingIndex(
			SqlKeyword add
			, Option<SqlConstraintNameDefinition> constraintName
			, SqlUniqueSpecification constraintValue
			, PgUsingIndex usingIndex
			, Sequence<ISqlConstraintCharacteristics> characteristics
			, int __filler)
			: base(0)
		{
			unchecked
			{
			// Reading InitToken forces this class's static initialization, which in turn reads
			// PgLanguageServices.InitToken before any member is set.
			var dummy = InitToken;
			Add = add;
			ConstraintName = constraintName;
			ConstraintValue = constraintValue;
			UsingIndex = usingIndex;
			Characteristics = characteristics;
			}
		}
		/// <summary>
		/// The location-carrying counterpart of the first constructor, with the same
		/// validate-then-delegate pattern.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgAddTableConstraintUsingIndex(
			SqlKeyword add
			, Option<SqlConstraintNameDefinition> constraintName
			, SqlUniqueSpecification constraintValue
			, PgUsingIndex usingIndex
			, Sequence<ISqlConstraintCharacteristics> characteristics
			, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(add, constraintValue, usingIndex, characteristics) ? add : null, constraintName, constraintValue, usingIndex, characteristics)
		{ }
		/// <summary>
		/// Passes false as the base's error flag, marking a well-formed node, unlike the
		/// constructor below that forwards isError.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgAddTableConstraintUsingIndex(
			ref LocationInfo locationInfo
			, SqlKeyword add
			, Option<SqlConstraintNameDefinition> constraintName
			, SqlUniqueSpecification constraintValue
			, PgUsingIndex usingIndex
			, Sequence<ISqlConstraintCharacteristics> characteristics)
			: base(ref locationInfo, false)
		{
			unchecked
			{
			var dummy = InitToken;
			Add = add;
			ConstraintName = constraintName;
			ConstraintValue = constraintValue;
			UsingIndex = usingIndex;
			Characteristics = characteristics;
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgAddTableConstraintUsingIndex(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
		{
			unchecked
			{
			var dummy = InitToken;
			}
		}
		
		/// <summary>
		/// Error node built from raw text; every member field stays null. NodeFactory uses it for
		/// text-based error recovery.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgAddTableConstraintUsingIndex(Sequence<PlainAtom> text) : base(text)
		{
			unchecked
			{
			var dummy = InitToken;
			}
		}
		
		/// <summary>
		/// Error node at a location: the base receives true as the error flag and no members are
		/// assigned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgAddTableConstraintUsingIndex(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			unchecked
			{
			var dummy = InitToken;
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgAddTableConstraintUsingIndex(PlainAtom node) : base(node)
		{
			unchecked
			{
			var dummy = InitToken;
			}
		}
		#endregion
		
		private static readonly Nil InitToken = PgLanguageServices.InitToken; // Force type constructor call.
		
		#region AST Hierarchy		
		
		/// <summary>
		/// Uses the same constant as Builder.TypeId, so a node and its builder report the same
		/// type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.AddTableConstraintUsingIndex; } }
		#endregion
	
		#region Children
		/// <summary>
		/// Maps indexes 0 to 4 to the members in declaration order; the Option and Sequence members
		/// fill the slot themselves. Any index at or beyond SlotCount throws ArgumentException, so
		/// SlotCount must stay equal to the number of cases.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: 
					return slot.Fill(Add);
				
				case 1: 
					return ConstraintName.Fill(ref slot);
				
				case 2: 
					return slot.Fill(ConstraintValue);
				
				case 3: 
					return slot.Fill(UsingIndex);
				
				case 4: 
					return Characteristics.Fill(ref slot);
				
				default:
				{
					throw new System.ArgumentException("Index out of bounds");
				}
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }
		
		#endregion Children
		
		/// <summary>
		/// Created lazily on the first read of Factory and then reused.
		/// </summary>
		private static NodeFactory factory;
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<PgAddTableConstraintUsingIndex, Builder> Factory { get { return factory ?? (factory = new NodeFactory());  } }

		#region Serialization
		/// <summary>
		/// Exported as an ISerializerDelegate through the composition attribute, so it can be
		/// discovered without a direct reference.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PgAddTableConstraintUsingIndex>
		{
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// The write order here must match the read order in CreateObject, or members will be
			/// read into the wrong positions.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override void WriteChildren(PgAddTableConstraintUsingIndex node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Add);
				node.ConstraintName.Serialize(ctx);
				ctx.Write(node.ConstraintValue);
				ctx.Write(node.UsingIndex);
				node.Characteristics.Serialize(ctx);
			}
			
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override PgAddTableConstraintUsingIndex CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Reads members in the same order they were written and uses the non-validating
				// protected constructor.
				return new PgAddTableConstraintUsingIndex((SqlKeyword)ctx.Read(), Option<SqlConstraintNameDefinition>.Read(ctx), (SqlUniqueSpecification)ctx.Read(), (PgUsingIndex)ctx.Read(), Sequence<ISqlConstraintCharacteristics>.Read(ctx), 0);
			}
		}
		#endregion Serialization
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgAddTableConstraintUsingIndex, Builder>
		{
			/// <summary>
			/// Both error-node paths delegate to the error constructors, so the resulting nodes
			/// carry no members.
			/// </summary>
			protected override PgAddTableConstraintUsingIndex CreateErrorNode(ref LocationInfo location) { return new PgAddTableConstraintUsingIndex(ref location); }
			protected override PgAddTableConstraintUsingIndex CreateErrorNode(Sequence<PlainAtom> text) { return new PgAddTableConstraintUsingIndex(text); }
			public override Builder CreateBuilder(PgAddTableConstraintUsingIndex node) { return new Builder(node); }
		}
		
		/// <summary>
		/// A null argument keeps the current value. constraintName is a nullable Option, so passing
		/// an empty Option removes the name while null keeps it. Add is always carried over. The
		/// new node is registered through TrackCopy with the optional token source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgAddTableConstraintUsingIndex Copy(
			Zenletia.Common.AST.Option<SqlConstraintNameDefinition>? constraintName = null
			, SqlUniqueSpecification constraintValue = null
			, PgUsingIndex usingIndex = null
			, Sequence<ISqlConstraintCharacteristics> characteristics = null
			, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = PgEmit.Instance.CreateAddTableConstraintUsingIndex(this.Add
				, constraintName.HasValue ? constraintName.Value : this.ConstraintName
				, constraintValue ?? this.ConstraintValue
				, usingIndex ?? this.UsingIndex
				, characteristics ?? this.Characteristics
				);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		/// <summary>
		/// Applies the replacer context to every child in slot order and emits a new node from the
		/// results.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return PgEmit.Instance.CreateAddTableConstraintUsingIndex(
				ctx.Apply(Add)
				, ctx.Apply(ConstraintName)
				, ctx.Apply(ConstraintValue)
				, ctx.Apply(UsingIndex)
				, ctx.Apply(Characteristics)
				);
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services { get { return PgLanguageServices.Instance; } }	
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : Zenletia.Common.AST.CompoundBuilder<PgAddTableConstraintUsingIndex>
		{
			/// <summary>
			/// Required members are held as builder Members that can store either a value or a
			/// nested builder; Characteristics is kept as a plain sequence plus an optional
			/// sequence builder.
			/// </summary>
			private Zenletia.Common.AST.BaseBuilder.Member<SqlConstraintNameDefinition> constraintName;
			private Zenletia.Common.AST.BaseBuilder.Member<SqlUniqueSpecification> constraintValue;
			private Zenletia.Common.AST.BaseBuilder.Member<PgUsingIndex> usingIndex;
			private Sequence<ISqlConstraintCharacteristics> characteristics;
			private Zenletia.Common.AST.SequenceBuilder<ISqlConstraintCharacteristics> characteristicsBuilder;
			
			/// <summary>
			/// Seeds each member from the origin; the name is copied only when the origin has one,
			/// so a builder without an origin starts with every member empty.
			/// </summary>
			public Builder(PgAddTableConstraintUsingIndex origin = null) : base(origin)
			{
				if(origin != null)
				{
					if(origin.ConstraintName.HasValue)
					{
						this.constraintName.Value = origin.ConstraintName.Value;
					}
					this.constraintValue.Value = origin.ConstraintValue;
					this.usingIndex.Value = origin.UsingIndex;
					this.characteristics = origin.Characteristics;
				}
			}
			
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public override int TypeId { get { return PgConstants.AddTableConstraintUsingIndex; } }

			public SqlConstraintNameDefinition ConstraintName 
			{ 
				get 
				{
					return this.constraintName.Value;
				}
				set
				{
					// Unlike ConstraintValue and UsingIndex, this setter accepts null, matching
					// the optional member on the node.
					this.constraintName.SetValue(value, this);
				}
			}
			public TBuilder GetConstraintNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : SqlConstraintNameDefinition 
				where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.constraintName);
			}
			public void SetConstraintNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) 
				where TNode : SqlConstraintNameDefinition 
			{
				this.constraintName.SetBuilder(builder, this);
			}
			public Zenletia.Common.AST.MemberProxy<SqlConstraintNameDefinition> GetConstraintNameSlot()
			{
				return CreateMemberProxy(
					this
					, p => ref p.constraintName
					);
			}
			public SqlUniqueSpecification ConstraintValue 
			{ 
				get 
				{
					return this.constraintValue.Value;
				}
				set
				{
					// Rejects null immediately instead of waiting for BuildImpl.
					this.constraintValue.SetValue(value ?? throw new System.ArgumentNullException("value", "ConstraintValue value can't be null."), this);
				}
			}
			public TBuilder GetConstraintValueBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : SqlUniqueSpecification 
				where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.constraintValue);
			}
			public void SetConstraintValueBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) 
				where TNode : SqlUniqueSpecification 
			{
				this.constraintValue.SetBuilder(builder, this);
			}
			public Zenletia.Common.AST.MemberProxy<SqlUniqueSpecification> GetConstraintValueSlot()
			{
				return CreateMemberProxy(
					this
					, p => ref p.constraintValue
					);
			}
			public PgUsingIndex UsingIndex 
			{ 
				get 
				{
					return this.usingIndex.Value;
				}
				set
				{
					this.usingIndex.SetValue(value ?? throw new System.ArgumentNullException("value", "UsingIndex value can't be null."), this);
				}
			}
			public TBuilder GetUsingIndexBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : PgUsingIndex 
				where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.usingIndex);
			}
			public void SetUsingIndexBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) 
				where TNode : PgUsingIndex 
			{
				this.usingIndex.SetBuilder(builder, this);
			}
			public Zenletia.Common.AST.MemberProxy<PgUsingIndex> GetUsingIndexSlot()
			{
				return CreateMemberProxy(
					this
					, p => ref p.usingIndex
					);
			}
			public Zenletia.Common.AST.SequenceBuilder<ISqlConstraintCharacteristics> CharacteristicsBuilder
			{
				get
				{
					// Created from the current sequence on first access. Once it exists, BuildImpl
					// prefers its Build result over the stored sequence.
					return this.characteristicsBuilder ?? (this.characteristicsBuilder = this.CreateSequenceBuilder(this.characteristics));
				}
			}
			public Sequence<ISqlConstraintCharacteristics> Characteristics 
			{ 
				get 
				{
					return this.characteristics;
				}
				set
				{
					// Clearing the sequence builder after assignment keeps a stale builder from
					// overriding the newly set sequence at build time.
					this.characteristics = value;
					this.SetModified();
					this.characteristicsBuilder = null;
				}
			}
			
			/// <summary>
			/// With an origin, the result comes from Origin.Copy using the builder's current values
			/// and copy-tracker token, and the nested builder takes precedence for the name.
			/// Without an origin, a fresh node is emitted together with the builder's comments, and
			/// any ArgumentNullException from a missing required member is turned into the
			/// builder's missing-member exception.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override PgAddTableConstraintUsingIndex BuildImpl()
			{
				if(this.Origin != null)
					return this.Origin.Copy(
						Zenletia.Common.AST.Option.New(this.constraintName.Builder?.Build() ?? (this.constraintName.Value))
						, this.constraintValue.GetValue()
						, this.usingIndex.GetValue()
						, this.characteristicsBuilder?.Build() ?? this.characteristics
						, CopyTrackerToken);
				
				try
				{
					return PgEmit.Instance.AddTableConstraintUsingIndex(
						constraintValue: this.constraintValue.GetValue()
						, usingIndex: this.usingIndex.GetValue()
						, constraintName: this.constraintName.Builder?.Build() ?? (this.constraintName.Value)
						, characteristics: this.characteristicsBuilder?.Build() ?? this.characteristics
						, comments: this.Comments
						);
				}
				catch(System.ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
