// Added: PgsComment of the Pg script AST is used by the first commit (048's own language services, matcher
// processor and template reader, 078's PgsParser, 211 PgToSnow, 207 Netezza script AST) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and the generated twins of
// 103_MiberiaCalScriptAst, 154_MiberiaRSScriptAst (RSsEmit) and 176_MiberiaHvScriptAst.
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;

namespace Miberia.Pg.Script.Ast;

#region Handcoded node
/// <summary>
/// Base for comments; the InitToken field makes the language services initialise first.
/// </summary>
public abstract class PgsComment : CustomComment {
  static readonly Zenletia.Common.Nil InitToken = PgsLanguageServices.InitToken;

  protected PgsComment() {
  }

  internal PgsComment(string? spaces, ref Zenletia.Common.AST.LocationInfo loc) : base(spaces, ref loc) {
  }
}

public abstract class PgsTextComment : PgsComment {
  static readonly char[] InvalidChars = new char[] {'\r', '\n'};

  protected PgsTextComment() {
  }

  protected PgsTextComment(string? spaces, ref Zenletia.Common.AST.LocationInfo loc) : base(spaces, ref loc) {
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
