/*
 * Assigns a fixed integer type id to each Sybase AST node kind, once as internal compile-time
 * constants and again as public static readonly fields holding the same numbers. The ids run from
 * 0 to 72 without gaps and are split into three ranges by marker constants that reuse the value of
 * the last member of a range: LastCompoundValue (55), _LastLeafValue (69) and _LastValue (72).
 * Node classes such as SyTopClause return these ids from AstType and from their builders' TypeId,
 * so two node kinds must never share a number.
 */
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Sybase.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class SyConstants
    {
        /// <summary>
        /// Being const, these values can be used as switch labels and attribute arguments inside
        /// this assembly. A marker shares its number with the last kind of its range, so a test
        /// such as id &lt;= LastCompoundValue holds for ids 0 to 55. Ids 56 to 69 lie above it up
        /// to _LastLeafValue, and 70 to 72 lie above that up to _LastValue. Adding a kind inside a
        /// range means moving that range's marker and renumbering everything after it in both
        /// lists.
        /// </summary>
        internal const int
         _ObjectName = 0,
         _AtLocation = 1,
         _CompositePartitioningScheme = 2,
         _Current = 3,
         _CurrentRemoteUser = 4,
         _CurrentTimestamp = 5,
         _HashPartitioningScheme = 6,
         _InDbSpace = 7,
         _IqUniqueConstraint = 8,
         _LastUser = 9,
         _Lock = 10,
         _PartitionBy = 11,
         _PartitionSubpartitionOption = 12,
         _PartitionElement = 13,
         _RangePartitionDeclaration = 14,
         _RangePartitioningScheme = 15,
         _RLV = 16,
         _WithTableOption = 17,
         _CreateVariable = 18,
         _DropVariable = 19,
         _ByteOrderMark = 20,
         _CommentsIntroducedBy = 21,
         _DelimitedBy = 22,
         _Encoding = 23,
         _EscapeCharacter = 24,
         _Escapes = 25,
         _Format = 26,
         _HexadecimalOnOff = 27,
         _Quote = 28,
         _Quotes = 29,
         _RowDelimitedBy = 30,
         _Skip = 31,
         _Strip = 32,
         _ContainsExpression = 33,
         _DmlTableFactor = 34,
         _ForceIndex = 35,
         _KeyJoin = 36,
         _NoneTableVersionName = 37,
         _OldFinalTableVersionName = 38,
         _OpenStringTableFactor = 39,
         _ScanningOption = 40,
         _MessageClientDestination = 41,
         _MessageClientType = 42,
         _MessageConsoleDestination = 43,
         _MessageDebugOnly = 44,
         _MessageDestination = 45,
         _MessageLogDestination = 46,
         _MessageStatement = 47,
         _CommentOnForeignKey = 48,
         _Delete = 49,
         _FirstClause = 50,
         _Into = 51,
         _SetTemporaryOptionStatement = 52,
         _StartAt = 53,
         _Stat = 54,
         _TopClause = 55,
         LastCompoundValue = 55,
         _BinaryOperator = 56,
         _CurrentValueKeyword = 57,
         _FileValueKeyword = 58,
         _LockTypeKeyword = 59,
         _MessageLogTypeKeyword = 60,
         _MessageTypeKeyword = 61,
         _ObjectNameKeyword = 62,
         _Operator = 63,
         _PartitionSubpartitionKeyword = 64,
         _Punctuator = 65,
         _StripModeKeyword = 66,
         _TextBcpKeyword = 67,
         _TypeAliasKeyword = 68,
         _Keyword = 69,
         _LastLeafValue = 69,
         _Atom = 70,
         _TableVersionName = 71,
         _Compound = 72,
         _LastValue = 72;
        /// <summary>
        /// Public mirror of the internal constants, with the same value for each name; the range
        /// markers are not mirrored. Because these fields are static readonly rather than const,
        /// other assemblies read each value at run time instead of copying it into their own code.
        /// Renumbering therefore takes effect there without recompiling them, but each value here
        /// must be kept equal to its internal twin by hand.
        /// </summary>
        public static readonly int ObjectName = 0;
        public static readonly int AtLocation = 1;
        public static readonly int CompositePartitioningScheme = 2;
        public static readonly int Current = 3;
        public static readonly int CurrentRemoteUser = 4;
        public static readonly int CurrentTimestamp = 5;
        public static readonly int HashPartitioningScheme = 6;
        public static readonly int InDbSpace = 7;
        public static readonly int IqUniqueConstraint = 8;
        public static readonly int LastUser = 9;
        public static readonly int Lock = 10;
        public static readonly int PartitionBy = 11;
        public static readonly int PartitionSubpartitionOption = 12;
        public static readonly int PartitionElement = 13;
        public static readonly int RangePartitionDeclaration = 14;
        public static readonly int RangePartitioningScheme = 15;
        public static readonly int RLV = 16;
        public static readonly int WithTableOption = 17;
        public static readonly int CreateVariable = 18;
        public static readonly int DropVariable = 19;
        public static readonly int ByteOrderMark = 20;
        public static readonly int CommentsIntroducedBy = 21;
        public static readonly int DelimitedBy = 22;
        public static readonly int Encoding = 23;
        public static readonly int EscapeCharacter = 24;
        public static readonly int Escapes = 25;
        public static readonly int Format = 26;
        public static readonly int HexadecimalOnOff = 27;
        public static readonly int Quote = 28;
        public static readonly int Quotes = 29;
        public static readonly int RowDelimitedBy = 30;
        public static readonly int Skip = 31;
        public static readonly int Strip = 32;
        public static readonly int ContainsExpression = 33;
        public static readonly int DmlTableFactor = 34;
        public static readonly int ForceIndex = 35;
        public static readonly int KeyJoin = 36;
        public static readonly int NoneTableVersionName = 37;
        public static readonly int OldFinalTableVersionName = 38;
        public static readonly int OpenStringTableFactor = 39;
        public static readonly int ScanningOption = 40;
        public static readonly int MessageClientDestination = 41;
        public static readonly int MessageClientType = 42;
        public static readonly int MessageConsoleDestination = 43;
        public static readonly int MessageDebugOnly = 44;
        public static readonly int MessageDestination = 45;
        public static readonly int MessageLogDestination = 46;
        public static readonly int MessageStatement = 47;
        public static readonly int CommentOnForeignKey = 48;
        public static readonly int Delete = 49;
        public static readonly int FirstClause = 50;
        public static readonly int Into = 51;
        public static readonly int SetTemporaryOptionStatement = 52;
        public static readonly int StartAt = 53;
        public static readonly int Stat = 54;
        /// <summary>
        /// Value 55 is read by SyTopClause.AstType and SyTopClause.Builder.TypeId, and it is the
        /// last id that still satisfies id &lt;= LastCompoundValue.
        /// </summary>
        public static readonly int TopClause = 55;
        /// <summary>
        /// Ids from here (56) up to Keyword (69) form the range closed by _LastLeafValue.
        /// </summary>
        public static readonly int BinaryOperator = 56;
        public static readonly int CurrentValueKeyword = 57;
        public static readonly int FileValueKeyword = 58;
        public static readonly int LockTypeKeyword = 59;
        public static readonly int MessageLogTypeKeyword = 60;
        public static readonly int MessageTypeKeyword = 61;
        public static readonly int ObjectNameKeyword = 62;
        public static readonly int Operator = 63;
        public static readonly int PartitionSubpartitionKeyword = 64;
        public static readonly int Punctuator = 65;
        public static readonly int StripModeKeyword = 66;
        public static readonly int TextBcpKeyword = 67;
        public static readonly int TypeAliasKeyword = 68;
        public static readonly int Keyword = 69;
        /// <summary>
        /// Atom, TableVersionName and Compound (70 to 72) make up the final range, closed by
        /// _LastValue.
        /// </summary>
        public static readonly int Atom = 70;
        public static readonly int TableVersionName = 71;
        public static readonly int Compound = 72;
    }
}
