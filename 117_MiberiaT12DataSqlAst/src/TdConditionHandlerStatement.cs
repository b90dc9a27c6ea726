/*
 * An abstract statement base that TdHandlerMultipleStatements derives from. It only forwards each
 * constructor form to TdCompound and ties its nodes to TdLanguageServices.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract class TdConditionHandlerStatement : TdCompound, ISqlStatement
    {
        public const string NodeName = "ConditionHandlerStatement";
		/// <summary>
		/// Set once by the static constructor from TdLanguageServices.InitToken.
		/// </summary>
		private static readonly Nil InitToken;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdConditionHandlerStatement(int __filler)
			: base(0)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdConditionHandlerStatement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdConditionHandlerStatement(Sequence<PlainAtom> text)
			: base(text)
		{ }

		/// <summary>
		/// Forms the error variant: isError is always true here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdConditionHandlerStatement(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdConditionHandlerStatement(PlainAtom node)
			: base(node)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services => TdLanguageServices.Instance;

        static TdConditionHandlerStatement()
        {
            InitToken = TdLanguageServices.InitToken;
        }
    }
}
