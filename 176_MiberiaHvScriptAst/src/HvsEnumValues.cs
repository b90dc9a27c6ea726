// Added: EnumValues of the Hive script AST, used by the first commit (176's own nodes, language
// services and delegate provider, 159's HvsParser, 208's DbxsParser, 064 HvToSnow) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and of its Pg twin (048).
using System;

namespace Miberia.Hv.Script.Ast;

internal static class EnumValues {
  /// <summary>
  /// Returns an empty string whatever the operator.
  /// </summary>
  public static string GetText(Operator op) => String.Empty;
}
