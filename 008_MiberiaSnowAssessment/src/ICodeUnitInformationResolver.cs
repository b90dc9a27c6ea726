using Zenletia.Common.AST;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Contract every dialect fills in to name, type and order top-level code units.
/// </summary>
public interface ICodeUnitInformationResolver
{
    /// <summary>
    /// This must return the aproppiate category for the correspondig TopLevelObject estimated for using
    /// the given node and itemInstance.
    /// </summary>
    /// <param name="node"></param>
    /// <param name="itemInstance"></param>
    /// <returns></returns>
    string GetCodeUnitCategory(ICompound node, IDecorable itemInstance);
    /// <summary>
    /// This must return the object type corresponding to the given node.
    /// </summary>
    /// <param name="node"></param>
    /// <param name="ctx"></param>
    /// <returns></returns>
    string GetCodeUnitType(ICompound node, ISnowReportContext ctx);
    /// <summary>
    /// This must build the name of the top level object using the given node and context.
    /// The name corresponds to how the object can be read in the report outputs
    /// </summary>
    /// <param name="node"></param>
    /// <param name="ctx"></param>
    /// <returns></returns>
    string GetCodeUnitName(ICompound node, ISnowReportContext ctx);
    /// <summary>
    /// This must return the corresponding type of the top level object using the given node.
    /// In case the node is not a top level object, an UNKOWN type must be returned.
    /// </summary>
    /// <param name="node"></param>
    /// <param name="ctx"></param>
    /// <returns> The top level type of the given node.</returns>
    TopLevelType GetTopLevelObjectType(ICompound node, ISnowReportContext ctx);
    /// <summary>
    /// Returns the deployment order that must be calculated using node attributes.
    /// </summary>
    /// <param name="node"></param>
    /// <param name="itemInstance"></param>
    /// <returns></returns>
    string GetDeploymentOrder(ICompound node, IDecorable itemInstance);
}
