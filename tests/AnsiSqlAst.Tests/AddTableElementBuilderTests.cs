// Rebuilding an ADD table element through its builder: the tokens the builder was not asked to change
// stay the origin's own tokens, so their trivia and comments are kept.
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace AnsiSqlAst.Tests;

public class AddTableElementBuilderTests
{
    [Fact]
    public void RebuiltAddElementKeepsItsOwnColumnKeywordAndParentheses()
    {
        var add = SqlEmit.Instance.AddTableElement(column: true, lpar: true, rpar: true);
        var builder = SqlAddTableElement.Factory.CreateBuilder(add);
        builder.Elements = Sequence<SqlAddColumnElement, SqlComma>.Empty;

        var copy = builder.Build();

        Assert.NotSame(add, copy);
        Assert.Same(add.Column.Value, copy.Column.Value);
        Assert.Same(add.Lpar.Value, copy.Lpar.Value);
        Assert.Same(add.Rpar.Value, copy.Rpar.Value);
    }
}
