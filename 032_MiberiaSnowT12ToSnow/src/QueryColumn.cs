/*
 * Tracks one select-list column: its current expression, its original position, its alias and the
 * aliases it refers to. Each referenced alias is marked as either previously defined or
 * recursively defined, and alias lookups ignore case. A column starts out as calculated with an
 * empty alias. UpdateQueryColumnExpr refreshes the alias from an aliased expression, and the
 * collection class clears IsCalculatedColumn when a column refers to its own alias.
 */
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow
{
    public class QueryColumn
    {
        public QueryColumn(int columnListIndex, SqlExpr columnExpr)
        {
            OriginalQueryColumnIndex = columnListIndex;
            QueryColumnExpr = columnExpr;
            ColumnAliasStates = new Dictionary<string, ColumnAliasState>(StringComparer.OrdinalIgnoreCase);
            Alias = string.Empty;
            IsCalculatedColumn = true;
        }

        public SqlExpr QueryColumnExpr { get; set; }
        public SqlExpr AliasExpr { get; set; }
        public bool IsCalculatedColumn { get; set; }
        public bool IsLastColumnWithSameAlias { get; set; }
        public bool HasSomeRecursiveForwardAlias { get; set; }
        public int OriginalQueryColumnIndex { get; set; }
        public string Alias { get; set; }
        public Dictionary<string, ColumnAliasState> ColumnAliasStates { get; }

        public List<string> GetReferencedColumnAliasList()
        {
            return new List<string>(this.ColumnAliasStates.Keys);
        }

        /// <summary>
        /// The expression is always replaced, but Alias and AliasExpr change only for an aliased
        /// expression that has a name; otherwise the previous alias stays.
        /// </summary>
        public void UpdateQueryColumnExpr(SqlExpr expression)
        {
            QueryColumnExpr = expression;

            if (expression is SqlExprAlias exprAlias)
            {
                if (exprAlias.Alias.HasValue)
                {
                    // Trimming double quotes turns an escaped name such as "Total" into Total, so
                    // later case-insensitive comparisons match unquoted references.
                    string alias = exprAlias.Alias.Value.Name.GetName(NameFormat.EscapedFullName).Trim('\"');
                    Alias = alias;
                    AliasExpr = exprAlias.Expr;
                }
            }
        }

        /// <summary>
        /// The first registration of a name wins. A later call for the same name is ignored even
        /// when it passes a different isPreviouslyDefined value.
        /// </summary>
        public void AddColumnAliasName(string columnAliasReference, bool isPreviouslyDefined)
        {
            if (ColumnAliasStates.ContainsKey(columnAliasReference))
            {
                return;
            }

            ColumnAliasState columnAliasState = isPreviouslyDefined ? ColumnAliasState.PreviouslyDefined : ColumnAliasState.RecursiveDefined;
            ColumnAliasStates.Add(columnAliasReference, columnAliasState);
        }

        /// <summary>
        /// Only names already recorded are changed. An unknown name leaves both the state and
        /// HasSomeRecursiveForwardAlias untouched.
        /// </summary>
        public void SetColumnAliasNameRecursiveDefinedState(string columnAliasReference)
        {
            if (!ColumnAliasStates.ContainsKey(columnAliasReference))
            {
                return;
            }

            this.HasSomeRecursiveForwardAlias = true;
            ColumnAliasStates[columnAliasReference] = ColumnAliasState.RecursiveDefined;
        }

        /// <summary>
        /// Returns null rather than throwing when this column never referenced the alias.
        /// </summary>
        public ColumnAliasState? GetReferencedColumnState(string calculatedColumnAlias)
        {
            if (!ColumnAliasStates.ContainsKey(calculatedColumnAlias))
            {
                return null;
            }

            return ColumnAliasStates[calculatedColumnAlias];
        }

    }
}
