// Added: RSsEnumValues of the Redshift script AST is used by the first commit (154's RSsEmit, 145's RSsParser,
// 204 RSToSnow) but not held by it; written from those callers on the pattern of its twin in the PostgreSQL
// script AST (048, itself written on the pattern of 174's Ansi script AST and the generated twins of
// 103_MiberiaCalScriptAst and 176_MiberiaHvScriptAst).
using System;

namespace Miberia.RS.Script.Ast;

internal static class EnumValues {
  /// <summary>
  /// Returns an empty string whatever the operator.
  /// </summary>
  public static string GetText(Operator op) => String.Empty;
}
