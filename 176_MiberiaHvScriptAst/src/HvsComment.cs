// Added: HvsComment (and HvsTextComment) of the Hive script AST, used by the first commit (176's own nodes, language
// services and delegate provider, 159's HvsParser, 208's DbxsParser, 064 HvToSnow) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and of its Pg twin (048).
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;

namespace Miberia.Hv.Script.Ast;

#region Handcoded node
/// <summary>
/// Base for comments; the InitToken field makes the language services initialise first.
/// </summary>
public abstract class HvsComment : CustomComment {
  static readonly Zenletia.Common.Nil InitToken = HvsLanguageServices.InitToken;

  protected HvsComment() {
  }

  internal HvsComment(string? spaces, ref Zenletia.Common.AST.LocationInfo loc) : base(spaces, ref loc) {
  }
}

public abstract class HvsTextComment : HvsComment {
  static readonly char[] InvalidChars = new char[] {'\r', '\n'};

  protected HvsTextComment() {
  }

  protected HvsTextComment(string? spaces, ref Zenletia.Common.AST.LocationInfo loc) : base(spaces, ref loc) {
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
