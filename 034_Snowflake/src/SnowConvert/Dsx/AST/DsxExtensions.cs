using System.Linq;
using System.Collections.Generic;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.Dsx.AST
{
    /// <summary>
    /// Extension methods for accessing DSX AST properties and sections
    /// </summary>
    public static class DsxExtensions
    {
        /// <summary>
        /// Removes surrounding double quotes from a string value
        /// </summary>
        private static string RemoveSurroundingQuotes(string? value)
        {
            // A null input passes straight through, so callers can tell an absent value from an
            // empty one.
            if (value == null)
                return null;

            // Remove surrounding double quotes if present
            if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
            {
                // Only a value that both starts and ends with a quote is unwrapped, and escaped
                // quotes inside it are unescaped. For example "a\"b" in quotes becomes a"b. A lone
                // quote character has length 1 and is returned unchanged.
                return value.Substring(1, value.Length - 2).Replace("\\\"", "\"");
            }

            // Unquoted text keeps any backslash-quote sequences exactly as written.
            return value;
        }

        /// <summary>
        /// Gets the value of a property by name within a record, subrecord, header, job, or shared container
        /// </summary>
        public static string? Property(this DsxRecord @record, string name)
        {
            // The first property with this exact, case-sensitive name wins, and later duplicates
            // are ignored.
            var property = @record.Properties.FirstOrDefault(p => p.Name.Text == name);
            return GetPropertyValue(property);
        }

        /// <summary>
        /// Gets the value of a property by name within a record, subrecord, header, job, or shared container
        /// </summary>
        public static string? Property(this DsxSubRecord subRecord, string name)
        {
            var property = subRecord.Properties.FirstOrDefault(p => p.Name.Text == name);
            return GetPropertyValue(property);
        }

        /// <summary>
        /// Gets the value of a property by name within a record, subrecord, header, job, or shared container
        /// </summary>
        public static string? Property(this DsxHeader header, string name)
        {
            var property = header.Properties.FirstOrDefault(p => p.Name.Text == name);
            return GetPropertyValue(property);
        }

        /// <summary>
        /// Gets the value of a property by name within a record, subrecord, header, job, or shared container
        /// </summary>
        public static string? Property(this DsxJob job, string name)
        {
            // Only top-level properties of the job are searched, not the properties nested inside
            // it.
            var property = job.TopLevelProperties.FirstOrDefault(p => p.Name.Text == name);
            return GetPropertyValue(property);
        }

        /// <summary>
        /// Gets the value of a property by name within a record, subrecord, header, job, or shared container
        /// </summary>
        public static string? Property(this DsxSharedContainer sharedContainer, string name)
        {
            var property = sharedContainer.TopLevelProperties.FirstOrDefault(p => p.Name.Text == name);
            return GetPropertyValue(property);
        }

        /// <summary>
        /// Helper method to extract property value from either Value or TerminatorBlock.Content
        /// </summary>
        private static string? GetPropertyValue(DsxProperty? property)
        {
            // Null means the property is absent. An empty string means it is present but has no
            // usable value.
            if (property == null)
                return null;

            // Check for inline value first
            if (property.Value.HasValue)
                return RemoveSurroundingQuotes(property.Value.Value.Text);

            // Check for multiline value in terminator block
            if (property.TerminatorBlock.HasValue)
            {
                // Terminator-block content is returned as is. Quote stripping applies only to
                // inline values.
                return property.TerminatorBlock.Value.Content.HasValue
                    ? property.TerminatorBlock.Value.Content.Value.Text
                    : string.Empty;
            }

            // A property with neither an inline value nor a terminator block counts as present but
            // empty.
            return string.Empty;
        }

        /// <summary>
        /// Finds a section by key and kind, returning all subrecords until the next property
        /// </summary>
        /// <param name="record">The record to search in</param>
        /// <param name="name">The property name of the section (e.g., "StageList", "ContainerList")</param>
        /// <param name="kind">The kind object to filter by (e.g., "PxPipelineStage", "ContainerView")</param>
        /// <returns>All DsxSubRecords in the section until the next property</returns>
        public static IEnumerable<DsxSubRecord> Section(this DsxRecord @record, string name, string kind)
        {
            // The section starts at the property whose name and value both match. It runs until
            // the next property of any kind, so it stops there even if that property also matches.
            bool foundSection = false;

            foreach (var element in @record.Elements)
            {
                if (element is DsxProperty property)
                {
                    if (foundSection)
                    {
                        // We hit another property after finding our section, so stop
                        break;
                    }

                    // Check if this is our target property
                    string? kindValue = null;
                    // The value is resolved the same way as in GetPropertyValue, so "kind" is
                    // compared against the unquoted text.
                    if (property.Value.HasValue)
                        kindValue = RemoveSurroundingQuotes(property.Value.Value.Text);
                    else if (property.TerminatorBlock.HasValue)
                        kindValue = property.TerminatorBlock.Value.Content.HasValue ? property.TerminatorBlock.Value.Content.Value.Text : string.Empty;

                    // If the name matches but the value does not, the property does not start a
                    // section, and scanning goes on to later properties.
                    if (property.Name.Text == name && kindValue == kind)
                    {
                        foundSection = true;
                    }
                }
                else if (element is DsxSubRecord subRecord && foundSection)
                {
                    // Collect subrecords after finding our section
                    yield return subRecord;
                }
            }
        }

        /// <summary>
        /// Gets the identifier value from an ExecJob's identifier property
        /// </summary>
        public static string? GetIdentifier(this DsxExecJob execJob)
        {
            var prop = execJob.Identifier;
            // Unlike the other GetIdentifier overloads, ExecJob's Identifier is tested against
            // null rather than through HasValue.
            if (prop == null)
                return null;

            // An identifier written without an inline value yields null, not an empty string.
            if (!prop.Value.HasValue)
                return null;

            return RemoveSurroundingQuotes(prop.Value.Value.Text);
        }

        /// <summary>
        /// Gets the identifier value from a BpSource's identifier property
        /// </summary>
        public static string? GetIdentifier(this DsxBpSource bpSource)
        {
            // Null is returned both when the identifier is missing and when it has no inline
            // value.
            if (!bpSource.Identifier.HasValue)
                return null;

            var prop = bpSource.Identifier.Value;
            if (!prop.Value.HasValue)
                return null;

            return RemoveSurroundingQuotes(prop.Value.Value.Text);
        }

        /// <summary>
        /// Gets the identifier value from a BpBinary's identifier property
        /// </summary>
        public static string? GetIdentifier(this DsxBpBinary bpBinary)
        {
            if (!bpBinary.Identifier.HasValue)
                return null;

            var prop = bpBinary.Identifier.Value;
            if (!prop.Value.HasValue)
                return null;

            return RemoveSurroundingQuotes(prop.Value.Value.Text);
        }

        /// <summary>
        /// Gets the identifier value from a Script's identifier property
        /// </summary>
        public static string? GetIdentifier(this DsxScript script)
        {
            if (!script.Identifier.HasValue)
                return null;

            var prop = script.Identifier.Value;
            if (!prop.Value.HasValue)
                return null;

            return RemoveSurroundingQuotes(prop.Value.Value.Text);
        }
    }
}
