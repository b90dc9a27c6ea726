using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Assessment.MidwayMapping;

namespace Miberia.Snow.Common.MidwayMapping
{
    [Export(typeof(IMidwayMatchingService))]
    public class MidwayMatchingService : IMidwayMatchingService
    {
        /// <summary>
        /// Each registry entry tries, in order: exact deterministic path, same path below the first
        /// folder, a unique parsed identity, then a unique file name. Files still unclaimed
        /// afterwards become entries with FoundInSource false.
        /// </summary>
        public MidwayMappingFile GenerateMapping(MidwayMatchingInput input)
        {
            var mappingEntries = new List<MidwayMappingEntry>();
            // Ignores case to match the indexes; a file claimed here is skipped by later identity
            // and file-name matches.
            var matchedUserFilePaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // Normalize user-converted file paths once for all lookups
            var normalizedUserFiles = BuildRelativePathIndex(input.UserConvertedFiles, input.ProjectRoot);
            var userFilesByInnerPath = BuildInnerPathIndex(normalizedUserFiles);
            var userFilesByFileName = BuildFileNameIndex(normalizedUserFiles);

            // Process each registry entry (Sub-Stages A, B and C)
            foreach (var registryEntry in input.RegistryEntries)
            {
                var mappingEntry = new MidwayMappingEntry
                {
                    SourceCanonicalId = registryEntry.SourceCanonicalId,
                    SnowflakeCanonicalId = registryEntry.SnowflakeCanonicalId,
                    FoundInSource = true,
                    SourcePath = registryEntry.SourcePath,
                    ObjectType = registryEntry.ObjectType,
                };

                // Sub-Stage A: Deterministic path match
                if (!string.IsNullOrEmpty(registryEntry.DeterministicConvertedPath) &&
                    normalizedUserFiles.ContainsKey(registryEntry.DeterministicConvertedPath))
                {
                    mappingEntry.FoundInSnowflake = true;
                    mappingEntry.SnowflakePath = registryEntry.DeterministicConvertedPath;
                    matchedUserFilePaths.Add(registryEntry.DeterministicConvertedPath);
                }
                else if (TryMatchByMirrorPath(
                    registryEntry.SourcePath, userFilesByInnerPath, out var mirrorMatch))
                {
                    // Sub-Stage A (relaxed): Mirror path match — same filename + directory pattern
                    mappingEntry.FoundInSnowflake = true;
                    mappingEntry.SnowflakePath = mirrorMatch;
                    matchedUserFilePaths.Add(mirrorMatch);
                }
                else
                {
                    // Sub-Stage B: Content identity match
                    var candidates = FindCandidatesByIdentity(
                        registryEntry.SnowflakeCanonicalId,
                        input.ParsedIdentities,
                        matchedUserFilePaths);

                    // Null or several candidates fall through to the file-name match; with
                    // several, those candidates are reported as possible matches if that also
                    // fails.
                    if (candidates is { Count: 1 })
                    {
                        mappingEntry.FoundInSnowflake = true;
                        mappingEntry.SnowflakePath = candidates[0];
                        matchedUserFilePaths.Add(candidates[0]);
                    }
                    else if (TryMatchByFileName(
                        registryEntry.DeterministicConvertedPath,
                        userFilesByFileName,
                        matchedUserFilePaths,
                        out var fileNameMatch,
                        out var fileNameCandidates))
                    {
                        // Sub-Stage C: Unique file name match — single user file shares same filename
                        mappingEntry.FoundInSnowflake = true;
                        mappingEntry.SnowflakePath = fileNameMatch;
                        matchedUserFilePaths.Add(fileNameMatch);
                    }
                    else
                    {
                        mappingEntry.FoundInSnowflake = false;
                        // Identity candidates take precedence; file-name candidates are reported
                        // only when identity gave none.
                        mappingEntry.PossibleMatches = candidates ?? fileNameCandidates;
                    }
                }

                mappingEntries.Add(mappingEntry);
            }

            // Find unmatched user files → NEW entries
            foreach (var userFile in input.UserConvertedFiles)
            {
                // Normalized the same way as the indexes, so the check against claimed paths lines
                // up.
                var normalizedPath = MidwayMappingHelper.NormalizeRelativePath(userFile, input.ProjectRoot);
                if (matchedUserFilePaths.Add(normalizedPath))
                {
                    string snowflakeCanonicalId = null;
                    if (
                        input.ParsedIdentities != null
                        && input.ParsedIdentities.TryGetValue(normalizedPath, out var canonicalId)
                    )
                    {
                        snowflakeCanonicalId = canonicalId;
                    }

                    var newEntry = new MidwayMappingEntry
                    {
                        SourceCanonicalId = null,
                        SnowflakeCanonicalId = snowflakeCanonicalId,
                        FoundInSource = false,
                        FoundInSnowflake = true,
                        SourcePath = null,
                        SnowflakePath = normalizedPath,
                        PossibleMatches = null,
                    };

                    mappingEntries.Add(newEntry);
                }
            }

            return new MidwayMappingFile
            {
                Version = 1,
                Project = input.ProjectName,
                GeneratedAt = DateTime.UtcNow,
                Mappings = mappingEntries,
            };
        }

        /// <summary>
        /// Builds a dictionary of normalized relative paths → original paths for fast lookup.
        /// </summary>
        private static Dictionary<string, string> BuildRelativePathIndex(
            IEnumerable<string> absolutePaths,
            string projectRoot)
        {
            var index = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var absPath in absolutePaths)
            {
                var relative = MidwayMappingHelper.NormalizeRelativePath(absPath, projectRoot);
                // Key and value are both the normalized path; TryAdd keeps the first when two
                // inputs normalize alike.
                index.TryAdd(relative, relative);
            }
            return index;
        }

        /// <summary>
        /// Builds a dictionary of "inner" paths (first folder removed) → full normalized paths.
        /// Inner path = everything after the first folder.
        /// E.g., "package body/dbo/my_proc.sql" → "SNOWCONVERT/PACKAGE BODY/DBO/MY_PROC.SQL"
        /// </summary>
        private static Dictionary<string, string> BuildInnerPathIndex(
            Dictionary<string, string> relativePathIndex)
        {
            var index = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var normalizedPath in relativePathIndex.Keys)
            {
                var innerPath = MidwayMappingHelper.StripFirstFolder(normalizedPath);
                if (!string.IsNullOrEmpty(innerPath))
                {
                    // On a collision of inner paths the first file wins, and the mirror match
                    // never reports the ambiguity.
                    index.TryAdd(innerPath, normalizedPath);
                }
            }
            return index;
        }

        /// <summary>
        /// Builds an index of filename → list of normalized paths that have that filename.
        /// </summary>
        private static Dictionary<string, List<string>> BuildFileNameIndex(
            Dictionary<string, string> relativePathIndex)
        {
            var index = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            foreach (var normalizedPath in relativePathIndex.Keys)
            {
                var fileName = GetFileNamePart(normalizedPath);
                if (string.IsNullOrEmpty(fileName))
                {
                    continue;
                }

                if (!index.TryGetValue(fileName, out var list))
                {
                    list = new List<string>();
                    index[fileName] = list;
                }
                list.Add(normalizedPath);
            }
            return index;
        }

        /// <summary>
        /// Sub-Stage A (relaxed): Matches by comparing the "inner" path (after the first folder)
        /// of the registry's source path with the inner paths of user-converted files.
        /// </summary>
        private static bool TryMatchByMirrorPath(
            string sourcePath,
            Dictionary<string, string> userFilesByInnerPath,
            out string matchedPath)
        {
            if (!string.IsNullOrEmpty(sourcePath))
            {
                var innerPath = MidwayMappingHelper.StripFirstFolder(sourcePath);
                if (!string.IsNullOrEmpty(innerPath) &&
                    userFilesByInnerPath.TryGetValue(innerPath, out var normalizedMatch))
                {
                    matchedPath = normalizedMatch;
                    return true;
                }
            }

            // Empty rather than null on failure, but callers read it only when the method returns
            // true.
            matchedPath = string.Empty;
            return false;
        }

        /// <summary>
        /// Sub-Stage B: Matches by comparing CanonicalIds from parsed file content.
        /// Returns multiple candidates when >1 find the same identity — that's
        /// a legitimate ambiguous match (e.g., split coverage files).
        /// </summary>
        private static List<string> FindCandidatesByIdentity(
            string snowflakeCanonicalId,
            IReadOnlyDictionary<string, string> parsedIdentities,
            HashSet<string> alreadyMatched)
        {
            if (parsedIdentities == null || string.IsNullOrEmpty(snowflakeCanonicalId))
            {
                return null;
            }

            var candidates = new List<string>();
            foreach (var parsed in parsedIdentities)
            {
                // Files claimed by earlier registry entries are excluded, so the order of
                // RegistryEntries affects results.
                if (alreadyMatched.Contains(parsed.Key))
                {
                    continue;
                }

                if (string.Equals(parsed.Value, snowflakeCanonicalId, StringComparison.OrdinalIgnoreCase))
                {
                    candidates.Add(parsed.Key);
                }
            }

            // Null rather than empty, so the caller's "candidates ?? fileNameCandidates" falls
            // through.
            return candidates.Count > 0 ? candidates : null;
        }

        /// <summary>
        /// Sub-Stage C: Matches by file name extracted from deterministic converted path.
        /// Returns success only when exactly one unmatched user file has the same filename.
        /// E.g., "DBO/MY_PROC.SQL" → finds user file ending with "my_proc.sql"
        /// even if it's in a different directory like "IMPORT/PACKAGE BODY/DBO/MY_PROC.SQL".
        /// Multiple candidates with the same name returns failure (legitimate ambiguous match).
        /// </summary>
        private static bool TryMatchByFileName(
            string deterministicConvertedPath,
            Dictionary<string, List<string>> userFilesByFileName,
            HashSet<string> alreadyMatched,
            out string matchedPath,
            out List<string> candidates)
        {
            matchedPath = string.Empty;
            candidates = null;

            var fileName = GetFileNamePart(deterministicConvertedPath);
            if (string.IsNullOrEmpty(fileName) ||
                !userFilesByFileName.TryGetValue(fileName, out var paths))
            {
                return false;
            }

            // If every file with this name is already claimed, there are no candidates and the
            // method returns false.
            var unmatched = paths.Where(p => !alreadyMatched.Contains(p)).ToList();
            if (unmatched.Count == 1)
            {
                matchedPath = unmatched[0];
                return true;
            }

            if (unmatched.Count > 1)
            {
                candidates = unmatched;
            }

            return false;
        }

        /// <summary>
        /// Extracts just the filename portion from a relative path.
        /// E.g., "IMPORT/PACKAGE BODY/DBO/MY_PROC.SQL" → "MY_PROC.SQL"
        /// </summary>
        private static string GetFileNamePart(string relativePath)
        {
            if (string.IsNullOrEmpty(relativePath))
            {
                return null;
            }

            // Accepts both separators because the input may be a raw path. A path ending in a
            // separator yields an empty name, which callers skip.
            var lastSep = relativePath.LastIndexOfAny(['/', '\\']);
            return lastSep >= 0 ? relativePath[(lastSep + 1)..] : relativePath;
        }
    }
}
