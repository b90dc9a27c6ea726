using System;
using System.Globalization;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Utils;

namespace Miberia.Snow.Assessment;

#nullable enable

/// <summary>
/// Class that contains the information related to the KPIs
/// </summary>
public class EffortEstimationFormulaItem : IReportField
{
	/// <summary>
	/// The Stabilization measure type gets a line-based conversion rate; every other type is
	/// reported per occurrence.
	/// </summary>
	public const string Stabilization = "Stabilization";
	public const string Ewi = "EWI";

	private int totalSuccessConvertedLines;
	private int totalLines;
	private int occurrences;
	private double totalManualEffort;
	private double totalManualEffortHours;

	/// <summary>
	/// The parameterless form starts the count at one occurrence, with zero lines and zero effort.
	/// </summary>
	public EffortEstimationFormulaItem() : this(occurrences: "1")
	{
        
	}

	/// <summary>
	/// The code unit type (Procedure, Function, Package Body, etc)
	/// </summary>
	[ReportColumn("Code Unit", includeOnlyIfHasValue: false, "", -1)]
	public string CodeUnitType { get; set; } = string.Empty;

	/// <summary>
	/// The measure type
	/// </summary>
	[ReportColumn("Measure Type", includeOnlyIfHasValue: false, "", -1)]
	public string MeasureType { get; set; } = string.Empty;

	/// <summary>
	/// The measure value
	/// </summary>
	[ReportColumn("Measure Value", includeOnlyIfHasValue: false, "", -1)]
	public string MeasureValue { get; set; } = string.Empty;

	/// <summary>
	/// The average effort per occurrence
	/// </summary>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
	public string Effort { get; set; } = string.Empty;

	/// <summary>
	/// The percentage of code converted without any EWI and without manual effort
	/// over the total lines of code
	/// </summary>
	[ReportColumn("Conversion Rate", includeOnlyIfHasValue: false, "", -1)]
	public string ConversionRate { get; set; } = string.Empty;

	/// <summary>
	/// The total number of occurrences for a measure type
	/// </summary>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
	public string Occurrences { get; set; } = string.Empty;

	/// <summary>
	/// The total effort needed for the complete migration
	/// </summary>
	[ReportColumn("Total Effort (Minutes)", includeOnlyIfHasValue: false, "", -1)]
	public string TotalEffort { get; set; } = string.Empty;

	/// <summary>
	/// The total effort needed for the complete migration
	/// </summary>
	[ReportColumn("Total Effort (Hours)", includeOnlyIfHasValue: false, "", -1)]
	public string TotalEffortHours { get; set; } = string.Empty;

	/// <summary>
	/// The refined total effort needed for the complete migration
	/// </summary>
	[ReportColumn("Refined Total Effort (Minutes)", includeOnlyIfHasValue: false, "", -1)]
	public string RefinedTotalEffort { get; set; } = string.Empty;

	/// <summary>
	/// The refined total effort needed for the complete migration
	/// </summary>
	[ReportColumn("Refined Total Effort (Hours)", includeOnlyIfHasValue: false, "", -1)]
	public string RefinedTotalEffortHours { get; set; } = string.Empty;

	/// <summary>
	/// The effort arguments are parsed with the invariant culture; the string arguments throw
	/// FormatException when they are not numeric.
	/// </summary>
	public EffortEstimationFormulaItem(string occurrences = "1", int totalSuccessConvertedLines = 0, int totalLines = 0, string totalManualEffort = "0", string totalManualEffortHours = "0")
	{
		this.totalSuccessConvertedLines = totalSuccessConvertedLines;
		this.totalLines = totalLines;
		this.occurrences = int.Parse(occurrences);
		this.totalManualEffort = double.Parse(totalManualEffort, CultureInfo.InvariantCulture);
		this.totalManualEffortHours = double.Parse(totalManualEffortHours, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	/// <param name="obj">The object to compare with the current object.</param>
	/// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
	public override bool Equals(object? obj)
	=> obj is EffortEstimationFormulaItem other
		&& this.CodeUnitType.Equals(other.CodeUnitType)
		&& this.MeasureType.Equals(other.MeasureType)
		&& this.MeasureValue.Equals(other.MeasureValue)
		&& this.Effort.Equals(other.Effort)
		&& this.ConversionRate.Equals(other.ConversionRate)
		&& this.Occurrences.Equals(other.Occurrences)
		&& this.TotalEffort.Equals(other.TotalEffort)
		&& this.TotalEffortHours.Equals(other.TotalEffortHours);

	public override string ToString()
		=> $"\nCode Unit: {this.CodeUnitType}\nMeasure Type: {this.MeasureType}\nMeasure Value: {this.MeasureValue}\nEffort: {this.Effort}\nConversion Rate: {this.ConversionRate}\nOccurrences: {this.Occurrences}\nTotal Effort (Minutes): {this.TotalEffort}\nTotal Effort (Hours): {this.TotalEffortHours}\n";

	public override int GetHashCode()
	=> HashCode.Combine(
		this.CodeUnitType,
		this.MeasureType,
		this.MeasureValue,
		this.Effort,
		this.ConversionRate,
		this.Occurrences,
		this.TotalEffort,
		this.TotalEffortHours);

	/// <summary>
	/// Adds a batch of issue occurrences with their effort in minutes and hours; the display
	/// strings change only when the percentage-calculator overload runs.
	/// </summary>
	internal EffortEstimationFormulaItem Update(string manualEffort, string manualEffortHours, string ewiSeverityOccurrences)
	{
		this.occurrences += int.Parse(ewiSeverityOccurrences);
		this.totalManualEffort += double.Parse(manualEffort, CultureInfo.InvariantCulture);
		this.totalManualEffortHours += double.Parse(manualEffortHours, CultureInfo.InvariantCulture);
		return this;
	}

	/// <summary>
	/// Counts one more code unit and adds its lines and effort in minutes; the hours total is left
	/// as it is.
	/// </summary>
	internal EffortEstimationFormulaItem Update(int successConvertedLines, int lines, double effort)
	{
		this.occurrences += 1;
		this.totalSuccessConvertedLines += successConvertedLines;
		this.totalLines += lines;
		this.totalManualEffort += effort;
		return this;
	}

	/// <summary>
	/// Fills in the display columns from the running totals, so call it after the last accumulating
	/// Update.
	/// </summary>
	internal EffortEstimationFormulaItem Update(IPercentageCalculator percentageCalculator)
	{
		this.Occurrences = this.occurrences.ToString();
		this.TotalEffort = percentageCalculator.Round(this.totalManualEffort).ToString(CultureInfo.InvariantCulture);
		if (this.MeasureType.Equals(Stabilization))
		{
			var conversionRate = percentageCalculator.GetRate(this.totalLines, this.totalSuccessConvertedLines);
			// For Stabilization the hours come from the minute total, for example 90 minutes gives
			// 1.5 hours.
			var totalEffortHours = TimeConverter.MinutesToHours(this.totalManualEffort);
			this.ConversionRate = $"{conversionRate}%";
			this.TotalEffortHours = percentageCalculator.Round(totalEffortHours).ToString(CultureInfo.InvariantCulture);
		}
		else
		{
			this.ConversionRate = "N/A";
			// The average effort per occurrence, for example 120 minutes over 4 occurrences gives
			// 30.
			this.Effort = percentageCalculator.Round(this.totalManualEffort / this.occurrences).ToString(CultureInfo.InvariantCulture);
			this.TotalEffortHours = percentageCalculator.Round(this.totalManualEffortHours).ToString(CultureInfo.InvariantCulture);
		}

		return this;
	}
}
