/*
 * Holds an immutable set of supported type names and decides per node whether to comment it out.
 */
using Zenletia.Common.AST;
using System.Collections.Immutable;

namespace Miberia.Snow.Common;

public interface IUnsupportedTransformationHandler
{
    ImmutableHashSet<string> SupportedTypes { get; }
    bool ShouldBeCommentedOut(ICompound node);
}
