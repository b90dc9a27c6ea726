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

        /// <summary>
        /// Lazily created and not locked, so parallel first use may build more than one instance.
        /// </summary>
        public static TSqlTypeAnalyzer Instance => instance ??= new TSqlTypeAnalyzer();

        protected override SqlSymbolType CreateType(SqlDataType node)
        {
            return node switch
            {
                SqlUserDefinedType userDefinedType => new SqlUserDefinedSymbolType(TSqlSemanticNameTransformer.Instance
                    .GetName(userDefinedType.TypeName.GetName(NameFormat.UseSingleQuotes))),
                _ => base.CreateType(node)
            };
        }

        /// <summary>
        /// Transact date and time keywords map to their own types, with the offset used as
        /// precision. Other date and time forms go to the base analyzer.
        /// </summary>
        protected override SqlSymbolType CreateType(SqlDateTimeType node) =>
            node.DateTime is TSqlDateTimes tSqlDateTimes
                ? CreateType(tSqlDateTimes.Alias, tSqlDateTimes.Offset.Value)
                : base.CreateType(node);

        /// <summary>
        /// Maps each Transact date or time keyword to a symbol type. SMALLDATETIME, DATETIME2 and
        /// DATETIMEOFFSET are cast from TSqlType because SqlType has no member for them. Any other
        /// kind gives null.
        /// </summary>
        SqlSymbolType CreateType(TSqlDateTimeKeyword node, SqlDataTypeSize precision) =>
            node.Kind switch
            {
                TSqlDateTime.DATE => CreateType(SqlType.DATE, nameof(SqlType.DATE), precision),
                TSqlDateTime.DATETIME => CreateType(SqlType.DATETIME, nameof(SqlType.DATETIME), precision),
                TSqlDateTime.SMALLDATETIME => CreateType((SqlType)TSqlType.SMALLDATETIME, nameof(TSqlType.SMALLDATETIME), precision),
                TSqlDateTime.TIME => CreateType(SqlType.TIME, nameof(SqlType.TIME), precision),
                TSqlDateTime.DATETIME2 => CreateType((SqlType)TSqlType.DATETIME2, nameof(TSqlType.DATETIME2), precision),
                TSqlDateTime.DATETIMEOFFSET => CreateType((SqlType)TSqlType.DATETIMEOFFSET, nameof(TSqlType.DATETIMEOFFSET), precision),
                _ => null
            };
    }
}
