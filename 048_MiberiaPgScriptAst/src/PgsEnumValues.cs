// Added: PgsEnumValues of the Pg script AST is used by the first commit (048's own language services, matcher
// processor and template reader, 078's PgsParser, 211 PgToSnow, 207 Netezza script AST) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and the generated twins of
// 103_MiberiaCalScriptAst, 154_MiberiaRSScriptAst (RSsEmit) and 176_MiberiaHvScriptAst.
using System;

namespace Miberia.Pg.Script.Ast;

internal static class EnumValues {
  /// <summary>
  /// Returns an empty string whatever the operator.
  /// </summary>
  public static string GetText(Operator op) => String.Empty;
}
