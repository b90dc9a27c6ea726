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
    /// <summary>
    /// Returns null when the input does not start with OPTIONS followed by an argument list.
    /// </summary>
    protected virtual SparkOptions Options(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = s.GetCursor();
        // Captured before any matching so the failure path can return the cursor to exactly this
        // point.
        int __recrdp = cursor.CurrentRestoreIndex;
        Token _OPTIONS = default;
        SqlArgumentList __argumentList = default;

        var __sequence__ = Seq(s,
        (ref Fragment<Token> s0) => (_OPTIONS = Match(ref s0, Tokens._OPTIONS)),
        (ref Fragment<Token> s1) => (__argumentList = ArgumentList(ref s1))
            );

        // True only when both the keyword and the argument list match in order.
        if (__sequence__.MoveNext())
        {
            cursor.Sync();
            cursor.Commit();
            return CreateOptions(
             _OPTIONS       
              ,      __argumentList        );
        }

        // Rewinds to the position saved before matching, so a failed OPTIONS or argument list
        // consumes no tokens and a caller can try another rule from the same place.
        cursor.Reset(__recrdp);
        return default(SparkOptions);
    }
}
