/*
 * Declares the ADD PARTITION node's public children, its shared factory (created on first access)
 * and the copy and replace operations that build new nodes through SparkEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	/// <summary>
	/// Represent the nonterminal alter_table_action.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Category("DDL Content")]
	[GrammarElement("ADD PARTITION")]
	public partial class SparkAddPartition : SqlAlterTableAction, ISparkAst
	{
		public readonly SqlKeyword Add;

		public readonly Option<SqlIfNotExists> IfExists;

		public readonly Sequence<SparkPartitionLocation> PartitionLocations;

		private static Factory1102 factory;
		public const string NodeName = "AddPartition";

		public static Factory<SparkAddPartition, Builder> Factory
		{
			get { return factory ?? (factory = new Factory1102()); }
		}

		/// <summary>
		/// A null argument keeps this node's value, so an Option that is present but has no value
		/// clears the IfExists clause. Add is always kept, and TrackCopy links the result to this
		/// node.
		/// </summary>
		public SparkAddPartition Copy(Option<SqlIfNotExists>? ifExists = null, Sequence<SparkPartitionLocation> partitionLocations = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SparkEmit.Instance.CreateAddPartition(this.Add, ifExists ?? this.IfExists, partitionLocations ?? this.PartitionLocations);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		protected override Compound Replace(ReplacerContext ctx)
		{
			return SparkEmit.Instance.CreateAddPartition(ctx.Apply(this.Add), ctx.Apply(this.IfExists), ctx.Apply(this.PartitionLocations));
		}

		/// <summary>
		/// Returned as Serializer.Key to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 638352117423310102L;
	}
}
