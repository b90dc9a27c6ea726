using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

#pragma warning disable 1591

namespace Miberia.Cal.Sql.Ast
{
    /// <summary>
    /// Compound node types take 0 to LastCompoundValue, leaf types follow, and Compound comes last.
    /// Adding a constructor shifts every later number, and the range markers must be updated with
    /// it.
    /// </summary>
    [ExcludeFromCodeCoverage]
	public class CalConstants
	{
		// NOTE: Some names cannot be used as the produced enum names map the identifiers from
		// Language Description. Instead, we prefix all the names with '_' and add the names
		// with no underscore prefix as constants to allow usage as namespace-qualified names.

		// Language Constructors

		internal const int _ArrayDataType = 0;
		internal const int _Explain = 1;
		internal const int _JsonValueFunction = 2;
		internal const int _Stat = 3;

		/// <summary>
		/// Values at or below this mark are compound nodes, and the values after it are leaves.
		/// </summary>
		internal const int LastCompoundValue = _Stat;

		// Leaf Constructors

		internal const int _Keyword = 4;
		internal const int _Operator = 5;
		internal const int _Punctuator = 6;

		public static readonly int ArrayDataType = _ArrayDataType;
		public static readonly int Explain = _Explain;
		public static readonly int JsonValueFunction = _JsonValueFunction;
		public static readonly int Stat = _Stat;

		public static readonly int Keyword = _Keyword;
		public static readonly int Operator = _Operator;
		public static readonly int Punctuator = _Punctuator;

		/// <summary>
		/// Leaf types run from _LastLeafValue's predecessors up to this value. The value after it
		/// is Compound.
		/// </summary>
		internal const int _LastLeafValue = _Punctuator;

		internal const int _Compound = 7;
		public static readonly int Compound = _Compound;

		internal const int _LastValue = _Compound;
	}

	[ExcludeFromCodeCoverage]
	public class CalTaggedConstants
	{
		/// <summary>
		/// This flag bit is set on each type id. For example, Stat is 0x10000 | 3, which gives
		/// 0x10003 (65539).
		/// </summary>
		private const int ExtentMask = 0x10000;

		public static readonly int ArrayDataType = ExtentMask | CalConstants.ArrayDataType;
		public static readonly int Explain = ExtentMask | CalConstants.Explain;
		public static readonly int JsonValueFunction = ExtentMask | CalConstants.JsonValueFunction;
		public static readonly int Stat = ExtentMask | CalConstants.Stat;

		public static readonly int Keyword = ExtentMask | CalConstants.Keyword;
		public static readonly int Operator = ExtentMask | CalConstants.Operator;
		public static readonly int Punctuator = ExtentMask | CalConstants.Punctuator;

		public static readonly int Compound = ExtentMask | CalConstants.Compound;
	}
}
#pragma warning restore 1591
