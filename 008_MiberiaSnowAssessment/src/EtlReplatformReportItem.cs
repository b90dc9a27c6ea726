/*
 * Describes one replatformed ETL component as a report row, with columns ordered by index from
 * SessionID at 0 to MigrationID at 15. The Status enum is not a column itself; it is written and
 * read through StatusString, which converts between the enum and its text.
 */
using Miberia.Common.Utils;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Etl Replatform Item class
/// </summary>
public class EtlReplatformReportItem : SnowReportItem
{
	/// <summary>
	/// The session ID
	/// </summary>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", 0)]
	public string SessionID { get; set; } = string.Empty;
	
	/// <summary>
	/// The migration identifier
	/// </summary>
	[ReportColumn("MigrationID", includeOnlyIfHasValue: false, "", 15)]
	public string MigrationID { get; set; } = string.Empty;

	/// <summary>
	/// Seeds the identifying columns with "N/A". Status keeps its enum default, and the count and
	/// list columns stay null until they are set.
	/// </summary>
	public EtlReplatformReportItem()
	{
		this.SessionID = "N/A";
		this.Technology = "N/A";
		this.Category = "N/A";
		this.FullName = "N/A";
		this.Subtype = "N/A";
		this.FileName = "N/A";
	}

	/// <inheritdoc/>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", 1)]
	public string Technology { get; set; }
	
	/// <inheritdoc/>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", 2)]
	public string Category { get; set; }

	/// <inheritdoc/>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", 3)]
	public string Subtype { get; set; }

	/// <inheritdoc/>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", 4)]
	public string FullName { get; set; }

	/// <inheritdoc/>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", 5)]
	public string FileName { get; set; }
	
	/// <inheritdoc/>
	public EtlReplatformStatus Status { get; set; }
	
	/// <inheritdoc/>
	[ReportColumn("Status", includeOnlyIfHasValue: false, "", 6)]
	public string StatusString
    {
		// NotApplicable prints as "N/A"; any other member prints its enum name, so Partial becomes
		// "Partial".
		get => this.Status == EtlReplatformStatus.NotApplicable ? "N/A" : $"{this.Status}";
        // Matching is exact and case-sensitive, and only the four listed strings are recognized.
        // Anything else, such as "success" or an empty cell, becomes NotApplicable and reads back
        // as "N/A".
        set => this.Status = value switch
		{
			"N/A" => EtlReplatformStatus.NotApplicable,
			"Success" => EtlReplatformStatus.Success,
			"Partial" => EtlReplatformStatus.Partial,
			"NotSupported" => EtlReplatformStatus.NotSupported,
			_ => EtlReplatformStatus.NotApplicable
		};
    }

    /// <inheritdoc/>
    [ReportColumn("EWI Count", includeOnlyIfHasValue: false, "", 7)]
	public string EwiCount { get; set; }

	/// <inheritdoc/>
	[ReportColumn("EWIs", includeOnlyIfHasValue: false, "", 8)]
	public string Ewis { get; set; }

	/// <inheritdoc/>
	[ReportColumn("NORVEVEX Count", includeOnlyIfHasValue: false, "", 9)]
	public string NorvevexCount { get; set; }
	
	/// <inheritdoc/>
	[ReportColumn("FDMs", includeOnlyIfHasValue: false, "", 10)]
	public string Fdms { get; set; }
	
	/// <inheritdoc/>
	[ReportColumn("PRF Count", includeOnlyIfHasValue: false, "", 11)]
	public string PrfCount { get; set; }

	/// <inheritdoc/>
	[ReportColumn("PRFs", includeOnlyIfHasValue: false, "", 12)]
	public string Prfs { get; set; }

	/// <inheritdoc/>
	[ReportColumn("Entry Kind", includeOnlyIfHasValue: false, "", 13)]
	public string EntryKind { get; set; }

	/// <inheritdoc/>
	[ReportColumn("Additional Info", includeOnlyIfHasValue: false, "", 14)]
	public string AdditionalInfo { get; set; }
}
