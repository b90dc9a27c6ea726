/*
 * Extension method that renders any compound AST node to text. It uses the pretty printer
 * reachable through the node's own Services, applies spaced options and returns what was written
 * to the string writer.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using System.IO;

namespace Miberia.Snow.Common;

public static class NodePrinter
{
  public static string PrettyPrint<T>(
    this T root,
    IDecorable itemInstance = null,
    AstLocatorToken locator = default)
    where T : ICompound
  {
    using (var writer = new StringWriter())
    {
      PrettyPrinterOptions options = PrettyPrinterOptions.Spaced();
      root.Services.PrettyPrinter.Print(root, writer, options, itemInstance, locator);
      return writer.ToString();
    }
  }
}
