namespace Snowflake.SnowConvert.SeldavexRepointing.SqlProcessing;

/// <summary>
///     Escapes and restores the comparison operators <c>&lt;</c> and <c>&gt;</c> in
///     Seldavex SQL by doubling them on encode and collapsing the doubled forms on decode.
/// </summary>
internal static class TblSeldavexSqlOperatorEscaping
{
    /// <summary>
    /// Decode followed by Encode restores "&lt;" and "&gt;", but text that already contained a
    /// doubled "&lt;&lt;" or "&gt;&gt;" comes back from the round trip as a single character.
    /// </summary>
    public static string Decode(string sql)
        => string.IsNullOrEmpty(sql)
            ? sql
            : sql.Replace("<<", "<").Replace(">>", ">");

    /// <summary>
    /// Null or empty input is returned unchanged.
    /// </summary>
    public static string Encode(string sql)
        => string.IsNullOrEmpty(sql)
            ? sql
            : sql.Replace("<", "<<").Replace(">", ">>");
}
