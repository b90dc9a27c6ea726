/*
 * Builds a TdsRecordMode node from an optional point, an optional Set keyword, the RecordMode
 * keyword and an optional OnOrOff keyword. RecordMode resolves three bool? flags, and
 * CreateRecordMode forwards the four tokens.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

    public partial class TdsEmit : Emit
    {
        /// <summary>
        /// There is no value slot, so the node holds only tokens. onOrOff decides whether the
        /// OnOrOff keyword is present and falls back to recordModeOnOrOffDefaultValue when null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsRecordMode RecordMode(bool? point = null, bool? set = null, bool? onOrOff = null, Comments comments = null)
        {
            return CreateRecordMode((point ?? recordModePointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, (set ?? recordModeSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.RecordMode, comments), (onOrOff ?? recordModeOnOrOffDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Option<TdsKeyword>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal TdsRecordMode CreateRecordMode(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword recordMode, Option<TdsKeyword> onOrOff)
        {
            return new TdsRecordMode(point, set, recordMode, onOrOff);
        }
    }
}
