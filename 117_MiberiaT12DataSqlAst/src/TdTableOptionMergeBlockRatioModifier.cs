/*
 * Abstract base for the modifier that may come before MERGEBLOCKRATIO in a table option. It
 * implements IT12DataAst and ties itself to the T12Data language through Services. Each
 * constructor forwards to SqlCompound and then reads InitToken. The static constructor fills
 * InitToken from TdLanguageServices.InitToken, so TdLanguageServices has been touched before any
 * modifier instance finishes construction.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract class TdTableOptionMergeBlockRatioModifier : SqlCompound, Ast.IT12DataAst
    {
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTableOptionMergeBlockRatioModifier(int __filler)
            : base(0)
        {
            // The discarded read only touches the static field; its value is not used.
            _ = InitToken;
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTableOptionMergeBlockRatioModifier(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTableOptionMergeBlockRatioModifier(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTableOptionMergeBlockRatioModifier(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTableOptionMergeBlockRatioModifier(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;
		private static readonly Nil InitToken;
        static TdTableOptionMergeBlockRatioModifier()
        {
            InitToken = TdLanguageServices.InitToken;
        }
		public new const string NodeName = "TableOptionMergeBlockRatioModifier";
    }
}
