// Added: HvsConstants of the Hive script AST, used by the first commit (176's nodes: AstType and the
// builders' TypeId) but not held by it; written from its callers on the pattern of its twins (048
// PgsConstants, 154 RSsConstants), in the order of HvsLanguageServices' compound and atom sets: the
// compounds EmtpyStat, ShellCommand, StatWithTermination, Unit and CommandOption, then the atoms.
namespace Miberia.Hv.Script.Ast
{
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class HvsConstants
	{
		internal const int _EmtpyStat = 0;
		internal const int _ShellCommand = 1;
		internal const int _StatWithTermination = 2;
		internal const int _Unit = 3;
		internal const int _CommandOption = 4;
		internal const int LastCompoundValue = _CommandOption;

		internal const int _Comma = 5;
		internal const int _Ident = 6;
		internal const int _Keyword = 7;
		internal const int _Literal = 8;
		internal const int _Operator = 9;
		internal const int _Punctuator = 10;
		internal const int _ShellCommandKeyword = 11;
		internal const int _Whitespace = 12;
		internal const int _LastLeafValue = _Whitespace;

		internal const int _TextComment = 13;
		internal const int _Stat = 14;
		internal const int _Atom = 15;
		internal const int _Comment = 16;
		internal const int _Compound = 17;
		internal const int _LastValue = _Compound;

		public static readonly int EmtpyStat = _EmtpyStat;
		public static readonly int ShellCommand = _ShellCommand;
		public static readonly int StatWithTermination = _StatWithTermination;
		public static readonly int Unit = _Unit;
		public static readonly int CommandOption = _CommandOption;

		public static readonly int Comma = _Comma;
		public static readonly int Ident = _Ident;
		public static readonly int Keyword = _Keyword;
		public static readonly int Literal = _Literal;
		public static readonly int Operator = _Operator;
		public static readonly int Punctuator = _Punctuator;
		public static readonly int ShellCommandKeyword = _ShellCommandKeyword;
		public static readonly int Whitespace = _Whitespace;

		public static readonly int TextComment = _TextComment;
		public static readonly int Stat = _Stat;
		public static readonly int Atom = _Atom;
		public static readonly int Comment = _Comment;
		public static readonly int Compound = _Compound;
	}

	/// <summary>
	/// The node kinds as constants, for the [DelegateRequest] attributes of HvsDelegateProvider.
	/// </summary>
	public static class HvsAstTypes
	{
		public const int EmtpyStat = HvsConstants._EmtpyStat;
		public const int ShellCommand = HvsConstants._ShellCommand;
		public const int StatWithTermination = HvsConstants._StatWithTermination;
		public const int Unit = HvsConstants._Unit;
		public const int CommandOption = HvsConstants._CommandOption;
		public const int Comma = HvsConstants._Comma;
		public const int Ident = HvsConstants._Ident;
		public const int Keyword = HvsConstants._Keyword;
		public const int Literal = HvsConstants._Literal;
		public const int Operator = HvsConstants._Operator;
		public const int Punctuator = HvsConstants._Punctuator;
		public const int ShellCommandKeyword = HvsConstants._ShellCommandKeyword;
		public const int Whitespace = HvsConstants._Whitespace;
		public const int TextComment = HvsConstants._TextComment;
		public const int Stat = HvsConstants._Stat;
		public const int Atom = HvsConstants._Atom;
		public const int Comment = HvsConstants._Comment;
		public const int Compound = HvsConstants._Compound;
	}

	/// <summary>
	/// The language extent of the Hive script AST (HvsLanguageServices' setup), for the attributes of
	/// HvsDelegateProvider.
	/// </summary>
	public static class HvsLanguageExtentId
	{
		public const int Hvs = 1;
	}
}
