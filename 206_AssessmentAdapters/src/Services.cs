/*
 * Adapts the assessment interfaces to a single backing calculator. AssessmentInventoryWriter
 * answers typed inventory queries by filtering the calculator's rows, and it exposes the
 * calculator through TryGetCalculator. Its key- and summary-based lookups throw
 * NotSupportedException, and Clear does nothing. AssessmentConfigProvider returns one
 * UnsupportedAssessmentConfiguration whatever dialect is asked for.
 */
using Miberia.Snow.Assessment;

namespace AssessmentAdapters;

internal sealed class AssessmentInventoryWriter : IAssessmentWriterModel
{
	private IAssessmentDynamicCalculator _calculator;
	public AssessmentInventoryWriter(IAssessmentDynamicCalculator backingCalculator) { _calculator = backingCalculator; }
	/// <summary>
	/// The rows are copied into a list before Any runs, so the calculator is enumerated only once.
	/// OfType drops rows of other types, and a false result still leaves records as an empty list
	/// rather than null.
	/// </summary>
	public bool TryEnumerateInventory<TRecord>(ReportKind reportKind, Miberia.Assessment.AssessmentMode.Interfaces.IAssessmentModeModel modelContainer, out IEnumerable<TRecord> records) where TRecord : class, IReportField
	{ records = _calculator.EnumerateRows(modelContainer).OfType<TRecord>().ToList(); return records.Any(); }
	/// <summary>
	/// Succeeds only when the backing calculator is an instance of the requested type; otherwise
	/// calculator is null and the method returns false.
	/// </summary>
	public bool TryGetCalculator<TCalculator>(out TCalculator calculator) where TCalculator : class, IAssessmentCalculator
	{ calculator = _calculator as TCalculator; return calculator is not null; }
	public IEnumerable<AssessmentReportItem> EnumerateInventory(
		Miberia.Assessment.AssessmentMode.Interfaces.IAssessmentSummary summary,
		IEnumerable<IAssessmentKey> keys)
		=> throw new NotSupportedException("torlera-migrate stub: IAssessmentWriterModel.EnumerateInventory is a no-op for this provider.");

	public void EnumerateInventory<T>(
		Miberia.Assessment.AssessmentMode.Interfaces.IAssessmentSummary summary,
		IEnumerable<T> keys,
		Action<T, string> action)
		where T : IAssessmentKey
		=> throw new NotSupportedException("torlera-migrate stub: IAssessmentWriterModel.EnumerateInventory is a no-op for this provider.");

	public string Get(IAssessmentKey key, Miberia.Assessment.AssessmentMode.Interfaces.IAssessmentSummary summary)
		=> throw new NotSupportedException("torlera-migrate stub: IAssessmentWriterModel.Get is a no-op for this provider.");

	public string Get(string key, Miberia.Assessment.AssessmentMode.Interfaces.IAssessmentSummary summary)
		=> throw new NotSupportedException("torlera-migrate stub: IAssessmentWriterModel.Get is a no-op for this provider.");

	public void Clear() { }
}

internal sealed class AssessmentConfigProvider : IAssessmentConfigurationProvider
{
	private readonly IAssessmentConfiguration _configuration = new UnsupportedAssessmentConfiguration();

	public IAssessmentConfiguration Configuration => _configuration;
	/// <summary>
	/// sourcePlatform is ignored, so every dialect shares the same configuration instance.
	/// </summary>
	public IAssessmentConfiguration GetConfigurationForDialect(string sourcePlatform) => Configuration;
}
