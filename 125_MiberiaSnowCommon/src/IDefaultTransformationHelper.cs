using Zenletia.Common.AST;

namespace Miberia.Snow.Common;

public interface IDefaultTransformationHelper
{
    /// <summary>
    /// The overload without a dialect checks against whatever default rule the implementation
    /// applies.
    /// </summary>
    bool NodeIsFunctionalEquivalent(Compound node);
    bool NodeIsFunctionalEquivalent(Compound node, string dialect);
    /// <summary>
    /// Returns the node to put in place of the original one.
    /// </summary>
    Compound ReplaceNode(Compound node, ToSnowContext ctx);

    /// <summary>
    /// Produces default specification needed for source transformation to take place
    /// </summary>
    void EnterNode(Compound node, ToSnowContext ctx);
}
