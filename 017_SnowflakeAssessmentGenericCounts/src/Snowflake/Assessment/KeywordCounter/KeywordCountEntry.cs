/*
 * One row of the keyword count table, per file and keyword, with a converter that maps it to and
 * from the File, Technology, Keyword and Count columns.
 */
using Miberia.Common.Utils.CsvUtils;
using System.IO;

namespace Snowflake.Assessment.KeywordCounter;

public class KeywordCountEntry
{
	public string FileName { get; set; }
	public string Keyword { get; set; }
	public string Technology { get; set; }
	public int Count { get; set; }

	public KeywordCountEntry(string fileName, string technology, string keyword, int count)
	{
		FileName = fileName;
		Technology = technology;
		Keyword = keyword;
		Count = count;
	}
}

public class KeywordEntryConverter : ITableRecordConverter<KeywordCountEntry>
{
	public bool UseHeader { get; set; } = true;
	public string[] ColumnNames { get; set; } = new[] { "File", "Technology", "Keyword", "Count" };

	public string[] ObjectToStringArray(KeywordCountEntry obj)
	{
		return new[] { obj.FileName, obj.Technology, obj.Keyword, obj.Count.ToString() };
	}

	/// <summary>
	/// Expects values in ColumnNames order. Fewer than four values throw IndexOutOfRangeException,
	/// and non-numeric count text makes Convert.ToInt32 throw FormatException.
	/// </summary>
	public KeywordCountEntry StringArrayToObject(string[] value)
	{
		return new KeywordCountEntry(value[0], value[1], value[2], Convert.ToInt32(value[3]));
	}
}
