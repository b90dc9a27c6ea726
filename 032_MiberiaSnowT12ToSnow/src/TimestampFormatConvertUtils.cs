/*
 * Converts Teradata timestamp format pictures to Snowflake by uppercasing and removing spaces. The
 * time part is then run through TimeFormatConvertUtils with space removal off, since spaces are
 * already gone. The result goes to FormatTransformer with the Teradata datetime provider. The
 * output variant uses the explicit 24-hour time conversion.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow;

public class TimestampFormatConvertUtils
{
    #region Public Methods

    private static TimestampFormatConvertUtils? instance;
    public static TimestampFormatConvertUtils Instance
    {
        get { return instance ??= new TimestampFormatConvertUtils(); }
    }

    public string ConvertTeradataTimestampFormat(string originalFormat)
    {
        return ConvertTeradataTimestampFormat(originalFormat, TimeFormatConvertUtils.Instance.ConvertTeradataTimeFormat);
    }

    public string ConvertTeradataTimestampFormatForOutput(string originalFormat)
    {
        return ConvertTeradataTimestampFormat(
            originalFormat,
            TimeFormatConvertUtils.Instance.ConvertTeradataTimeFormatForOutput);
    }

    /// <summary>
    /// Builds a SQL expression rather than a format string: the converted format is transformed
    /// against the given datetime expression using the TO_CHAR format provider.
    /// </summary>
    public SqlExpr GetExpressionWithUnsupportedFormats(string format, SqlExpr dateTimeExpression, T12ToSnowReplacerContext context)
    {
        string convertedFormat = RemoveWhiteSpacesFromFormat(format.ToUpper());
        convertedFormat = TimeFormatConvertUtils.Instance.ConvertTeradataTimeFormatForOutput(convertedFormat, removeWhiteSpaces: false);
        return FormatTransformer.TransformFormat(convertedFormat, dateTimeExpression, new TdToCharDatetimeFormatInformationProvider(), context, false, true);
    }

    /// <summary>
    /// The time converter is passed in, so the plain and output paths differ only in how hours and
    /// packed digits are handled.
    /// </summary>
    private string ConvertTeradataTimestampFormat(string originalFormat, Func<string, bool, string> convertTimeFormat)
    {
        string newFormat = RemoveWhiteSpacesFromFormat(originalFormat.ToUpper());
        newFormat = convertTimeFormat(newFormat, false);
        return FormatTransformer.TransformFormat(newFormat, new TdDatetimeFormatInformationProvider(), false);
    }

    #endregion

    #region Private Methods

    private string RemoveWhiteSpacesFromFormat(string format)
    {
        return format.Replace(" ", string.Empty);
    }

    #endregion
}
