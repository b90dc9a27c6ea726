/*
 * Parses a Spark SQL OPTIONS clause by matching the OPTIONS keyword, parsing an argument list on a
 * child fragment, and building the node with CreateOptions; otherwise it rewinds and returns the
 * default.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Snowflake.CodeModeling.Spark.Sql.AST;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Zenletia.Common.AST;

namespace Snowflake.CodeModeling.Spark.Sql.Parser;

public partial class SparkParser : SqlParser
{
    protected virtual SparkOptions Options(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        if (s.MλAlloc(ref cursor))
        {
            // Kept so the cursor can go back to its start if nothing matches.
            int rootIndex = cursor.c.RootIndex;
            // OPTIONS, then the argument list, in order.
            if (cursor.c.MoveNext() && cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._OPTIONS, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                Token _OPTIONS = cursor.c.Value;
                // Pairs with the Commit on success and the Rollback on failure below.
                cursor.c.Save();
                SqlArgumentList __argumentList = ArgumentList(cursor.c.CreateFragment());
                if (__argumentList != null)
                {
                    // The list was parsed on a child fragment, so its progress is synced here and
                    // then to the parent.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateOptions(_OPTIONS, __argumentList);
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);
        }
        return default(SparkOptions);
    }
}
