/*
 * Carries the item being rewritten and its name through the source-bindable replacer walk; the
 * emitter sets both before running the walker.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.Common.Replacers.Renaming;

public class SourceBindableContext : ReplaceContext
{
    public SourceBindableContext(
        IDecorable itemInstance,
        ExceptionHandler? exceptionHandler = null)
        : base(exceptionHandler)
    {
        ItemInstance = itemInstance;
    }

    public IDecorable ItemInstance { get; }

    // Name of the source item being rewritten.
    public string? SourceName { get; set; }
}
