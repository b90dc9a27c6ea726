using System.Text.Json;

namespace Snowflake.SnowConvert.Dsx.Parser.Cp4d
{
    /// <summary>
    /// Recognizes CP4D flow <c>.json</c> documents among other JSON files by the markers
    /// they declare at the top level.
    /// </summary>
    public static class Cp4dDocumentSniffer
    {
        /// <summary>
        /// Determines whether a stream holds a CP4D flow document, consuming the whole stream
        /// through a working copy.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"> Thrown when the stream is null.</exception>
        public static bool IsCp4dFlow(System.IO.Stream stream)
        {
            System.ArgumentNullException.ThrowIfNull(stream, nameof(stream));

            // The copy starts at the stream's current position, and the source stream is left at
            // its end.
            using var buffer = new System.IO.MemoryStream();
            stream.CopyTo(buffer);
            // GetBuffer can be longer than the data written, so the span is cut to Length.
            return IsCp4dFlow(buffer.GetBuffer().AsSpan(0, (int)buffer.Length));
        }

        /// <summary>
        /// Determines whether a UTF-8 JSON document declares itself a CP4D flow: at the top
        /// level, <c>"doc_type": "pipeline"</c> together with a <c>json_schema</c> carrying
        /// <c>pipeline-flow</c>. Malformed JSON is treated as not a flow.
        /// </summary>
        public static bool IsCp4dFlow(System.ReadOnlySpan<byte> utf8Json)
        {
            try
            {
                return HasFlowMarkers(utf8Json);
            }
            catch (JsonException)
            {
                return false;
            }
        }

        /// <summary>
        /// Scans the top-level members of the document until both flow markers are known.
        /// Only string markers are read; values of every other member are skipped.
        /// </summary>
        private static bool HasFlowMarkers(System.ReadOnlySpan<byte> utf8Json)
        {
            var reader = new Utf8JsonReader(SkipByteOrderMark(utf8Json));
            // A document whose top level is not an object, or an empty one, is not a flow.
            if (!reader.Read() || reader.TokenType
                != JsonTokenType.StartObject)
            {
                return false;
            }

            bool declaresPipelineDocType = false;
            bool referencesPipelineFlowSchema = false;

            // The loop ends at the closing brace of the top-level object, so only top-level
            // members are examined.
            while (reader.Read() && reader.TokenType == JsonTokenType.PropertyName)
            {
                // Both names are tested before Read moves the reader from the property name to its
                // value.
                bool isDocType = reader.ValueTextEquals("doc_type");
                bool isJsonSchema = reader.ValueTextEquals("json_schema");

                reader.Read();
                // A marker with a non-string value is skipped and stays false.
                if (reader.TokenType == JsonTokenType.String && isDocType)
                {
                    // A later duplicate doc_type overwrites an earlier one.
                    declaresPipelineDocType = reader.ValueTextEquals("pipeline");
                }
                else if (reader.TokenType == JsonTokenType.String && isJsonSchema)
                {
                    // This is an ordinal substring test, so any schema URL containing
                    // "pipeline-flow" matches.
                    referencesPipelineFlowSchema = reader.GetString()?.Contains(
                        "pipeline-flow", System.StringComparison.Ordinal) == true;
                }
                else
                {
                    // Skip moves past a whole object or array value, and does nothing for scalar
                    // values.
                    reader.Skip();
                }

                if (declaresPipelineDocType && referencesPipelineFlowSchema)
                {
                    // Returning as soon as both markers are known leaves the rest of the document
                    // unread, so malformed JSON after that point is not detected.
                    return true;
                }
            }

            return false;
        }

        private static System.ReadOnlySpan<byte> SkipByteOrderMark(System.ReadOnlySpan<byte> utf8Json)
        {
            ReadOnlySpan<byte> preamble = [0xEF, 0xBB, 0xBF];
            // Only the UTF-8 BOM is removed, because Utf8JsonReader rejects a leading BOM.
            return utf8Json.StartsWith(preamble) ? utf8Json[preamble.Length..] : utf8Json;
        }
    }
}
