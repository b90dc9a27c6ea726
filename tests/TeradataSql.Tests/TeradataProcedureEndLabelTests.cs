// A stored procedure whose block ends with a label as the last token of the file (no closing semicolon).
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Parser;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;

namespace TeradataSql.Tests;

public class TeradataProcedureEndLabelTests
{
    [Fact]
    public void EndLabelAsTheLastTokenOfTheFileIsKept()
    {
        // The raw string has no trailing newline or semicolon, so the END label L1 is the very
        // last token the parser sees.
        const string sql = """
            REPLACE PROCEDURE sales.purge_stage ()
            L1: BEGIN
              DELETE FROM sales.orders_stage ALL;
            END L1
            """;
        var source = new TdsParser(null, false).Parse("purge_stage.sql", sql, CancellationToken.None);

        Assert.True(source.Errors.Count == 0, string.Join(Environment.NewLine, source.Errors));
        var block = Assert.Single(source.Root.Descendants().OfType<SqlCompoundStat>());
        // If the final token were lost, EndLabelName would be empty and .Value would fail.
        Assert.Equal("L1", block.EndLabelName.Value.GetName(NameFormat.Simple));
        var printed = ((PrettyPrinter)source.Root.Services.PrettyPrinter).Print(source.Root);
        // Printing the tree must also give back the label, since the whitespace-free texts have to
        // match exactly.
        Assert.Equal(Regex.Replace(sql, @"\s+", string.Empty), Regex.Replace(printed, @"\s+", string.Empty));
    }
}
