/*
 * Manages a select list as QueryColumn items, with an alias-to-position map and an
 * expression-to-position map. UpdateCollectionValues rebuilds the list and the expression map.
 * That must run before AddColumnAliasReference, which finds a column by its expression and decides
 * whether an alias it uses was defined at an earlier position.
 * GetQueryColumnExpressioListByItsOriginalOrder rebuilds expression order from each column's
 * OriginalQueryColumnIndex. The class never adds entries to AliasToColumnIndexMapping itself.
 */
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    public class QueryColumnCollection
    {
        public QueryColumnCollection()
        {
            QueryColumnList = new List<QueryColumn>();
            AliasToColumnIndexMapping = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            QueryColumnExprToIndexMapping = new Dictionary<SqlExpr, int>();
            FromTableColumnsReferences = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        public List<QueryColumn> QueryColumnList { get; set; }
        public Dictionary<string, int> AliasToColumnIndexMapping { get; set; }
        public HashSet<string> FromTableColumnsReferences { get; set; }
        public Dictionary<SqlExpr,int> QueryColumnExprToIndexMapping { get; set; }

        public bool HasSomeAliasDefinition()
        {
            return AliasToColumnIndexMapping.Count > 0;
        }

        /// <summary>
        /// Keeps the current list order and skips columns whose expression is null.
        /// </summary>
        public List<SqlExpr> GetQueryColumnExpressioList()
        {
            List<SqlExpr> sqlExprList = QueryColumnList
                .Where(columnDataItem => columnDataItem.QueryColumnExpr != null)
                .Select(columnDataItem => columnDataItem.QueryColumnExpr)
                .ToList();
            return sqlExprList;
        }

        public List<SqlExpr> GetQueryColumnExpressioListByItsOriginalOrder()
        {
            var movedItemsDictionary = GetMovedQueryColumnItemsDictionary();
            return GetQueryColumnExpressioListByItsOriginalOrder(movedItemsDictionary);
        }

        /// <summary>
        /// An out-of-range index is a silent no-op. The expression map keeps its old key, because
        /// UpdateCollectionValues is the only place that fills it.
        /// </summary>
        public void UpdateQueryColumn(int index, SqlExpr sqlExpr)
        {
            if (index >= 0 && index < QueryColumnList.Count)
            {
                QueryColumnList[index].UpdateQueryColumnExpr(sqlExpr);
            }
        }

        /// <summary>
        /// Returns null for an out-of-range index instead of throwing.
        /// </summary>
        public QueryColumn GetQueryColumn(int index)
        {
            if (index >= 0 && index < QueryColumnList.Count)
            {
                return QueryColumnList[index];
            }

            return null;
        }

        /// <summary>
        /// Columns with a null expression are dropped and the index advances only for kept ones, so
        /// each mapped index is the column's list position. With items A, null, B, B maps to 1.
        /// </summary>
        public void UpdateCollectionValues(IEnumerable<QueryColumn> queryColumnEnumerable)
        {
            // Both are cleared first so stale positions from a previous call cannot survive.
            // AliasToColumnIndexMapping is left as it is.
            this.QueryColumnList.Clear();
            this.QueryColumnExprToIndexMapping.Clear();

            var currentColumnIndex = 0;
            foreach (var queryColumnItem in queryColumnEnumerable)
            {
                if(queryColumnItem.QueryColumnExpr != null)
                {
                    this.QueryColumnList.Add(queryColumnItem);
                    // Dictionary.Add throws ArgumentException if the same expression key appears
                    // twice in the input.
                    this.QueryColumnExprToIndexMapping.Add(queryColumnItem.QueryColumnExpr, currentColumnIndex);
                    currentColumnIndex++;
                }
            }
        }

        public void AddColumnAliasReference(string aliasReference, SqlExpr queryColumnExpr)
        {
            // Throws KeyNotFoundException when the expression was not registered by the last
            // UpdateCollectionValues call.
            int currentColumnIndex = QueryColumnExprToIndexMapping[queryColumnExpr];
            var queryColumn = QueryColumnList[currentColumnIndex];
            // A column referencing its own alias is marked as not calculated.
            if (queryColumn.Alias.Equals(aliasReference, StringComparison.OrdinalIgnoreCase))
            {
                queryColumn.IsCalculatedColumn = false;
            }

            // An alias counts as previously defined only if it maps to a strictly lower position.
            // For a reference from position 2, an alias at 0 is previously defined, while one at 2
            // or 3 is recursive.
            bool aliasPreviouslyDefined = AliasToColumnIndexMapping.TryGetValue(aliasReference, out int columnIndex) && columnIndex < currentColumnIndex;
            queryColumn.AddColumnAliasName(aliasReference, aliasPreviouslyDefined);
        }

        /// <summary>
        /// For each position, a column whose original index equals that position takes priority
        /// over the column now sitting there. With list [C(orig 1), B(orig 0)], position 0 yields B
        /// and position 1 yields C, giving [B, C]. Null expressions are skipped.
        /// </summary>
        private List<SqlExpr> GetQueryColumnExpressioListByItsOriginalOrder(Dictionary<int, QueryColumn> movedItemsDictionary)
        {
            var newSqlExpressionList = new List<SqlExpr>();
            for (int queryColumnIndex = 0; queryColumnIndex < QueryColumnList.Count; queryColumnIndex++)
            {
                var newSqlExpr = movedItemsDictionary.ContainsKey(queryColumnIndex) ? movedItemsDictionary[queryColumnIndex].QueryColumnExpr : QueryColumnList[queryColumnIndex].QueryColumnExpr;
                if (newSqlExpr != null)
                {
                    newSqlExpressionList.Add(newSqlExpr);
                }
            }

            return newSqlExpressionList;
        }

        /// <summary>
        /// Keys by original index only the columns whose position changed. Two columns with the
        /// same original index would make Add throw.
        /// </summary>
        private Dictionary<int, QueryColumn> GetMovedQueryColumnItemsDictionary()
        {
            Dictionary<int, QueryColumn> queryColumndIndexDictionary = new Dictionary<int, QueryColumn>();
            for (int queryColumnIndex = 0; queryColumnIndex < QueryColumnList.Count; queryColumnIndex++)
            {
                int currentColumnIndex = QueryColumnList[queryColumnIndex].OriginalQueryColumnIndex;
                if (currentColumnIndex != queryColumnIndex)
                {
                    queryColumndIndexDictionary.Add(currentColumnIndex, QueryColumnList[queryColumnIndex]);
                }
            }

            return queryColumndIndexDictionary;
        }

    }
}
