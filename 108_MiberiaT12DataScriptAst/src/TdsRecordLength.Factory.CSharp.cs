/*
 * Builds a TdsRecordLength node from an optional point, an optional Set keyword, the RecordLength
 * keyword, an optional operator and an optional Defaults keyword. RecordLength creates these
 * tokens, and CreateRecordLength forwards them in that order.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

    public partial class TdsEmit : Emit
    {
        /// <summary>
        /// Unlike the bool? flags, equalsSign has no default field: null yields an empty option,
        /// and any Operator value, not only Equals, becomes the token. For example,
        /// RecordLength(equalsSign: Operator.Equals) emits an Equals operator, while defaults still
        /// falls back to recordLengthDefaultsDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsRecordLength RecordLength(bool? point = null, bool? set = null, Operator? equalsSign = null, bool? defaults = null, Comments comments = null)
        {
            return CreateRecordLength((point ?? recordLengthPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, (set ?? recordLengthSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.RecordLength, comments), !(equalsSign != null) ? Option<TdsOperator>.Empty : (Option<TdsOperator>)Instance.Operator(equalsSign.Value, comments), (defaults ?? recordLengthDefaultsDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Defaults, comments) : Option<TdsKeyword>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal TdsRecordLength CreateRecordLength(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword recordLength, Option<TdsOperator> equalsSign, Option<TdsKeyword> defaults)
        {
            return new TdsRecordLength(point, set, recordLength, equalsSign, defaults);
        }
    }
}
