// Added: RSsComment of the Redshift script AST is used by the first commit (154's RSsEmit, 145's RSsParser,
// 204 RSToSnow) but not held by it; written from those callers on the pattern of its twin in the PostgreSQL
// script AST (048, itself written on the pattern of 174's Ansi script AST and the generated twins of
// 103_MiberiaCalScriptAst and 176_MiberiaHvScriptAst).
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;

namespace Miberia.RS.Script.Ast;

#region Handcoded node
/// <summary>
/// Base for comments; the InitToken field makes the language services initialise first.
/// </summary>
public abstract class RSsComment : CustomComment {
  static readonly Zenletia.Common.Nil InitToken = RSsLanguageServices.InitToken;

  protected RSsComment() {
  }

  internal RSsComment(string? spaces, ref Zenletia.Common.AST.LocationInfo loc) : base(spaces, ref loc) {
  }
}

public abstract class RSsTextComment : RSsComment {
  static readonly char[] InvalidChars = new char[] {'\r', '\n'};

  protected RSsTextComment() {
  }

  protected RSsTextComment(string? spaces, ref Zenletia.Common.AST.LocationInfo loc) : base(spaces, ref loc) {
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
