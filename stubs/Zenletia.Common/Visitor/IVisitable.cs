// Replaces Zenletia.Common.Visitor.IVisitable<T> of the maker's framework (not in the first commit): the
// mark of the nodes a visitor walks (ICompound is an IVisitable<IAst>).
namespace Zenletia.Common.Visitor;

/// <summary>A node that visitors of <typeparamref name="T"/> nodes walk.</summary>
public interface IVisitable<out T>
{
}
