/*
 * Builds the per-language setup the code processor needs: the file extensions it accepts, the
 * progress descriptors it reports through, the descriptors of the files found under an input path,
 * and the log writer. Each language switch compares the configured source language ignoring case.
 * An unrecognized language falls back to a minimal result: only the configuration file name, or
 * the plain FileDefinition.
 */
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Common.Utils.Progress;
using Miberia.Snow.Assessment;
using Miberia.Snow.DrToSnow;
using Miberia.Snow.HvToSnow;
using Miberia.Snow.T12ToSnow;
using System;
using System.Collections.Generic;
using System.IO;

namespace ParameterValidation
{
    /// <summary>
    /// Class used to initialize the code processor.
    /// </summary>
    public partial class SnowCodeProcessor
    {
        /// <summary>
        /// Always starts with the configuration file name and then adds the matched language's
        /// extensions. For a null or unmatched language, string.Equals is false in every branch, so
        /// the list holds that one entry. The constructor calls this once and caches the result in
        /// _supportedExtensions.
        /// </summary>
        private IEnumerable<string> GetSupportedExtensionsForCodeBase(string sourceLanguage)
        {
            var extensions = new List<string>()
            {
                ValidationStrings.ConfigurationFileName()
            };
            if (string.Equals(sourceLanguage, ValidationStrings.TeradataSourceLanguage(), StringComparison.OrdinalIgnoreCase))
            {
                extensions.Add(ValidationStrings.TeradataDdlFileExtension());
                extensions.Add(ValidationStrings.BteqFileExtension());
                extensions.Add(ValidationStrings.ShellFileExtension());
                extensions.Add(ValidationStrings.PythonFileExtension());
                extensions.Add(ValidationStrings.FastloadFileExtension());
                extensions.Add(ValidationStrings.MloadFileExtension());
                extensions.Add(ValidationStrings.TptFileExtension());
                extensions.Add(ValidationStrings.BatFileExtension());
                extensions.Add(ValidationStrings.CmdFileExtension());
                extensions.Add(ValidationStrings.CshFileExtension());
                extensions.Add(ValidationStrings.KshFileExtension());
                extensions.Add(ValidationStrings.ZshFileExtension());
            }
            else if (string.Equals(sourceLanguage, ValidationStrings.HiveSourceLanguage(), StringComparison.OrdinalIgnoreCase))
            {
                extensions.Add(ValidationStrings.HqlFileExtension());
            }
            else if (string.Equals(sourceLanguage, ValidationStrings.DruidLanguage(), StringComparison.OrdinalIgnoreCase))
            {
                extensions.Add(ValidationStrings.YmlExtension());
            }

            return extensions;
        }

        /// <summary>
        /// Initilialize the code processor progress Descriptors.
        /// </summary>
        private void InitializeProgressDescriptors()
        {
            // Creates each step descriptor, then groups five of them, each weighted 2.5, into the
            // compound descriptor exposed as ProgressDescriptor. The scope validation descriptor
            // stays outside the group and is reported on its own through
            // ScopeValidationProgressDescriptor.
            referenceLoadingProgressDescriptor = new SingleProgressDescriptor(
                ValidationStrings.ReferenceLoadingProgressText());
            filesEnumProgressDescriptor = new SingleProgressDescriptor(ValidationStrings.FileEnumerationProgressText());
            conversionMappingsProgressDescriptor = new SingleProgressDescriptor(ValidationStrings.ConversionMappingsProgressText());
            conversionProgressDescriptor = new SingleProgressDescriptor(
                ValidationStrings.FunctionalEquivalenceProgressText());
            scopeValidationProgressDescriptor = new SingleProgressDescriptor(ValidationStrings.ScopeValidationProgressText());
            utilityProgressDescriptor = new SingleProgressDescriptor(ValidationStrings.UtilityFilesProgressText());
            // Execute hands these same five descriptors to TaskManager in this same order.
            var subDescriptors = new[] {
                new SubProgressDescriptor(2.5F, referenceLoadingProgressDescriptor),
                new SubProgressDescriptor(2.5F, filesEnumProgressDescriptor),
                new SubProgressDescriptor(2.5F, conversionMappingsProgressDescriptor),
                new SubProgressDescriptor(2.5F, conversionProgressDescriptor),
                new SubProgressDescriptor(2.5F, utilityProgressDescriptor)
            };
            conversionLongProgressDescriptor = new CompoundProgressDescriptor(ValidationStrings.ConversionProgressText(), subDescriptors);
        }

        /// <summary>
        /// Picks the file definition for the configured language (Teradata, Hive or Druid, else the
        /// plain FileDefinition) and lets FileEnumerator walk the path and all its subdirectories
        /// with it. Each enumerated file's name, path, line count and size is copied into a
        /// contract FileDescriptor. _snowConfiguration must be set, because SourceLanguage is read
        /// from it directly.
        /// </summary>
        private List<Miberia.Common.Contracts.CodeProcessor.FileDescriptor> GetFiles(string path)
        {
            var files = new List<Miberia.Common.Contracts.CodeProcessor.FileDescriptor>();
            var language = _snowConfiguration.SourceLanguage;
            FileDefinition sourceLanguageFileDefinition =
                string.Equals(_snowConfiguration.SourceLanguage, ValidationStrings.TeradataLanguage(), StringComparison.OrdinalIgnoreCase) ?
                    new TeradataFileDefinition() :
                string.Equals(_snowConfiguration.SourceLanguage, ValidationStrings.HiveLanguage(), StringComparison.OrdinalIgnoreCase) ?
                    new HiveFileDefinition() :
                string.Equals(_snowConfiguration.SourceLanguage, ValidationStrings.DruidLanguage(), StringComparison.OrdinalIgnoreCase) ?
                    new DruidFileDefinition() :
                        new FileDefinition();
            var snowFiles = new FileEnumerator(sourceLanguageFileDefinition, path).EnumerateFiles(SearchOption.AllDirectories);
            foreach (var file in snowFiles)
            {
                files.Add(new Miberia.Common.Contracts.CodeProcessor.FileDescriptor(
                   file.FileName,
                   file.Path,
                   file.TotalLines,
                   file.Size));
            }
            return files;
        }

        /// <summary>
        /// Gets the set of file types handled for the source language.
        /// </summary>
        /// <returns>Set of file types.</returns>
        private ISet<string> GetFileTypeDictionary()
        {
            // Each extension is paired with a file type, but only the keys leave the method, as a
            // set, so the type values never reach the caller. Dictionary.Add throws on a repeated
            // key, so the extensions added for a language must differ from each other and from the
            // configuration file name.
            var allowedExtensions = new Dictionary<string, string>()
            {
                { ValidationStrings.ConfigurationFileName() , ValidationStrings.SnowConfigurationFileType()}
            };
            // Teradata maps BTEQ and DDL files to the configuration file type, and maps its shell,
            // script, batch and loader extensions to the utility type.
            if (_snowConfiguration.SourceLanguage.Equals(ValidationStrings.TeradataLanguage(), StringComparison.OrdinalIgnoreCase))
            {
                allowedExtensions.Add(ValidationStrings.BteqFileExtension(), ValidationStrings.SnowConfigurationFileType());
                allowedExtensions.Add(ValidationStrings.TeradataDdlFileExtension(), ValidationStrings.SnowConfigurationFileType());
                allowedExtensions.Add(ValidationStrings.ShellFileExtension(), ValidationStrings.UtilityFileType());
                allowedExtensions.Add(ValidationStrings.PythonFileExtension(), ValidationStrings.UtilityFileType());
                allowedExtensions.Add(ValidationStrings.FastloadFileExtension(), ValidationStrings.UtilityFileType());
                allowedExtensions.Add(ValidationStrings.MloadFileExtension(), ValidationStrings.UtilityFileType());
                allowedExtensions.Add(ValidationStrings.TptFileExtension(), ValidationStrings.UtilityFileType());
                allowedExtensions.Add(ValidationStrings.BatFileExtension(), ValidationStrings.UtilityFileType());
                allowedExtensions.Add(ValidationStrings.CmdFileExtension(), ValidationStrings.UtilityFileType());
                allowedExtensions.Add(ValidationStrings.CshFileExtension(), ValidationStrings.UtilityFileType());
                allowedExtensions.Add(ValidationStrings.KshFileExtension(), ValidationStrings.UtilityFileType());
                allowedExtensions.Add(ValidationStrings.ZshFileExtension(), ValidationStrings.UtilityFileType());
            }
            else if (_snowConfiguration.SourceLanguage.Equals(ValidationStrings.HiveLanguage(), StringComparison.OrdinalIgnoreCase))
            {
                allowedExtensions.Add(ValidationStrings.HqlFileExtension(), ValidationStrings.SnowConfigurationFileType());
            }
            else if (_snowConfiguration.SourceLanguage.Equals(ValidationStrings.DruidLanguage(), StringComparison.OrdinalIgnoreCase))
            {
                allowedExtensions.Add(ValidationStrings.YmlExtension(), ValidationStrings.SnowConfigurationFileType());
            }

            return new HashSet<string>(allowedExtensions.Keys);
        }

        /// <summary>
        /// This private method is the responsible for initiate the logger.
        /// </summary>
        /// <param name="path">The path is defined by the user in the input parameters. the logs will be generated in that path.</param>
        /// <returns>Logger instance or null when the logs path does not exist.</returns>
        private Logger CreateLogger(string path)
        {
            // create the logger instance
            if (!Directory.Exists(path))
            {
                // A missing logs folder yields null instead of being created. Only
                // RunEtlArrangeOnly creates the folder beforehand, so only on that path is the
                // folder sure to exist.
                return null;
            }
            // The file name is prefix plus local timestamp plus extension, inside path. Each run
            // therefore gets a new file unless two loggers are created within the same formatted
            // timestamp.
            var dateTimeOffset = DateTime.Now.ToString(ValidationStrings.LogTimestampFormat());
            var logPath = Path.Combine(path, ValidationStrings.LogFilePrefix() + dateTimeOffset)
                + ValidationStrings.LogFileExtension();

            // Without an explicit _logLevel, the four-argument constructor is used. With one, its
            // value is passed as an extra argument alongside LogLevel.Debug.
            return !_logLevel.HasValue ? new Logger(logPath,
                                true,
                                LogLevel.Debug,
                                true) :
                new Logger(logPath,
                                true,
                                LogLevel.Debug,
                                _logLevel.Value,
                                true);
        }
    }
}
