/*
 * Reads a CSV stream lazily: the first line becomes a case-insensitive map from header name to
 * column position, and each later line becomes a CsvData that shares that map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols;

[Export(typeof(IFileReader))]
public class CsvReader:IFileReader
{
    public string Extension => ".csv";
    public IEnumerable<IData> Read(StreamReader stream)
    {
        var headerIndex = 0;
        // Duplicate header names make ToDictionary throw.
        var headers = stream.ReadLine().Split(CsvData.Separator).AsEnumerable().ToDictionary(item => item  , _ => headerIndex++,StringComparer.OrdinalIgnoreCase);
        while (stream.ReadLine() is { } row)
        {
            yield return new CsvData(row.Split(CsvData.Separator).ToList(),headers);
        }
    }
}
