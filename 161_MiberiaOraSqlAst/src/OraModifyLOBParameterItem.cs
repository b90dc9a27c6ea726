/*
 * Serves as the abstract base for the items held in OraModifyLOBParameters.Parameters. It declares
 * the node name and constructors that pass straight through to OraCompound.
 */
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraModifyLOBParameterItem : OraCompound
    {
        public const string NodeName = "ModifyLOBParameterItem";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModifyLOBParameterItem(int __filler) : base(0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModifyLOBParameterItem(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModifyLOBParameterItem(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModifyLOBParameterItem(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModifyLOBParameterItem(PlainAtom node)
          : base(node)
        {
        }
    }
}
