/*
 * Gives each syntax node kind a fixed integer code and marks ranges over the codes: statement and
 * unit kinds take 0 to 2, token kinds 3 to 9, comment-related kinds 10 to 12 and the two general
 * kinds 13 and 14. Each internal constant has a public static readonly twin with the same value.
 */
using System.Collections.Immutable;
using Miberia.RS.Script.Ast;


namespace Miberia.RS.Script.Ast
{
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class RSsConstants
	{
		internal const int _EmtpyStat = 0;
		internal const int _StatWithTermination = 1;
		internal const int _Unit = 2;
		/// <summary>
		/// This is an alias of _Unit, so this range covers codes 0 to 2. A kind inserted after
		/// _Unit stays outside the range unless this marker is moved too.
		/// </summary>
		internal const int LastCompoundValue = _Unit;
		
		internal const int _Comma = 3;
		internal const int _Ident = 4;
		internal const int _Keyword = 5;
		internal const int _Literal = 6;
		internal const int _Operator = 7;
		internal const int _Punctuator = 8;
		internal const int _Whitespace = 9;
		/// <summary>
		/// This ends the token range at 9, so codes 3 to 9 lie between the two markers.
		/// </summary>
		internal const int _LastLeafValue = _Whitespace;
		
		
		internal const int _TextComment = 10;
		internal const int _Atom = 11;
		internal const int _Comment = 12;
		
		internal const int _Compound = 13;
		internal const int _Stat = 14;
		internal const int _LastValue = _Stat;
		
		/// <summary>
		/// These are readonly fields rather than constants, so other assemblies read the value at
		/// run time instead of copying it in at build time.
		/// </summary>
		public static readonly int EmtpyStat = _EmtpyStat;
		public static readonly int StatWithTermination = _StatWithTermination;
		public static readonly int Unit = _Unit;
		
		public static readonly int Comma = _Comma;
		public static readonly int Ident = _Ident;
		public static readonly int Keyword = _Keyword;
		public static readonly int Literal = _Literal;
		public static readonly int Operator = _Operator;
		public static readonly int Punctuator = _Punctuator;
		public static readonly int Whitespace = _Whitespace;
		
		public static readonly int TextComment = _TextComment;
		public static readonly int Atom = _Atom;
		public static readonly int Comment = _Comment;
		
		public static readonly int Compound = _Compound;
		public static readonly int Stat = _Stat;
	}
}
