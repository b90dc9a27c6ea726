/*
 * Abstract base for expression nodes. It adds no members and only forwards each constructor form
 * to TdsCompound, so the binary operation, literal expression and value-list nodes share one base
 * type.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    public abstract class TdsExpr : TdsCompound
    {

        public const string NodeName = "Expr";

        /// <summary>
        /// Member-only form: the int parameter is ignored, and the base always receives 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsExpr(int __filler)
        : base(0) { }

        #region API for Analyzer and Emitter
                    [ExcludeFromCodeCoverage]
        protected TdsExpr(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }
        #endregion API for Analyzer and Emitter

        #region API for Parser
                [ExcludeFromCodeCoverage]
        protected TdsExpr(Sequence<PlainAtom> text)
        : base(text)        {
                    }

        [ExcludeFromCodeCoverage]
        protected TdsExpr(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }
        #endregion API for Parser

        #region API for serialization
        [ExcludeFromCodeCoverage]
        protected TdsExpr(PlainAtom node)
        : base(node)
        {
        }
        #endregion API for serialization

        }
}
