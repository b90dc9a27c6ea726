/*
 * Models a Spark SQL ANALYZE TABLE statement as an immutable syntax tree node made of two
 * keywords, a table name, an optional partition clause and a compute-statistics clause. Nodes come
 * from validating constructors, from a factory that makes error nodes, from a serializer that
 * writes and reads the children, or from a mutable Builder that either copies an origin node or
 * emits a new one. GetSlot, the serializer and Replace all walk the members in one fixed order:
 * Analyze, Table, Name, PartitionClause, ComputeStatistics. Copy and the Builder can change Name,
 * PartitionClause and ComputeStatistics, while Copy keeps the existing Analyze and Table keywords.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	[GrammarElement("ANALYZE TABLE")]
	[Category("DDL")]
	public class SparkAnalyzeTable : SparkCompound, ISqlQuery
	{
		public readonly SqlKeyword Analyze;
		public readonly SqlKeyword Table;
		public readonly SqlName Name;
		/// <summary>
		/// The only optional member; MemberValidation does not check it, so the node is valid
		/// without a partition clause.
		/// </summary>
		public readonly Option<SparkPartitionClause> PartitionClause;
		public readonly SparkComputeStatistics ComputeStatistics;

		public const string NodeName = "AnalyzeTable";
		static readonly Nil InitToken;
		/// <summary>
		/// Returned as the serializer's Key, which ties serialized data to this node type.
		/// </summary>
		const long uniqueKey = 638352107432610201L;

		static SparkAnalyzeTable()
		{
			// Reading a static field of SparkLanguageServices makes the runtime initialize that
			// class before this type is first used.
			InitToken = SparkLanguageServices.InitToken;
		}
		
		#region Tree Management
		[ExcludeFromCodeCoverage]
		internal SparkAnalyzeTable(SqlKeyword analyze, SqlKeyword table, SqlName name, Option<SparkPartitionClause> partitionClause, SparkComputeStatistics computeStatistics)
			: this(MemberValidation(analyze, table, name, computeStatistics) ? analyze : null,
					table,
					name,
					partitionClause,
					computeStatistics,
					0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword analyze, SqlKeyword table, SqlName name, SparkComputeStatistics computeStatistics)
		{
			// The chained conditional reports only the first null member it finds, in this order;
			// for example, if table and name are both null, the exception names "Table".
			var missing =
				analyze == null ? "Analyze" :
				table == null ? "Table" :
				name == null ? "Name" :
				computeStatistics == null ? "ComputeStatistics" :
				null;

			if (missing != null)
				throw new ArgumentNullException(missing, "SparkAnalyzeTable must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SparkAnalyzeTable(SqlKeyword analyze, SqlKeyword table, SqlName name, Option<SparkPartitionClause> partitionClause, SparkComputeStatistics computeStatistics, int __filler) : base(0)
		{
			this.Analyze = analyze;
			this.Table = table;
			this.Name = name;
			this.PartitionClause = partitionClause;
			this.ComputeStatistics = computeStatistics;
		}

		[ExcludeFromCodeCoverage]
		internal SparkAnalyzeTable(SqlKeyword analyze, SqlKeyword table, SqlName name, Option<SparkPartitionClause> partitionClause, SparkComputeStatistics computeStatistics, ref LocationInfo locationInfo)
			: this(ref locationInfo,
					MemberValidation(analyze, table, name, computeStatistics) ? analyze : null,
					table,
					name,
					partitionClause,
					computeStatistics)
		{
		}

		/// <summary>
		/// Passing false marks the node as not an error; members are validated by the internal
		/// overload that chains here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkAnalyzeTable(ref LocationInfo locationInfo, SqlKeyword analyze, SqlKeyword table, SqlName name, Option<SparkPartitionClause> partitionClause, SparkComputeStatistics computeStatistics)
			: base(ref locationInfo, false)
		{
			this.Analyze = analyze;
			this.Table = table;
			this.Name = name;
			this.PartitionClause = partitionClause;
			this.ComputeStatistics = computeStatistics;
		}

		[ExcludeFromCodeCoverage]
		protected SparkAnalyzeTable(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkAnalyzeTable(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Used by the factory's CreateErrorNode; passes true so the node is flagged as an error
		/// with no members set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkAnalyzeTable(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkAnalyzeTable(PlainAtom node)
			: base(node)
		{
			
		}

		#endregion
		#region AST Implementation
		[ExcludeFromCodeCoverage]
		protected override int AstType => SparkConstants.AnalyzeTable;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indices must match SlotCount and the member order used by the serializer; any
			// index outside 0 to 4 throws.
			switch(index)
			{
				case 0:
					return slot.Fill(Analyze);
				case 1:
					return slot.Fill(Table);
				case 2:
					return slot.Fill(Name);
				case 3:
					// The Option fills the slot itself, which covers the case where no partition
					// clause is present.
					return PartitionClause.Fill(ref slot);
				case 4:
					return slot.Fill(ComputeStatistics);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => SparkLanguageServices.Instance;
		#endregion
		#region Factory
		/// <summary>
		/// Created on first access to Factory and then reused.
		/// </summary>
		static Factory<SparkAnalyzeTable, Builder> factory = null;

		[ExcludeFromCodeCoverage]
		public static Factory<SparkAnalyzeTable, Builder> Factory { get { return factory ?? (factory = new Factory1115()); } }

		[ExcludeFromCodeCoverage]
		sealed class Factory1115 : Factory<SparkAnalyzeTable, Builder>
		{

			protected override SparkAnalyzeTable CreateErrorNode(ref LocationInfo location)
			{
				return new SparkAnalyzeTable(ref location);
			}

			protected override SparkAnalyzeTable CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkAnalyzeTable(text);
			}

			public override Builder CreateBuilder(SparkAnalyzeTable node)
			{
				return new Builder(node);
			}
		}
		#endregion
		#region Serializer
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so the serialization system can find it.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<SparkAnalyzeTable>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order here must match the read order in CreateObject, or members would be
			/// read into the wrong positions.
			/// </summary>
			protected override void WriteChildren(SparkAnalyzeTable node, SerializerContext ctx)
			{
				ctx.Write(node.Analyze);
				ctx.Write(node.Table);
				ctx.Write(node.Name);
				node.PartitionClause.Serialize(ctx);
				ctx.Write(node.ComputeStatistics);
			}

			protected override SparkAnalyzeTable CreateObject(SerializerContext ctx)
			{
				// Uses the constructor that skips validation, so a deserialized node gets no null
				// checks and no location info.
				return new(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlName)ctx.Read(),
					Option<SparkPartitionClause>.Read(ctx),
					(SparkComputeStatistics)ctx.Read(),
					0);
			}
		}
		#endregion
		#region Copy
		/// <summary>
		/// A null or default argument keeps the current member; since partitionClause is a nullable
		/// Option, any Option that is supplied, even an empty one, replaces the existing clause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkAnalyzeTable Copy(
			 SqlName name = default,
			 Option<SparkPartitionClause>? partitionClause = default,
			 SparkComputeStatistics computeStatistics = default,
			ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var output = SparkEmit.Instance.CreateAnalyzeTable(
				Analyze,
				Table,
				name ?? Name,
				partitionClause ?? PartitionClause,
				computeStatistics ?? ComputeStatistics);
			// Records the copy against the given tracker token source so the link between the
			// original and the new node can be followed.
			TrackCopy(output, trackerTokenSource);
			return output;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, every member is passed through the replacer context, including both
			// keywords.
			return SparkEmit.Instance.CreateAnalyzeTable(
				ctx.Apply(Analyze),
				ctx.Apply(Table),
				ctx.Apply(Name),
				ctx.Apply(PartitionClause),
				ctx.Apply(ComputeStatistics));
		}
		#endregion
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<SparkAnalyzeTable>
		{
			/// <summary>
			/// Only the three editable members are stored; the keywords come from Origin through
			/// Copy or are supplied by SparkEmit when there is no origin.
			/// </summary>
			BaseBuilder.Member<SqlName> name;
			BaseBuilder.Member<SparkPartitionClause> partitionClause;
			BaseBuilder.Member<SparkComputeStatistics> computeStatistics;
			#region Constructor
			public Builder(SparkAnalyzeTable origin = null) : base(origin)
			{
				if(origin != null)
				{
					name.Value = origin.Name;
					// The partition clause is copied only when present, so an origin without one
					// leaves this member unset.
					if(origin.PartitionClause.HasValue)
						partitionClause.Value = origin.PartitionClause.Value;
					computeStatistics.Value = origin.ComputeStatistics;
				}
			}
			#endregion
			#region IBuilder
			public override int TypeId => SparkConstants.AnalyzeTable;

			/// <summary>
			/// Returns the value of Name.
			/// Sets name in this instance to the given value.
			/// </summary>
			public SqlName Name
			{
				get
				{
					return name.Value;
				}
				set
				{
					// Name is required on the node, so the setter rejects null at once instead of
					// failing later in BuildImpl.
					if(value == null)
						throw new ArgumentNullException(nameof(value), "Name value can't be null.");
					name.SetValue(value, this);
				}
			}

			/// <summary>
			/// Returns the Builder instance for Name.
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref name);
			}

			/// <summary>
			/// Sets the given builder as the new value
			/// of Name in this instance.
			/// </summary>
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				name.SetBuilder(builder, this);
			}

			/// <summary>
			/// Returns the MemberProxy of Name.
			/// </summary>
			public MemberProxy<SqlName> GetNameSlot()
			{
				// The proxy reads and writes the builder's own member storage through the ref
				// returned by Accessor.GetName.
				return CreateMemberProxy(this, Accessor.GetName);
			}

			/// <summary>
			/// Returns the value of PartitionClause.
			/// Sets partitionClause in this instance to the given value.
			/// </summary>
			public SparkPartitionClause PartitionClause
			{
				get
				{
					return partitionClause.Value;
				}
				set
				{
					partitionClause.SetValue(value, this);
				}
			}

			/// <summary>
			/// Returns the Builder instance for PartitionClause.
			/// </summary>
			public TBuilder GetPartitionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SparkPartitionClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref partitionClause);
			}

			/// <summary>
			/// Returns the Builder instance for PartitionClause,
			/// using the factory of SparkPartitionClause.
			/// </summary>
			public SparkPartitionClause.Builder GetPartitionClauseBuilder()
			{
				return GetPartitionClauseBuilder(SparkPartitionClause.Factory);
			}

			/// <summary>
			/// Sets the given builder as the new value
			/// of PartitionClause in this instance.
			/// </summary>
			public void SetPartitionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SparkPartitionClause
			{
				partitionClause.SetBuilder(builder, this);
			}

			/// <summary>
			/// Returns the MemberProxy of PartitionClause.
			/// </summary>
			public MemberProxy<SparkPartitionClause> GetPartitionClauseSlot()
			{
				return CreateMemberProxy(this, Accessor.GetPartitionClause);
			}

			/// <summary>
			/// Returns the value of ComputeStatistics.
			/// Sets computeStatistics in this instance to the given value.
			/// </summary>
			public SparkComputeStatistics ComputeStatistics
			{
				get
				{
					return computeStatistics.Value;
				}
				set
				{
					// ComputeStatistics is required, so null is rejected here just as for Name.
					if(value == null)
						throw new ArgumentNullException(nameof(value), "ComputeStatistics value can't be null.");
					computeStatistics.SetValue(value, this);
				}
			}

			/// <summary>
			/// Returns the Builder instance for ComputeStatistics.
			/// </summary>
			public TBuilder GetComputeStatisticsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SparkComputeStatistics
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref computeStatistics);
			}

			/// <summary>
			/// Sets the given builder as the new value
			/// of ComputeStatistics in this instance.
			/// </summary>
			public void SetComputeStatisticsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SparkComputeStatistics
			{
				computeStatistics.SetBuilder(builder, this);
			}

			/// <summary>
			/// Returns the MemberProxy of ComputeStatistics.
			/// </summary>
			public MemberProxy<SparkComputeStatistics> GetComputeStatisticsSlot()
			{
				return CreateMemberProxy(this, Accessor.GetComputeStatistics);
			}

			#endregion
			#region Build
			protected override SparkAnalyzeTable BuildImpl()
			{
				// With an origin, building is a Copy of it; a nested builder for a member is built
				// and takes precedence over a value stored directly.
				if(Origin != null)
					return Origin.Copy(
						name.GetValue(),
						partitionClause.Builder?.Build() ?? partitionClause.Value,
						computeStatistics.Builder?.Build() ?? computeStatistics.Value,
						this.CopyTrackerToken);
				// Without an origin, SparkEmit builds a new node and carries over the builder's
				// Comments; a missing required member surfaces as ArgumentNullException.
				try
				{
					return SparkEmit.Instance.AnalyzeTable(
						name.GetValue(),
						partitionClause.Builder?.Build() ?? partitionClause.Value,
						computeStatistics.Builder?.Build() ?? computeStatistics.Value,
						Comments);
				}
				catch(ArgumentNullException ex)
				{
					// Turns the null-argument failure into the base builder's missing-member
					// exception.
					throw GetMissingMemberException(ex);
				}
			}
			#endregion
			#region Accessor
			/// <summary>
			/// Returns members by ref so member proxies can change the builder's fields in place
			/// rather than copies of them.
			/// </summary>
			static class Accessor
			{
				internal static ref BaseBuilder.Member<SqlName> GetName(Builder builder)
				{
					return ref builder.name;
				}

				internal static ref BaseBuilder.Member<SparkPartitionClause> GetPartitionClause(Builder builder)
				{
					return ref builder.partitionClause;
				}

				internal static ref BaseBuilder.Member<SparkComputeStatistics> GetComputeStatistics(Builder builder)
				{
					return ref builder.computeStatistics;
				}
			}
			#endregion
		}
		#endregion
	}
}
