/*
 * Builds a ROW FORMAT clause from the ANSI ROW and FORMAT keywords and a row format option
 * supplied by the caller. Both keywords come from SqlEmit with the same comments, and
 * CreateRowFormat only calls the constructor with the three parts.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvRowFormat RowFormat(HvRowFormatOption rowFormatOption, Comments comments = default)
        {
            return CreateRowFormat
            (
                row: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Row, comments),
                format: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Format, comments),
                rowFormatOption: rowFormatOption
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvRowFormat CreateRowFormat(SqlKeyword row, SqlKeyword format, HvRowFormatOption rowFormatOption)
        {
            return new HvRowFormat
            (
                row: row,
                format: format,
                rowFormatOption: rowFormatOption
            );
        }
    }
}
