/*
 * Mutable pair holding a regular expression pattern and its replacement text, both set by the
 * constructor.
 */
namespace Miberia.Snow.Common;

public class RenamingDataRegex
{
  public RenamingDataRegex(string regexExpr, string regexReplace)
  {
    RegexExpr = regexExpr;
    RegexReplace = regexReplace;
  }

  public string RegexExpr { get; set; }
  public string RegexReplace { get; set; }
}
