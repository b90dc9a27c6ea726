using Zenletia.Common.AST;
using System;
using System.Collections.Generic;

namespace Miberia.Sybase.Script.Ast;

public static class SysBlockCommentExt
{
	/// <summary>Constructs a block comment comprising all of the given text lines.</summary>
	/// <param name="emit">Emitter utilities.</param>
	/// <param name="text">The text lines of the comment.</param>
	/// <returns>A new <see cref="Zenletia.Common.AST.BlockComment"/> instance with the given comment lines.</returns>
	public static BlockComment BlockComment(this SysEmit emit, string text)
	{
		// Empty text is rejected as well as null, despite the message.
		if (string.IsNullOrEmpty(text)) throw new ArgumentException("Text can't be null");
		// Splits only on CRLF; lone LF or CR stays inside a line, and blank lines are dropped.
		var parts = new List<string>(text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));
		return Zenletia.Common.AST.BlockComment.Emit(SysLanguageServices.Instance, parts);
	}
}
