/*
 * Abstract base shared by TdExpr and TdNameAsterisk, so either node can stand where one of the two
 * is expected.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;


using Generated = Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract class TdExprOrNameAsterisk : TdCompound
    {
        public const string NodeName = "ExprOrNameAsterisk";

		/// <summary>
		/// Each constructor only forwards to TdCompound; the filler value is ignored and 0 is
		/// passed on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdExprOrNameAsterisk(int __filler) : base(0)
		{
		}

        [ExcludeFromCodeCoverage]
        protected TdExprOrNameAsterisk(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected TdExprOrNameAsterisk(Sequence<PlainAtom> text) : base(text) {}

        [ExcludeFromCodeCoverage]
        protected TdExprOrNameAsterisk(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected TdExprOrNameAsterisk(PlainAtom node) : base(node) {}
    }
}
