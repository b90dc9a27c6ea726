using Miberia.Common.Contracts.CodeProcessor;
namespace Miberia.Common.Controller.Interfaces;

/// <summary>
/// Supplies the code processor handed to the controller.
/// </summary>
public interface ICodeProcessorLoader
{
    /// <summary>
    /// Loads the code processor to be submitted to Controller subsystem.
    /// </summary>
    ICodeProcessor LoadCodeProcessor();
}
