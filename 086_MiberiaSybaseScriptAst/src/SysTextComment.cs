/*
 * Abstract base for text comments that expose their Lines, with CheckLine to check single lines.
 */
using System;
using System.Collections.Generic;

namespace Miberia.Sybase.Script.Ast;

public abstract class SysTextComment : SysComment
{
	protected SysTextComment()
	{
	}

	protected SysTextComment(string spaces, ref Zenletia.Common.AST.LocationInfo loc) : base(spaces, ref loc)
	{
	}

	static readonly char[] InvalidChars = new[] {'\r', '\n'};

	internal static void CheckLine(string text)
	{
		// LastIndexOfAny gives -1 when neither CR nor LF occurs, so "a\nb" throws.
		if (text.LastIndexOfAny(InvalidChars) >= 0) throw new ArgumentException("No new line characters allowed");
	}

	public abstract IEnumerable<string> Lines { get; }
}
