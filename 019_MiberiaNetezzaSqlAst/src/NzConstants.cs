/*
 * Assigns the integer type ids for Netezza AST nodes: 0–13 for the statement and clause kinds,
 * 14–17 for the leaf kinds, and 18 for a generic compound. NzStat returns NzConstants.Stat both as
 * its AstType and as its builder's TypeId, and NzTaggedConstants derives its tagged ids from these
 * values.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.Netezza.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class NzConstants
    {
        /// <summary>
        /// The internal const values are compile-time constants, so code in this assembly can use
        /// them in switch case labels. The public static readonly mirrors below are read at run
        /// time, so outside code cannot use them as case labels.
        /// </summary>
        internal const int _DataVersionRetentionTime = 0;
        internal const int _DistributeOn = 1;
        internal const int _DistributeOnHash = 2;
        internal const int _DistributeOnRandom = 3;
        internal const int _ExternalTableOnClause = 4;
        internal const int _ExternalTableOptions = 5;
        internal const int _ExternalTableSameas = 6;
        internal const int _OrganizeOn = 7;
        internal const int _OrganizeOnColumn = 8;
        internal const int _OrganizeOnNone = 9;
        internal const int _RowSecurity = 10;
        internal const int _DoubleDotIdentifier = 11;
        internal const int _SetCatalogStatement = 12;
        internal const int _Stat = 13;
        /// <summary>
        /// Equals _Stat, the highest id in the 0–13 group, and must change with any id added to or
        /// removed from that group.
        /// </summary>
        internal const int LastCompoundValue = 13;
        internal const int _Operator = 14;
        internal const int _Punctuator = 15;
        internal const int _TypeAliasKeyword = 16;
        internal const int _Keyword = 17;
        /// <summary>
        /// Upper bound of the 14–17 group, equal to _Keyword; an id added after it shifts _Compound
        /// and _LastValue.
        /// </summary>
        internal const int _LastLeafValue = 17;
        internal const int _Compound = 18;
        /// <summary>
        /// Highest id overall, equal to _Compound, so every valid id lies in 0–18.
        /// </summary>
        internal const int _LastValue = 18;
        public static readonly int DataVersionRetentionTime = _DataVersionRetentionTime;
        public static readonly int DistributeOn = _DistributeOn;
        public static readonly int DistributeOnHash = _DistributeOnHash;
        public static readonly int DistributeOnRandom = _DistributeOnRandom;
        public static readonly int ExternalTableOnClause = _ExternalTableOnClause;
        public static readonly int ExternalTableOptions = _ExternalTableOptions;
        public static readonly int ExternalTableSameas = _ExternalTableSameas;
        public static readonly int OrganizeOn = _OrganizeOn;
        public static readonly int OrganizeOnColumn = _OrganizeOnColumn;
        public static readonly int OrganizeOnNone = _OrganizeOnNone;
        public static readonly int RowSecurity = _RowSecurity;
        public static readonly int DoubleDotIdentifier = _DoubleDotIdentifier;
        public static readonly int SetCatalogStatement = _SetCatalogStatement;
        public static readonly int Stat = _Stat;
        public static readonly int Operator = _Operator;
        public static readonly int Punctuator = _Punctuator;
        public static readonly int TypeAliasKeyword = _TypeAliasKeyword;
        public static readonly int Keyword = _Keyword;
        public static readonly int Compound = _Compound;
    }
}
