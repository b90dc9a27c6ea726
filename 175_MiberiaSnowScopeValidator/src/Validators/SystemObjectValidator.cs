/*
 * Thin wrapper over an InvalidSystemObjects list that must be loaded for a language before either
 * check runs. Until then the field is null and both checks throw.
 */
using Miberia.Snow.Common;
using Miberia.Snow.ScopeValidator.SystemObjectsUtils;

namespace Miberia.Snow.ScopeValidator.Validators;

public class SystemObjectValidator : IFileValidator
{
    private InvalidSystemObjects invalidSystemObjects;
    public bool IsInvalidSystemObjectFile(string filePath) => invalidSystemObjects.IsInvalidSystemObjectFile(filePath);

    public bool IsInvalidSystemObjectDirectory(string directoryPath) => invalidSystemObjects.IsInvalidSystemObjectDirectory(directoryPath);

    public void LoadInvalidSystemObjects(string language) => invalidSystemObjects = new InvalidSystemObjects(language);
}
