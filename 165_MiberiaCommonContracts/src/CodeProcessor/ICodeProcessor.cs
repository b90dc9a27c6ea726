using Miberia.Common.Utils.LoggerUtils;

namespace Miberia.Common.Contracts.CodeProcessor;

/// <summary>
/// A code processor that is both the product (describes and validates the input) and its single
/// worker (executes it). Engines implement this and hosts drive it, in process or over a pipe.
/// Name and Logger exist on both halves; through this interface they mean the same thing.
/// </summary>
public interface ICodeProcessor : ICodeProcessorProduct, ICodeProcessorWorker
{
    new string Name => ((ICodeProcessorWorker)this).Name;

    /// <summary>
    /// Reads the worker's logger; setting it gives the logger to the worker and, when the product
    /// half does not already hold it, to the product too.
    /// </summary>
    new ILogger Logger
    {
        get => ((ICodeProcessorWorker)this).Logger;
        set
        {
            ((ICodeProcessorWorker)this).Logger = value;
            if (!ReferenceEquals(((ICodeProcessorProduct)this).Logger, value))
            {
                ((ICodeProcessorProduct)this).Logger = value;
            }
        }
    }
}
