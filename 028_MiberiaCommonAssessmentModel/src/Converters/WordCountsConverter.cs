/*
 * Records a keyword count for each file as rows of file id, keyword and count. Reading converts
 * the count with Convert.ToInt32 and keeps the first two cells unchanged.
 */
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Converters;

internal class WordCountsConverter : ITableRecordConverter<WordCountsEntry>
{
    public string[] ObjectToStringArray(WordCountsEntry obj)
    {
        return
        [
            obj.FileId,
            obj.Keyword,
            obj.Count.ToString()
        ];
    }

    public WordCountsEntry StringArrayToObject(string[] value)
    {
        return new WordCountsEntry(
            value[0],
            value[1],
            Convert.ToInt32(value[2])
        );
    }

    public bool UseHeader { get; set; } = true;

    public string[] ColumnNames { get; set; } =
    [
        "FileId",
        "Keyword",
        "Count"
    ];
}
