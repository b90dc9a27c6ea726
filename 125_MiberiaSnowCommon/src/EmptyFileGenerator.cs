/*
 * Creates a zero-length file at a given path through an injected file system abstraction, and is
 * exported for MEF composition.
 */
using System;
using System.ComponentModel.Composition;
using System.IO.Abstractions;
namespace Miberia.Snow.Common
{
    [Export(typeof(IEmptyFileGenerator))]
    public class EmptyFileGenerator : IEmptyFileGenerator
    {
        private readonly IFileSystem fileSystem;
        [ImportingConstructor]
        public EmptyFileGenerator(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
        }

        public void GenerateEmptyFile(string outputFilePath)
        {
            // Disposing the returned stream right away closes the handle, so the file is left
            // empty and unlocked. An existing file is truncated.
            using var _ = fileSystem.File.Create(outputFilePath);
        }
    }
}
