/*
 * Builds a node holding only the dialect's CLUSTERED keyword; the keyword is created through
 * Instance.Keyword with the caller's comments and passed to the constructor by CreateClustered.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvClustered Clustered(Comments comments = default)
        {
            return CreateClustered
            (
                clustered: Instance.Keyword(Ast.Keyword.Clustered, comments)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvClustered CreateClustered(HvKeyword clustered)
        {
            return new HvClustered(clustered);
        }
    }
}
