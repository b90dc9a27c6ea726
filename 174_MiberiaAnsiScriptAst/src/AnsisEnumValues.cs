// Added: AnsisEnumValues of the Ansi script AST is used by the first commit (124 AnsisParser, 174's own
// language services, matcher processor and template reader, 187 AnsiToSnow) but not held by it; written
// from those callers on the pattern of the generated twin EnumValues of 103_MiberiaCalScriptAst.
using System;

namespace Miberia.Ansi.Script.Ast;

internal static class EnumValues {
  /// <summary>
  /// Returns an empty string whatever the operator.
  /// </summary>
  public static string GetText(Operator op) => String.Empty;
}
