// Tests of the keyword kinds 005's TdsParser gives the script commands' keywords, and of the shared
// IMPORT command of the MultiLoad and TPump scripts.
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Script.Parser;
using Zenletia.Common.AST;

namespace TeradataSql.Tests;

public class TeradataKeywordKindAndImportTests
{
    /// <summary>
    /// Parsing does not throw on bad input but returns a source that carries its errors, so the
    /// NotNull check is the only guard here and every caller inspects Errors itself.
    /// </summary>
    private static AstSource ParseScript(string fileName, string code)
    {
        var parser = new TdsParser(null, false);
        var source = parser.Parse(fileName, code, CancellationToken.None);
        Assert.NotNull(source);
        return source;
    }

    /// <summary>
    /// The errors are joined one per line into the failure message, so a failing test shows every
    /// parse error rather than just a false count.
    /// </summary>
    private static void AssertNoErrors(AstSource source)
        => Assert.True(source.Errors.Count == 0, string.Join(Environment.NewLine, source.Errors));

    [Fact]
    public void TPumpImportWithoutApplyIsParsed()
    {
        const string tpump = """
            .IMPORT INFILE orders.dat LAYOUT order_layout;
            """;
        // The extension is part of the input: with ".tpump" the script is read under the TPump
        // command set, which is where this IMPORT form is tested.
        var source = ParseScript("load.tpump", tpump);

        AssertNoErrors(source);
        var import = Assert.Single(source.Root.Descendants().OfType<TdsCommonImport>());
        // An INFILE with its LAYOUT and no other clause comes back as exactly one part.
        Assert.Single(import.Parts);
        // ApplyNode is a collection that stays empty when no APPLY clause is written, which is the
        // case this test covers.
        Assert.Empty(import.ApplyNode);
    }

    [Fact]
    public void LargeDataModeKeywordHasItsOwnKind()
    {
        // The command has no semicolon, so the trailing newline is what ends it.
        var source = ParseScript("lob.bteq", ".SET LARGEDATAMODE ON\n");

        AssertNoErrors(source);
        var statement = Assert.Single(source.Root.Descendants().OfType<TdsLargeDataMode>());
        // The token kept for LARGEDATAMODE must carry Keyword.LargeDataMode, so code that matches
        // on the keyword kind finds it.
        Assert.Equal(Keyword.LargeDataMode, statement.LargeDataMode.Kind);
    }

    [Fact]
    public void TitleDashesKeywordHasItsOwnKind()
    {
        var source = ParseScript("report.bteq", ".SET TITLEDASHES OFF\n");

        AssertNoErrors(source);
        var statement = Assert.Single(source.Root.Descendants().OfType<TdsTitleDashes>());
        // As with LARGEDATAMODE, the TITLEDASHES token keeps its own kind, Keyword.TitleDashes.
        Assert.Equal(Keyword.TitleDashes, statement.TitleDashes.Kind);
    }

    [Fact]
    public void TPumpDmlLabelUseKeywordHasTheUseKind()
    {
        const string tpump = """
            .DML LABEL upd_orders USE (order_id, amount);
            """;
        var source = ParseScript("load.tpump", tpump);

        AssertNoErrors(source);
        var use = Assert.Single(source.Root.Descendants().OfType<TdsTPumpDmlLabelUse>());
        // The USE token of a DML LABEL must be tagged Keyword.Use.
        Assert.Equal(Keyword.Use, use.Use.Kind);
    }

    [Fact]
    public void TPumpDmlLabelSerializeOnKeywordHasTheSerializeOnKind()
    {
        const string tpump = """
            .DML LABEL upd_orders SERIALIZEON (order_id, customer);
            """;
        var source = ParseScript("load.tpump", tpump);

        AssertNoErrors(source);
        var serializeOn = Assert.Single(source.Root.Descendants().OfType<TdsTPumpDmlLabelSerializeOn>());
        // SERIALIZEON is one keyword token with the kind Keyword.SerializeOn.
        Assert.Equal(Keyword.SerializeOn, serializeOn.SerializeOn.Kind);
    }

    [Fact]
    public void TPumpDmlLabelUseWithASingleFieldIsParsed()
    {
        const string tpump = """
            .DML LABEL upd_orders USE (order_id);
            """;
        var source = ParseScript("load.tpump", tpump);

        AssertNoErrors(source);
        var use = Assert.Single(source.Root.Descendants().OfType<TdsTPumpDmlLabelUse>());
        // A one-name field list still yields a UseField collection with exactly one entry.
        Assert.Single(use.UseField);
    }
}
