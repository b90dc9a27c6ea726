/*
 * Emits an AST source, or renders its bindable form as a string.
 */
using Zenletia.Common.AST;

namespace Miberia.Snow.Common.Interfaces;

public interface ISourceBindableEmitter
{
    void Emit(AstSource source);
    string RenderBindableSource(AstSource source);
}
