/*
 * Declares the keyword and punctuator vocabulary of the script syntax tree, plus narrower enums
 * for places where only some keywords may appear. Every narrow member except
 * StatementTerminationEnum's first two takes its numeric value from the Keyword or Punctuator
 * member of the same spelling. A cast to Keyword and back therefore names the same token, and the
 * narrow enums need no lookup table of their own.
 */
namespace Miberia.Ora.Script.Ast;

/// <summary>
/// Values are implicit, counting from A = 0 and rising by one per member. Short spellings sit
/// beside their full forms as separate values (Acc and Accept, Tru and Truncated). Inserting or
/// removing a member renumbers every later one; the narrow enums follow because they refer to
/// members by name, but any stored raw number would not.
/// </summary>
public enum Keyword
{
	A,
	Acc,
	Accept,
	Ali,
	Alias,
	All,
	Analytic,
	App,
	Append,
	Archive,
	Attr,
	Attribute,
	Avg,
	Binary_Double,
	Binary_Float,
	Body,
	Bold,
	Bti,
	Btitle,
	Bre,
	Break,
	Breaks,
	Buff,
	Buffer,
	C,
	Ce,
	Center,
	Centre,
	Char,
	Change,
	Cl,
	Class,
	Cle,
	Clear,
	Col,
	Column,
	Columns,
	Commit,
	Comp,
	Compute,
	Computes,
	Con_id,
	Con_name,
	Continue,
	Cou,
	Count,
	Cre,
	Create,
	Date,
	Def,
	Default,
	Define,
	Dimension,
	Dup,
	Duplicates,
	Edition,
	Entmap,
	Err,
	Errors,
	Exit,
	Failure,
	Fold_After,
	Fold_Before,
	For,
	Format,
	Function,
	Heading,
	Hide,
	Hierarchy,
	History,
	Ho,
	Host,
	Java,
	Justify,
	L,
	Lab,
	Label,
	Le,
	Left,
	Like,
	List,
	Lno,
	Lobpref,
	Lobprefetch,
	Log,
	Max,
	Maximum,
	Min,
	Minimum,
	NewLine,
	New_Value,
	Nodup,
	Noduplicates,
	Nopr,
	Nopri,
	Noprint,
	Noprompt,
	None,
	Null,
	Num,
	Number,
	Of,
	Off,
	Old_Value,
	On,
	Oserror,
	Out,
	Package,
	Page,
	Parameter,
	Parameters,
	Pdbs,
	Pno,
	Pri,
	Print,
	Pro,
	Procedure,
	Prompt,
	Quit,
	R,
	Recyc,
	Recyclebin,
	Rel,
	Release,
	Rem,
	Remark,
	Rep,
	Repf,
	Repfooter,
	Reph,
	Repheader,
	Replace,
	Report,
	Right,
	Rollback,
	Row,
	Rowref,
	Rowrefetch,
	S,
	Scr,
	Screen,
	Set,
	Sga,
	Sho,
	Show,
	Ski,
	Skip,
	Spo,
	Spoo,
	Spool,
	Spparameter,
	Spparameters,
	Sql,
	Sqlcode,
	Sqlerror,
	Start,
	Statementc,
	Statementcache,
	Std,
	Success,
	Sum,
	Tab,
	Timi,
	Timing,
	Trigger,
	Tru,
	Truncated,
	Tti,
	Ttitle,
	Type,
	User,
	Var,
	Variance,
	View,
	Warning,
	Whenever,
	Wra,
	Wrapped,
	Wor,
	Word_Wrapped,
	Xquery,
	/// <summary>
	/// LAST is 181, the count of members before it.
	/// </summary>
	LAST,
}

public enum OnOffEnum
{
	On = Keyword.On,
	Off = Keyword.Off,
}

public enum ParameterKindEnum
{
	Parameter = Keyword.Parameter,
	Parameters = Keyword.Parameters,
	Spparameter = Keyword.Spparameter,
	Spparameters = Keyword.Spparameters,
}

/// <summary>
/// Abbreviated and full spellings stay distinct values, so L and Left, or C, Center and Centre,
/// compare unequal; code that cares only about the side must accept each spelling.
/// </summary>
public enum Position
{
	L = Keyword.L,
	Left = Keyword.Left,
	C = Keyword.C,
	Center = Keyword.Center,
	Centre = Keyword.Centre,
	R = Keyword.R,
	Right = Keyword.Right,
}

public enum PrintEnum
{
	Pri = Keyword.Pri,
	Print = Keyword.Print,
	Noprint = Keyword.Noprint,
	Nopri = Keyword.Nopri,
}

/// <summary>
/// Shares Keyword values with Position, so PrintSpecEnum.Left and Position.Left hold the same
/// number.
/// </summary>
public enum PrintSpecEnum
{
	Bold = Keyword.Bold,
	Ce = Keyword.Ce,
	Center = Keyword.Center,
	Col = Keyword.Col,
	Format = Keyword.Format,
	Le = Keyword.Le,
	Left = Keyword.Left,
	R = Keyword.R,
	Right = Keyword.Right,
	S = Keyword.S,
	Skip = Keyword.Skip,
	Tab = Keyword.Tab,
}

public enum Punctuator
{
	Assign,
	At,
	Slash,
	Comma,
	DoubleAt,
	Lpar,
	Rpar,
	Semicolon,
	LAST,
}

public enum ShowOptionKeywordEnum
{
	All = Keyword.All,
	Bti = Keyword.Bti,
	Btitle = Keyword.Btitle,
	Con_id = Keyword.Con_id,
	Con_name = Keyword.Con_name,
	Edition = Keyword.Edition,
	History = Keyword.History,
	Lno = Keyword.Lno,
	Lobpref = Keyword.Lobpref,
	Lobprefetch = Keyword.Lobprefetch,
	Pdbs = Keyword.Pdbs,
	Pno = Keyword.Pno,
	Rel = Keyword.Rel,
	Release = Keyword.Release,
	Repf = Keyword.Repf,
	Repfooter = Keyword.Repfooter,
	Reph = Keyword.Reph,
	Repheader = Keyword.Repheader,
	Rowref = Keyword.Rowref,
	Rowrefetch = Keyword.Rowrefetch,
	Sga = Keyword.Sga,
	Spoo = Keyword.Spoo,
	Spool = Keyword.Spool,
	Sqlcode = Keyword.Sqlcode,
	Statementc = Keyword.Statementc,
	Statementcache = Keyword.Statementcache,
	Tti = Keyword.Tti,
	Ttitle = Keyword.Ttitle,
	User = Keyword.User,
	Xquery = Keyword.Xquery,
}

public enum SpoolKindEnum
{
	Cre = Keyword.Cre,
	Create = Keyword.Create,
	Rep = Keyword.Rep,
	Replace = Keyword.Replace,
	App = Keyword.App,
	Append = Keyword.Append,
	Off = Keyword.Off,
	Out = Keyword.Out,
}

/// <summary>
/// BlankLine and SlashLine get the implicit values 0 and 1 and are tied to no token, while
/// Semicolon reuses Punctuator.Semicolon, which is 7.
/// </summary>
public enum StatementTerminationEnum
{
	BlankLine,
	SlashLine,
	Semicolon = Punctuator.Semicolon,
}

public enum SuccessFailureWarningEnum
{
	Failure = Keyword.Failure,
	Success = Keyword.Success,
	Warning = Keyword.Warning,
}

public enum WheneverErrorKindEnum
{
	Sqlerror = Keyword.Sqlerror,
	Oserror = Keyword.Oserror,
}

public enum WrappedTruncatedEnum
{
	Wra = Keyword.Wra,
	Wrapped = Keyword.Wrapped,
	Wor = Keyword.Wor,
	Word_Wrapped = Keyword.Word_Wrapped,
	Tru = Keyword.Tru,
	Truncated = Keyword.Truncated,
}
