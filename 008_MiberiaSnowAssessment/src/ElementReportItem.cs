using System;
using System.Collections.Generic;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Common.Utils;

namespace Miberia.Snow.Assessment;

/// <summary>
///   <para>Represents individual file ast node information</para>
/// </summary>
public class ElementReportItem : ReportItem
{
    /// <summary>
	/// The session ID
	/// </summary>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
	public string SessionID { get; set; } = string.Empty;

	/// <summary>
	/// The file name
	/// </summary>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
	public string FileName { get; set; } = string.Empty;

    /// <summary>
	/// Gets or sets the classification of the tree node.
	/// </summary>
	/// <value>The classification.</value>
	[ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
    public string Category { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the grammar element of the node.
    /// </summary>
    /// <value>The grammar element.</value>
    [ReportColumn("Grammar Element", includeOnlyIfHasValue: false, "", -1)]
    public string GrammarElement { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the top level object that contains this node.
    /// </summary>
    /// <value>The top level object.</value>
    [ReportColumn("Top Level Object", includeOnlyIfHasValue: true, "", -1)]
    public string TopLevelObject { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the type of the file for this object.
    /// </summary>
    /// <value>The type of the file.</value>
    [ReportColumn("File Type", includeOnlyIfHasValue: false, "", -1)]
    public string FileType { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the total number of occurrences.
    /// </summary>
    /// <value>The total number of occurrences.</value>
    [ReportColumn("Total Count", includeOnlyIfHasValue: false, "", -1)]
    public string TotalCount { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the number of source lines of code for this node
    /// </summary>
    /// <value>The number of source lines of code for this node.</value>
    [ReportColumn("Total Loc", includeOnlyIfHasValue: true, "", -1)]
    public string TotalLoc { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the number of not converted nodes that belongs to this file.
    /// </summary>
    /// <value>The number of not converted objects</value>
    [ReportColumn("Not Converted Count", includeOnlyIfHasValue: true, "", -1)]
    public string NotConvertedCount { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the number of not converted nodes that belongs to this file.
    /// </summary>
    /// <value>The number of not converted objects</value>
    [ReportColumn("Not Converted Count (Self)", includeOnlyIfHasValue: false, "", -1)]
    public string NotConvertedCountSelf { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the number of not converted source lines of code for that objects
    /// </summary>
    /// <value>The number of not converted objects</value>
    [ReportColumn("Not Converted Loc", includeOnlyIfHasValue: true, "", -1)]
    public string NotConvertedLoc { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the migration technology.
    /// </summary>
    /// <value>
    /// The migration technology.
    /// </value>
    [ReportColumn("Source Language", includeOnlyIfHasValue: false, "", -1)]
    public string SourceLanguage { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the migration identifier.
    /// </summary>
    /// <value>
    /// The migration identifier.
    /// </value>
    [ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
    public string MigrationID { get; set; } = string.Empty;

    /// <summary>
    /// Parameterless so that converters can create an empty row before filling it in.
    /// </summary>
    public ElementReportItem()
    {

    }

    /// <summary>
	/// Initializes a new instance of the <see cref="ElementReportItem"/> class from element entry
	/// </summary>
	/// <param name="sessionId">The session Id.</param>
	public ElementReportItem(string sessionId, ElementsEntry entry, string sourceLanguage = default, string fileName = "")
    {
        // The numeric counts are stored as text so that equality works on strings.
        this.SessionID = sessionId;
        this.FileName = fileName;
		this.Category = entry.Category;
        this.FileType = entry.FileType;
        this.GrammarElement = entry.GrammarElement;
        this.NotConvertedCount = entry.NotConvertedCount.ToString();
        this.NotConvertedCountSelf = entry.NotConvertedCountSelf.ToString();
        this.NotConvertedLoc = entry.NotConvertedLoc.ToString();
        this.TopLevelObject = entry.TopLevelObject;
        this.TotalCount = entry.TotalCount.ToString();
        this.TotalLoc = entry.TotalLoc.ToString();
        // A null source language is shown as "Unknown"; the empty default of fileName stays empty.
        this.SourceLanguage = sourceLanguage ?? "Unknown";
    }

    #region Equality (GetHashCode) And Equals Methods

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	/// <param name="obj">The object to compare with the current object.</param>
	/// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
	public override bool Equals(object? obj)
	{
		// Equality is lenient: a field that is empty on the other item matches anything, so an
		// item with expected values can leave columns blank as wildcards.
		var other = obj as ElementReportItem;
		if (other is null)
		{
			return false;
		}

        // All five groups are always evaluated, and the item is equal only when each of them
        // holds.
        var areEqualCounts = this.CompareCounts(other);
        var areEqualLocation = this.CompareLocation(other);
        var areEqualElement = this.CompareElement(other);
        var areEqualLoc = this.CompareLoC(other);
        // Because of the wildcard rule this relation is not symmetric: a.Equals(b) can be true
        // while b.Equals(a) is false.
        var areEqualSourceLanguage = ElementReportItem.EqualsOrDefault(this.SourceLanguage, other.SourceLanguage);
		
        return areEqualElement && areEqualLoc && areEqualLocation && areEqualCounts && areEqualSourceLanguage;
	}

	/// <summary>
	/// Checks not Ignored Properties for Equality
	/// </summary>
	/// <param name="other">Object to Compare</param>
	/// <returns>If the object is equal to the current</returns>
	public bool EqualsWithoutHidden(ElementReportItem other, IEnumerable<(System.Reflection.PropertyInfo, ReportColumnAttribute)> propertySpecs)
    {
		bool isEqual = true;
		foreach (var (property, reportColumn) in propertySpecs)
		{
			// Stops at the first column that differs.
			if (!isEqual)
			{
				break;
			}

			if (reportColumn.Hidden == false)
			{
				// Only columns not marked hidden are compared; null values count as empty and so
				// act as wildcards too.
				isEqual = EqualsOrDefault(property.GetValue(this)?.ToString() ?? string.Empty, property.GetValue(other)?.ToString() ?? string.Empty);
			}
		}
        
		return isEqual;
	}

    #endregion

    #region Auxiliary methods

	/// <summary>
	/// An empty or null expected value always matches; otherwise the comparison is ordinal and
	/// case-sensitive.
	/// </summary>
	private static bool EqualsOrDefault(string stringToCompare, string comparedTo)
	=> string.IsNullOrEmpty(comparedTo) || stringToCompare.Equals(comparedTo);

	private bool CompareLoC(ElementReportItem other)
		=> EqualsOrDefault(this.NotConvertedLoc, other.NotConvertedLoc)
		&& EqualsOrDefault(this.TotalLoc, other.TotalLoc);

	private bool CompareElement(ElementReportItem other)
		=> EqualsOrDefault(this.Category, other.Category)
        && EqualsOrDefault(this.GrammarElement, other.GrammarElement);

	private bool CompareLocation(ElementReportItem other)
		=> EqualsOrDefault(this.SessionID, other.SessionID)
        && EqualsOrDefault(this.FileName, other.FileName)
        && EqualsOrDefault(this.TopLevelObject, other.TopLevelObject)
        && EqualsOrDefault(this.FileType, other.FileType);

	private bool CompareCounts(ElementReportItem other)
		=> EqualsOrDefault(this.TotalCount, other.TotalCount)
        && EqualsOrDefault(this.NotConvertedCount, other.NotConvertedCount)
        && EqualsOrDefault(this.NotConvertedCountSelf, other.NotConvertedCountSelf);

    #endregion
}
