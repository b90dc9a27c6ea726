// Added: NzsEnumValues of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsEnumValues of 048_MiberiaPgScriptAst.
using System;

namespace Miberia.Netezza.Script.Ast;

internal static class EnumValues {
  /// <summary>
  /// Returns an empty string whatever the operator.
  /// </summary>
  public static string GetText(Operator op) => String.Empty;
}
