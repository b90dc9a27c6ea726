/*
 * Holds one JSSwitchSection builder as local context state for generated switch code.
 */
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.T12ToSnow
{
    public struct CaseElseLocalContext
    {
        public JSSwitchSection.Builder SwitchSection { get; set; }
    }
}
