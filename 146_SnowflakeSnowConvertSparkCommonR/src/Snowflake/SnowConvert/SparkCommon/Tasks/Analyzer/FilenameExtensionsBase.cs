using Zenletia.Common.AST;
using System.Collections.Immutable;
using System.IO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer
{
    /// <summary>
    /// Sorts file extensions into full, partial, other and notebook groups for a migration tool;
    /// subclasses supply the sets.
    /// </summary>
    public abstract class FilenameExtensionsBase
    {
        private readonly ImmutableHashSet<string> notebookExtensions;

        protected FilenameExtensionsBase()
        {
            var sc = StringComparer.OrdinalIgnoreCase;

            // Notebook extensions are matched case-insensitively, so ".IPYNB" counts as a
            // notebook.
            notebookExtensions = ImmutableHashSet.Create(sc, ".ipynb", ".python");
        }

        // Mandatory Source Code Extensions to be supported by the tool to be used for starting a migration
        public abstract ImmutableHashSet<string> FullSupportedExtensions { get; }

        // If some required files are not supported, the migration can be started but significant issues will be observed.
        public abstract ImmutableHashSet<string> PartialSupportedExtensions { get; }

        // Collection of all supported source code extensions, the logical union of Full & Partial Supported extensions sets
        public abstract ImmutableHashSet<string> SupportedExtensions { get; }

        //Real-Other extensions
        public abstract ImmutableHashSet<string> NonOtherExtensions { get; }

        public abstract IEnumerable<string> GetNotSupportedExtensions(IEnumerable<string> allExtensions);
        /// <summary>
        /// It may be null in subclasses that do not override it;
        /// IsProjectConfigurationFileExtension then treats every extension as not a configuration
        /// file.
        /// </summary>
        public virtual ImmutableHashSet<string> SupportedProjectConfigurationExtensions { get; }

        public ImmutableHashSet<string> GetNotFullSupportedExtensions(string directoryPath)
        {
            // Reads the whole tree on disk directly. A file with no extension gives an empty
            // string, which goes on to GetNotSupportedExtensions.
            var allExtensions = Directory.GetFiles(directoryPath, "*", SearchOption.AllDirectories)
                .Select(f => Path.GetExtension(f))
                .Distinct();

            var notSupportedExtensions = GetNotSupportedExtensions(allExtensions);

            return notSupportedExtensions.ToImmutableHashSet(StringComparer.OrdinalIgnoreCase);
        }

        public bool IsFullSupportedExtension(string extension)
            => FullSupportedExtensions.Contains(extension);

        public bool IsFullSupportedExtension(IAstSource item)
        {
            var extension = Path.GetExtension(item.Name);
            return IsFullSupportedExtension(extension);
        }

        public bool IsProjectConfigurationFileExtension(string extension)
        {
            return SupportedProjectConfigurationExtensions?.Contains(extension) ?? false;
        }

        /// <summary>
        /// Anything missing from NonOtherExtensions, including an empty extension, counts as Other.
        /// </summary>
        public bool IsOtherExtension(string extension) => !NonOtherExtensions.Contains(extension);

        public bool IsNotebookExtension(string extension) => notebookExtensions.Contains(extension);

        /// <summary>
        /// Case-sensitive, unlike the notebook check, so ".DBC" does not match.
        /// </summary>
        public bool IsDbc(string extension) => ".dbc".Equals(extension);

    }
}
