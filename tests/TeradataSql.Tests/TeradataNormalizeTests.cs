// SELECT NORMALIZE ON OVERLAPS, alone and followed by OR MEETS.
using System.Text.RegularExpressions;
using Miberia.T12Data.Script.Parser;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;

namespace TeradataSql.Tests;

public class TeradataNormalizeTests
{
    /// <summary>
    /// The theory runs once per InlineData row, and each row pairs the text after NORMALIZE ON with
    /// the node type expected for it.
    /// </summary>
    [Theory]
    [InlineData("OVERLAPS", typeof(TdOnOverlaps))]
    [InlineData("OVERLAPS OR MEETS", typeof(TdOnOverlapsOrMeets))]
    public void NormalizeOnFormIsReadWhole(string form, Type node)
    {
        var sql = $"SELECT NORMALIZE ON {form} order_id, valid_period FROM sales.orders;";
        var source = new TdsParser(null, false).Parse("normalize.sql", sql, CancellationToken.None);

        Assert.True(source.Errors.Count == 0, string.Join(Environment.NewLine, source.Errors));
        var normalize = Assert.Single(source.Root.Descendants().OfType<TdNormalizeSetQuantifier>());
        // The expected type is a runtime Type value, so IsInstanceOfType filters the descendants.
        // Single proves the whole form becomes one node, for example one TdOnOverlapsOrMeets for
        // "OVERLAPS OR MEETS".
        Assert.Single(normalize.Descendants().Where(node.IsInstanceOfType));
        var printed = ((PrettyPrinter)source.Root.Services.PrettyPrinter).Print(source.Root);
        // All whitespace is stripped from both sides, so spacing may differ but every token must
        // print back in the same order.
        Assert.Equal(Regex.Replace(sql, @"\s+", string.Empty), Regex.Replace(printed, @"\s+", string.Empty));
    }
}
