// Added: NzsComment of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsComment of 048_MiberiaPgScriptAst.
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;

namespace Miberia.Netezza.Script.Ast;

#region Handcoded node
/// <summary>
/// Base for comments; the InitToken field makes the language services initialise first.
/// </summary>
public abstract class NzsComment : CustomComment {
  static readonly Zenletia.Common.Nil InitToken = NzsLanguageServices.InitToken;

  protected NzsComment() {
  }

  internal NzsComment(string? spaces, ref Zenletia.Common.AST.LocationInfo loc) : base(spaces, ref loc) {
  }
}

public abstract class NzsTextComment : NzsComment {
  static readonly char[] InvalidChars = new char[] {'\r', '\n'};

  protected NzsTextComment() {
  }

  protected NzsTextComment(string? spaces, ref Zenletia.Common.AST.LocationInfo loc) : base(spaces, ref loc) {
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
