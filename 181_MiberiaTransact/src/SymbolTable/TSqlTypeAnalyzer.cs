/*
 * Turns Transact-SQL type nodes into symbol types through a single shared instance created on
 * first use. User-defined types are named by passing their simple qualified name through the
 * semantic name transformer. T-SQL date and time keywords map to the matching base or
 * T-SQL-specific type, with the node's offset used as precision. All other nodes fall back to the
 * ANSI analyzer.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.SymbolTable
{
    /// <summary>
    /// Infers static SQL types for a node.
    /// </summary>
    public class TSqlTypeAnalyzer : SqlTypeAnalyzer
    {
        private static TSqlTypeAnalyzer instance;
        protected TSqlTypeAnalyzer(){}

        public static TSqlTypeAnalyzer Instance => instance ??= new TSqlTypeAnalyzer();

        protected override SqlSymbolType CreateType(SqlDataType node)
        {
            return node switch
            {
                SqlUserDefinedType userDefinedType => new SqlUserDefinedSymbolType(TSqlSemanticNameTransformer.Instance
                    .GetName(userDefinedType.TypeName.GetName(NameFormat.SimpleQualified))),
                _ => base.CreateType(node)
            };
        }

        /// <summary>
        /// Only T-SQL date-time keywords take the alias path, with Offset.Value passed along as the
        /// precision.
        /// </summary>
        protected override SqlSymbolType CreateType(SqlDateTimeType node) =>
            node.DateTime is TSqlDateTimes tSqlDateTimes
                ? CreateType(tSqlDateTimes.Alias, tSqlDateTimes.Offset.Value)
                : base.CreateType(node);

        /// <summary>
        /// T-SQL-only kinds such as Datetime2 are cast to SqlType and named after their own enum
        /// member. A kind not listed returns null.
        /// </summary>
        SqlSymbolType CreateType(TSqlDateTimeKeyword node, SqlDataTypeSize precision) =>
            (TSqlDateTime)node.Kind switch
            {
                TSqlDateTime.Date => CreateType(SqlType.Date, nameof(SqlType.Date), precision),
                TSqlDateTime.Datetime => CreateType(SqlType.Datetime, nameof(SqlType.Datetime), precision),
                TSqlDateTime.Smalldatetime => CreateType((SqlType)TSqlType.Smalldatetime, nameof(TSqlType.Smalldatetime), precision),
                TSqlDateTime.Time => CreateType(SqlType.Time, nameof(SqlType.Time), precision),
                TSqlDateTime.Datetime2 => CreateType((SqlType)TSqlType.Datetime2, nameof(TSqlType.Datetime2), precision),
                TSqlDateTime.Datetimeoffset => CreateType((SqlType)TSqlType.Datetimeoffset, nameof(TSqlType.Datetimeoffset), precision),
                _ => null
            };
    }
}
