/*
 * Holds one IBuilderSlot as a settable property.
 */
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.T12ToSnow
{
    public struct SignalContextStruct
    {
        public IBuilderSlot Target { get; set; }
    }
}
