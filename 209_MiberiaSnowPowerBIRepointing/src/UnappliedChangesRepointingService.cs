using System;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Miberia.Snow.PowerBIRepointing
{
    /// <summary>
    /// Service responsible for reading, updating, and writing the UnappliedChanges JSON file.
    /// This handles the temp_data/UnappliedChanges file in PBIP structures.
    /// </summary>
    public class UnappliedChangesRepointingService
    {
        private static readonly Lazy<UnappliedChangesRepointingService> LazyInstance = new(() => new UnappliedChangesRepointingService());
        /// <summary>
        /// Relaxed escaping keeps characters such as quotes and non-ASCII text unescaped in the
        /// serialized formula string.
        /// </summary>
        private static readonly JsonSerializerOptions RelaxedJsonOptions = new()
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };
        public static UnappliedChangesRepointingService Instance => LazyInstance.Value;

        /// <summary>
        /// Attempts to load the UnappliedChanges file from the temp_data folder.
        /// Returns null if the file doesn't exist.
        /// </summary>
        /// <param name="temporaryPath">Extracted PBIP content path.</param>
        /// <returns>Parsed <see cref="JsonNode"/> or null if not found.</returns>
        public JsonNode TryLoadUnappliedChanges(string temporaryPath)
        {
            var filePath = GetUnappliedChangesFilePath(temporaryPath);

            if (!PbiFileHandler.DoesFileExist(filePath))
            {
                return null;
            }

            var jsonContent = PbiFileHandler.ReadAllTextFromFileWithUnicode(filePath);
            // JsonNode.Parse throws on malformed content; only a missing file returns null.
            return JsonNode.Parse(jsonContent);
        }

        /// <summary>
        /// Extracts the "queries" JSON array from the UnappliedChanges object.
        /// </summary>
        /// <param name="unappliedChanges">Parsed UnappliedChanges node.</param>
        /// <returns>JsonArray of queries, or null if not found.</returns>
        public JsonArray GetQueriesArray(JsonNode unappliedChanges)
        {
            // This throws when unappliedChanges is null, and it returns null when the key is
            // absent.
            return unappliedChanges[PbiNameConstants.Queries]?.AsArray();
        }

        /// <summary>
        /// Updates a query node in the UnappliedChanges with the repointed M code.
        /// Updates both the text array and, when present, the lastLoadedAsTableFormulaText.
        /// </summary>
        /// <param name="queryNode">The query JSON node.</param>
        /// <param name="repointedText">The repointed M query text.</param>
        public void WriteRepointedText(JsonNode queryNode, string repointedText)
        {
            var textArray = BuildTextArray(repointedText);
            // The M text is stored as an array of lines, replacing any existing array.
            queryNode[PbiNameConstants.QueryText] = textArray;

            UpdateLastLoadedFormulaText(queryNode, textArray);
        }

        /// <summary>
        /// Writes the modified UnappliedChanges back to the temp_data file.
        /// </summary>
        /// <param name="temporaryPath">Extracted PBIP content path.</param>
        /// <param name="unappliedChanges">The modified UnappliedChanges <see cref="JsonNode"/> to persist.</param>
        public void WriteUnappliedChangesFile(string temporaryPath, JsonNode unappliedChanges)
        {
            var filePath = GetUnappliedChangesFilePath(temporaryPath);
            PbiFileHandler.WriteInternalJsonFile(filePath, unappliedChanges, indented: false);
        }

        private static JsonArray BuildTextArray(string repointedText)
        {
            // Both CRLF and LF are split, and empty lines are kept so that line positions survive
            // the round trip.
            var textLines = repointedText.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
            var textArray = new JsonArray();

            foreach (var line in textLines)
            {
                textArray.Add(JsonValue.Create(line));
            }

            return textArray;
        }

        private void UpdateLastLoadedFormulaText(JsonNode queryNode, JsonArray newTextArray)
        {
            // The formula text is rewritten only when the property already exists; it is never
            // added.
            if (queryNode[PbiNameConstants.LastLoadedAsTableFormulaText] is null)
            {
                return;
            }
            // The lines are rejoined with LF only, so CRLF endings from the input are normalized.
            var formulaText = string.Join("\n", newTextArray.Select(x => x?.ToString() ?? string.Empty));
            var lastLoadedFormula = BuildFormulaObject(formulaText);
            PreserveExistingFormulaProperties(queryNode, lastLoadedFormula);

            // The property holds a JSON object serialized as a string, not a nested object.
            queryNode[PbiNameConstants.LastLoadedAsTableFormulaText] =
                lastLoadedFormula.ToJsonString(RelaxedJsonOptions);
        }

        /// <summary>
        /// The defaults (false, empty object) apply when the existing formula cannot supply these
        /// fields.
        /// </summary>
        private static JsonObject BuildFormulaObject(string formulaText)
        {
            return new JsonObject
            {
                [PbiNameConstants.IncludesReferencedQueries] = false,
                [PbiNameConstants.RootFormulaText] = formulaText,
                [PbiNameConstants.ReferencedQueriesFormulaText] = new JsonObject()
            };
        }

        /// <summary>
        /// Preserves IncludesReferencedQueries and ReferencedQueriesFormulaText from existing formula object.
        /// </summary>
        private static void PreserveExistingFormulaProperties(JsonNode queryNode, JsonObject formulaObj)
        {
            // Any parse or type failure leaves the defaults in place, so a malformed old value
            // never blocks the write.
            try
            {
                var existingFormulaText = queryNode[PbiNameConstants.LastLoadedAsTableFormulaText]?.ToString();

                if (string.IsNullOrEmpty(existingFormulaText))
                {
                    return;
                }

                var existingFormula = JsonNode.Parse(existingFormulaText);
                CopyIncludesReferencedQueriesFlag(existingFormula, formulaObj);
                CopyReferencedQueriesFormulaText(existingFormula, formulaObj);
            }
            catch
            {
                // Ignore if we can't preserve existing properties
            }
        }

        /// <summary>
        /// Copies IncludesReferencedQueries flag from existing formula if present.
        /// </summary>
        private static void CopyIncludesReferencedQueriesFlag(JsonNode existingFormula, JsonObject formulaObj)
        {
            if (existingFormula?[PbiNameConstants.IncludesReferencedQueries] is null)
            {
                return;
            }

            formulaObj[PbiNameConstants.IncludesReferencedQueries] =
                existingFormula[PbiNameConstants.IncludesReferencedQueries].GetValue<bool>();
        }

        /// <summary>
        /// Copies ReferencedQueriesFormulaText from existing formula if present.
        /// </summary>
        private static void CopyReferencedQueriesFormulaText(JsonNode existingFormula, JsonObject formulaObj)
        {
            if (existingFormula?[PbiNameConstants.ReferencedQueriesFormulaText] is null)
            {
                return;
            }

            // The node is cloned through a serialize and reparse round trip, because a JsonNode
            // cannot be attached to two parents.
            formulaObj[PbiNameConstants.ReferencedQueriesFormulaText] =
                JsonNode.Parse(existingFormula[PbiNameConstants.ReferencedQueriesFormulaText].ToJsonString() ?? "{}");
        }

        private static string GetUnappliedChangesFilePath(string temporaryPath)
        {
            return PbiFileHandler.PathCombine(temporaryPath, PbiNameConstants.TempDataDirName, PbiNameConstants.UnappliedChangesFileName);
        }
    }
}
