/*
 * Builds an ENABLE option holding only the dialect ENABLE keyword, which is created with the
 * caller's comments and passed to the constructor by CreateEnableOption.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvEnableOption EnableOption(Comments comments = default)
        {
            return CreateEnableOption
            (
                enable: Instance.Keyword(Ast.Keyword.Enable, comments)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvEnableOption CreateEnableOption(HvKeyword enable)
        {
            return new HvEnableOption(enable);
        }
    }
}
