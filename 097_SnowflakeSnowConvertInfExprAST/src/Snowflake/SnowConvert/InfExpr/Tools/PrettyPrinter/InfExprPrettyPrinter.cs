/*
 * Pretty printer for the InfExpr language. It is exported for composition and used through a
 * lazily created shared instance, and SetupContext adds nothing to the context.
 */
namespace Snowflake.SnowConvert.InfExpr.Tools.PrettyPrinter;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.InfExpr.AST;

[Export(typeof(PrettyPrinter))]
public class InfExprPrettyPrinter : PrettyPrinter
{
    static readonly Nil InitToken = InfExprLanguageServices.InitToken;

    static InfExprPrettyPrinter instance;

    public override string Language => nameof(InfExpr);

    protected override void SetupContext(PrettyPrinterContext ctx)
    {
    }

    [ExcludeFromCodeCoverage]
    private InfExprPrettyPrinter() : base(null)
    {
    }

    /// <summary>
    /// CompareExchange stores a new printer only if none is set yet; concurrent callers may each
    /// construct one, but every caller receives the single stored instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static InfExprPrettyPrinter Instance
        => instance ?? Interlocked.CompareExchange(ref instance, new(), null) ?? instance;

    /// <summary>
    /// Resets the setup of an existing instance without discarding it, and does nothing if no
    /// instance has been created.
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

public class InfExprPrettyPrinterDelegateProvider :
    InfExprDelegateProvider<PrettyPrinterContext>
{
    [ExcludeFromCodeCoverage]
    public InfExprPrettyPrinterDelegateProvider()
    {
    }
}
