// Replaces ICompositeAwareContext of the maker's framework (not in the first commit): the context of a
// walk whose plug-in delegates are composed from several MEF exports (121's IPyLoaderContext, 112's
// collector and replacer contexts implement it). The callers use no member of it.
namespace Zenletia.Common.Tools.Composition;

/// <summary>A context given to composed plug-in delegates.</summary>
public interface ICompositeAwareContext
{
}
