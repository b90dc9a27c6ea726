/*
 * Gives the text for an operator value, which here is an empty string for every operator.
 */
using System;

namespace Miberia.Cal.Script.Ast;

internal static class EnumValues {
  public static string GetText(Operator op) => String.Empty;
}
