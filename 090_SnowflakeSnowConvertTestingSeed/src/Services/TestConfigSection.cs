using System.IO.Abstractions;
using System.Text;
using YamlDotNet.Core;
using YamlDotNet.RepresentationModel;

namespace Snowflake.SnowConvert.Testing.Seed.Services;

/// <summary>
/// Detects and appends section-keyed blocks in per-CU test YML files, like <c>special_cases:</c>
/// (workflow) and <c>ui_over_seed_reasons:</c> (UI-over-seed marker). New section types arrive
/// without another parser.
/// </summary>
internal static class TestConfigSection
{
    internal enum Presence
    {
        // No section key, or the parsed value is empty.
        Absent,
        // Key present with a non-empty parsed value.
        Present,
        // File is unparseable as YAML; presence cannot be determined.
        Unparseable,
    }

    // Looks at top-level mapping keys only. Nested keys with the same name don't trigger detection.
    internal static Presence DetectTopLevel(string content, string key, out YamlException error)
    {
        return DetectPath(content, out error, key);
    }

    // Parseable means the content loads under YamlStream without error. The error is
    // out-parameter rather than a throw because the caller decides how to surface a malformed
    // file (warn, skip, abort).
    internal static bool IsParseable(string content, out YamlException error)
    {
        // An empty path runs only the parse, so the error alone shows whether the content is
        // parseable.
        WalkPath(content, out error, Array.Empty<string>());
        return error is null;
    }

    // Walks the nested mapping keys given in path; each call parses the content again.
    internal static Presence DetectPath(string content, out YamlException error, params string[] path)
    {
        // A parse error takes priority, so malformed content is never reported as Absent.
        YamlNode node = WalkPath(content, out error, path);
        if (error is not null)
        {
            return Presence.Unparseable;
        }

        if (node is null)
        {
            return Presence.Absent;
        }

        // Mapping/sequence nodes are present whether or not they have children; scalars require
        // a non-empty parsed value (spec analog: present-but-empty).
        if (node is not YamlScalarNode scalar || !string.IsNullOrEmpty(scalar.Value))
        {
            return Presence.Present;
        }

        return Presence.Absent;
    }

    // Returns null when missing or unparseable (caller should check IsParseable separately
    // when callers need to distinguish the two states).
    internal static string TryGetScalar(string content, out YamlException error, params string[] path)
    {
        // A mapping or sequence at the path also yields null, the same as a missing key.
        YamlScalarNode scalar = WalkPath(content, out error, path) as YamlScalarNode;
        if (scalar is null)
        {
            return null;
        }

        // A scalar whose Value is null comes back as an empty string, so the result is null only
        // when there is no scalar at all.
        return scalar.Value ?? string.Empty;
    }

    /// <summary>
    /// Shared by every query: parses the whole content, follows only the first document, and
    /// returns null for an empty stream, a missing key or a non-mapping on the way. Parse failures
    /// come back through error instead of being thrown.
    /// </summary>
    private static YamlNode WalkPath(string content, out YamlException error, string[] path)
    {
        error = null;
        try
        {
            YamlStream stream = new();
            stream.Load(new StringReader(content));
            if (stream.Documents.Count == 0)
            {
                return null;
            }

            YamlNode node = stream.Documents[0].RootNode;
            foreach (string segment in path)
            {
                if (node is not YamlMappingNode mapping)
                {
                    return null;
                }

                // Only scalar keys are matched. With duplicate keys the first one wins, and a
                // missing key yields the default pair whose Value is null.
                YamlNode child = mapping.Children.FirstOrDefault(kv =>
                    kv.Key is YamlScalarNode key && key.Value == segment
                ).Value;
                if (child is null)
                {
                    return null;
                }

                node = child;
            }

            return node;
        }
        catch (YamlException parseError)
        {
            error = parseError;
            return null;
        }
    }

    // Appended section is a blank-lined block; existing content is preserved verbatim ahead of
    // it so the writer doesn't reorder the per-CU YML file.
    internal static async Task AppendAsync(IFileSystem fileSystem, string filePath, string content, string sectionText)
    {
        StringBuilder builder = new(content);
        // Without this newline the blank separator would end up on the last existing line instead
        // of forming an empty line.
        if (content.Length > 0 && content[^1] != '\n')
        {
            builder.Append('\n');
        }
        // This blank line separates the new section from what came before. Empty content still
        // gets it, so a fresh file starts with one empty line.
        builder.Append('\n');
        builder.Append(sectionText);
        await fileSystem.File.WriteAllTextAsync(filePath, builder.ToString());
    }

}
