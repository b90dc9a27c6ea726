// Added: AnsisComment of the Ansi script AST is used by the first commit (124 AnsisParser, 174's own
// language services, matcher processor and template reader, 187 AnsiToSnow) but not held by it; written
// from those callers on the pattern of the generated twin CalsComment of 103_MiberiaCalScriptAst.
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;

namespace Miberia.Ansi.Script.Ast;

#region Handcoded node
/// <summary>
/// Base for comments; the InitToken field makes the language services initialise first.
/// </summary>
public abstract class AnsisComment : CustomComment {
  static readonly Zenletia.Common.Nil InitToken = AnsisLanguageServices.InitToken;

  protected AnsisComment() {
  }

  internal AnsisComment(string? spaces, ref Zenletia.Common.AST.LocationInfo loc) : base(spaces, ref loc) {
  }
}

public abstract class AnsisTextComment : AnsisComment {
  static readonly char[] InvalidChars = new char[] {'\r', '\n'};

  protected AnsisTextComment() {
  }

  protected AnsisTextComment(string? spaces, ref Zenletia.Common.AST.LocationInfo loc) : base(spaces, ref loc) {
  }

  public abstract IEnumerable<string> Lines { get; }

  #region Internal Members
  /// <summary>
  /// Any CR or LF makes the line invalid, since each entry must be a single line.
  /// </summary>
  internal static void CheckLine(string text) {
    if (text.LastIndexOfAny(InvalidChars) >= 0)
      throw new ArgumentException("No new line characters allowed");
  }
  #endregion
}
#endregion
