/*
 * Decides from a path whether the file counts as a script file.
 */
namespace Miberia.Snow.Common.Interfaces;

public interface IScriptFileClassifier
{
    bool IsScriptFile(string path);
}
