//------------------------------------------------------------------------------
// This code contains a set of generated classes to support syntax analysis
// (also known as parsing) of ASA SQL Anywhere SQL.
//------------------------------------------------------------------------------

#region Using Directives

using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

#endregion // Using Directives 

//------------------------------------------------------------------------------
// To minimize inadvertent friction with CodeAnalysis, the entire target file is
// excluded from CodeCoverage.
//------------------------------------------------------------------------------
namespace Miberia.Sybase.Sql.Ast
{
	/// <summary>
	/// The SyTaggedConstants class provides named constants for the SQL syntax node
	/// unique tags for the ASA SQL Anywhere assessment tool.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class SyTaggedConstants
	{
		/// <summary>
		/// The ExtentMask constant provides a hexadecimal bitmask to use when
		/// 'hiding' multiple or extended tokens behind the master token that
		/// must appear in its place.
		/// </summary>
		private const int ExtentMask = 0x00020000;
#region All SyntaxNode Tags

		/// <summary>
		/// Builds a parallel set of syntax-node tags by OR-ing the private ExtentMask bit
		/// (0x00020000) into each matching SyConstants value. Each field has the same name as its
		/// SyConstants counterpart, so a tag and its base value can be looked up side by side. A
		/// tag differs from its base value only in that one bit; for a hypothetical base of 5 the
		/// tag is 0x00020005, which is 131077.
		/// </summary>
		public static readonly int ObjectName = ExtentMask | SyConstants.ObjectName;
		/// <summary>
		/// These fields are static readonly rather than const. They get their values when the type
		/// is initialized, so C# does not accept them as constant switch case labels or as
		/// attribute arguments. Compare them with == or use a when guard instead.
		/// </summary>
		public static readonly int AtLocation = ExtentMask | SyConstants.AtLocation;
		public static readonly int CompositePartitioningScheme = ExtentMask | SyConstants.CompositePartitioningScheme;
		public static readonly int Current = ExtentMask | SyConstants.Current;
		public static readonly int CurrentRemoteUser = ExtentMask | SyConstants.CurrentRemoteUser;
		public static readonly int CurrentTimestamp = ExtentMask | SyConstants.CurrentTimestamp;
		/// <summary>
		/// The OR leaves the base value's own bits in place. Masking a tag with ~ExtentMask
		/// therefore gives back the base value, but only if the base value did not already have bit
		/// 17 set.
		/// </summary>
		public static readonly int HashPartitioningScheme = ExtentMask | SyConstants.HashPartitioningScheme;
		public static readonly int InDbSpace = ExtentMask | SyConstants.InDbSpace;
		public static readonly int IqUniqueConstraint = ExtentMask | SyConstants.IqUniqueConstraint;
		public static readonly int LastUser = ExtentMask | SyConstants.LastUser;
		public static readonly int Lock = ExtentMask | SyConstants.Lock;
		public static readonly int PartitionBy = ExtentMask | SyConstants.PartitionBy;
		public static readonly int PartitionSubpartitionOption = ExtentMask | SyConstants.PartitionSubpartitionOption;
		public static readonly int PartitionElement = ExtentMask | SyConstants.PartitionElement;
		public static readonly int RangePartitionDeclaration = ExtentMask | SyConstants.RangePartitionDeclaration;
		public static readonly int RangePartitioningScheme = ExtentMask | SyConstants.RangePartitioningScheme;
		/// <summary>
		/// If a SyConstants value already has the ExtentMask bit set, the OR changes nothing. The
		/// tag then equals the base value, so the two can no longer be told apart.
		/// </summary>
		public static readonly int RLV = ExtentMask | SyConstants.RLV;
		public static readonly int WithTableOption = ExtentMask | SyConstants.WithTableOption;
		public static readonly int CreateVariable = ExtentMask | SyConstants.CreateVariable;
		public static readonly int DropVariable = ExtentMask | SyConstants.DropVariable;
		public static readonly int ByteOrderMark = ExtentMask | SyConstants.ByteOrderMark;
		public static readonly int CommentsIntroducedBy = ExtentMask | SyConstants.CommentsIntroducedBy;
		public static readonly int DelimitedBy = ExtentMask | SyConstants.DelimitedBy;
		/// <summary>
		/// Two base values that differ only in bit 17 would give the same tag here. Keeping every
		/// SyConstants value below 0x00020000 keeps these tags unique and one-to-one with their
		/// bases.
		/// </summary>
		public static readonly int Encoding = ExtentMask | SyConstants.Encoding;
		public static readonly int EscapeCharacter = ExtentMask | SyConstants.EscapeCharacter;
		public static readonly int Escapes = ExtentMask | SyConstants.Escapes;
		public static readonly int Format = ExtentMask | SyConstants.Format;
		public static readonly int HexadecimalOnOff = ExtentMask | SyConstants.HexadecimalOnOff;
		public static readonly int Quote = ExtentMask | SyConstants.Quote;
		public static readonly int Quotes = ExtentMask | SyConstants.Quotes;
		public static readonly int RowDelimitedBy = ExtentMask | SyConstants.RowDelimitedBy;
		public static readonly int Skip = ExtentMask | SyConstants.Skip;
		public static readonly int Strip = ExtentMask | SyConstants.Strip;
		public static readonly int ContainsExpression = ExtentMask | SyConstants.ContainsExpression;
		public static readonly int DmlTableFactor = ExtentMask | SyConstants.DmlTableFactor;
		public static readonly int ForceIndex = ExtentMask | SyConstants.ForceIndex;
		public static readonly int KeyJoin = ExtentMask | SyConstants.KeyJoin;
		/// <summary>
		/// Every field uses the same expression, so adding a tag means adding a SyConstants member
		/// with the same name and then one more line of this form. A field here that names a
		/// missing SyConstants member will not compile.
		/// </summary>
		public static readonly int NoneTableVersionName = ExtentMask | SyConstants.NoneTableVersionName;
		public static readonly int OldFinalTableVersionName = ExtentMask | SyConstants.OldFinalTableVersionName;
		public static readonly int OpenStringTableFactor = ExtentMask | SyConstants.OpenStringTableFactor;
		public static readonly int ScanningOption = ExtentMask | SyConstants.ScanningOption;
		public static readonly int MessageClientDestination = ExtentMask | SyConstants.MessageClientDestination;
		public static readonly int MessageClientType = ExtentMask | SyConstants.MessageClientType;
		public static readonly int MessageConsoleDestination = ExtentMask | SyConstants.MessageConsoleDestination;
		public static readonly int MessageDebugOnly = ExtentMask | SyConstants.MessageDebugOnly;
		public static readonly int MessageDestination = ExtentMask | SyConstants.MessageDestination;
		public static readonly int MessageLogDestination = ExtentMask | SyConstants.MessageLogDestination;
		public static readonly int MessageStatement = ExtentMask | SyConstants.MessageStatement;
		public static readonly int CommentOnForeignKey = ExtentMask | SyConstants.CommentOnForeignKey;
		/// <summary>
		/// Because the result is stored as int, each SyConstants operand must be an integral value
		/// that converts implicitly to int. The OR then runs in 32-bit arithmetic.
		/// </summary>
		public static readonly int Delete = ExtentMask | SyConstants.Delete;
		public static readonly int FirstClause = ExtentMask | SyConstants.FirstClause;
		public static readonly int Into = ExtentMask | SyConstants.Into;
		public static readonly int SetTemporaryOptionStatement = ExtentMask | SyConstants.SetTemporaryOptionStatement;
		public static readonly int StartAt = ExtentMask | SyConstants.StartAt;
		public static readonly int Stat = ExtentMask | SyConstants.Stat;
		public static readonly int TopClause = ExtentMask | SyConstants.TopClause;
		/// <summary>
		/// BinaryOperator and Operator are two separate tags because they come from two separate
		/// SyConstants members. They are equal only if those base values are equal.
		/// </summary>
		public static readonly int BinaryOperator = ExtentMask | SyConstants.BinaryOperator;
		public static readonly int CurrentValueKeyword = ExtentMask | SyConstants.CurrentValueKeyword;
		public static readonly int FileValueKeyword = ExtentMask | SyConstants.FileValueKeyword;
		public static readonly int LockTypeKeyword = ExtentMask | SyConstants.LockTypeKeyword;
		public static readonly int MessageLogTypeKeyword = ExtentMask | SyConstants.MessageLogTypeKeyword;
		public static readonly int MessageTypeKeyword = ExtentMask | SyConstants.MessageTypeKeyword;
		public static readonly int ObjectNameKeyword = ExtentMask | SyConstants.ObjectNameKeyword;
		public static readonly int Operator = ExtentMask | SyConstants.Operator;
		public static readonly int PartitionSubpartitionKeyword = ExtentMask | SyConstants.PartitionSubpartitionKeyword;
		public static readonly int Punctuator = ExtentMask | SyConstants.Punctuator;
		public static readonly int StripModeKeyword = ExtentMask | SyConstants.StripModeKeyword;
		public static readonly int TextBcpKeyword = ExtentMask | SyConstants.TextBcpKeyword;
		public static readonly int TypeAliasKeyword = ExtentMask | SyConstants.TypeAliasKeyword;
		/// <summary>
		/// Keyword is one tag among the others, not a mask. A test such as (tag &amp; Keyword) != 0
		/// would also match any value that shares a bit with Keyword, at least ExtentMask itself,
		/// so test these tags with equality.
		/// </summary>
		public static readonly int Keyword = ExtentMask | SyConstants.Keyword;
		public static readonly int Atom = ExtentMask | SyConstants.Atom;
		public static readonly int TableVersionName = ExtentMask | SyConstants.TableVersionName;
		/// <summary>
		/// Field initializers run in textual order, but each one reads only ExtentMask and
		/// SyConstants. Moving or reordering these lines does not change any tag value.
		/// </summary>
		public static readonly int Compound = ExtentMask | SyConstants.Compound;
#endregion // All SyntaxNode Tags
	}
}
