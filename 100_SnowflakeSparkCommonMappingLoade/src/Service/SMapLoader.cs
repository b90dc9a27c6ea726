/*
 * Loads mapping rules from the .map files in a directory. Each file is parsed with the grammar
 * parser, files that fail to parse are dropped, and each rule is routed by its kind into one of
 * the shared MappingDictionaries tables. Problems are passed to the log helper, which also
 * collects them for GetErrorMessageList. All ProcessDir calls add to the same dictionaries, so
 * rules loaded earlier take precedence across calls.
 */
using Snowflake.SnowConvert.SnowMapGrammar.AST;
using Snowflake.SnowConvert.SnowMapGrammar.Parser;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SparkCommon.MappingLoader.Model;
using System.IO.Abstractions;
using Microsoft.Extensions.Logging;

namespace Snowflake.SparkCommon.MappingLoader.Service
{
    public class SMapLoader
    {
        private const string MapExtension = ".map";

        public SMapLoader(IFileSystem fileSystem, ILogger logger = null)
        {
            FileSystem = fileSystem;
            Parser = new SnowMapGrammarParser(1);
            MappingDictionaries = new MappingDictionaries();
            LogHelper = new SMapLoaderLogHelper(logger);
        }

        public IMappingDictionaries MappingDictionaries { get; }

        private SnowMapGrammarParser Parser { get; }

        private IFileSystem FileSystem { get; }

        private SMapLoaderLogHelper LogHelper { get; }

        /// <summary>
        /// The steps run in sequence: a missing directory yields no files, so parsing and loading
        /// then do nothing.
        /// </summary>
        public void ProcessDir(string directoryPath)
        {
            var fileList = GetFiles(directoryPath);
            var sourceList = ParseMaps(fileList);
            LoadMaps(sourceList);
        }

        public IList<string> GetErrorMessageList()
        {
            return LogHelper.GetErrorMessageList();
        }

        /// <summary>
        /// A missing directory is recorded as an error instead of throwing, and an empty list is
        /// returned.
        /// </summary>
        private IList<string> GetFiles(string directoryPath)
        {
            // Existence is checked with the injected FileSystem, so a mock file system decides
            // which files are found.
            if (!FileSystem.Directory.Exists(directoryPath))
            {
                LogHelper.LogInputDirectoryError(directoryPath);
                return new List<string>();
            }

            // Without a SearchOption, GetFiles searches only the top directory, so .map files in
            // subfolders are not loaded.
            var result = FileSystem.Directory.GetFiles(directoryPath, "*" + MapExtension).ToList();
            LogHelper.LogLoadFilesCount(result.Count);
            return result;
        }

        /// <summary>
        /// A file with parse errors logs each error and then a file-level message, and none of its
        /// rules are loaded. A file with no errors but a null Root logs only the file-level
        /// message.
        /// </summary>
        private IList<SMapSource> ParseMaps(IList<string> fileList)
        {
            var sourceList = new List<SMapSource>();
            foreach (var file in fileList)
            {
                var parsed = Parser.Parse(file);
                if (parsed.Errors.Count > 0)
                {
                    LogHelper.LogParserErrors(parsed.Errors.ToList());
                }

                if (parsed.Root != null && !parsed.Errors.Any())
                {
                    sourceList.Add(parsed);
                }
                else
                {
                    LogHelper.LogFileWithParsingError(file);
                }
            }

            return sourceList;
        }

        private void LoadMaps(IList<SMapSource> sourceList)
        {
            foreach (var source in sourceList)
            {
                var rules = source.Root.DescendentCompounds(false).OfType<SMapRule>();
                foreach (var rule in rules)
                {
                    string sourceName = rule.OriginName.Name.GetName();
                    string targetName = rule.TargetName.Name.GetName();
                    // Enum.Parse throws on an unrecognized kind, which stops loading the remaining
                    // rules. Rules added before that point remain in the dictionaries.
                    RuleKindEnum ruleKind = SMapLoaderUtils.ToRuleKindEnum(rule.RuleKind.Text);

                    AddMap(ruleKind, sourceName, targetName);
                }
            }
        }

        /// <summary>
        /// Sends the rule to the table for its kind and returns false for any kind it does not
        /// handle.
        /// </summary>
        private bool AddMap(RuleKindEnum ruleKind, string origin, string target)
        {
            if (ruleKind.Equals(RuleKindEnum.Field))
            {
                return AddFieldMap(origin, target);
            }

            if (ruleKind.Equals(RuleKindEnum.Type))
            {
                return AddTypeMap(origin, target);
            }

            if (ruleKind.Equals(RuleKindEnum.Function))
            {
                return AddFunctionMap(origin, target);
            }

            if (ruleKind.Equals(RuleKindEnum.Package))
            {
                return AddPackageMap(origin, target);
            }

            return false;
        }

        private bool AddFieldMap(string sourceName, string targetName)
        {
            return AddMap(MappingDictionaries.FieldMaps, sourceName, targetName);
        }

        private bool AddPackageMap(string sourceName, string targetName)
        {
            return AddMap(MappingDictionaries.PackageMaps, sourceName, targetName);
        }

        private bool AddTypeMap(string sourceName, string targetName)
        {
            return AddMap(MappingDictionaries.TypeMaps, sourceName, targetName);
        }

        private bool AddFunctionMap(string sourceName, string targetName)
        {
            return AddMap(MappingDictionaries.FunctionMaps, sourceName, targetName);
        }

        /// <summary>
        /// The first rule for a source name wins, and the check applies only within one table. For
        /// example, loading field rules a→b and then a→c keeps b and logs "The mapping for a to b
        /// already exists (target c was ignored)". The same name under a type rule would still be
        /// added.
        /// </summary>
        private bool AddMap(IMappings mappings, string sourceName, string targetName)
        {
            if (mappings.ContainsMapping(sourceName))
            {
                var targetFullname = mappings.GetMappingValue(sourceName).TargetFullName;
                LogHelper.LogDuplicatedMapping(sourceName, targetFullname, targetName);

                return false;
            }

            mappings.AddMapping(sourceName, targetName);
            return true;
        }
    }
}
