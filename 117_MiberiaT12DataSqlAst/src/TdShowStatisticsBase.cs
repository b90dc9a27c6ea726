/*
 * Abstract syntax-tree node for a SHOW STATISTICS statement in the T12Data SQL dialect. It holds
 * read-only child nodes: the SHOW and ON keywords, an optional XML output clause, the statistics
 * part, an optional value sequence, an optional index clause and a temporary-table part. Copy
 * passes every argument, nulls included, to the abstract CopyShowStatisticsBase, so each subclass
 * decides how a null argument is handled. Language-specific behaviour comes from the
 * TdLanguageServices singleton.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast;

#region ShowStatisticsBase
/// <summary>
/// Show Statistics
/// </summary>
public abstract class TdShowStatisticsBase : SqlStat
{
	/// <summary>Node name: ShowStatisticsBase</summary>
	public const string NodeName = "ShowStatisticsBase";
	/// <summary>Node: Show</summary>
	public readonly SqlKeyword Show;
	/// <summary>Node: InXmlOption</summary>
	public readonly Option<TdInXmlOption> InXmlOption;
	/// <summary>Node: Statistics</summary>
	public readonly TdStatisticsStat Statistics;
	/// <summary>Node: ValuesSequence</summary>
	public readonly Option<TdValuesSequence> ValuesSequence;
	/// <summary>Node: IndexAll</summary>
	public readonly Option<TdCollectExpr> IndexAll;
	/// <summary>Node: On</summary>
	public readonly SqlKeyword On;
	/// <summary>Node: CollectOnTemporary</summary>
	public readonly TdTemporary CollectOnTemporary;

	/// <summary>
	/// Reading this static field forces the class's static initializer to run, which in turn reads
	/// TdLanguageServices.InitToken and so initializes that type first.
	/// </summary>
	private static readonly Nil InitToken = TdLanguageServices.InitToken;

	/// <inheritdoc/>
	[ExcludeFromCodeCoverage]
	protected abstract TdShowStatisticsBase CopyShowStatisticsBase(
		Option<TdInXmlOption>? inXmlOption,
		TdStatisticsStat statistics,
		Option<TdValuesSequence>? valuesSequence,
		Option<TdCollectExpr>? indexAll,
		TdTemporary collectOnTemporary,
		ICopyTrackerTokenSource trackerTokenSource);

	/// <inheritdoc/>
	[ExcludeFromCodeCoverage]
	public TdShowStatisticsBase Copy(
		Option<TdInXmlOption>? inXmlOption = null,
		TdStatisticsStat? statistics = null,
		Option<TdValuesSequence>? valuesSequence = null,
		Option<TdCollectExpr>? indexAll = null,
		TdTemporary? collectOnTemporary = null,
		ICopyTrackerTokenSource? trackerTokenSource = null)
		=> CopyShowStatisticsBase(inXmlOption, statistics, valuesSequence, indexAll, collectOnTemporary, trackerTokenSource);

	/// <inheritdoc/>
	[ExcludeFromCodeCoverage]
	protected TdShowStatisticsBase(
		SqlKeyword show,
		Option<TdInXmlOption> inXmlOption,
		TdStatisticsStat statistics,
		Option<TdValuesSequence> valuesSequence,
		Option<TdCollectExpr> indexAll,
		SqlKeyword on,
		TdTemporary collectOnTemporary,
		int __filler)
		: base(0)
	{
		// Every constructor discards a read of InitToken, so the dialect's static setup has run
		// before any node of this type exists.
		_ = InitToken;
		// Children are stored exactly as given, with no null checks or validation.
		Show = show;
		InXmlOption = inXmlOption;
		Statistics = statistics;
		ValuesSequence = valuesSequence;
		IndexAll = indexAll;
		On = on;
		CollectOnTemporary = collectOnTemporary;
	}

	/// <inheritdoc/>
	[ExcludeFromCodeCoverage]
	protected TdShowStatisticsBase(
		ref LocationInfo locationInfo,
		SqlKeyword show,
		Option<TdInXmlOption> inXmlOption,
		TdStatisticsStat statistics,
		Option<TdValuesSequence> valuesSequence,
		Option<TdCollectExpr> indexAll,
		SqlKeyword on,
		TdTemporary collectOnTemporary)
		: base(ref locationInfo, false)
	{
		// This overload takes its source position from locationInfo and passes false as the base's
		// second argument, so the node is built as a non-error node.
		_ = InitToken;
		Show = show;
		InXmlOption = inXmlOption;
		Statistics = statistics;
		ValuesSequence = valuesSequence;
		IndexAll = indexAll;
		On = on;
		CollectOnTemporary = collectOnTemporary;
	}

	/// <inheritdoc/>
	[ExcludeFromCodeCoverage]
	protected TdShowStatisticsBase(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
		// Only the base state is set here; every child field keeps its default value.
		_ = InitToken;
	}

	/// <inheritdoc/>
	[ExcludeFromCodeCoverage]
	protected TdShowStatisticsBase(Sequence<PlainAtom> text) : base(text)
	{
		// Builds the node from a sequence of plain atoms, leaving all child fields at their
		// defaults.
		_ = InitToken;
	}

	/// <inheritdoc/>
	[ExcludeFromCodeCoverage]
	protected TdShowStatisticsBase(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
		// Passes true as the base's second argument, the one the constructor above takes as
		// isError, and assigns no children.
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected TdShowStatisticsBase(PlainAtom node) : base(node)
	{
		// Built from a single plain atom; all child fields stay at their default values.
		_ = InitToken;
	}
	/// <inheritdoc/>
	[ExcludeFromCodeCoverage]
	public override LanguageServices Services { get => TdLanguageServices.Instance; }
}
#endregion
