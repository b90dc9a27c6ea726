/*
 * Builds a second set of node ids by setting the ExtentMask bit on each NzConstants value, so
 * tagged ids never equal untagged ones. The fields are static readonly and are computed from the
 * public NzConstants fields when this class is first initialized, which means they cannot serve as
 * case labels.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.Netezza.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class NzTaggedConstants
    {
        /// <summary>
        /// 0x20000 is 131072, bit 17. Every NzConstants id is at most 18, well below this bit, so
        /// the OR adds the mask without changing the id. For example, Stat 13 becomes 0x2000D
        /// (131085), and masking that with 0x1FFFF gives back 13.
        /// </summary>
        private const int ExtentMask = 0x20000;
        public static readonly int DataVersionRetentionTime = ExtentMask | NzConstants.DataVersionRetentionTime;
        public static readonly int DistributeOn = ExtentMask | NzConstants.DistributeOn;
        public static readonly int DistributeOnHash = ExtentMask | NzConstants.DistributeOnHash;
        public static readonly int DistributeOnRandom = ExtentMask | NzConstants.DistributeOnRandom;
        public static readonly int ExternalTableOnClause = ExtentMask | NzConstants.ExternalTableOnClause;
        public static readonly int ExternalTableOptions = ExtentMask | NzConstants.ExternalTableOptions;
        public static readonly int ExternalTableSameas = ExtentMask | NzConstants.ExternalTableSameas;
        public static readonly int OrganizeOn = ExtentMask | NzConstants.OrganizeOn;
        public static readonly int OrganizeOnColumn = ExtentMask | NzConstants.OrganizeOnColumn;
        public static readonly int OrganizeOnNone = ExtentMask | NzConstants.OrganizeOnNone;
        public static readonly int RowSecurity = ExtentMask | NzConstants.RowSecurity;
        public static readonly int DoubleDotIdentifier = ExtentMask | NzConstants.DoubleDotIdentifier;
        public static readonly int SetCatalogStatement = ExtentMask | NzConstants.SetCatalogStatement;
        public static readonly int Stat = ExtentMask | NzConstants.Stat;
        public static readonly int Operator = ExtentMask | NzConstants.Operator;
        public static readonly int Punctuator = ExtentMask | NzConstants.Punctuator;
        public static readonly int TypeAliasKeyword = ExtentMask | NzConstants.TypeAliasKeyword;
        public static readonly int Keyword = ExtentMask | NzConstants.Keyword;
        /// <summary>
        /// Compound 18 gives 0x20012 (131090), the highest tagged value in this class.
        /// </summary>
        public static readonly int Compound = ExtentMask | NzConstants.Compound;
    }
}
