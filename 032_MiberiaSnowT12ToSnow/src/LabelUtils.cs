using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

public static class LabelUtils
{
    /// <summary>
    /// Builds a SqlName from the upper-cased, trimmed label text.
    /// </summary>
    public static SqlName GetLabelName(SqlLabelNameColon label)
    {
        SqlEmit sql = SqlEmit.Instance;
        // Null-tolerant: a missing label gives a null name instead of throwing.
        if (label is null)
            return null;

        // Upper-casing after quotes are removed makes labels that differ only in case or padding
        // map to the same name, for example "my_lbl " becomes MY_LBL.
        return sql.SimpleName(sql.Ident(
            label.LabelName.GetName(NameFormat.WithoutQuotes).ToUpper().Trim()));
    }
}
