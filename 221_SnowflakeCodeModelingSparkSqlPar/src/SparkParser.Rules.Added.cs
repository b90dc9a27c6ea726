// Added: a rule SparkParser calls but does not hold, written in the form of the Hive parser's rules
// (139, HvParser.StartOptionAndLoadData.cs): SetUnsetKeyword (SET or UNSET; SparkParser.MaskDropToDatabaseProperties calls it). (Options, which
// SparkParser.ComparisonExpressionsToMultiplicativeExpression calls, stands in SparkParser.Options.cs.)
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

namespace Snowflake.CodeModeling.Spark.Sql.Parser;

public partial class SparkParser
{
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
