// Tests of the ETL expression parsers as the ETL conversion (023) calls them: SsisExprParser.ParseExpr for
// SSIS derived-column and variable expressions, InfExprParser.ParseExpr for Informatica port and link
// conditions, DsBasicExprParser.ParseExpr for DataStage transformer derivations. Each parses a
// representative expression, checks the tree the translators walk and prints it back.
using System.Text.RegularExpressions;
using Snowflake.Ds.DsBasicExpr.AST;
using Snowflake.Ds.DsBasicExpr.Parser;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.InfExpr.Parser;
using Snowflake.SnowConvert.SsisExpr.AST;
using Snowflake.SnowConvert.SsisExpr.Parser;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;

namespace EtlExpr.Tests;

public class EtlExprParserTests
{
    private static string Print(IAst node) => ((PrettyPrinter)node.Services.PrettyPrinter).Print(node);

    private static string Squash(string text) => Regex.Replace(text, @"\s+", string.Empty);

    [Fact]
    public void SsisConditionalExpressionParsesAndPrintsBack()
    {
        const string expr = "ISNULL(@[User::Name]) ? \"none\" : UPPER(@[User::Name]) + \"_\" + (DT_WSTR, 10)[Id]";
        var tree = new SsisExprParser().ParseExpr(expr, CancellationToken.None);

        var conditional = Assert.IsType<SsisExprConditionalExpr>(tree);
        Assert.NotEmpty(conditional.Descendants().OfType<SsisExprCall>());
        Assert.NotEmpty(conditional.Descendants().OfType<SsisExprCast>());
        Assert.Equal(Squash(expr), Squash(Print(tree)));
    }

    [Fact]
    public void InformaticaExpressionParsesAndPrintsBack()
    {
        const string expr = "IIF(ISNULL(in_amount) OR $$Threshold > 10, :LKP.lkp_rate(in_code) * 1.5, 'n/a' || in_code)";
        var tree = new InfExprParser().ParseExpr(expr);

        var call = Assert.IsType<InfExprCall>(tree);
        Assert.Single(call.Descendants().OfType<InfExprLookupCall>());
        Assert.Single(call.Descendants().OfType<InfExprVarRefAccess>(), v => v.VarRef.Text == "$$Threshold");
        Assert.Single(call.Descendants().OfType<InfExprConcatPipe>());
        Assert.Equal(Squash(expr), Squash(Print(tree)));
    }

    [Fact]
    public void InformaticaExclamationConcatenationParses()
    {
        var tree = new InfExprParser().ParseExpr("in_first ! in_last");

        Assert.IsType<InfExprConcatPipe>(tree);
    }

    [Fact]
    public void DataStageBasicExpressionParsesAndPrintsBack()
    {
        const string expr = "If IsNull(lnk.Amount) Then 0 Else lnk.Amount * 2 : \"X\"";
        var source = new DsBasicExprParser().ParseExpr(expr);

        var prog = Assert.IsType<DsBasicExprProg>(source.Root);
        var ifExpr = Assert.IsType<DsBasicExprIfExpression>(Assert.Single(prog.Exprs));
        Assert.Single(ifExpr.Descendants().OfType<DsBasicExprCall>());
        Assert.Equal(Squash(expr), Squash(Print(source.Root)));
    }

    [Fact]
    public void DataStageIncompleteExpressionGivesEmptyProgram()
    {
        var source = new DsBasicExprParser().ParseExpr("lnk.Amount *");

        var prog = Assert.IsType<DsBasicExprProg>(source.Root);
        Assert.Empty(prog.Exprs);
    }

    [Fact]
    public void DataStageUnclosedStringLiteralIsNotDropped()
    {
        // The unclosed literal must not vanish and leave "lnk.Amount" parsing as the whole expression.
        var source = new DsBasicExprParser().ParseExpr("lnk.Amount \"abc");

        var prog = Assert.IsType<DsBasicExprProg>(source.Root);
        Assert.Empty(prog.Exprs);
    }

    [Fact]
    public void IncompleteExpressionIsNoTree()
    {
        // Trailing or missing operands: the parsers give no expression rather than a partial one.
        Assert.Null(new SsisExprParser().ParseExpr("UPPER([Name]) +", CancellationToken.None));
        Assert.Null(new InfExprParser().ParseExpr("IIF(a > 1, b"));
    }
}
