/*
 * Builds a DESCRIBE node for a table, with an optional extended-or-formatted keyword, an optional
 * partition clause and an optional column name. Only DESCRIBE is created here. The optional parts
 * come from ExtendedFormattedKeyword, PartitionClause or the caller, and are wrapped with
 * Option.New before CreateDescribeTable calls the constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvDescribeTable DescribeTable(SqlName tableName, HvExtendedFormattedKeyword? specified = null, HvPartitionClause? partitionClause = null, SqlName? columnName = null, Comments comments = default)
        {
            // CreateDescribeTable receives specified before tableName, unlike the public
            // signature, so its parameter order, not this method's, is the order the constructor
            // sees.
            return CreateDescribeTable
            (
                describe: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Describe, comments),
                specified: Option.New(specified),
                tableName: tableName,
                partitionClause: Option.New(partitionClause),
                columnName: Option.New(columnName)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvDescribeTable CreateDescribeTable
        (
            SqlKeyword describe, Option<HvExtendedFormattedKeyword> specified, SqlName tableName,
            Option<HvPartitionClause> partitionClause, Option<SqlName> columnName
        )
        {
            return new HvDescribeTable
            (
                describe: describe,
                specified: specified,
                tableName: tableName,
                partitionClause: partitionClause,
                columnName: columnName
            );
        }
    }
}
