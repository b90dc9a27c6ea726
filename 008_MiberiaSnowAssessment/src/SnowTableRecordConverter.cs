/*
 * Maps objects of T to and from string rows through their properties marked with
 * ReportColumnAttribute. GetReportColumns picks the visible, unfiltered columns and puts each
 * column that names an After anchor right behind that anchor. ColumnNames and both row methods
 * then sort that list by the attribute Index.
 */
using Miberia.Common.Utils.CsvUtils;
using System.Collections.Concurrent;
using System.Reflection;

namespace Miberia.Snow.Assessment;

public abstract class SnowTableRecordConverter<T> : ITableRecordConverter<T> where T : class, new()
{
	public string[] ColumnNames
	{
		get
		{
			return GetReportColumns().OrderBy(col => col.ReportColumn.Index).Select(reportColumn => reportColumn.ReportColumn.Title ?? string.Empty).ToArray();
		}
		// Assignments are ignored, and the names are rebuilt from the attributes on every read.
		set { }
	}

	protected virtual Func<string, bool>? ColumnFilter { get; }

	public virtual bool UseHeader { get; set; } = true;

	public virtual string[] ObjectToStringArray(T obj)
	{
		var value = new List<string>();

		var reportColumnsOrdered = GetReportColumns().OrderBy(col => col.ReportColumn.Index);

		foreach (var reportColumn in reportColumnsOrdered)
		{
			var propertyValue = reportColumn.Property.GetValue(obj);
			// A null property value becomes an empty cell, so the row length equals the column
			// count.
			value.Add(propertyValue?.ToString() ?? string.Empty);
		}
		return value.ToArray();
	}

	public virtual T StringArrayToObject(string[] value)
	{
		var obj = new T();
		var reportColumnsOrdered = GetReportColumns().OrderBy(col => col.ReportColumn.Index);
		// Zip stops at the shorter side, so extra cells are dropped and unmatched properties keep
		// their defaults. Each matched property must accept a string.
		var columnPropertyPairs = reportColumnsOrdered.Zip(value, (x, y) => new { reportColumn = x, value = y });

		foreach (var reportColumn in columnPropertyPairs)
		{
			reportColumn.reportColumn.Property.SetValue(obj, reportColumn.value);
		}
		return obj;
	}

	public IEnumerable<(PropertyInfo Property, ReportColumnAttribute ReportColumn)> GetReportColumns()
	{
		var indexedReportColumns = GetIndexedReportColumns(out var reportColumns, out var onHoldColumns);
		foreach (var col in onHoldColumns)
		{
			// Example: A is at 0, B is at 1, and C has After A. A's slot is 0, so B moves to 2 and
			// C goes in at 1, giving A, C, B. A column whose anchor is unknown, hidden, filtered
			// or placed later in this loop is left out.
			if (indexedReportColumns.TryGetValue(col.ReportColumn.After, out var beforeIndex))
			{
				// Indexes stored after the insert point are moved one slot along, so later anchors
				// still point at their properties.
				foreach (var key in indexedReportColumns.Keys.ToList())
				{
					if (indexedReportColumns[key] > beforeIndex)
					{
						indexedReportColumns[key]++;
					}
				}
				reportColumns.Insert(beforeIndex + 1, col);
				indexedReportColumns.Add(col.Property.Name, beforeIndex + 1);
			}
		}
		return reportColumns;
	}

	private IDictionary<string, int> GetIndexedReportColumns(out List<(PropertyInfo Property, ReportColumnAttribute ReportColumn)> reportColumns, out List<(PropertyInfo Property, ReportColumnAttribute ReportColumn)> onHoldColumns)
	{
		var i = 0;
		var indexedReportColumns = new Dictionary<string, int>();
		reportColumns = new List<(PropertyInfo Property, ReportColumnAttribute ReportColumn)>();
		onHoldColumns = new List<(PropertyInfo Property, ReportColumnAttribute ReportColumn)>();
		foreach (var property in typeof(T).GetProperties())
		{
			if (property.GetCustomAttribute(typeof(ReportColumnAttribute)) is not ReportColumnAttribute columnAttribute || columnAttribute.Hidden)
			{
				continue;
			}

			// The filter sees Title before it defaults to the property name, so untitled columns
			// reach it as null.
			if (ColumnFilter is not null && ColumnFilter(columnAttribute.Title))
			{
				continue;
			}

			columnAttribute.Title ??= property.Name;

			if (String.IsNullOrEmpty(columnAttribute.After))
			{
				reportColumns.Add((property, columnAttribute));
				// i counts only placed columns, so each stored value equals that column's position
				// in the list.
				indexedReportColumns.Add(property.Name, i++);
			}
			else
			{
				onHoldColumns.Add((property, columnAttribute));
			}
		}

		return indexedReportColumns;
	}
}
