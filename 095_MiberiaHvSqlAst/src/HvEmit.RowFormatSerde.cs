/*
 * Builds a SERDE row format from the dialect SERDE keyword, a serde name literal and an optional
 * WITH SERDEPROPERTIES part made by WithSerdeProperties. Only the keyword is created here, with
 * the caller's comments. The optional part goes through Option.New, and CreateRowFormatSerde only
 * calls the constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvRowFormatSerde RowFormatSerde(SqlLiteral serdeName, HvWithSerdeProperties? withSerdeProperties = null, Comments comments = default)
        {
            return CreateRowFormatSerde
            (
                serde: Instance.Keyword(Ast.Keyword.Serde, comments),
                serdeName: serdeName,
                withSerdeProperties: Option.New(withSerdeProperties)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvRowFormatSerde CreateRowFormatSerde(HvKeyword serde, SqlLiteral serdeName, Option<HvWithSerdeProperties> withSerdeProperties)
        {
            return new HvRowFormatSerde
            (
                serde: serde,
                serdeName: serdeName,
                withSerdeProperties: withSerdeProperties
            );
        }
    }
}
