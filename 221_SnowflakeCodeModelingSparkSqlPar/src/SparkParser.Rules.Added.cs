// Added: two rules SparkParser calls but does not hold in a form this build's matcher runtime takes, written
// in the form of the Hive parser's rules (139, HvParser.14.cs):
// - Options (OPTIONS followed by an argument list; SparkParser.11 calls it): the first commit's
//   SparkParser.18.cs writes it against another runtime (a Seq of lambdas, cursor restore indexes), so that
//   file is kept out.
// - SetUnsetKeyword (SET or UNSET; SparkParser.15 calls it).
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

namespace Snowflake.CodeModeling.Spark.Sql.Parser;

public partial class SparkParser
{
    protected virtual Snowflake.CodeModeling.Spark.Sql.AST.SparkOptions Options(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        if (s.MλAlloc(ref cursor))
        {
            int rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext() && cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._OPTIONS, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                Token options = cursor.c.Value;
                cursor.c.Save();
                SqlArgumentList args = ArgumentList(cursor.c.CreateFragment());
                if (args != null)
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateOptions(options, args);
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);
        }
        return null;
    }

    protected virtual SqlSetUnsetKeyword SetUnsetKeyword(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        if (s.MλAlloc(ref cursor))
        {
            int rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext() && cursor.c.Value is { } token)
            {
                SetUnsetKeywords? kind = token.MλMatch(Miberia.AnsiSql.Parser.Tokens._SET, this, default(RObjectType)) ? SetUnsetKeywords.Set
                    : token.MλMatch(Tokens._UNSET, this, default(RObjectType)) ? SetUnsetKeywords.Unset : null;
                if (kind != null)
                {
                    this.MλMatched(token);
                    cursor.c.SyncParent();
                    return SqlEmit.Instance.SetUnsetKeyword(kind.Value);
                }
            }
            cursor.c.Reset(rootIndex);
        }
        return null;
    }
}
