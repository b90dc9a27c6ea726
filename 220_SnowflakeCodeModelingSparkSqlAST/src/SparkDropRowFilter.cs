/*
 * Declares the DROP ROW FILTER node's RowFilter child, its shared factory (created on first
 * access) and the copy and replace operations that produce new nodes through SparkEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	[ExcludeFromCodeCoverage]
	[Category("DDL Content")]
	[GrammarElement("DROP ROW FILTER")]
	public partial class SparkDropRowFilter : SparkDropAction
	{
		[First]
		public readonly SparkRowFilter RowFilter;

		public const string NodeName = "DropRowFilter";

		private static Factory1101 factory;

		public static Factory<SparkDropRowFilter, Builder> Factory
		{
			get { return factory ?? (factory = new Factory1101()); }
		}

		/// <summary>
		/// Lets the SparkDropAction base copy any drop action with a new IfExist. This override
		/// keeps RowFilter and forwards the tracker source.
		/// </summary>
		protected override SparkDropAction CopyDropAction(Option<Miberia.AnsiSql.AST.SqlIfNotExists>? ifExist, ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(ifExist: ifExist, trackerTokenSource: trackerTokenSource);
		}

		/// <summary>
		/// A null argument keeps the current value. An IfExist Option that is present but has no
		/// value replaces, and so clears, the clause.
		/// </summary>
		public SparkDropRowFilter Copy(SparkRowFilter rowFilter = null, Option<Miberia.AnsiSql.AST.SqlIfNotExists>? ifExist = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SparkEmit.Instance.CreateDropRowFilter(rowFilter ?? this.RowFilter, ifExist ?? this.IfExist);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		protected override Compound Replace(ReplacerContext ctx)
		{
			return SparkEmit.Instance.CreateDropRowFilter(ctx.Apply(this.RowFilter), ctx.Apply(this.IfExist));
		}

		private const long uniqueKey = 638403889204603830L;
	}
}
