/*
 * Models a parsed CREATE JOIN INDEX statement as an immutable syntax-tree node with ten children,
 * and supplies the machinery around it. The validating constructors reject null required children,
 * while the serializer and the error-node constructors bypass that check. GetSlot, Serializer and
 * Replace all walk the children in one fixed order, which must stay in step with the constructor
 * parameters. The nested Builder edits a copy: with an origin node it rebuilds through Copy,
 * otherwise it creates a fresh node through TdEmit, turning null-argument failures into
 * missing-member errors.
 */
using A = Zenletia.Common.AST;
using AN = Miberia.AnsiSql.AST;
using B = Zenletia.Common.AST.BaseBuilder;
using NR = System.Nullable<bool>;

namespace Miberia.T12Data.Sql.Ast
{
	using G = System.Collections.Generic;
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;
	using Zenletia.Common;

    [Assessment.AssessmentMode.Attributes.CategoryAttribute("DDL", true, false)]
	[Assessment.AssessmentMode.Attributes.GrammarElementAttribute("CREATE JOIN INDEX", true, false)]
	public partial class TdCreateJoinIndex : SqlDataDefinitionLanguage, IT12DataAst
	{
		public readonly SqlKeyword Create;
		public readonly Option<TdKeyword> System_Defined;
		public readonly SqlKeyword Join;
		public readonly SqlKeyword Index;
		public readonly SqlName JoinIndexName;
		public readonly Option<TdOptions> JoinIndexOptions;
		public readonly SqlKeyword Aas;
		public readonly Option<TdTimeOptionExpression> TemporalQualifier;
		public readonly SqlSelect SelectQuery;
		public readonly Sequence<TdIndexDefinitionOrPartition> Indexes;

		public string CodeUnitCategory => "JOIN INDEX";

		public ISqlName GetName() => JoinIndexName;

		public ElementKind GetElementKind() => ElementKind.CreateJoinIndex;

		public const string NodeName = "CreateJoinIndex";

		/// <summary>
		/// Reading this field in every constructor makes the class's static initialization, and so
		/// the read of TdLanguageServices.InitToken, happen before any instance exists.
		/// </summary>
		private static readonly Nil InitToken = TdLanguageServices.InitToken;

		/// <summary>
		/// Created on first use of Factory and then reused.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned as the serializer Key for this node type, so it must not be shared with another
		/// serializer.
		/// </summary>
		private const long uniqueKey = 639276723623993420L;

		/// <summary>
		/// Validates before assigning. MemberValidation either throws or returns true, so the
		/// conditional always passes create through unchanged; it exists only to run the check
		/// inside the constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdCreateJoinIndex(SqlKeyword create, Option<TdKeyword> system_Defined, SqlKeyword join, SqlKeyword index, SqlName joinIndexName, Option<TdOptions> joinIndexOptions, SqlKeyword aas, Option<TdTimeOptionExpression> temporalQualifier, SqlSelect selectQuery, Sequence<TdIndexDefinitionOrPartition> indexes)
		    : this(MemberValidation(create, join, index, joinIndexName, aas, selectQuery, indexes) ? create : null, system_Defined, join, index, joinIndexName, joinIndexOptions, aas, temporalQualifier, selectQuery, indexes, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword create, SqlKeyword join, SqlKeyword index, SqlName joinIndexName, SqlKeyword aas, SqlSelect selectQuery, Sequence<TdIndexDefinitionOrPartition> indexes)
		{
			// Picks the first null required child in declaration order, e.g. both join and aas
			// null reports "Join". The three Option members are not checked.
			var memberName = create == null ? "Create" : join == null ? "Join" : index == null ? "Index" : joinIndexName == null ? "JoinIndexName" : aas == null ? "Aas" : selectQuery == null ? "SelectQuery" : indexes == null ? "Indexes" : null;
			if(memberName != null) throw new ArgumentNullException(memberName, "TdCreateJoinIndex must not contain null members.");
			
			return true;
		}
		/// <summary>
		/// Assigns without validation; the unused int only tells this overload apart from the
		/// validating one, and the serializer uses it to rebuild nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdCreateJoinIndex(SqlKeyword create, Option<TdKeyword> system_Defined, SqlKeyword join, SqlKeyword index, SqlName joinIndexName, Option<TdOptions> joinIndexOptions, SqlKeyword aas, Option<TdTimeOptionExpression> temporalQualifier, SqlSelect selectQuery, Sequence<TdIndexDefinitionOrPartition> indexes, int __filler)
		   : base(0)
		{
			_ = InitToken;
			
			this.Create = create;
			this.System_Defined = system_Defined;
			this.Join = join;
			this.Index = index;
			this.JoinIndexName = joinIndexName;
			this.JoinIndexOptions = joinIndexOptions;
			this.Aas = aas;
			this.TemporalQualifier = temporalQualifier;
			this.SelectQuery = selectQuery;
			this.Indexes = indexes;
		}

		/// <summary>
		/// Same validation as the location-free constructor, but also records source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdCreateJoinIndex(SqlKeyword create, Option<TdKeyword> system_Defined, SqlKeyword join, SqlKeyword index, SqlName joinIndexName, Option<TdOptions> joinIndexOptions, SqlKeyword aas, Option<TdTimeOptionExpression> temporalQualifier, SqlSelect selectQuery, Sequence<TdIndexDefinitionOrPartition> indexes, ref LocationInfo locationInfo)
		    : this(ref locationInfo, MemberValidation(create, join, index, joinIndexName, aas, selectQuery, indexes) ? create : null, system_Defined, join, index, joinIndexName, joinIndexOptions, aas, temporalQualifier, selectQuery, indexes)
		{}

		[ExcludeFromCodeCoverage]
		protected TdCreateJoinIndex(ref LocationInfo locationInfo, SqlKeyword create, Option<TdKeyword> system_Defined, SqlKeyword join, SqlKeyword index, SqlName joinIndexName, Option<TdOptions> joinIndexOptions, SqlKeyword aas, Option<TdTimeOptionExpression> temporalQualifier, SqlSelect selectQuery, Sequence<TdIndexDefinitionOrPartition> indexes)
		    :base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Create = create;			this.System_Defined = system_Defined;			this.Join = join;			this.Index = index;			this.JoinIndexName = joinIndexName;			this.JoinIndexOptions = joinIndexOptions;			this.Aas = aas;			this.TemporalQualifier = temporalQualifier;			this.SelectQuery = selectQuery;			this.Indexes = indexes;}

		/// <summary>
		/// Produces a node flagged with the given error state and no children assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdCreateJoinIndex(ref LocationInfo locationInfo, bool isError)
		    : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdCreateJoinIndex(Sequence<PlainAtom> text)
		    : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error-node form used by NodeFactory; passes true as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdCreateJoinIndex(ref LocationInfo locationInfo)
		    : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdCreateJoinIndex(PlainAtom node)
		    : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.CreateJoinIndex;

		/// <summary>
		/// Maps child positions 0 to 9 to members in declaration order; optional and sequence
		/// members fill the slot themselves, so an empty option can still be visited.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Create);
				case 1: return System_Defined.Fill(ref slot);
				case 2: return slot.Fill(Join);
				case 3: return slot.Fill(Index);
				case 4: return slot.Fill(JoinIndexName);
				case 5: return JoinIndexOptions.Fill(ref slot);
				case 6: return slot.Fill(Aas);
				case 7: return TemporalQualifier.Fill(ref slot);
				case 8: return slot.Fill(SelectQuery);
				case 9: return Indexes.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 10;

		[ExcludeFromCodeCoverage]
		public static Factory<TdCreateJoinIndex, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Returns a new node with only the given parts replaced; a null argument keeps the current
		/// value. system_Defined is tri-state: null keeps it, true sets the keyword and false
		/// removes it. The Create, Join, Index and Aas keywords always come from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdCreateJoinIndex Copy(NR system_Defined = null, SqlName joinIndexName = null, Option<TdOptions>? joinIndexOptions = null, Option<TdTimeOptionExpression>? temporalQualifier = null, SqlSelect selectQuery = null, Sequence<TdIndexDefinitionOrPartition> indexes = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var returnNode = TdEmit.Instance.CreateCreateJoinIndex(this.Create, system_Defined.HasValue ? (system_Defined.Value ? (Option<TdKeyword>)Keyword.System_Defined : Option.Empty) : this.System_Defined, this.Join, this.Index, joinIndexName ?? this.JoinIndexName, joinIndexOptions ?? this.JoinIndexOptions, this.Aas, temporalQualifier ?? this.TemporalQualifier, selectQuery ?? this.SelectQuery, indexes ?? this.Indexes);
			TrackCopy(returnNode, trackerTokenSource);
			return returnNode;
		}
		
		/// <summary>
		/// Applies the replacer to every child in slot order and rebuilds the node from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateCreateJoinIndex(ctx.Apply(this.Create), ctx.Apply(this.System_Defined), ctx.Apply(this.Join), ctx.Apply(this.Index), ctx.Apply(this.JoinIndexName), ctx.Apply(this.JoinIndexOptions), ctx.Apply(this.Aas), ctx.Apply(this.TemporalQualifier), ctx.Apply(this.SelectQuery), ctx.Apply(this.Indexes));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdCreateJoinIndex, Builder>
		{
			protected override TdCreateJoinIndex CreateErrorNode(ref LocationInfo location)
			{
				return new TdCreateJoinIndex(ref location);
			}

			protected override TdCreateJoinIndex CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdCreateJoinIndex(text);
			}

			public override Builder CreateBuilder(TdCreateJoinIndex node)
			{
				return new Builder(node);
			}
		}
	
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdCreateJoinIndex>
		{
			/// <summary>
			/// Identifies this serializer through the constant above.
			/// </summary>
			public override long Key => uniqueKey;
	
			/// <summary>
			/// Writes children in slot order; CreateObject reads them back in exactly this
			/// sequence, so any change must be made in both methods.
			/// </summary>
			protected override void WriteChildren(TdCreateJoinIndex node, SerializerContext ctx)
			{
				ctx.Write(node.Create);
				node.System_Defined.Serialize(ctx);
				ctx.Write(node.Join);
				ctx.Write(node.Index);
				ctx.Write(node.JoinIndexName);
				node.JoinIndexOptions.Serialize(ctx);
				ctx.Write(node.Aas);
				node.TemporalQualifier.Serialize(ctx);
				ctx.Write(node.SelectQuery);
				node.Indexes.Serialize(ctx);
			}
	
			/// <summary>
			/// Uses the non-validating constructor, so nodes are rebuilt exactly as they were
			/// written.
			/// </summary>
			protected override TdCreateJoinIndex CreateObject(SerializerContext ctx)
			{
				return new TdCreateJoinIndex((SqlKeyword)ctx.Read(), Option<TdKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<TdOptions>.Read(ctx), (SqlKeyword)ctx.Read(), Option<TdTimeOptionExpression>.Read(ctx), (SqlSelect)ctx.Read(), Sequence<TdIndexDefinitionOrPartition>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdCreateJoinIndex>
		{
			/// <summary>
			/// Null means the keyword flag was never set, so Copy keeps the origin's value.
			/// </summary>
			NR system_Defined;
			Member<SqlName> joinIndexName;
			Member<TdOptions> joinIndexOptions;
			Member<TdTimeOptionExpression> temporalQualifier;
			Member<SqlSelect> selectQuery;
			/// <summary>
			/// The plain sequence value; indexesBuilder, once created, takes precedence over it
			/// when building.
			/// </summary>
			Sequence<TdIndexDefinitionOrPartition> indexes;
			SequenceBuilder<TdIndexDefinitionOrPartition> indexesBuilder;

			public Builder(TdCreateJoinIndex origin = null)
			    : base(origin)
			{
				if(origin != null)
				{
					// Only a present keyword is recorded, as true; an absent one leaves the flag
					// null rather than false, which Copy treats the same way.
					if(origin.System_Defined.HasValue)
					{
					    this.system_Defined = origin.System_Defined.HasValue;
					}
					this.joinIndexName.Value = origin.JoinIndexName;
					if(origin.JoinIndexOptions.HasValue)
					{
						this.joinIndexOptions.Value = origin.JoinIndexOptions.Value;
					}
					if(origin.TemporalQualifier.HasValue)
					{
						this.temporalQualifier.Value = origin.TemporalQualifier.Value;
					}
					this.selectQuery.Value = origin.SelectQuery;
					this.indexes = origin.Indexes;
				}
			}

			public override int TypeId => TdConstants.CreateJoinIndex;

			public NR System_Defined
			{
				get => system_Defined;
			
				set
				{
					system_Defined = value;
					SetModified();
				}
			}

			public SqlName JoinIndexName
			{
				get { return joinIndexName.Value; }

				// Required member, so null is rejected here instead of at build time.
				set { joinIndexName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(JoinIndexName)} value can't be null."), this); }
			}

			public TBuilder GetJoinIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : B, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref joinIndexName);
			}

			public void SetJoinIndexNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				joinIndexName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetJoinIndexNameSlot()
			{
				return CreateMemberProxy(this, m => ref m.joinIndexName);
			}

			public TdOptions JoinIndexOptions
			{
				get { return joinIndexOptions.Value; }

				// Optional member; null is accepted.
				set { joinIndexOptions.SetValue(value, this); }
			}

			public TBuilder GetJoinIndexOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdOptions
				where TBuilder : B, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref joinIndexOptions);
			}

			public TdOptions.Builder GetJoinIndexOptionsBuilder()
			{
				return GetJoinIndexOptionsBuilder(TdOptions.Factory);
			}

			public void SetJoinIndexOptionsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdOptions
			{
				joinIndexOptions.SetBuilder(builder, this);
			}

			public MemberProxy<TdOptions> GetJoinIndexOptionsSlot()
			{
				return CreateMemberProxy(this, m => ref m.joinIndexOptions);
			}

			public TdTimeOptionExpression TemporalQualifier
			{
				get { return temporalQualifier.Value; }

				set { temporalQualifier.SetValue(value, this); }
			}

			public TBuilder GetTemporalQualifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdTimeOptionExpression
				where TBuilder : B, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref temporalQualifier);
			}

			public void SetTemporalQualifierBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdTimeOptionExpression
			{
				temporalQualifier.SetBuilder(builder, this);
			}

			public MemberProxy<TdTimeOptionExpression> GetTemporalQualifierSlot()
			{
				return CreateMemberProxy(this, m => ref m.temporalQualifier);
			}

			public SqlSelect SelectQuery
			{
				get { return selectQuery.Value; }

				// Required member; null is rejected like JoinIndexName.
				set { selectQuery.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(SelectQuery)} value can't be null."), this); }
			}

			public TBuilder GetSelectQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlSelect
				where TBuilder : B, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref selectQuery);
			}

			public SqlSelect.Builder GetSelectQueryBuilder()
			{
				return GetSelectQueryBuilder(SqlSelect.Factory);
			}

			public void SetSelectQueryBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlSelect
			{
				selectQuery.SetBuilder(builder, this);
			}

			public MemberProxy<SqlSelect> GetSelectQuerySlot()
			{
				return CreateMemberProxy(this, m => ref m.selectQuery);
			}

			/// <summary>
			/// Created lazily from the current indexes sequence; later edits go through this
			/// builder.
			/// </summary>
			public SequenceBuilder<TdIndexDefinitionOrPartition> IndexesBuilder
			{
				get
				{
					return indexesBuilder ?? (indexesBuilder = CreateSequenceBuilder(indexes));
				}
			}

			public Sequence<TdIndexDefinitionOrPartition> Indexes
			{
				get { return indexes; }
			
				// Replacing the sequence drops any existing builder, so edits made before the
				// assignment are lost and the next IndexesBuilder access starts from the new
				// value.
				set
				{
					indexes = value;
					SetModified();
				   indexesBuilder = null;
				}
			}

			/// <summary>
			/// For each member, a nested builder's output wins over the stored value.
			/// </summary>
			protected override TdCreateJoinIndex BuildImpl()
			{
				// Editing an existing node copies it so its keywords are kept; only fields not
				// left null by the builder override the origin.
				if(Origin != null)
				{
				    return Origin.Copy(this.system_Defined, joinIndexName.GetValue(), Option.New<TdOptions>(joinIndexOptions.Builder?.Build() ?? joinIndexOptions.Value), Option.New<TdTimeOptionExpression>(temporalQualifier.Builder?.Build() ?? temporalQualifier.Value), selectQuery.Builder?.Build() ?? selectQuery.Value, indexesBuilder?.Build() ?? indexes, CopyTrackerToken);
				}

				try
				{
				    // The fresh-node path gets no Create, Join, Index or Aas keywords from here
				    // and passes the builder's Comments.
				    return TdEmit.Instance.CreateJoinIndex(joinIndexName.GetValue(), this.system_Defined, joinIndexOptions.Builder?.Build() ?? joinIndexOptions.Value, temporalQualifier.Builder?.Build() ?? temporalQualifier.Value, selectQuery.Builder?.Build() ?? selectQuery.Value, indexesBuilder?.Build() ?? indexes, Comments);
				}
				catch(ArgumentNullException e)
				{
				    // A null required member surfaces from creation as ArgumentNullException and
				    // is reported as a missing-member error.
				    throw GetMissingMemberException(e);
				}
			}
		}
	}
}
