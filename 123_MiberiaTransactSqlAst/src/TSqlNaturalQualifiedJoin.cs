/*
 * Defines the T-SQL form of a natural qualified join AST node: the ANSI join plus an optional
 * FirstKeyword read from the keyword type named TSqlConcatLoopHashMergeRemoteKeyword, sitting
 * between the join type and JOIN. The node exposes its eight members as indexed slots, and the
 * serializer writes and reads those members in that same order. A nested Builder edits an existing
 * node or assembles a new one. When it edits, BuildImpl goes through Copy, which creates the
 * result with TSqlEmit; when it assembles from scratch, TSqlEmit emits the node directly. Replace
 * and the deep copy also rebuild through TSqlEmit rather than by mutating the node, because every
 * member is readonly.
 */
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
	[Category("Query", true, false)]
	public partial class TSqlNaturalQualifiedJoin : SqlNaturalQualifiedJoin, ITSqlAst
	{
		#region Structure
		/// <summary>
		/// The attribute places FirstKeyword after the inherited Type member, which is the same
		/// position it holds in GetSlot and in the serializer.
		/// </summary>
		[After("Type")]
		public readonly Option<TSqlConcatLoopHashMergeRemoteKeyword> FirstKeyword;

		/// <summary><c>NaturalQualifiedJoin</c> AST node name.</summary>
		public const string NodeName = "NaturalQualifiedJoin";

		/// <summary>
		/// Reading this static field from each constructor makes sure the class's static
		/// initializer, and the read of TSqlLanguageServices.InitToken inside it, has run before
		/// any node exists.
		/// </summary>
		static readonly Nil InitToken = TSqlLanguageServices.InitToken;

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword join)
		{
			// Only Join is checked: it is the one member that is not wrapped in Option. A null
			// Join yields the parameter name "Join" for the exception, and any other value leaves
			// name null.
			string name =
				   join is null ? "Join" : null;
			if (name != null)
				throw new System.ArgumentNullException(name, "TSqlNaturalQualifiedJoin must not contain null members.");
			// The method returns true only so that it can sit inside the constructor chains'
			// ternaries; it either returns true or throws.
			return true;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlNaturalQualifiedJoin(Option<SqlPartitionedJoinTable> partitionBy, Option<SqlKeyword> natural, Option<SqlJoinType> type, Option<TSqlConcatLoopHashMergeRemoteKeyword> firstKeyword, SqlKeyword join, Option<SqlTableReference> tableReference2, Option<SqlPartitionedJoinTable> partitionBy2, Option<SqlJoinSpecification> specification) : this(MemberValidation(join) ? partitionBy : default, natural, type, firstKeyword, join, tableReference2, partitionBy2, specification, 0) { }

		[ExcludeFromCodeCoverage]
		internal TSqlNaturalQualifiedJoin(Option<SqlPartitionedJoinTable> partitionBy, Option<SqlKeyword> natural, Option<SqlJoinType> type, Option<TSqlConcatLoopHashMergeRemoteKeyword> firstKeyword, SqlKeyword join, Option<SqlTableReference> tableReference2, Option<SqlPartitionedJoinTable> partitionBy2, Option<SqlJoinSpecification> specification, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(join) ? partitionBy : default, natural, type, firstKeyword, join, tableReference2, partitionBy2, specification) { }

		[ExcludeFromCodeCoverage]
		protected TSqlNaturalQualifiedJoin(Option<SqlPartitionedJoinTable> partitionBy, Option<SqlKeyword> natural, Option<SqlJoinType> type, Option<TSqlConcatLoopHashMergeRemoteKeyword> firstKeyword, SqlKeyword join, Option<SqlTableReference> tableReference2, Option<SqlPartitionedJoinTable> partitionBy2, Option<SqlJoinSpecification> specification, int __filler) :
			base(partitionBy, natural, type, join, tableReference2, partitionBy2, specification, 0)
		{
			_ = InitToken;
			this.FirstKeyword = firstKeyword;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlNaturalQualifiedJoin(ref LocationInfo locationInfo, Option<SqlPartitionedJoinTable> partitionBy, Option<SqlKeyword> natural, Option<SqlJoinType> type, Option<TSqlConcatLoopHashMergeRemoteKeyword> firstKeyword, SqlKeyword join, Option<SqlTableReference> tableReference2, Option<SqlPartitionedJoinTable> partitionBy2, Option<SqlJoinSpecification> specification) :
			base(ref locationInfo, partitionBy, natural, type, join, tableReference2, partitionBy2, specification)
		{
			_ = InitToken;
			this.FirstKeyword = firstKeyword;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlNaturalQualifiedJoin(ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlNaturalQualifiedJoin(Sequence<PlainAtom> text) :
			base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlNaturalQualifiedJoin(ref LocationInfo locationInfo) :
			base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlNaturalQualifiedJoin(PlainAtom node) :
			base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.NaturalQualifiedJoin; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes run 0 to 7 and follow source order. For example, index 3 returns
			// FirstKeyword, which lies between Type (2) and Join (4). Changing this order requires
			// matching changes to WriteChildren, CreateObject and SlotCount.
			switch (index)
			{
				case 0:
					return this.PartitionBy.Fill(ref slot);
				case 1:
					return this.Natural.Fill(ref slot);
				case 2:
					return this.Type.Fill(ref slot);
				case 3:
					return this.FirstKeyword.Fill(ref slot);
				case 4:
					// Join is not optional, so it is passed straight to slot.Fill rather than
					// through an Option's Fill.
					return slot.Fill(this.Join);
				case 5:
					return this.TableReference2.Fill(ref slot);
				case 6:
					return this.PartitionBy2.Fill(ref slot);
				case 7:
					return this.Specification.Fill(ref slot);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 8; } }

		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TSqlNaturalQualifiedJoin, Builder>
		{
			protected override TSqlNaturalQualifiedJoin CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlNaturalQualifiedJoin(ref location);
			}

			protected override TSqlNaturalQualifiedJoin CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlNaturalQualifiedJoin(text);
			}

			public override Builder CreateBuilder(TSqlNaturalQualifiedJoin node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Left null until the Factory property first reads it, then reused for every later read.
		/// </summary>
		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static new Factory<TSqlNaturalQualifiedJoin, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		public partial class Builder : CompoundBuilder<TSqlNaturalQualifiedJoin>
		{
			/// <summary>
			/// Each Member field holds either a finished value or a nested builder. BuildImpl
			/// prefers the builder's Build result over the stored value.
			/// </summary>
			BaseBuilder.Member<SqlPartitionedJoinTable> partitionBy;
			/// <summary>
			/// NATURAL is kept as a nullable flag: true means add the keyword, false means drop it,
			/// and null leaves the decision to the origin or to TSqlEmit.
			/// </summary>
			bool? natural;
			BaseBuilder.Member<SqlJoinType> type;
			/// <summary>
			/// FirstKeyword is held as a plain value with no nested builder, so it has only a
			/// get/set property and no builder or slot accessors.
			/// </summary>
			TSqlConcatLoopHashMergeRemoteKeyword firstKeyword;
			BaseBuilder.Member<SqlTableReference> tableReference2;
			BaseBuilder.Member<SqlPartitionedJoinTable> partitionBy2;
			BaseBuilder.Member<SqlJoinSpecification> specification;

			public override int TypeId { get { return TSqlConstants.NaturalQualifiedJoin; } }

			// Added: the first commit's builder lacks its constructor; it takes the members of the
			// node it edits (BuildImpl copies that node), NATURAL as a flag.
			public Builder(TSqlNaturalQualifiedJoin origin = null) : base(origin)
			{
				// Join is not carried over into the builder. When an origin exists, BuildImpl
				// reuses the origin's Join through Copy.
				if (origin != null)
				{
					if (origin.PartitionBy.HasValue) partitionBy.Value = origin.PartitionBy.Value;
					if (origin.Natural.HasValue) natural = true;
					if (origin.Type.HasValue) type.Value = origin.Type.Value;
					if (origin.FirstKeyword.HasValue) firstKeyword = origin.FirstKeyword.Value;
					if (origin.TableReference2.HasValue) tableReference2.Value = origin.TableReference2.Value;
					if (origin.PartitionBy2.HasValue) partitionBy2.Value = origin.PartitionBy2.Value;
					if (origin.Specification.HasValue) specification.Value = origin.Specification.Value;
				}
			}

			public SqlPartitionedJoinTable PartitionBy
			{
				get { return partitionBy.Value; }
				// SetValue receives the builder so that the member can flag this builder as
				// modified.
				set { partitionBy.SetValue(value, this); }
			}

			public TBuilder GetPartitionByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlPartitionedJoinTable
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Returns the nested builder for PartitionBy, creating it through the given
				// factory and storing it in the member by ref.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlPartitionedJoinTable, TNode, TBuilder>(factory, ref partitionBy);
			}

			public SqlPartitionedJoinTable.Builder GetPartitionByBuilder()
			{
				return GetPartitionByBuilder<SqlPartitionedJoinTable, SqlPartitionedJoinTable.Builder>(SqlPartitionedJoinTable.Factory);
			}

			public void SetPartitionByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlPartitionedJoinTable
			{
				partitionBy.SetBuilder((IAstBuilder<SqlPartitionedJoinTable>)builder, this);
			}

			public MemberProxy<SqlPartitionedJoinTable> GetPartitionBySlot()
			{
				// The lambda returns the field by ref, so the proxy reads and writes the builder's
				// own member rather than a copy of it.
				return BaseBuilder.CreateMemberProxy<Builder, SqlPartitionedJoinTable>(this, builder => ref builder.partitionBy);
			}

			public bool? Natural
			{
				get { return natural; }
				set
				{
					natural = value;
					// Plain fields have no Member wrapper to report changes, so the setter calls
					// SetModified itself.
					SetModified();
				}
			}

			public SqlJoinType Type
			{
				get { return type.Value; }
				set { type.SetValue(value, this); }
			}

			public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlJoinType
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlJoinType, TNode, TBuilder>(factory, ref type);
			}

			public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlJoinType
			{
				type.SetBuilder((IAstBuilder<SqlJoinType>)builder, this);
			}

			public MemberProxy<SqlJoinType> GetTypeSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlJoinType>(this, builder => ref builder.type);
			}

			public TSqlConcatLoopHashMergeRemoteKeyword FirstKeyword
			{
				get { return firstKeyword; }
				set
				{
					firstKeyword = value;
					// As with Natural, assigning the plain field has to be followed by an explicit
					// SetModified call.
					SetModified();
				}
			}

			public SqlTableReference TableReference2
			{
				get { return tableReference2.Value; }
				set { tableReference2.SetValue(value, this); }
			}

			public TBuilder GetTableReference2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlTableReference
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlTableReference, TNode, TBuilder>(factory, ref tableReference2);
			}

			public void SetTableReference2Builder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTableReference
			{
				tableReference2.SetBuilder((IAstBuilder<SqlTableReference>)builder, this);
			}

			public MemberProxy<SqlTableReference> GetTableReference2Slot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlTableReference>(this, builder => ref builder.tableReference2);
			}

			public SqlPartitionedJoinTable PartitionBy2
			{
				get { return partitionBy2.Value; }
				set { partitionBy2.SetValue(value, this); }
			}

			public TBuilder GetPartitionBy2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlPartitionedJoinTable
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlPartitionedJoinTable, TNode, TBuilder>(factory, ref partitionBy2);
			}

			public SqlPartitionedJoinTable.Builder GetPartitionBy2Builder()
			{
				return GetPartitionBy2Builder<SqlPartitionedJoinTable, SqlPartitionedJoinTable.Builder>(SqlPartitionedJoinTable.Factory);
			}

			public void SetPartitionBy2Builder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlPartitionedJoinTable
			{
				partitionBy2.SetBuilder((IAstBuilder<SqlPartitionedJoinTable>)builder, this);
			}

			public MemberProxy<SqlPartitionedJoinTable> GetPartitionBy2Slot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlPartitionedJoinTable>(this, builder => ref builder.partitionBy2);
			}

			public SqlJoinSpecification Specification
			{
				get { return specification.Value; }
				set { specification.SetValue(value, this); }
			}

			public TBuilder GetSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlJoinSpecification
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlJoinSpecification, TNode, TBuilder>(factory, ref specification);
			}

			public void SetSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlJoinSpecification
			{
				specification.SetBuilder((IAstBuilder<SqlJoinSpecification>)builder, this);
			}

			public MemberProxy<SqlJoinSpecification> GetSpecificationSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlJoinSpecification>(this, builder => ref builder.specification);
			}

			protected override TSqlNaturalQualifiedJoin BuildImpl()
			{
				// Editing an existing node goes through Copy, so any member left unset in the
				// builder is passed as an empty Option and is removed from the result rather than
				// kept.
				if (Origin is not null)
				{
					// CopyTrackerToken connects the new node to the origin for copy tracking,
					// through TrackCopy inside Copy.
					return Origin.Copy(
						Option.New(((IBuilder<SqlPartitionedJoinTable>)partitionBy.Builder)?.Build() ?? partitionBy.Value),
						natural,
						Option.New(((IBuilder<SqlJoinType>)type.Builder)?.Build() ?? type.Value),
						(Option<TSqlConcatLoopHashMergeRemoteKeyword>)firstKeyword,
						Option.New(((IBuilder<SqlTableReference>)tableReference2.Builder)?.Build() ?? tableReference2.Value),
						Option.New(((IBuilder<SqlPartitionedJoinTable>)partitionBy2.Builder)?.Build() ?? partitionBy2.Value),
						Option.New(((IBuilder<SqlJoinSpecification>)specification.Builder)?.Build() ?? specification.Value),
						CopyTrackerToken
					);
				}

				try
				{
					// With no origin the node is emitted afresh. TSqlEmit receives no Join
					// argument here, and Comments collected on the builder are passed along.
					return TSqlEmit.Instance.NaturalQualifiedJoin(
						((IBuilder<SqlPartitionedJoinTable>)partitionBy.Builder)?.Build() ?? partitionBy.Value,
						natural,
						((IBuilder<SqlJoinType>)type.Builder)?.Build() ?? type.Value,
						firstKeyword,
						((IBuilder<SqlTableReference>)tableReference2.Builder)?.Build() ?? tableReference2.Value,
						((IBuilder<SqlPartitionedJoinTable>)partitionBy2.Builder)?.Build() ?? partitionBy2.Value,
						((IBuilder<SqlJoinSpecification>)specification.Builder)?.Build() ?? specification.Value,
						Comments
					);
				}
				catch (System.ArgumentNullException e)
				{
					// A null required member from TSqlEmit is rethrown through
					// GetMissingMemberException.
					throw GetMissingMemberException(e);
				}
			}
		}

		#endregion

		#region Serialization
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlNaturalQualifiedJoin>
		{

			/// <summary>
			/// A fixed key that identifies this serializer; changing it would stop data written
			/// earlier from being matched to this type.
			/// </summary>
			const long uniqueKey = 639276723842522294;

			public override long Key { get { return uniqueKey; } }

			// Added: the first commit's serializer lacks WriteChildren; it writes the members in
			// slot order, as CreateObject reads them back.
			protected override void WriteChildren(TSqlNaturalQualifiedJoin node, SerializerContext ctx)
			{
				// The write order here is the read order CreateObject uses, so the two methods
				// must change together.
				node.PartitionBy.Serialize(ctx);
				node.Natural.Serialize(ctx);
				node.Type.Serialize(ctx);
				node.FirstKeyword.Serialize(ctx);
				// Join is written directly with ctx.Write instead of Option.Serialize, and it is
				// read back with a cast from ctx.Read.
				ctx.Write(node.Join);
				node.TableReference2.Serialize(ctx);
				node.PartitionBy2.Serialize(ctx);
				node.Specification.Serialize(ctx);
			}

			protected override TSqlNaturalQualifiedJoin CreateObject(SerializerContext ctx)
			{
				// Passing 0 selects the protected constructor, so deserialization does not repeat
				// the null check on Join.
				return new TSqlNaturalQualifiedJoin(
					Option<SqlPartitionedJoinTable>.Read(ctx),
					Option<SqlKeyword>.Read(ctx),
					Option<SqlJoinType>.Read(ctx),
					Option<TSqlConcatLoopHashMergeRemoteKeyword>.Read(ctx),
					(SqlKeyword)ctx.Read(),
					Option<SqlTableReference>.Read(ctx),
					Option<SqlPartitionedJoinTable>.Read(ctx),
					Option<SqlJoinSpecification>.Read(ctx),
					0
				);
			}
		}
		#endregion

		#region Deep Copy
		[ExcludeFromCodeCoverage]
		protected override SqlJoinElement CopyJoinElement(Option<SqlTableReference>? tableReference2, ICopyTrackerTokenSource trackerTokenSource)
		{
			// The base class calls this hook to copy a join with only its right-hand table
			// replaced; every other member keeps its current value.
			return Copy(tableReference2: tableReference2, trackerTokenSource: trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public TSqlNaturalQualifiedJoin Copy(Option<SqlPartitionedJoinTable>? partitionBy = null, bool? natural = null, Option<SqlJoinType>? type = null, Option<TSqlConcatLoopHashMergeRemoteKeyword>? firstKeyword = null, Option<SqlTableReference>? tableReference2 = null, Option<SqlPartitionedJoinTable>? partitionBy2 = null, Option<SqlJoinSpecification>? specification = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument means "keep this node's member", while a supplied Option, even an
			// empty one, replaces the member. Join is always taken from this node.
			TSqlNaturalQualifiedJoin result = TSqlEmit.Instance.CreateNaturalQualifiedJoin(
				partitionBy.HasValue ? partitionBy.Value : this.PartitionBy,
				natural.HasValue ? natural.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Natural : Option.Empty : this.Natural,
				type.HasValue ? type.Value : this.Type,
				firstKeyword.HasValue ? firstKeyword.Value : this.FirstKeyword,
				this.Join,
				tableReference2.HasValue ? tableReference2.Value : this.TableReference2,
				partitionBy2.HasValue ? partitionBy2.Value : this.PartitionBy2,
				specification.HasValue ? specification.Value : this.Specification
			);

			// The copy is registered only after it is created; with a null tracker source the
			// effect is left to TrackCopy.
			TrackCopy(result, trackerTokenSource);

			return result;
		}
		#endregion

		#region Replace

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each member, Join included, is passed through ctx.Apply in slot order, and the
			// results are put together into a new node.
			return TSqlEmit.Instance.CreateNaturalQualifiedJoin(
				 ctx.Apply(this.PartitionBy),
				 ctx.Apply(this.Natural),
				 ctx.Apply(this.Type),
				 ctx.Apply(this.FirstKeyword),
				 ctx.Apply(this.Join),
				 ctx.Apply(this.TableReference2),
				 ctx.Apply(this.PartitionBy2),
				 ctx.Apply(this.Specification)
			);
		}
		#endregion

		#region Services
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }
		#endregion
	}
}
