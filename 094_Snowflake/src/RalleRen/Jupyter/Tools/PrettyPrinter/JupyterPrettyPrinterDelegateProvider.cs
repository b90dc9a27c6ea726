/*
 * Supplies pretty-printer delegates for Jupyter nodes by specializing JupyterDelegateProvider to
 * PrettyPrinterContext; its constructor only calls the base.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Jupyter.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Jupyter.Tools.PrettyPrinter;

public class JupyterPrettyPrinterDelegateProvider : JupyterDelegateProvider<PrettyPrinterContext>
{
    [ExcludeFromCodeCoverage]
    public JupyterPrettyPrinterDelegateProvider() : base()
    {
    }
}
