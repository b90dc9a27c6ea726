/*
 * Models an ANALYZE TABLE statement as two immutable syntax-tree nodes. HvAnalyzeTable holds the
 * ANALYZE and TABLE keywords, a table name, an optional partition clause and a required
 * HvComputeStatistics child. HvComputeStatistics holds COMPUTE, STATISTICS and an optional FOR
 * clause. Public constructors validate inside their constructor initializers, then chain to
 * protected constructors that only assign fields. Each node exposes children through fixed slot
 * indices, is copied or rebuilt through HvEmit, and is serialized in slot order by a nested
 * Serializer. A nested Builder edits an origin node through Copy or emits a new one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
	// The category of this element
	[Category("DDL", true,false)]

	// The declaration of a grammar element
	[GrammarElement("ANALYZE TABLE", true,false)]

	/// <summary>
	///Analyze 'db_name'.'table_name' COMPUTE STATISTICS;
	/// </summary>
	public class HvAnalyzeTable : HvCompound, ISqlQuery, ISqlDml, ISqlTopLevelStatement, ISqlStatement, IStatement, IAst, IVisitable<IAst>, ILocatable, ISqlCompound, ICompound, ISql, IScriptTopLevelElement, ISqlReturnValue, ISqlTopLevelObject, ISqlReferencingElement, ISqlNamedElement
	{
		/// <summary>
		/// Analyze'
		/// </summary>
		public readonly SqlKeyword Analyze;

		/// <summary>
		/// Table'
		/// </summary>
		public readonly SqlKeyword Table;

		/// <summary>
		/// Name: SqlName
		/// </summary>
		public readonly SqlName Name;

		/// <summary>
		/// PartitionClause: HvPartitionClause?
		/// </summary>
		public readonly Option<HvPartitionClause> PartitionClause;

		/// <summary>
		/// ComputeStatistics: HvComputeStatistics
		/// </summary>
		public readonly HvComputeStatistics ComputeStatistics;

		// string values
		public const string NodeName = "AnalyzeTable";

		#region ISqlNamedElement Members

		/// <summary>
		/// Satisfies ISqlNamedElement by returning the table name. For nodes built through the
		/// validating constructors this is never null, because MemberValidation rejects a null
		/// name.
		/// </summary>
		public ISqlName GetName()
		{
			return Name;
		}

		#endregion

		/// <summary>
		/// Reports Analyze for every instance, error nodes included, since the result depends on no
		/// field.
		/// </summary>
		public ElementKind GetElementKind()
		{
			return ElementKind.Analyze;
		}

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="HvAnalyzeTable"/> class.
		/// </summary>
		/// <param name="analyze"></param>
		/// <param name="table"></param>
		/// <param name="name"></param>
		/// <param name="partitionClause"></param>
		/// <param name="computeStatistics"></param>
		[ExcludeFromCodeCoverage]
		internal HvAnalyzeTable(SqlKeyword analyze, SqlKeyword table, SqlName name, Option<HvPartitionClause> partitionClause, HvComputeStatistics computeStatistics) :
			this(
			MemberValidation(analyze, table, name, computeStatistics) ? analyze : null
			, table
			, name
			, partitionClause
			, computeStatistics
			, 0)
		{
		}


		/// <summary>
		/// Throws ArgumentNullException naming the first missing member, checked in the order
		/// Analyze, Table, Name, ComputeStatistics. PartitionClause is not checked because it is an
		/// Option. It returns true only so it can sit in the ternary of a constructor initializer,
		/// which runs before the base constructor and cannot hold statements. The ternary therefore
		/// always yields analyze.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword analyze, SqlKeyword table, SqlName name, HvComputeStatistics computeStatistics)
		{
			if (analyze == null)
			   throw new global::System.ArgumentNullException(@"Analyze", @"HvAnalyzeTable must not contain null members.");
			if (table == null)
			   throw new global::System.ArgumentNullException(@"Table", @"HvAnalyzeTable must not contain null members.");
			if (name == null)
			   throw new global::System.ArgumentNullException(@"Name", @"HvAnalyzeTable must not contain null members.");
			if (computeStatistics == null)
			   throw new global::System.ArgumentNullException(@"ComputeStatistics", @"HvAnalyzeTable must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns fields without validation or location. The unused __filler parameter only gives
		/// it a signature distinct from the internal five-argument constructor. The Serializer
		/// calls it directly, so deserialized nodes skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvAnalyzeTable(SqlKeyword analyze, SqlKeyword table, SqlName name, Option<HvPartitionClause> partitionClause, HvComputeStatistics computeStatistics, int __filler) : base(0)
		{
			this.Analyze = analyze;
			this.Table = table;
			this.Name = name;
			this.PartitionClause = partitionClause;
			this.ComputeStatistics = computeStatistics;
		}

		/// <summary>
		/// Same validation as the five-argument constructor, but the location is passed on to the
		/// protected constructor below, which hands it to the base with isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvAnalyzeTable(SqlKeyword analyze, SqlKeyword table, SqlName name, Option<HvPartitionClause> partitionClause, HvComputeStatistics computeStatistics, ref LocationInfo locationInfo) :
			this(
			ref locationInfo
			, MemberValidation(analyze, table, name, computeStatistics) ? analyze : null
			, table
			, name
			, partitionClause
			, computeStatistics)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvAnalyzeTable(ref LocationInfo locationInfo, SqlKeyword analyze, SqlKeyword table, SqlName name, Option<HvPartitionClause> partitionClause, HvComputeStatistics computeStatistics)
		  : base(ref locationInfo, false)
		{
			this.Analyze = analyze;
			this.Table = table;
			this.Name = name;
			this.PartitionClause = partitionClause;
			this.ComputeStatistics = computeStatistics;
		}

		/// <summary>
		/// Error-node constructors leave every child field null. The location and text forms are
		/// the ones NodeFactory.CreateErrorNode uses, passing isError true to the base. This one
		/// lets the caller choose the flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvAnalyzeTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvAnalyzeTable(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvAnalyzeTable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvAnalyzeTable(PlainAtom node) : base(node)
		{
		}

		#endregion

		/// <summary>
		/// Returns the same HvConstants.AnalyzeTable value that Builder.TypeId reports, so a node
		/// and its builder identify the same type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return HvConstants.AnalyzeTable; }
		}

		/// <summary>
		/// Maps slot indices to children in source order: 0 ANALYZE, 1 TABLE, 2 name, 3 partition
		/// clause, 4 COMPUTE STATISTICS. This order matches the constructor parameters, Replace and
		/// the Serializer. SlotCount must stay equal to the highest index plus one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(Analyze);
				case 1:
					return slot.Fill(Table);
				case 2:
					return slot.Fill(Name);
				case 3:
					// The optional clause fills the slot through the Option itself rather than
					// slot.Fill, so index 3 exists whether or not a clause is present and the
					// count stays five.
					return PartitionClause.Fill(ref slot);
				case 4:
					return slot.Fill(ComputeStatistics);
				default:
					// Any index outside 0 to 4, such as 5 or -1, is rejected.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 5; }
		}

		#region Factory for HvAnalyzeTable

		/// <summary>
		/// Holds the factory once created. Factory builds it on first access and returns the cached
		/// instance afterwards.
		/// </summary>
		static NodeFactory factory = null;

		/// <summary>
		/// Factory of HvAnalyzeTable instances.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<HvAnalyzeTable, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Supplies error nodes and builders. The two CreateErrorNode overloads map to the error
		/// constructors taking a location or raw text, and CreateBuilder wraps an existing node so
		/// it can be edited.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvAnalyzeTable, Builder>
		{
			protected override HvAnalyzeTable CreateErrorNode(ref LocationInfo location)
			{
				return new HvAnalyzeTable(ref location);
			}
			protected override HvAnalyzeTable CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvAnalyzeTable(text);
			}

			public override Builder CreateBuilder(HvAnalyzeTable node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Copy and Replace

		/// <summary>
		/// Identifies this node type to the serializer through Serializer.Key. HvComputeStatistics
		/// has its own distinct key.
		/// </summary>
		private const long uniqueKey = 639276723729351794L;


		/// <summary>
		/// Creates a new node that keeps this node's ANALYZE and TABLE keywords and replaces only
		/// the arguments given. A null argument means keep the current value, so name and
		/// computeStatistics cannot be cleared here. partitionClause is a nullable Option, so
		/// passing an empty Option, which drops the clause, is told apart from passing nothing. For
		/// example, Copy(computeStatistics: other) keeps Name and PartitionClause and swaps only
		/// the statistics child.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public HvAnalyzeTable Copy(SqlName name = null, Option<HvPartitionClause>? partitionClause = null, HvComputeStatistics computeStatistics = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = HvEmit.Instance.CreateAnalyzeTable(
                this.Analyze,
                this.Table,
                name ?? (SqlName)this.Name,
                partitionClause.HasValue ? partitionClause.Value : (Option<HvPartitionClause>)this.PartitionClause,
                computeStatistics ?? (HvComputeStatistics)this.ComputeStatistics);
            // Records the relation between this node and its copy, using the optional token
            // source, before returning the copy.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Unlike Copy, every child, both keywords included, passes through ctx.Apply. Replacements
        /// anywhere in the subtree therefore take effect before HvEmit builds the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateAnalyzeTable(
                ctx.Apply(this.Analyze),
                ctx.Apply(this.Table),
                ctx.Apply(this.Name),
                ctx.Apply(this.PartitionClause),
                ctx.Apply(this.ComputeStatistics)
            );
        }

        #endregion

        #region Serializer and Builder

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. WriteChildren and CreateObject must
        /// handle the children in the same order, since CreateObject reads them back by position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<HvAnalyzeTable>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(HvAnalyzeTable node, SerializerContext ctx)
			{
				ctx.Write(node.Analyze);
				ctx.Write(node.Table);
				ctx.Write(node.Name);
                // The Option serializes itself, and Option.Read in CreateObject reads it back at
                // the same position.
                node.PartitionClause.Serialize(ctx);
				ctx.Write(node.ComputeStatistics);
			}

			protected override HvAnalyzeTable CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the ctx.Read calls and Option.Read
				// consume values in the exact order WriteChildren wrote them. The trailing 0
				// selects the unvalidated constructor.
				return new HvAnalyzeTable(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlName)ctx.Read(),
				    Option<HvPartitionClause>.Read(ctx),
					(HvComputeStatistics)ctx.Read(),0);
			}
		}

		/// <summary>
		/// Mutable counterpart of HvAnalyzeTable that tracks name, partition clause and statistics
		/// child as Member values. Each can hold a finished node or a nested builder. The keywords
		/// are not builder members: BuildImpl either keeps the origin's keywords through Copy or
		/// calls HvEmit without them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvAnalyzeTable>
		{
		    private Member<SqlName> name;
		    private Member<HvPartitionClause> partitionClause;
		    private Member<HvComputeStatistics> computeStatistics;

			/// <summary>
			/// With an origin, the members start from its values so unchanged members carry over. A
			/// partition clause is copied only when present, leaving the member unset otherwise.
			/// </summary>
			public Builder(HvAnalyzeTable origin = null): base(origin)
			{
				if (origin != null)
				{
					name.Value = origin.Name;
				    if (origin.PartitionClause.HasValue)
				    {
				        partitionClause.Value = origin.PartitionClause.Value;
				    }
				    computeStatistics.Value = origin.ComputeStatistics;
				}
			}

		    /// <summary>
		    /// Type Id of the node under construction.
		    /// </summary>
		    public override int TypeId
		    {
		        get { return HvConstants.AnalyzeTable; }
		    }

		    #region Name Properties

		    public SqlName Name
		    {
		        get => this.name.Value;
		        // Rejects null at once, since the name is required. SetValue also receives the
		        // builder itself.
		        set => this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), @"Name value can't be null."), this);
		    }

		    /// <summary>
		    /// Returns a nested builder for the name, made by the given factory and tied to the
		    /// name member, so BuildImpl builds it later.
		    /// </summary>
		    public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
		        where TNode : SqlName
		        where TBuilder : BaseBuilder, IAstBuilder<TNode>
		    {
		        return GetBuilder(factory, ref this.name);
		    }

		    public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
		        where TNode : SqlName
		    {
		        this.name.SetBuilder(builder, this);
		    }

		    /// <summary>
		    /// Returns a proxy to the name member through a ref-returning lambda, so the caller
		    /// works on the member stored in this builder.
		    /// </summary>
		    public MemberProxy<SqlName> GetNameSlot()
		    {
		        return CreateMemberProxy(this, _ => ref _.name);
		    }

		    #endregion
		    #region PartitionClause Properties

		    public HvPartitionClause PartitionClause
		    {
		        get => this.partitionClause.Value;
		        // Unlike Name and ComputeStatistics, null is accepted because the partition clause
		        // is optional.
		        set => this.partitionClause.SetValue(value, this);
		    }

		    public TBuilder GetPartitionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
		        where TNode : HvPartitionClause
		        where TBuilder : BaseBuilder, IAstBuilder<TNode>
		    {
		        return GetBuilder(factory, ref this.partitionClause);
		    }

		    /// <summary>
		    /// Shortcut that uses HvPartitionClause.Factory and returns its concrete Builder type.
		    /// </summary>
		    public HvPartitionClause.Builder GetPartitionClauseBuilder()
		    {
		        return GetPartitionClauseBuilder(HvPartitionClause.Factory);
		    }

		    public void SetPartitionClauseBuilder<TNode>(IAstBuilder<TNode> builder)
		        where TNode : HvPartitionClause
		    {
		        this.partitionClause.SetBuilder(builder, this);
		    }

		    public MemberProxy<HvPartitionClause> GetPartitionClauseSlot()
		    {
		        return CreateMemberProxy(this, _ => ref _.partitionClause);
		    }

		    #endregion
		    #region ComputeStatistics Properties

		    public HvComputeStatistics ComputeStatistics
		    {
		        get => this.computeStatistics.Value;
		        // Required member, so null is rejected as for Name.
		        set => this.computeStatistics.SetValue(value ?? throw new ArgumentNullException(nameof(value), @"ComputeStatistics value can't be null."), this);
		    }

		    public TBuilder GetComputeStatisticsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
		        where TNode : HvComputeStatistics
		        where TBuilder : BaseBuilder, IAstBuilder<TNode>
		    {
		        return GetBuilder(factory, ref this.computeStatistics);
		    }

		    public void SetComputeStatisticsBuilder<TNode>(IAstBuilder<TNode> builder)
		        where TNode : HvComputeStatistics
		    {
		        this.computeStatistics.SetBuilder(builder, this);
		    }

		    public MemberProxy<HvComputeStatistics> GetComputeStatisticsSlot()
		    {
		        return CreateMemberProxy(this, _ => ref _.computeStatistics);
		    }

		    #endregion

		    /// <summary>
		    /// Build a new node using the values defined in the builder.
		    /// </summary>
		    /// <returns></returns>
		    protected override HvAnalyzeTable BuildImpl()
			{
				// With an origin, the edit goes through Copy, so the origin's keywords are kept
				// and copy tracking uses CopyTrackerToken. For each member a nested builder wins
				// over a stored value: Builder?.Build() runs first, and the value is used only
				// when no builder is set.
				if (this.Origin != null)
                {
                    return this.Origin.Copy(name.GetValue(), (Option<HvPartitionClause>?)(partitionClause.Builder?.Build() ?? partitionClause.Value), (computeStatistics.Builder?.Build() ?? computeStatistics.Value), CopyTrackerToken);
				}
				// Without an origin, HvEmit creates a fresh node carrying the builder's comments.
				// A missing required member surfaces as ArgumentNullException and is turned into
				// the builder's missing-member exception.
				try
				{
                    return HvEmit.Instance.AnalyzeTable(name.GetValue(), partitionClause.Builder?.Build() ?? partitionClause.Value, computeStatistics.Builder?.Build() ?? computeStatistics.Value, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}

			}
		}
		#endregion
		
		// min child nodes = 5
		// max child nodes = 5  
	}
	// The category of this element
	[Category("DDL Content", true,false)]

	// The declaration of a grammar element
	[GrammarElement("COMPUTE STATISTICS", true,false)]

	/// <summary>
	/// Definition of HvComputeStatistics
	/// </summary>
	public class HvComputeStatistics : HvCompound
	{
		/// <summary>
		/// Compute'
		/// </summary>
		public readonly SqlKeyword Compute;

		/// <summary>
		/// Statistics'
		/// </summary>
		public readonly SqlKeyword Statistics;

		/// <summary>
		/// ForClause: HvForClause?
		/// </summary>
		public readonly Option<HvForClause> ForClause;

		// string values
		public const string NodeName = "ComputeStatistics";

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="HvComputeStatistics"/> class.
		/// </summary>
		/// <param name="compute"></param>
		/// <param name="statistics"></param>
		/// <param name="forClause"></param>
		[ExcludeFromCodeCoverage]
		internal HvComputeStatistics(SqlKeyword compute, SqlKeyword statistics, Option<HvForClause> forClause) :
			this(
			MemberValidation(compute, statistics) ? compute : null
			, statistics
			, forClause
			, 0)
		{
		}


		/// <summary>
		/// HvComputeStatistics, the COMPUTE STATISTICS child of HvAnalyzeTable, follows the same
		/// pattern. This check runs inside the constructor initializer and throws for a null
		/// COMPUTE or STATISTICS keyword, in that order. Otherwise it returns true, so the ternary
		/// passes compute through. The optional FOR clause is not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword compute, SqlKeyword statistics)
		{
			if (compute == null)
			   throw new global::System.ArgumentNullException(@"Compute", @"HvComputeStatistics must not contain null members.");
			if (statistics == null)
			   throw new global::System.ArgumentNullException(@"Statistics", @"HvComputeStatistics must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unvalidated field assignment used by the Serializer. __filler only separates this
		/// signature from the internal three-argument constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvComputeStatistics(SqlKeyword compute, SqlKeyword statistics, Option<HvForClause> forClause, int __filler) : base(0)
		{
			this.Compute = compute;
			this.Statistics = statistics;
			this.ForClause = forClause;
		}

		[ExcludeFromCodeCoverage]
		internal HvComputeStatistics(SqlKeyword compute, SqlKeyword statistics, Option<HvForClause> forClause, ref LocationInfo locationInfo) :
			this(
			ref locationInfo
			, MemberValidation(compute, statistics) ? compute : null
			, statistics
			, forClause)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvComputeStatistics(ref LocationInfo locationInfo, SqlKeyword compute, SqlKeyword statistics, Option<HvForClause> forClause)
		  : base(ref locationInfo, false)
		{
			this.Compute = compute;
			this.Statistics = statistics;
			this.ForClause = forClause;
		}

		/// <summary>
		/// Error-node constructors leave all three children null. NodeFactory uses the location and
		/// text forms.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvComputeStatistics(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvComputeStatistics(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvComputeStatistics(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvComputeStatistics(PlainAtom node) : base(node)
		{
		}

		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return HvConstants.ComputeStatistics; }
		}

		/// <summary>
		/// Slots follow source order: 0 COMPUTE, 1 STATISTICS, 2 the optional FOR clause filled
		/// through its Option. SlotCount is therefore three whether or not the clause exists, and
		/// any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(Compute);
				case 1:
					return slot.Fill(Statistics);
				case 2:
					return ForClause.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		#region Factory for HvComputeStatistics

		/// <summary>
		/// Cached factory, created on the first use of Factory.
		/// </summary>
		static NodeFactory factory = null;

		/// <summary>
		/// Factory of HvComputeStatistics instances.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<HvComputeStatistics, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvComputeStatistics, Builder>
		{
			protected override HvComputeStatistics CreateErrorNode(ref LocationInfo location)
			{
				return new HvComputeStatistics(ref location);
			}
			protected override HvComputeStatistics CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvComputeStatistics(text);
			}

			public override Builder CreateBuilder(HvComputeStatistics node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Copy and Replace

		/// <summary>
		/// Serializer key for this node type, distinct from the one in HvAnalyzeTable.
		/// </summary>
		private const long uniqueKey = 639276723729356918L;


		/// <summary>
		/// Keeps both keywords and changes only the FOR clause. A null argument keeps the current
		/// clause, while a supplied Option replaces it, whether empty or not.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public HvComputeStatistics Copy(Option<HvForClause>? forClause = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = HvEmit.Instance.CreateComputeStatistics(
                this.Compute,
                this.Statistics,
                forClause.HasValue ? forClause.Value : (Option<HvForClause>)this.ForClause);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs every child through ctx.Apply, keywords included, then rebuilds the node through
        /// HvEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateComputeStatistics(
                ctx.Apply(this.Compute),
                ctx.Apply(this.Statistics),
                ctx.Apply(this.ForClause)
            );
        }

		#endregion

		#region Serializer and Builder

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<HvComputeStatistics>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order COMPUTE, STATISTICS, FOR clause must match the read order in
			/// CreateObject.
			/// </summary>
			protected override void WriteChildren(HvComputeStatistics node, SerializerContext ctx)
			{
				ctx.Write(node.Compute);
				ctx.Write(node.Statistics);
				node.ForClause.Serialize(ctx);
			}

			protected override HvComputeStatistics CreateObject(SerializerContext ctx)
			{
				// Reads left to right in the same order and passes 0 to reach the unvalidated
				// constructor.
				return new HvComputeStatistics(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
				    Option<HvForClause>.Read(ctx),0);
			}
		}
		
		/// <summary>
		/// Builder for HvComputeStatistics. Only the FOR clause is a builder member; the keywords
		/// come from the origin through Copy or are left to HvEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvComputeStatistics>
		{
		    private Member<HvForClause> forClause;

			/// <summary>
			/// Starts the FOR clause from the origin only when the origin has one.
			/// </summary>
			public Builder(HvComputeStatistics origin = null): base(origin)
			{
				if (origin != null)
				{
				    if (origin.ForClause.HasValue)
				    {
				        forClause.Value = origin.ForClause.Value;
				    }
				}
			}

		    /// <summary>
		    /// Type Id of the node under construction.
		    /// </summary>
		    public override int TypeId
		    {
		        get { return HvConstants.ComputeStatistics; }
		    }

		    #region ForClause Properties

		    public HvForClause ForClause
		    {
		        get => this.forClause.Value;
		        // Null is accepted because the FOR clause is optional.
		        set => this.forClause.SetValue(value, this);
		    }

		    public TBuilder GetForClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
		        where TNode : HvForClause
		        where TBuilder : BaseBuilder, IAstBuilder<TNode>
		    {
		        return GetBuilder(factory, ref this.forClause);
		    }

		    public void SetForClauseBuilder<TNode>(IAstBuilder<TNode> builder)
		        where TNode : HvForClause
		    {
		        this.forClause.SetBuilder(builder, this);
		    }

		    public MemberProxy<HvForClause> GetForClauseSlot()
		    {
		        return CreateMemberProxy(this, _ => ref _.forClause);
		    }

		    #endregion

		    /// <summary>
		    /// Build a new node using the values defined in the builder.
		    /// </summary>
		    /// <returns></returns>
		    protected override HvComputeStatistics BuildImpl()
			{
				// A nested FOR clause builder takes precedence over a stored value. With an origin
				// the result is a tracked Copy; without one, HvEmit creates the node with the
				// builder's comments.
				if (this.Origin != null)
                {
                    return this.Origin.Copy((Option<HvForClause>?)(forClause.Builder?.Build() ?? forClause.Value), CopyTrackerToken);
				}
				try
				{
                    return HvEmit.Instance.ComputeStatistics(forClause.Builder?.Build() ?? forClause.Value, Comments);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException from HvEmit is rethrown as the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}

			}
		}
		#endregion
		
		// min child nodes = 3
		// max child nodes = 3  
	}
}
