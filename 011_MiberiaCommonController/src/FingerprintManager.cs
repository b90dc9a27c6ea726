using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Controller.Interfaces;
using Miberia.Fingerprint;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Miberia.Common.Controller
{
    /// <summary>
    /// The code fingerprint will be used to create a license and to validate when running the code.
    /// </summary>
    public class FingerprintManager : IFingerprintManager
    {
        private const string SnowConvertProjectExtension = ".snowct";
        private const string SparkSnowConvertProjectExtension = ".snowma";
        private const string DsStoreExtension = ".DS_Store";

        /// <summary>
        /// Creates the fingerprint from code descriptor.
        /// </summary>
        /// <param name="inputPath">The input path.</param>
        /// <param name="codeDescriptor">The code descriptor.</param>
        public Miberia.Fingerprint.Fingerprint CreateFingerprintFromCodeDescriptor(string inputPath, CodeDescriptor codeDescriptor)
        {
            // A fingerprint has one profile per project; each profile lists the file paths
            // relative to the input folder together with their sizes in bytes.
            var fingerprint = new Miberia.Fingerprint.Fingerprint();

            foreach (var projectDescriptor in codeDescriptor.ProjectDescriptors)
            {
                var files = new List<Tuple<string, double>>();

                foreach (var file in projectDescriptor.FileDescriptors)
                {
                    if (ShouldIgnoreFile(file))
                    {
                        continue;
                    }

                    // File sizes are read from disk when the fingerprint is built, so a missing
                    // file throws here; a size of 1024 bytes is stored as 1024.0.
                    var info = new FileInfo(file.Path);
                    // Using relative, forward-slash paths makes the fingerprint the same whether
                    // the input lives in a different folder or on a different OS.
                    var relativePath = NormalizeFilePath(inputPath, file.Path);
                    files.Add(Tuple.Create(relativePath, (double)info.Length));
                }

                fingerprint.AddProfile(new Profile(projectDescriptor.Name, files));
            }

            return fingerprint;
        }

        /// <summary>
        /// Checks if the file should be ignored.
        /// Either due to additional information like project or metadata,
        /// or due to the complexity of obfuscating special formats.
        /// </summary>
        /// <param name="fileDescriptor">file descriptor</param>
        private static bool ShouldIgnoreFile(FileDescriptor fileDescriptor)
        {
            // The suffix checks use EndsWith without a comparison argument, so they follow the
            // current culture and are case-sensitive.
            return fileDescriptor.Name.EndsWith(SnowConvertProjectExtension) ||
            fileDescriptor.Name.EndsWith(SparkSnowConvertProjectExtension) ||
            fileDescriptor.Name.EndsWith(DsStoreExtension);
        }

        private static string NormalizeFilePath(string inputPath, [NotNull] string filePath)
        {
            // For example, input "/in" and file "/in/a/b.sql" give "a/b.sql"; on Windows,
            // backslashes are turned into forward slashes.
            return Path.GetRelativePath(inputPath, filePath).Replace('\\', '/');
        }
    }
}
