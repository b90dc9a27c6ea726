/*
 * Describes one ETL replatform issue as a report row whose columns are ordered by ReportColumn
 * index, from SessionID at 0 through MigrationID at 7.
 */
using Miberia.Common.Utils;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Etl Replatform Issue Item class
/// </summary>
public class EtlReplatformIssuesReportItem : SnowReportItem
{
	/// <summary>
	/// The session ID
	/// </summary>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", 0)]
	public string SessionID { get; set; } = string.Empty;

	/// <summary>
	/// The migration identifier
	/// </summary>
	[ReportColumn("MigrationID", includeOnlyIfHasValue: false, "", 7)]
	public string MigrationID { get; set; } = string.Empty;

	/// <summary>
	/// Every column except MigrationID starts as "N/A", so unset fields show that marker rather
	/// than blanks, while MigrationID stays empty.
	/// </summary>
	public EtlReplatformIssuesReportItem()
	{
		// Severity through ComponentFullName have no initializers, so without these assignments
		// they would be null.
		this.Severity = "N/A";
		this.Code = "N/A";
		this.Name = "N/A";
		this.Description = "N/A";
		this.ParentFileName = "N/A";
		this.ComponentFullName = "N/A";
		this.SessionID = "N/A";
	}
	
	/// <inheritdoc/>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", 1)]
	public string Severity { get; set; }

	/// <inheritdoc/>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", 2)]
	public string Code { get; set; }

	/// <inheritdoc/>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", 3)]
	public string Name { get; set; }

	/// <inheritdoc/>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", 4)]
	public string Description { get; set; }

	/// <inheritdoc/>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", 5)]
	public string ParentFileName { get; set; }
	
	/// <inheritdoc/>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", 6)]
	public string ComponentFullName { get; set; }
}
