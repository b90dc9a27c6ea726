/*
 * Abstract bases for comment nodes. CalsComment ties CustomComment to the script language.
 * CalsTextComment adds a Lines sequence and a check that keeps line breaks out of any single line.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;

namespace Miberia.Cal.Script.Ast;

#region Handcoded node
public abstract class CalsComment : CustomComment, ICalsComment {
  static readonly Zenletia.Common.Nil InitToken = CalsLanguageServices.InitToken;

  protected CalsComment() {
  }

  internal CalsComment(string? spaces, ref Zenletia.Common.AST.LocationInfo loc) : base(spaces, ref loc) {
  }
}

public abstract class CalsTextComment : CalsComment {
  static readonly char[] InvalidChars = new char[] {'\r', '\n'};

  protected CalsTextComment() {
  }

  protected CalsTextComment(string? spaces, ref Zenletia.Common.AST.LocationInfo loc) : base(spaces, ref loc) {
  }

  /// <summary>
  /// Each returned string is one comment line; CheckLine is the rule for what a line may contain.
  /// </summary>
  public abstract IEnumerable<string> Lines { get; }

  #region Internal Members
  internal static void CheckLine(string text) {
    // LastIndexOfAny returns -1 only when neither '\r' nor '\n' occurs. So "a b" passes, while
    // "a\nb" finds a match at index 1 and throws.
    if (text.LastIndexOfAny(InvalidChars) >= 0)
      throw new ArgumentException("No new line characters allowed");
  }
  #endregion
}
#endregion
