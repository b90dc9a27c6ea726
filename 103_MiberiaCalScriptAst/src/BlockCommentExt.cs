using System;
using System.Collections.Generic;
using Zenletia.Common.AST;

namespace Miberia.Cal.Script.Ast;

public static class BlockCommentExt {
  /// <summary>
  /// Creates a comment block
  /// </summary>
  /// <param name="text">The text to be converted into comment lines. It will be split by the new lines.</param>
  public static BlockComment BlockComment(this CalsEmit emit, string text) {
    // Rejects both null and empty text with the same message.
    if (string.IsNullOrEmpty(text))
      throw new ArgumentException("Text can't be null");

    // Splits on CRLF only and drops empty lines, so blank lines vanish and a lone LF stays inside
    // a line.
    List<string> lines = new List<string>(text.Split(new string[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries));
    return Zenletia.Common.AST.BlockComment.Emit(CalsLanguageServices.Instance, lines);
  }
}
