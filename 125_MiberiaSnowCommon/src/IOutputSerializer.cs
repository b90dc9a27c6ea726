/*
 * Serializes an AST source, a compound statement or prerendered text to a named output file; the
 * extension defaults to empty.
 */
using Zenletia.Common.AST;

namespace Miberia.Snow.Common;

public interface IOutputSerializer
{
    void Serialize(IAstSource source);
    void Serialize();
    void Serialize(string sourceName, ICompound statement, string outputFileName, string extension = "");
    void Serialize(string sourceName, string prerendered, string outputFileName, string extension = "");
}
