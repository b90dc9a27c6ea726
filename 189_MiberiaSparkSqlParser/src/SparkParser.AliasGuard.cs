// Added: Spark accepts most keywords as identifiers (SparkParser.idents: WHERE, HAVING, LATERAL, UNION, ...),
// so the alias rules the Hive parser shares (AsCorrelationName, AsClause) would take the keyword that opens
// the next clause as an alias ("FROM t WHERE ...", "FROM t LATERAL VIEW ..."), and the query then fails.
// Those rules ask IsInvalidIdentForAlias first, the Hive parser's hook for exactly this (it rejects join
// and CLUSTER/SORT/DISTRIBUTE keywords); the first commit has no Spark override for the keywords Spark adds
// to the identifiers. Written from those callers: a token that opens a clause of the query is no alias.
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.Hv.Sql.Parser;

namespace Miberia.Spark.Sql.Parser
{
    public partial class SparkParser : HvParser
    {
        /// <summary>Keywords in <c>idents</c> that open a clause after a table or select item.</summary>
        private static readonly HashSet<int> ClauseStartKeywords = new HashSet<int>
        {
            Tokens._WHERE, Tokens._HAVING, Tokens._WINDOW, Tokens._LATERAL, Tokens._UNION, Tokens._INTERSECT,
            Tokens._EXCEPT, Tokens._MINUS, Tokens._PIVOT, Tokens._UNPIVOT, Tokens._NATURAL, Tokens._CROSS,
            Tokens._INNER, Tokens._FULL, Tokens._LEFT, Tokens._RIGHT,
        };

        /// <summary>
        /// True (the next token is no alias) when the next token opens a clause; else the Hive and
        /// ANSI tests (joins, CLUSTER/SORT/DISTRIBUTE BY, GROUP BY, ORDER BY).
        /// </summary>
        protected override bool? IsInvalidIdentForAlias(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            if (s.MλAlloc(ref cursor))
            {
                int rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext() && cursor.c.Value is { } token && ClauseStartKeywords.Contains(token.kind))
                {
                    cursor.c.SyncParent();
                    return true;
                }
                cursor.c.Reset(rootIndex);
            }
            return base.IsInvalidIdentForAlias(in s);
        }
    }
}
