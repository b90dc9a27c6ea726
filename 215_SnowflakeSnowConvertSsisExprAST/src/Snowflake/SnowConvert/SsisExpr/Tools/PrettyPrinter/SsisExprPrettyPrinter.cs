// Added: SsisExprPrettyPrinter (SsisExprLanguageServices.PrettyPrinter, GetPrettyPrinterTemplate, OnLanguageSetUpdated) is
// used by the first commit but not held by it; written on the pattern of the generated twin InfExprPrettyPrinter of 097.
namespace Snowflake.SnowConvert.SsisExpr.Tools.PrettyPrinter;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.SsisExpr.AST;

[Export(typeof(PrettyPrinter))]
public class SsisExprPrettyPrinter : PrettyPrinter
{
    /// <summary>
    /// Reading the token in a static initializer makes the language services class run its static
    /// setup before this printer's statics are used.
    /// </summary>
    static readonly Nil InitToken = SsisExprLanguageServices.InitToken;

    static SsisExprPrettyPrinter instance;

    public override string Language => nameof(SsisExpr);

    /// <summary>
    /// Left empty, so no comment templates are set on the context, unlike printers that assign
    /// above, below, left and right templates.
    /// </summary>
    protected override void SetupContext(PrettyPrinterContext ctx)
    {
    }

    [ExcludeFromCodeCoverage]
    private SsisExprPrettyPrinter() : base(null)
    {
    }

    /// <summary>
    /// When two threads race, each may build an object, but CompareExchange stores only the first;
    /// the winner gets null back and falls through to the stored instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static SsisExprPrettyPrinter Instance
        => instance ?? Interlocked.CompareExchange(ref instance, new(), null) ?? instance;

    /// <summary>
    /// Only an existing instance is reset; none is created here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal static void Reset()
    {
        if (instance is not null)
        {
            instance.ResetSetup();
        }
    }
}

public class SsisExprPrettyPrinterDelegateProvider :
    SsisExprDelegateProvider<PrettyPrinterContext>
{
    [ExcludeFromCodeCoverage]
    public SsisExprPrettyPrinterDelegateProvider()
    {
    }
}
