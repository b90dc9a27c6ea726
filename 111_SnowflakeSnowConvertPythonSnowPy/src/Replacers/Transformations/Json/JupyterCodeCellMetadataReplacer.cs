using IssueResources = Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using SmaIssues = Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources.SmaIssues;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Json
{
    /// <summary>
    /// Replacer that sets the language in the metadata of Jupyter code cells and comments out Scala cells.
    /// </summary>
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class JupyterCodeCellMetadataReplacer : JsonReplacerBase<JsonMembers, JsonMembers>
    {
        /// <summary>
        /// Shared emitter used to build replacement JSON nodes for metadata and source members.
        /// </summary>
        private static readonly JsonEmit Json = JsonEmit.Instance;

        /// <summary>
        /// Keys and values keep their JSON quotes because member names are compared against raw
        /// token text, which includes the quotes.
        /// </summary>
        private const string MetadataKey = "\"metadata\"";
        private const string LanguageKey = "\"language\"";
        private const string SourceKey = "\"source\"";
        private const string ScalaLanguage = "scala";
        private const string PythonLanguage = "python";

        /// <inheritdoc />
        public override int Priority => 2;

        /// <inheritdoc />
        public override bool ShouldTransform(JsonMembers node, IPySclReplacerContext ctx)
        {
            // Only process Databricks notebooks
            if (ctx.NotebookType != NotebookType.DbcArchive)
            {
                return false;
            }

            // Check if this is a code cell using JsonCollectorHelper
            if (!JsonCollectorHelper.IsJupyterCode(node))
            {
                return false;
            }

            // Check if it has metadata with a language property
            if (!HasMetadataLanguage(node))
            {
                // Process cells without metadata.language property
                return true;
            }

            // Check if the language is Scala - if so, we need to transform to Python
            return IsScalaCell(node);
        }

        /// <inheritdoc />
        public override bool Transform(JsonMembers node, IPySclReplacerContext ctx, JsonMembers originalNode, out JsonMembers result)
        {
            // Handle Scala cells by replacing the content with a python cell containing EWI message
            if (IsScalaCell(node))
            {
                result = TransformScalaCell(node, ctx, originalNode);
                return true;
            }

            // For cells without metadata.language, add it based on notebook language
            var notebookLanguage = ctx.NotebookLanguage;
            // A cell that already has metadata.language and is not Scala never reaches here, so
            // this path only adds a missing language.
            if (string.IsNullOrEmpty(notebookLanguage))
            {
                // If we don't have a notebook language, don't modify the cell
                result = node;
                return true;
            }

            // Process members and add/update language
            var newMembers = new List<JsonMember>();
            foreach (var member in node.Member)
            {
                // Only an existing metadata member gets the language; a cell with no metadata
                // member is copied unchanged.
                if (member.String.Text.Equals(MetadataKey, StringComparison.OrdinalIgnoreCase))
                {
                    var newMetadata = CreateMetadataWithLanguage(member, notebookLanguage);
                    newMembers.Add(newMetadata);
                }
                else
                {
                    newMembers.Add(member);
                }
            }

            // The copy keeps the original member order, so only the metadata member's content
            // changes.
            result = node.Copy((Sequence<JsonMember, JsonComma>)newMembers);
            return true;
        }

        /// <summary>
        /// Transforms a Scala cell by replacing its source with a Python cell containing an EWI message.
        /// </summary>
        private JsonMembers TransformScalaCell(JsonMembers node, IPySclReplacerContext ctx, JsonMembers originalNode)
        {
            // Generate EWI message for Scala cells
            var ewiMessage = DbxToJupyterHelper.GenerateEwiMessage(originalNode, ctx, SmaIssues.Dbx.ScalaCellsNotSupported) ?? "#EWI: Scala cells are not supported in Snowsight.";

            // Metadata becomes python and source is commented out in the same pass, so the cell no
            // longer matches IsScalaCell on a later visit.
            var newMembers = new List<JsonMember>();
            foreach (var member in node.Member)
            {
                // Replace metadata.language with "python"
                if (member.String.Text.Equals(MetadataKey, StringComparison.OrdinalIgnoreCase))
                {
                    var newMetadata = CreateMetadataWithLanguage(member, PythonLanguage, replaceExisting: true);
                    newMembers.Add(newMetadata);
                }
                // Replace source with EWI message
                else if (member.String.Text.Equals(SourceKey, StringComparison.OrdinalIgnoreCase))
                {
                    var newSource = CreateCommentedSource(member, ewiMessage);
                    newMembers.Add(newSource);
                }
                else
                {
                    newMembers.Add(member);
                }
            }

            return node.Copy((Sequence<JsonMember, JsonComma>)newMembers);
        }

        /// <summary>
        /// Creates a source member with the original content commented out and an EWI message.
        /// </summary>
        private JsonMember CreateCommentedSource(JsonMember existingSource, string ewiMessage)
        {
            // The decoded source keeps its line breaks, so every line after the first is commented too.
            var originalContent = ExtractSourceText(existingSource.Element).Replace("\n", "\n# ");
            var commentedContent = DbxToJupyterHelper.CreateCommentedSourceText(originalContent, ewiMessage);

            // The combined text is re-encoded as one JSON string, so an array-form source becomes
            // a single string element.
            var encodedContent = JsonUtils.JsonEncode(commentedContent, true);
            var newSourceElement = Json.StringElement(Json.String(encodedContent));
            return Json.Member(Json.String(SourceKey), newSourceElement);
        }

        /// <summary>
        /// Extracts the text content from a JSON string element.
        /// </summary>
        private string ExtractSourceText(JsonElement element)
        {
            // Handle string element
            if (element is JsonStringElement stringElement)
            {
                return DecodeJsonString(stringElement.String.Text);
            }

            // Handle array element (list of strings)
            if (element is JsonArray arrayElement)
            {
                var elements = arrayElement.Elements;
                if (elements.HasValue)
                {
                    // Non-string array items are skipped, and the lines are joined without a
                    // separator because notebook source lines carry their own newlines.
                    var strings = elements.Value.Element
                        .OfType<JsonStringElement>()
                        .Select(e => DecodeJsonString(e.String.Text))
                        .ToList();
                    return string.Join(string.Empty, strings);
                }
            }

            // Any other element kind, or an empty array, yields an empty string, so the commented
            // source holds only the EWI message.
            return string.Empty;
        }

        /// <summary>
        /// Token text still carries its JSON quotes; it is decoded as a JSON string, so escape
        /// sequences inside become the characters they stand for.
        /// </summary>
        private static string DecodeJsonString(string tokenText)
        {
            return global::System.Text.Json.JsonSerializer.Deserialize<string>(tokenText) ?? string.Empty;
        }

        /// <summary>
        /// Checks if the cell has a metadata.language property.
        /// </summary>
        private bool HasMetadataLanguage(JsonMembers node)
        {
            var metadataMember = node.Member
                .FirstOrDefault(m => m.String.Text.Equals(MetadataKey, StringComparison.OrdinalIgnoreCase));

            // A metadata value that is not an object, or an empty object, counts as having no
            // language, so ShouldTransform returns true for it.
            if (metadataMember?.Element is not JsonObject metadataObject || !metadataObject.Members.HasValue)
            {
                return false;
            }

            return metadataObject.Members.Value.Member
                .Any(m => m.String.Text.Equals(LanguageKey, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Checks if the cell has metadata.language set to scala.
        /// </summary>
        private bool IsScalaCell(JsonMembers node)
        {
            var metadataMember = node.Member
                .FirstOrDefault(m => m.String.Text.Equals(MetadataKey, StringComparison.OrdinalIgnoreCase));

            if (metadataMember?.Element is not JsonObject metadataObject || !metadataObject.Members.HasValue)
            {
                return false;
            }

            var languageMember = metadataObject.Members.Value.Member
                .FirstOrDefault(m => m.String.Text.Equals(LanguageKey, StringComparison.OrdinalIgnoreCase));

            // A non-string language value, such as null or an array, is not treated as Scala.
            if (languageMember?.Element is not JsonStringElement languageElement)
            {
                return false;
            }

            var languageValue = JsonUtils.RemoveStartAndFinalQuotes(languageElement.String.Text);
            // Case is ignored, so "Scala" and "SCALA" also match.
            return languageValue.Equals(ScalaLanguage, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Creates a new metadata member with the given language added/replaced.
        /// </summary>
        private JsonMember CreateMetadataWithLanguage(JsonMember existingMetadata, string language, bool replaceExisting = false)
        {
            // Create the new language member
            var quotedLanguage = $"\"{language}\"";
            var newLanguageMember = DbxToJupyterHelper.GetMemberStringElement(LanguageKey, quotedLanguage);

            List<JsonMember> newMembers;
            // A metadata value that is missing members or is not an object is replaced by an
            // object holding only the language.
            if (existingMetadata.Element is JsonObject existingObject && existingObject.Members.HasValue)
            {
                if (replaceExisting)
                {
                    // Remove existing language key and add new one
                    newMembers = existingObject.Members.Value.Member
                        .Where(m => !m.String.Text.Equals(LanguageKey, StringComparison.OrdinalIgnoreCase))
                        .ToList();
                    // All language keys are dropped before inserting, so duplicates collapse into
                    // one python entry.
                    newMembers.Insert(0, newLanguageMember);
                }
                else
                {
                    // Add language to the beginning
                    newMembers = existingObject.Members.Value.Member.ToList();
                    // With replaceExisting false nothing is removed; this relies on the caller
                    // only reaching here when no language key exists.
                    newMembers.Insert(0, newLanguageMember);
                }
            }
            else
            {
                newMembers = new List<JsonMember> { newLanguageMember };
            }

            var newMetadataObject = DbxToJupyterHelper.GetJsonObjectMembers(newMembers);
            return Json.Member(Json.String(MetadataKey), newMetadataObject);
        }
    }
}
