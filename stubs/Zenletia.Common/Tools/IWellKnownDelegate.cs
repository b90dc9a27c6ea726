// Replaces Zenletia.Common.Tools.IWellKnownDelegate of the maker's framework (not in the first commit).
namespace Zenletia.Common.Tools;

/// <summary>
/// A delegate bound to one node type (<see cref="Delegator"/>): serializers of node and token classes,
/// resolvers that <see cref="AstDelegateProvider{TDelegate,TContext}"/> finds by node type.
/// </summary>
public interface IWellKnownDelegate
{
    /// <summary>The node type the delegate handles.</summary>
    Type Delegator { get; }
}
