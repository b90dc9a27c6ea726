namespace Miberia.Common.Utils.CsvUtils;

/// <summary>
/// Maps one object to one CSV row and back. Column order is the order of
/// <see cref="ColumnNames"/>; <see cref="UseHeader"/> says whether the file has a header row.
/// </summary>
public interface ITableRecordConverter<T>
{
    bool UseHeader { get; set; }

    string[] ColumnNames { get; set; }

    string[] ObjectToStringArray(T obj);

    T StringArrayToObject(string[] value);
}
