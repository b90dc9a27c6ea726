/*
 * Builds a common-sequence node. The public method turns the keyword enum value and comments into
 * a keyword node through Instance, and the internal method passes that node to the constructor.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        [ExcludeFromCodeCoverage]
        public OraCommonSequence CommonSequence(CommonSequenceKeyword keyword, Comments comments = default)
            => CreateCommonSequence(Instance.CommonSequenceKeyword(keyword, comments));
        [ExcludeFromCodeCoverage]
        internal OraCommonSequence CreateCommonSequence(OraCommonSequenceKeyword keyword)
            => new OraCommonSequence(keyword);
    }
}
