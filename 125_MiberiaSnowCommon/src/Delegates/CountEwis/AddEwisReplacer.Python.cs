// The Python test of AddEwisReplacer (its `result is Miberia.Python.AST.IPy` checks, moved here unchanged as a
// partial method so that the rest of the class builds while 076_MiberiaPythonAST does not).
// Needs 076_MiberiaPythonAST (IPy).
using Zenletia.Common.AST;

namespace Miberia.Snow.Common.Delegates.CountEwis
{
    public partial class AddEwisReplacer
    {
        static partial void IsPythonNode(ICompound node, ref bool isPython)
        {
            isPython = node is Miberia.Python.AST.IPy;
        }
    }
}
