// Added: NzsTaggedConstants of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsTaggedConstants of 048_MiberiaPgScriptAst.
namespace Miberia.Netezza.Script.Ast
{
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class NzsTaggedConstants
	{
		/// <summary>
		/// ExtentMask is 0 (the Netezza script language is extent 2, below the Pg script language, but its tags carry no
		/// extent bits), so each tagged value equals the plain kind in NzsConstants.
		/// </summary>
		private const int ExtentMask = 0;
		
		public static readonly int EmptyStat = ExtentMask | NzsConstants.EmptyStat;
		public static readonly int StatWithTermination = ExtentMask | NzsConstants.StatWithTermination;
		public static readonly int Unit = ExtentMask | NzsConstants.Unit;
		
		public static readonly int Comma = ExtentMask | NzsConstants.Comma;
		public static readonly int Ident = ExtentMask | NzsConstants.Ident;
		public static readonly int Keyword = ExtentMask | NzsConstants.Keyword;
		public static readonly int Literal = ExtentMask | NzsConstants.Literal;
		public static readonly int Operator = ExtentMask | NzsConstants.Operator;
		public static readonly int Punctuator = ExtentMask | NzsConstants.Punctuator;
		public static readonly int Whitespace = ExtentMask | NzsConstants.Whitespace;
		
		public static readonly int TextComment = ExtentMask | NzsConstants.TextComment;
		public static readonly int Atom = ExtentMask | NzsConstants.Atom;
		public static readonly int Comment = ExtentMask | NzsConstants.Comment;
		
		public static readonly int Compound = ExtentMask | NzsConstants.Compound;
		public static readonly int Stat = ExtentMask | NzsConstants.Stat;
	}
}
