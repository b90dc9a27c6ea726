using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Miberia.Common.Utils;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Class that contains the information related to issues aggregated by name or description
/// </summary>
public class AggregateIssueItem : ReportItem
{
	private readonly bool hasMassManualFix;
	private readonly double manualEffort;
	private long occurrences;

	/// <summary>
	/// The default row is kind N0 with no occurrences and no effort.
	/// </summary>
	public AggregateIssueItem() : this(IssueName.N0, 0, 0.0)
	{
	}
	
	/// <summary>
	/// The issue severity
	/// </summary>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
	public string Severity { get; set; } = string.Empty;

	/// <summary>
	/// The issue code
	/// </summary>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
	public string Code { get; set; } = string.Empty;

	/// <summary>
	/// The kind of the code unit where the issue occurs, i.e. Function, Procedure
	/// </summary>
	[ReportColumn("Code Unit", includeOnlyIfHasValue: false, "", -1)]
	public string CodeUnit { get; set; } = string.Empty;

	/// <summary>
	/// The issue name
	/// </summary>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
	public string Name { get; set; } = string.Empty;

	/// <summary>
	/// The issue description
	/// </summary>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
	public string Description { get; set; } = string.Empty;

	/// <summary>
	/// Indicates if the issue can be mass fixed
	/// </summary>
	[ReportColumn("Mass Manual Fix", includeOnlyIfHasValue: false, "", -1)]
	public string MassManualFix { get; set; } = string.Empty;

	/// <summary>
	/// The total issue occurrences
	/// </summary>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
	public string Occurrences { get; set; } = string.Empty;

	/// <summary>
	/// The manual effort for fixing the issue
	/// </summary>
	[ReportColumn("Manual Effort (Minutes)", includeOnlyIfHasValue: false, "", -1)]
	public string ManualEffort { get; set; } = string.Empty;

	/// <summary>
	/// The total manual effort for fixing all occurrences of the issue, in minutes
	/// </summary>
	[ReportColumn("Total Manual Effort (Minutes)", includeOnlyIfHasValue: false, "", -1)]
	public string TotalManualEffortMinutes { get; set; } = string.Empty;

	/// <summary>
	/// The total manual effort for fixing all occurrences of the issue, in hours
	/// </summary>
	[ReportColumn("Total Manual Effort (Hours)", includeOnlyIfHasValue: false, "", -1)]
	public string TotalManualEffortHours { get; set; } = string.Empty;

	/// <summary>
	/// The analyst notes for qualify the issue
	/// </summary>
	[ReportColumn("Analyst Notes", includeOnlyIfHasValue: false, "", -1)]
	public string AnalystNotes { get; set; } = string.Empty;
	
	/// <summary>
	/// Occurrences and ManualEffort are shown at once, while the totals stay empty until Update
	/// with the totals dictionary runs.
	/// </summary>
	public AggregateIssueItem(IssueName kind, long occurrences, double manualEffort, bool hasMassManualFix = false)
	{
		this.Kind = kind;
		this.occurrences = occurrences;
		this.manualEffort = manualEffort;
		this.hasMassManualFix = hasMassManualFix;
		this.Occurrences = occurrences.ToString();
		this.ManualEffort = manualEffort.ToString(CultureInfo.InvariantCulture);
	}

	public IssueName Kind { get; }

	/// <summary>
	/// Checks if all the properties are the same.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj is not AggregateIssueItem item)
		{
			return false;
		}

		// Every public property is compared, including Kind, with the base class's ignore rules.
		return GetType()
			.GetProperties()
			.All(property => IsPropertyEqual(property.GetValue(this)?.ToString(), property.GetValue(item)?.ToString()));
	}

	/// <summary>
	/// It's increment the current value from one (1) in the occurrences property.
	/// </summary>
	/// <returns>The instance of type <see cref="AggregateIssueItem" />.</returns>
	internal AggregateIssueItem Update()
	{
		// Only the count changes; the Occurrences text is refreshed by the other Update.
		this.occurrences++;
		return this;
	}

	internal AggregateIssueItem Update(IDictionary<string, int> totalOccurrences)
	{
		double totalEffort;
		// With mass manual fix, the effort for a description is shared across all its occurrences:
		// 30 minutes, 2 occurrences here and 4 in total gives 30 × 2 / 4 = 15.
		if (this.hasMassManualFix && totalOccurrences.TryGetValue(this.Description, out var totalDescriptionOccurrences))
		{
			// A total of zero for the description gives infinity or NaN, not an exception.
			totalEffort = (this.manualEffort * this.occurrences) / totalDescriptionOccurrences;
		}
		else
		{
			totalEffort = this.occurrences * this.manualEffort;
		}

		// Despite its name this holds hours, for example 150 minutes gives 2.5.
		var totalMinutes = TimeConverter.MinutesToHours(totalEffort);
		this.Occurrences = this.occurrences.ToString();
		// Both totals are rounded to two decimals and written with invariant culture, so the
		// decimal separator is always a dot.
		this.TotalManualEffortMinutes = Math.Round(totalEffort, 2).ToString(CultureInfo.InvariantCulture);
		this.TotalManualEffortHours = Math.Round(totalMinutes, 2).ToString(CultureInfo.InvariantCulture);
		return this;
	}
}
