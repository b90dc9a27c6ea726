/*
 * Holds uppercase file format option names, TYPE through REPLACE_INVALID_CHARACTERS, followed by
 * three option values: CSV for TYPE, and AUTO or GZIP for COMPRESSION.
 */
using System;
using System.Text;

namespace Miberia.Snow.Constants;

public static class SfFileFormatOption
{
    public const string Type = "TYPE";
    public const string Compression = "COMPRESSION";
    public const string FieldDelimiter = "FIELD_DELIMITER";
    public const string FieldOptionallyEnclosedBy = "FIELD_OPTIONALLY_ENCLOSED_BY";
    public const string FileExtension = "FILE_EXTENSION";
    public const string SkipHeader = "SKIP_HEADER";
    public const string EmptyFieldAsNull = "EMPTY_FIELD_AS_NULL";
    public const string Encoding = "ENCODING";
    public const string ReplaceInvalidCharacters = "REPLACE_INVALID_CHARACTERS";
    /// <summary>
    /// The last three constants are values written after an option name, not option names
    /// themselves.
    /// </summary>
    public const string CsvType = "CSV";
    public const string AutoCompression = "AUTO";
    public const string GzipCompression = "GZIP";
}
