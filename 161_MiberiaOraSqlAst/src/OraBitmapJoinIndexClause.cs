/*
 * Declares the node's children as readonly fields. It also adds two helpers that report, in a
 * fixed name format, the indexed table and the column of each indexed expression.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System.Collections.Generic;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;

    public partial class OraBitmapJoinIndexClause : SqlIndexDefinition, IIndexOverTable
	{
        // (1) Name
        public readonly SqlName TableName;
        // (2) Lpar
        public readonly SqlPunctuator Lpar;
        // (3) NameOrAliasWithIndexExpr
        public readonly Sequence<OraNameOrAliasWithIndexExpr, SqlComma> BitmapJoinIndexClauseSeq;
        // (5) rpar
        public readonly SqlPunctuator Rpar;
        // (6) From
        public readonly SqlKeyword From;
        // (8) A comma separated Sequence of nameOrAlias 
        public readonly Sequence<OraNameWithAlias, SqlComma> NameWithAliaSequence;
        // (9) WhereClause ;
        public readonly SqlWhereClause WhereCondition;
        /// <summary>
        /// Optional child, empty when the clause has no local partitioned index.
        /// </summary>
        public readonly Option<OraLocalPartitionedIndex> LocalPartitionedIndex;
        // (11) Capture Unknown part 
        public readonly Sequence<SqlClause> IndexAttributes;

        public const string NodeName = "BitmapJoinIndexClause";

        private const NameFormat ReferenceNameFormat = (NameFormat)15;

        /// <summary>
        /// Produces one entry per item of BitmapJoinIndexClauseSeq, in order and with duplicates
        /// kept; an empty sequence gives an empty list.
        /// </summary>
        public IEnumerable<string> GetReferencedColumns()
        {
            var columns = new List<string>();
            foreach (OraNameOrAliasWithIndexExpr item in BitmapJoinIndexClauseSeq)
            {
                columns.Add(item.IndexExpr.ColumnName.GetName(ReferenceNameFormat));
            }
            return columns;
        }

        /// <summary>
        /// Uses the same name format as the column names, so table and column references are
        /// formatted alike.
        /// </summary>
        public string GetReferencedTable()
        {
            return TableName.GetName(ReferenceNameFormat);
        }
	}
}
