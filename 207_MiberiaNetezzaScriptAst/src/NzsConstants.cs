// Added: NzsConstants of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsConstants of 048_MiberiaPgScriptAst.
namespace Miberia.Netezza.Script.Ast
{
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class NzsConstants
	{
		/// <summary>
		/// Kind numbers are contiguous from 0 to _LastValue: compound kinds first (no CommandOption here), then leaf tokens,
		/// then the named sets, in the order of NzsLanguageServices' CompoundSets.
		/// </summary>
		internal const int _EmptyStat = 0;
		internal const int _StatWithTermination = 1;
		internal const int _Unit = 2;
		internal const int LastCompoundValue = _Unit;
		
		internal const int _Comma = 3;
		internal const int _Ident = 4;
		internal const int _Keyword = 5;
		internal const int _Literal = 6;
		internal const int _Operator = 7;
		internal const int _Punctuator = 8;
		internal const int _Whitespace = 9;
		internal const int _LastLeafValue = _Whitespace;
		
		internal const int _TextComment = 10;
		internal const int _Atom = 11;
		internal const int _Comment = 12;
		
		internal const int _Compound = 13;
		internal const int _Stat = 14;
		internal const int _LastValue = _Stat;
		
		/// <summary>
		/// Public read-only copies of the internal constants, with the same values.
		/// </summary>
		public static readonly int EmptyStat = _EmptyStat;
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
