using Zenletia.Common.AST;

namespace Miberia.Snow.Common.Tasks;

/// <summary>
/// Emits the pretty-printed form of converted sources; the two Invoke overloads write output, while
/// Render returns text and writes nothing.
/// </summary>
public interface IPrettyPrintInvoker
{
    void Invoke(IAstSource source);

    /// <summary>
    /// The file name is passed explicitly because a compound carries no file of its own here.
    /// </summary>
    void Invoke(ICompound source, string fileName);

    /// <summary>
    /// Renders the compound's AST into a string using the tool's pretty printer
    /// (Pure, or the QoT-based Snow renderer) without writing a file -- for assembling
    /// the eager Midway mapping at compilation (§2.3).
    /// </summary>
    string Render(ICompound source);
}
