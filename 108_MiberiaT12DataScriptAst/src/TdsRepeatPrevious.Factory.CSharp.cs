/*
 * Builds a TdsRepeatPrevious node from an optional point, an Equals operator and an optional times
 * literal; CreateRepeatPrevious forwards the three values to the constructor.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

    public partial class TdsEmit : Emit
    {
        /// <summary>
        /// No keyword is created here. The Equals operator is present on every call, and times is
        /// wrapped by Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsRepeatPrevious RepeatPrevious(bool? point = null, TdsLiteral times = null, Comments comments = null)
        {
            return CreateRepeatPrevious((point ?? repeatPreviousPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Equals, comments), Option.New(times));
        }

        [ExcludeFromCodeCoverage]
        internal TdsRepeatPrevious CreateRepeatPrevious(Option<TdsOperator> point, TdsOperator equals, Option<TdsLiteral> times)
        {
            return new TdsRepeatPrevious(point, equals, times);
        }
    }
}
