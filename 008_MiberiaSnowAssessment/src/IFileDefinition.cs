/*
 * Describes which files a language handles: its file languages and supported kinds, plus support
 * checks and extension lookups, each taking either a path or a parsed AST source.
 */
using Zenletia.Common.AST;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;

public interface IFileDefinition
{
    IEnumerable<IFileLanguage> FileLanguages { get; }
    IEnumerable<FileKind> SupportedFileKinds { get; }
    bool IsFileSupported(IAstSource source);
    bool IsFileSupported(string inputPath);
    FileExtensions GetFileExtension(string path);
    FileExtensions GetFileExtension(IAstSource source);
    string GetFileExtensionName(IAstSource source);
}
