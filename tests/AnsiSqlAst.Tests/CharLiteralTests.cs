// The SQL text of a character literal made by the ANSI SQL emitter (056 LiteralValue's char conversion).
using Miberia.AnsiSql.AST;

namespace AnsiSqlAst.Tests;

public class CharLiteralTests
{
    [Fact]
    public void ApostropheCharLiteral_IsWrittenWithTheQuoteDoubled()
    {
        Assert.Equal("''''", SqlEmit.Instance.Literal('\'').Text);
    }
}
