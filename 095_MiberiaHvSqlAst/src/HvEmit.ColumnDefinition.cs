/*
 * Builds a column definition from a column name, an optional colon, an optional type and a list of
 * column options. The colon is the only token this code creates, and the internal Create method
 * only calls the constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvColumnDefinition ColumnDefinition(SqlName columnName, bool? colon = null, SqlDataType? columnType = null, Sequence<ISqlColumnDefinitionOption>? columnOptions = null, Comments comments = default)
        {
            return CreateColumnDefinition
            (
                columnName: columnName,
                colon: (colon ?? this.columnDefinitionColonDefaultValue)
                    ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Colon, comments)
                    : Option<SqlPunctuator>.Empty,
                columnType: Option.New(columnType),
                columnOptions: columnOptions is null ? Sequence<ISqlColumnDefinitionOption>.Empty : columnOptions
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvColumnDefinition CreateColumnDefinition
        (
            SqlName columnName, Option<SqlPunctuator> colon, Option<SqlDataType> columnType, Sequence<ISqlColumnDefinitionOption> columnOptions
        )
        {
            return new HvColumnDefinition
            (
                columnName: columnName,
                colon: colon, 
                columnType: columnType, 
                columnOptions: columnOptions
            );
        }
    }
}
