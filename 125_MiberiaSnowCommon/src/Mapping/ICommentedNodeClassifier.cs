/*
 * Classifies a node as a string, given the item, locator and parent start and end.
 */
using Zenletia.Common.AST;

namespace Miberia.Snow.Common.Mapping;

internal interface ICommentedNodeClassifier
{
    string Classify(
        ICompound node,
        IDecorable itemInstance,
        AstLocatorToken locator,
        int parentStart,
        int parentEnd);
}
