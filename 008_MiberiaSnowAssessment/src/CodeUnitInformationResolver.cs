using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Snow.Assessment;

public interface ICodeUnitInformationResolver
{
    /// <summary>
    /// Defines the category for the node
    /// </summary>
    string GetCodeUnitCategory(ICompound node, IDecorable itemInstance);

    /// <summary>
    /// Gets the type of the node: VIEW, FUNCTION, FUNCTION SIGNATURE...
    /// </summary>
    string GetCodeUnitType(ICompound node, ISnowReportContext ctx);

    /// <summary>
    /// Gets the name of the current node
    /// </summary>
    string GetCodeUnitName(ICompound node, ISnowReportContext ctx);

    /// <summary>
    /// Gets the top level type (grandparent) of the current node
    /// </summary>
    TopLevelType GetTopLevelObjectType(ICompound node, ISnowReportContext ctx);

    /// <summary>
    /// Gets the order in which the current code unit should be deployed
    /// </summary>
    /// <param name="node">The node evaluated</param>
    /// <param name="itemInstance">The top level (grandparent) node</param>
    string GetDeploymentOrder(ICompound node, IDecorable itemInstance);
}
