/*
 * Renders an AST to text through the ANSI SQL pretty printer singleton with spaced options.
 * NodePrinter, by contrast, uses the printer service taken from the node itself.
 */
using System.ComponentModel.Composition;
using System.IO;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;

namespace Miberia.Snow.Common;

[Export(typeof(IPrettyPrinterService))]
public class PrettyPrinterService : IPrettyPrinterService
{
  public string PrettyPrintCode(ICompound astSource)
  {
    var textOutput = new StringWriter();
    AnsiSql.Tools.PrettyPrinter.SqlPrettyPrinter.Instance.Print(astSource, textOutput, PrettyPrinterOptions.Spaced());
    textOutput.Flush();
    return textOutput.ToString();
  }
}
