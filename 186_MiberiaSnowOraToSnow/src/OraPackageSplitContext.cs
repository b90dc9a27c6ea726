/*
 * Carries the state of one package split run: the item instance given at construction, the source
 * file name, and the package body information that the body identifier creates and the item
 * remover fills.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.OraToSnow
{
    public class OraPackageSplitContext : ReplaceContext
    {
        public OraPackageSplitContext(IDecorable itemInstance, Zenletia.Common.Tools.ExceptionHandler exceptionHandler = null) 
            : base(exceptionHandler)
        {
            ItemInstance = itemInstance;
        }

        public IDecorable ItemInstance { get; }

        public string SourceName { get; set; }

        public PackageBodyInformation PackageBodyInformation { get; set; }
    }
}
