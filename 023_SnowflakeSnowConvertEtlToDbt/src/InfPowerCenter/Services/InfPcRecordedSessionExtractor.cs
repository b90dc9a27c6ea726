/*
 * Turns a parsed session, with an optional workflow, into a recorded snapshot. The snapshot holds
 * each transformation instance with a fixed set of attributes and at most one flat-file
 * definition. It holds each extension with its file, connection and writer flags, plus a flag
 * saying whether the session overrides anything. The other helpers query lists of recorded
 * sessions: they resolve a source or lookup file only when every session yields exactly one and
 * all agree ignoring case, check agreement of lookup flat-file settings, and detect conflicting
 * concrete files or all-indirect readers. They also build per-session control keys for readers
 * whose files conflict. All members are static and keep no state between calls.
 */
using System;
using System.Collections.Generic;
#nullable enable
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

internal static class InfPcRecordedSessionExtractor
{
    /// <summary>
    /// This is the only session-level attribute projected, and it is kept only when its value is
    /// non-empty.
    /// </summary>
    internal const string TreatSourceRowsAsAttribute = "Treat source rows as";
    private static readonly string[] SessionAttributeNames = { TreatSourceRowsAsAttribute };
    /// <summary>
    /// Names projected from instances whose type is neither "Stored Procedure" nor "Lookup
    /// Procedure", including instances with no type at all.
    /// </summary>
    private static readonly string[] InstanceAttributeNames =
    {
        "Owner Name",
        "Table Name Prefix",
        "Source Table Name",
        "Target Table Name",
        "Lookup table name",
        "Lookup Sql Override",
        "Sql Query",
        "Pre SQL",
        "Post SQL",
        "Number Of Sorted Ports"
    };
    /// <summary>
    /// Stored procedure instances project only this name, not the general list.
    /// </summary>
    private static readonly string[] StoredProcedureInstanceAttributeNames =
    {
        "Connection Information"
    };

    /// <summary>
    /// Lookup Procedure instances project the general list followed by the stored procedure list.
    /// </summary>
    private static readonly string[] LookupInstanceAttributeNames =
    [
        .. InstanceAttributeNames,
        .. StoredProcedureInstanceAttributeNames
    ];

    private const string WriterType = "WRITER";
    internal const string ReaderExtensionType = "READER";
    private const string LookupExtensionType = "LOOKUPEXTENSION";

    /// <summary>
    /// Example: mapping "m_Load" with instance "SQ_Orders" gives the key
    /// "m_load_sq_orders_source_file".
    /// </summary>
    internal const string PerSessionSourceFileSuffix = "_source_file";
    /// <summary>The per-session source-file Control key: <c>{MAPPING}_{INSTANCE}</c> + suffix, lower-cased.</summary>
    internal static string PerSessionSourceFileControlKey(string mappingName, string instanceName) =>
        (mappingName + "_" + instanceName + PerSessionSourceFileSuffix).ToLowerInvariant();
    private const string SourceFileNameAttribute = "Source filename";
    private const string SourceFileDirectoryAttribute = "Source file directory";
    /// <summary>
    /// The two lookup attributes are read only when the plain source filename or directory
    /// attribute is absent.
    /// </summary>
    private const string LookupSourceFileNameAttribute = "Lookup source filename";
    private const string LookupSourceFileDirectoryAttribute = "Lookup source file directory";
    private const string SourceFileTypeAttribute = "Source filetype";
    /// <summary>
    /// Matched as a substring of the attribute name in IsWriterTruncateAny, not by equality.
    /// </summary>
    private const string TruncateTargetAttribute = "Truncate target";
    private const string MethodAttribute = "Method";
    private const string InsertAttribute = "Insert";
    private const string UpdateElseInsertAttribute = "Update else Insert";
    private const string YesValue = "YES";
    private const string NoValue = "NO";
    private const string InsertMethodValue = "INSERT";
    internal const string IndirectFileTypeValue = "Indirect";

    /// <summary>
    /// Instances and extensions are mapped one by one and independently; the final constructor
    /// argument is the negation of attributeOnly.
    /// </summary>
    public static InfPcRecordedSession Extract(InfPcSession session, InfPcWorkflow? workflow)
    {
        var instances = session.SessTransformationInsts.Select(ExtractInstance).ToList();
        var extensions = session.SessionExtensions.Select(ExtractExtension).ToList();
        var sessionAttributes = ProjectSessionAttributes(session.Attributes, SessionAttributeNames);

        var sessionName = session.Name.Value.AsString();
        var workflowName = workflow?.Name.Value.AsString();
        var mappingName = session.MappingName.Value.AsString();
        // A session carries no overrides if it declares no session components, no parameter file,
        // no non-insert session attribute, no instance attribute beyond the sorted-ports count, and
        // no connection variable or effective writer option.
        var attributeOnly = session.SessionComponents.IsEmpty
            && string.IsNullOrWhiteSpace(InfPcParameterFileUtils.ExtractParameterFileAttribute(session.Attributes))
            && !sessionAttributes.Any(
                attribute => !string.Equals(attribute.Value, InsertMethodValue, StringComparison.OrdinalIgnoreCase))
            && !instances.Any(instance => instance.Attributes.Keys.Any(
                name => !string.Equals(name, "Number Of Sorted Ports", StringComparison.OrdinalIgnoreCase)))
            && !extensions.Any(extension => !string.IsNullOrWhiteSpace(extension.ConnectionVariable)
                || (string.Equals(extension.Type, WriterType, StringComparison.OrdinalIgnoreCase)
                    && (extension.HasTruncateTableOption || !extension.InsertEnabled || extension.UpdateElseInsert)));

        // Example: a session with no components, no parameter file, "Treat source rows as" =
        // "Insert", instances carrying only "Number Of Sorted Ports" and a writer with no truncate
        // and no "Insert" = NO passes false; a truncate target of YES on that writer flips it to
        // true.
        return new InfPcRecordedSession(
            sessionName,
            workflowName,
            mappingName,
            sessionAttributes,
            instances,
            extensions,
            !attributeOnly);
    }

    /// <summary>
    /// Returns the agreed source expression only when it holds no '$'; "$PMDir/orders.csv" yields
    /// null while "in/orders.csv" is returned as is.
    /// </summary>
    internal static string? ResolveStaticSourceFileName(IEnumerable<InfPcRecordedSession> sessions, string sourceInstanceName)
    {
        var expression = ResolveSourceFileExpression(sessions, sourceInstanceName);

        return string.IsNullOrWhiteSpace(expression) || expression.Contains('$', StringComparison.Ordinal)
            ? null
            : expression;
    }

    /// <summary>
    /// Wrappers around the shared resolver that differ only in the extension type they match.
    /// </summary>
    internal static string? ResolveSourceFileExpression(IEnumerable<InfPcRecordedSession> sessions, string sourceInstanceName)
    {
        return ResolveFileExpression(sessions, sourceInstanceName, ReaderExtensionType);
    }

    internal static string? ResolveLookupFileExpression(IEnumerable<InfPcRecordedSession> sessions, string lookupInstanceName)
    {
        return ResolveFileExpression(sessions, lookupInstanceName, LookupExtensionType);
    }

    /// <summary>
    /// Returns the first session's definition, so fields outside the compared five, such as
    /// LineSequential or PadBytes, come from that session alone. An empty input returns null.
    /// </summary>
    internal static InfPcRecordedFlatFile? ResolveLookupFlatFile(IEnumerable<InfPcRecordedSession> sessions, string lookupInstanceName)
    {
        var sessionList = sessions.ToList();
        if (sessionList.Count == 0)
        {
            return null;
        }

        // Every session must carry the lookup flat-file identity, and the identities must agree on
        // delimiter, code page, quote and skip-row settings.
        var definitions = sessionList
            .Select(session => session.TransformationInstances
                .Where(instance => string.Equals(instance.SInstanceName, lookupInstanceName, StringComparison.OrdinalIgnoreCase))
                .Select(instance => instance.FlatFile)
                .SingleOrDefault())
            .ToList();
        // The tuple comparison uses default string equality, so "UTF8" and "utf8" count as
        // disagreeing even though instance names match ignoring case.
        if (definitions.Any(definition => definition is null)
            || definitions
                .Select(definition => (definition!.Delimited, definition.Delimiters, definition.CodePage, definition.QuoteCharacter, definition.SkipRows))
                .Distinct()
                .Count() != 1)
        {
            return null;
        }

        return definitions[0];
    }

    /// <summary>
    /// Yields one entry per session in input order, null where the instance is missing or has no
    /// flat file; FirstOrDefault lets duplicate names pass without throwing.
    /// </summary>
    internal static IReadOnlyList<InfPcRecordedFlatFile?> SessionFlatFiles(IEnumerable<InfPcRecordedSession> sessions, string instanceName)
    {
        return sessions
            .Select(session => session.TransformationInstances
                .FirstOrDefault(instance => string.Equals(instance.SInstanceName, instanceName, StringComparison.OrdinalIgnoreCase))
                ?.FlatFile)
            .ToList();
    }

    internal static IEnumerable<InfPcRecordedSessionExtension> FindExtension(
        InfPcRecordedSession session,
        string instanceName,
        string extensionType)
    {
        // Both type and instance name match ignoring case; the filter is lazy and runs on each
        // enumeration.
        return session.Extensions.Where(extension =>
            string.Equals(extension.Type, extensionType, StringComparison.OrdinalIgnoreCase)
            && string.Equals(extension.SInstanceName, instanceName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Example: sessions yielding "in/a.csv" and "IN/A.csv" collapse to one value and the first one
    /// seen, "in/a.csv", is returned; "a.csv" and "b.csv" give null.
    /// </summary>
    private static string? ResolveFileExpression(IEnumerable<InfPcRecordedSession> sessions, string instanceName, string extensionType)
    {
        var expressions = CollectFileExpressions(sessions, instanceName, extensionType);
        if (expressions is null)
        {
            return null;
        }

        var distinct = expressions.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        return distinct.Count == 1 ? distinct[0] : null;
    }

    /// <summary>
    /// All or nothing: an empty list, or any session without exactly one expression, yields null so
    /// that callers never resolve from a subset.
    /// </summary>
    private static List<string>? CollectFileExpressions(IEnumerable<InfPcRecordedSession> sessions, string instanceName, string extensionType)
    {
        var sessionList = sessions.ToList();
        if (sessionList.Count == 0)
        {
            return null;
        }

        var expressions = sessionList
            .Select(session => ResolveFileExpression(session, instanceName, extensionType))
            .ToList();
        if (expressions.Any(string.IsNullOrWhiteSpace))
        {
            return null;
        }

        // The null-forgiving operator is sound because blank entries were rejected just above.
        return expressions.Select(expression => expression!).ToList();
    }

    /// <summary>True when the driving sessions carry at least two distinct concrete
    /// (non-$-parameterized) static source files for the instance.</summary>
    internal static bool HasDisagreeingStaticFiles(
        IEnumerable<InfPcRecordedSession> sessions,
        string instanceName,
        string extensionType)
    {
        // A null here means some session could not resolve a file, which counts as no
        // disagreement.
        var expressions = CollectFileExpressions(sessions, instanceName, extensionType);
        if (expressions is null)
        {
            return false;
        }

        var distinct = expressions.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        // Example: "a.csv" and "b.csv" give true; "a.csv" and "$Src" give false because a
        // parameterized value is present.
        return distinct.Count > 1 && distinct.All(expression => !expression.Contains('$', StringComparison.Ordinal));
    }

    /// <summary>True when the driving sessions' reader extensions for the instance all declare the indirect
    /// source file type (source filename holds a list path).</summary>
    internal static bool EveryReaderIsIndirect(IEnumerable<InfPcRecordedSession> sessions, string instanceName)
    {
        // Guards an empty session list, which would otherwise return true without checking
        // anything; any session with no matching reader also returns false.
        var sawReader = false;
        foreach (var session in sessions)
        {
            var readers = FindExtension(session, instanceName, ReaderExtensionType).ToList();
            if (readers.Count == 0)
            {
                return false;
            }

            sawReader = true;
            if (readers.Any(extension => !string.Equals(
                    extension.SourceFileType, IndirectFileTypeValue, StringComparison.OrdinalIgnoreCase)))
            {
                return false;
            }
        }

        return sawReader;
    }

    /// <summary>Per-session source-file seeds: for each reader of the session whose driving sessions
    /// disagree on the static source file (see <see cref="HasDisagreeingStaticFiles"/>), the per-session
    /// control key paired with that session's concrete file name.</summary>
    internal static IReadOnlyList<(string ControlNameKey, string SourceFileName)> PerSessionStaticFileSeeds(
        IEnumerable<InfPcRecordedSession> drivingSessions,
        InfPcRecordedSession session,
        string mappingName)
    {
        // Materialized once because HasDisagreeingStaticFiles enumerates the sessions again for
        // every reader extension.
        var sessionList = drivingSessions.ToList();
        var seeds = new List<(string, string)>();
        foreach (var extension in session.Extensions)
        {
            if (!string.Equals(extension.Type, ReaderExtensionType, StringComparison.OrdinalIgnoreCase)
                || string.IsNullOrWhiteSpace(extension.SInstanceName)
                || !HasDisagreeingStaticFiles(sessionList, extension.SInstanceName!, ReaderExtensionType))
            {
                continue;
            }

            // The name comes from FlatFileStageHelper.ExtractFileName on the composed expression;
            // a blank result skips the reader instead of seeding an empty value.
            var fileName = FlatFileStageHelper.ExtractFileName(ComposeSourceFileExpression(extension));
            if (string.IsNullOrWhiteSpace(fileName))
            {
                continue;
            }

            seeds.Add((PerSessionSourceFileControlKey(mappingName, extension.SInstanceName!), fileName!));
        }

        return seeds;
    }

    /// <summary>
    /// Per session, blank composed expressions are dropped and the rest are de-duplicated ignoring
    /// case; no match and conflicting matches both give null.
    /// </summary>
    private static string? ResolveFileExpression(
        InfPcRecordedSession session,
        string instanceName,
        string extensionType)
    {
        var expressions = session.Extensions
            .Where(extension =>
                string.Equals(extension.Type, extensionType, StringComparison.OrdinalIgnoreCase)
                && string.Equals(extension.SInstanceName, instanceName, StringComparison.OrdinalIgnoreCase))
            .Select(extension => ComposeSourceFileExpression(extension))
            .Where(expression => !string.IsNullOrWhiteSpace(expression))
            .Select(expression => expression!)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();
        return expressions.Count == 1 ? expressions[0] : null;
    }

    /// <summary>
    /// Example: if the stripped directory is "landing\\" and the file name is "orders.csv", the
    /// result is "landing/orders.csv". A file name that already holds '/' or '\\', or a blank
    /// stripped directory, returns the trimmed file name alone.
    /// </summary>
    internal static string? ComposeSourceFileExpression(InfPcRecordedSessionExtension extension)
    {
        var fileName = extension.SourceFileName?.Trim();
        if (string.IsNullOrWhiteSpace(fileName))
        {
            return null;
        }

        // Strip the service-root directory segments before composing the file location.
        var directory = InfPcNameUtilities.StripServiceDirectorySegments(extension.SourceFileDirectory);
        if (string.IsNullOrWhiteSpace(directory) || fileName.Contains('\\') || fileName.Contains('/'))
        {
            return fileName;
        }

        return directory!.TrimEnd('\\', '/') + "/" + fileName.TrimStart('\\', '/');
    }

    /// <summary>
    /// SingleOrDefault throws when an instance has more than one flat file; each flat-file field is
    /// null when its value is absent.
    /// </summary>
    private static InfPcRecordedSessionInstance ExtractInstance(InfPcSessTransformationInst instance)
    {
        var flatFile = instance.FlatFiles
            .Select(file => new InfPcRecordedFlatFile(
                Delimited: file.Delimited.Value?.Value.AsString(),
                Delimiters: file.Delimiters.Value?.Value.AsString(),
                CodePage: file.CodePage.Value?.Value.AsString(),
                QuoteCharacter: file.QuoteCharacter.Value?.Value.AsString(),
                SkipRows: file.SkipRows.Value?.Value.AsString(),
                LineSequential: file.LineSequential.Value?.Value.AsString(),
                StripTrailingBlanks: file.StripTrailingBlanks.Value?.Value.AsString(),
                NullCharacter: file.NullCharacter.Value?.Value.AsString(),
                NullCharType: file.NullCharType.Value?.Value.AsString(),
                Repeatable: file.Repeatable.Value?.Value.AsString(),
                PadBytes: file.PadBytes.Value?.Value.AsString()))
            .SingleOrDefault();
        // The type is trimmed only for the comparisons below; the untrimmed value is what gets
        // recorded.
        var transformationType = instance.TransformationType?.Value?.AsString();
        var attributeNames = InstanceAttributeNames;
        if (string.Equals(transformationType?.Trim(), "Stored Procedure", StringComparison.OrdinalIgnoreCase))
        {
            attributeNames = StoredProcedureInstanceAttributeNames;
        }
        else if (string.Equals(transformationType?.Trim(), "Lookup Procedure", StringComparison.OrdinalIgnoreCase))
        {
            attributeNames = LookupInstanceAttributeNames;
        }

        return new InfPcRecordedSessionInstance(
            instance.SInstanceName?.Value?.AsString(),
            transformationType,
            ProjectInstanceAttributes(instance.Attributes, attributeNames),
            flatFile);
    }

    /// <summary>
    /// Non-writer extensions get the defaults: insert enabled, no update-else-insert, no truncate.
    /// </summary>
    private static InfPcRecordedSessionExtension ExtractExtension(InfPcSessionExtension extension)
    {
        // Computed once and used twice: the truncate-table option also requires an insert method,
        // while the next argument keeps the bare truncate flag.
        var writerTruncateAny = IsWriterTruncateAny(extension);
        return new InfPcRecordedSessionExtension(
            extension.Type.Value?.AsString(),
            extension.SInstanceName.Value?.AsString(),
            ResolveConnectionVariable(extension),
            ReadAttribute(extension, SourceFileNameAttribute) ?? ReadAttribute(extension, LookupSourceFileNameAttribute),
            ReadAttribute(extension, SourceFileDirectoryAttribute) ?? ReadAttribute(extension, LookupSourceFileDirectoryAttribute),
            ReadAttribute(extension, SourceFileTypeAttribute),
            writerTruncateAny && IsMethodInsert(extension),
            writerTruncateAny,
            ReadWriterFlag(extension, InsertAttribute, defaultValue: true),
            ReadWriterFlag(extension, UpdateElseInsertAttribute, defaultValue: false),
            ResolveConnectionName(extension));
    }

    /// <summary>
    /// The first attribute whose trimmed name matches decides; a present but empty value comes back
    /// as an empty string, so the lookup fallback in ExtractExtension is not tried.
    /// </summary>
    private static string? ReadAttribute(InfPcSessionExtension extension, string attributeName)
    {
        return extension.Attributes.FirstOrDefault(
            attribute => string.Equals(attribute.Name?.Value?.AsString()?.Trim(), attributeName, StringComparison.OrdinalIgnoreCase))
            ?.Value?.Value?.AsString()?.Trim();
    }

    /// <summary>
    /// The first matching attribute whose value is YES or NO decides; other values are skipped and
    /// the scan goes on. Names are not trimmed here, unlike in ReadAttribute.
    /// </summary>
    private static bool ReadWriterFlag(InfPcSessionExtension extension, string attributeName, bool defaultValue)
    {
        if (!string.Equals(extension.Type.Value?.AsString(), WriterType, StringComparison.OrdinalIgnoreCase))
        {
            return defaultValue;
        }

        foreach (var attribute in extension.Attributes)
        {
            var name = attribute.Name?.Value?.AsString();
            if (!string.Equals(name, attributeName, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            var value = attribute.Value?.Value?.AsString();
            if (string.Equals(value, YesValue, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (string.Equals(value, NoValue, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
        }

        return defaultValue;
    }

    /// <summary>A writer inserts when its "Method" is INSERT or its "Insert" option is YES (a relational writer's).</summary>
    internal static bool IsMethodInsert(InfPcSessionExtension extension)
    {
        foreach (var attribute in extension.Attributes)
        {
            var name = attribute.Name?.Value?.AsString();
            var value = attribute.Value?.Value?.AsString();
            if (!string.IsNullOrEmpty(name)
                && !string.IsNullOrEmpty(value)
                && ((string.Equals(name, MethodAttribute, StringComparison.OrdinalIgnoreCase)
                        && string.Equals(value, InsertMethodValue, StringComparison.OrdinalIgnoreCase))
                    || (string.Equals(name, InsertAttribute, StringComparison.OrdinalIgnoreCase)
                        && string.Equals(value, YesValue, StringComparison.OrdinalIgnoreCase))))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>True when a writer extension carries a truncate-target attribute set to "YES".</summary>
    internal static bool IsWriterTruncateAny(InfPcSessionExtension extension)
    {
        if (!string.Equals(extension.Type.Value?.AsString(), WriterType, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        foreach (var attribute in extension.Attributes)
        {
            var name = attribute.Name?.Value?.AsString();
            var value = attribute.Value?.Value?.AsString();
            if (!string.IsNullOrEmpty(name)
                && !string.IsNullOrEmpty(value)
                && name.Contains(TruncateTargetAttribute, StringComparison.OrdinalIgnoreCase)
                && string.Equals(value, YesValue, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Takes the first reference with a non-blank trimmed variable; references with no variable are
    /// skipped.
    /// </summary>
    private static string? ResolveConnectionVariable(InfPcSessionExtension extension)
    {
        foreach (var reference in extension.ConnectionReferences)
        {
            var variable = reference.Variable.HasValue ? reference.Variable.Value.Value.AsString()?.Trim() : null;
            if (!string.IsNullOrEmpty(variable))
            {
                return variable;
            }
        }

        return null;
    }

    /// <summary>
    /// Scans independently of ResolveConnectionVariable, so the name and the variable may come from
    /// different references.
    /// </summary>
    private static string? ResolveConnectionName(InfPcSessionExtension extension)
    {
        foreach (var reference in extension.ConnectionReferences)
        {
            var name = reference.ConnectionName.Value?.AsString()?.Trim();
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }
        }

        return null;
    }

    /// <summary>
    /// The keys use the spelling from the names list and look up ignoring case; names whose
    /// resolved value is empty are left out.
    /// </summary>
    private static IReadOnlyDictionary<string, string?> ProjectInstanceAttributes(
        Sequence<InfPcAttribute> attributes,
        string[] names)
    {
        var result = new Dictionary<string, string?>(StringComparer.OrdinalIgnoreCase);
        foreach (var name in names)
        {
            var value = InfPcMappingSessionOverrideService.GetAttribute(attributes, name);
            if (!string.IsNullOrEmpty(value))
            {
                result[name] = value;
            }
        }

        return result;
    }

    /// <summary>
    /// For each name, only the first attribute whose trimmed name matches is consulted; the break
    /// means a later duplicate is ignored even when the first value is empty.
    /// </summary>
    private static IReadOnlyDictionary<string, string?> ProjectSessionAttributes(
        Sequence<InfPcAttribute> attributes,
        string[] names)
    {
        var result = new Dictionary<string, string?>(StringComparer.OrdinalIgnoreCase);
        foreach (var name in names)
        {
            foreach (var attribute in attributes)
            {
                if (!string.Equals(attribute.Name?.Value?.AsString()?.Trim(), name, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var value = attribute.Value?.Value?.AsString();
                if (!string.IsNullOrEmpty(value))
                {
                    result[name] = value;
                }
                break;
            }
        }

        return result;
    }
}
