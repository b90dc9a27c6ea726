/*
 * Builds a TdsRepeatStop node from an optional point, an optional Set keyword, the RepeatStop
 * keyword and an optional OnOrOff keyword. RepeatStop resolves the flags, and CreateRepeatStop
 * forwards the four tokens in that order.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

    public partial class TdsEmit : Emit
    {
        /// <summary>
        /// A null flag uses its default field. For example, RepeatStop(set: true) emits the Set and
        /// RepeatStop keywords, each given the same comments object, and takes point and onOrOff
        /// from repeatStopPointDefaultValue and repeatStopOnOrOffDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsRepeatStop RepeatStop(bool? point = null, bool? set = null, bool? onOrOff = null, Comments comments = null)
        {
            return CreateRepeatStop((point ?? repeatStopPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, (set ?? repeatStopSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.RepeatStop, comments), (onOrOff ?? repeatStopOnOrOffDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Option<TdsKeyword>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal TdsRepeatStop CreateRepeatStop(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword repeatStop, Option<TdsKeyword> onOrOff)
        {
            return new TdsRepeatStop(point, set, repeatStop, onOrOff);
        }
    }
}
