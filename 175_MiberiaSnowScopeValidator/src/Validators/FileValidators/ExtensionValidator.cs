/*
 * Hands the extension check entirely to the language's file definition.
 */
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.ScopeValidator.Validators.FileValidators;

public class ExtensionValidator : IFileValidator
{
    public bool IsValidFileExtension(string filePath, IFileDefinition fileDefinition) =>
        fileDefinition.IsFileSupported(filePath);
}
