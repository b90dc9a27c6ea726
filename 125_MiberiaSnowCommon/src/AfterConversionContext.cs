using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.Common;

/// <summary>
/// Represents the context for the visitor that is executed after conversion has ended.
/// </summary>
public class AfterConversionContext : ReplaceContext
{
    public AfterConversionContext(
        IDecorable itemInstance,
        ExceptionHandler exceptionHandler = null) :
        base(exceptionHandler)
    {
        ItemInstance = itemInstance;
    }

    /// <summary>
    /// This is the decorated item, used to look up and store per-file decorations after conversion.
    /// </summary>
    public IDecorable ItemInstance { get; }
    public string SourceName { get; set; }
}
