/*
 * Turns Keyword enum values into their SQL text. Values below 600 go to the ANSI SQL mapping, and
 * values from 600 up index a local string table by their offset from 600. The static constructor
 * checks at type load that the table spans the whole enum range, so the offset indexing stays
 * aligned.
 */
using System;

namespace Miberia.SnowFlake.Sql.Ast;

public static class KeywordExt
{
    /// <summary>
    /// Position carries the meaning here: entry i is the text for enum value 600 + i, so entries
    /// must follow enum order.
    /// </summary>
    static readonly string[] Values = new string[]
    {
        "AVRO",
        "APPEND_ONLY",
        "BINARY",
        "BYTEINT",
        "CALLER",
        "COLLATE",
        "COPY",
        "CSV",
        "DATA_RETENTION_TIME_IN_DAYS",
        "DEFAULT_DDL_COLLATION",
        "DOWNSTREAM",
        "FILE_FORMAT",
        "file",
        "FILE",
        "FORMAT_NAME",
        "GRANTS",
        "INSERT_ONLY",
        "JAVA",
        "JAVASCRIPT",
        "LET",
        "LTRIM",
        "MANAGED",
        "MASKING",
        "MAX_DATA_EXTENSION_TIME_IN_DAYS",
        "ORC",
        "OTHER",
        "PARQUET",
        "PUT",
        "RAISE",
        "REPLACE",
        "RESULTSET",
        "RTRIM",
        "SECURE",
        "SHOW_INITIAL_ROWS",
        "SQL",
        "STAGE",
        "STATEMENT",
        "STREAM",
        "STRING",
        "TARGET_LAG",
        "TAG",
        "TIMESTAMP_LTZ",
        "TIMESTAMP_NTZ",
        "TIMESTAMP_TZ",
        "TOP",
        "TRANSIENT",
        "TRY_CAST",
        "UNPIVOT",
        "UNSET",
        "USE",
        "VARIANT",
        "WAREHOUSE",
        "XML",
        " "
    };

    static int lastAnsiKeywordValue = 600;

    static KeywordExt()
    {
        // Fails at type load if an enum member is added or removed without a matching entry here;
        // e.g. LastValue 655 needs exactly 56 entries.
        if (Values.Length != (int)Keyword.LastValue - lastAnsiKeywordValue + 1)
            throw new InvalidOperationException("Keyword enumeration is out of sync.");
    }

    public static string ToText(this Keyword keyword)
    {
        if ((int) keyword < lastAnsiKeywordValue)
            return Miberia.AnsiSql.AST.EnumValues.ToText(keyword);

        // For example, value 602 reads Values[2]. The table's length is tied to the enum by the
        // check in the static constructor.
        return Values[(int)keyword - lastAnsiKeywordValue];
    }
}
