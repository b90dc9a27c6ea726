namespace Snowflake.SnowConvert.Jobs.Services.Etl;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Snowflake.SnowConvert.Results;

/// <summary>
/// Links SSIS Execute Package tasks to child packages through the Package Connection Managers of the source packages.
/// Each connection manager contributes two aliases for the child package FILE it references:
/// its connection name and the `.dtsx` file name found in its ConnectionString
/// (`Data Source=&lt;package&gt;.dtsx`).
/// An alias that names more than one package, or a connection manager that names more than one package file,
/// fails instead of being guessed.
/// </summary>
internal sealed class SsisExecutePackageReferenceMap
{
    internal const string DtsxExtension = ".dtsx";
    private const string ConnectionManagerElement = "ConnectionManager";
    private const string ObjectNameAttribute = "ObjectName";
    private const string ConnectionStringAttribute = "ConnectionString";
    private const string PropertyExpressionElement = "PropertyExpression";
    private const string PropertyNameAttribute = "Name";

    private static readonly Regex DtsxNameRegex = new(
        @"[^\\/""':*?<>|=]+" + Regex.Escape(DtsxExtension),
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    // Keys are produced by SsisPackageNaming so an alias, file name, and display name compare consistently.
    private readonly SsisPackageNaming naming;

    /// <summary>
    /// The same naming instance must be used for every key so aliases from different packages
    /// compare equal.
    /// </summary>
    public SsisExecutePackageReferenceMap(SsisPackageNaming naming)
    {
        this.naming = naming;
    }

    /// <summary>
    /// Maps every Package Connection Manager's connection name and referenced `.dtsx` file name to the key of the
    /// child package FILE it references. Unreadable packages and ambiguous aliases are returned as failures.
    /// </summary>
    public Result<IReadOnlyDictionary<string, string>> Build(IEnumerable<string> dtsxDocuments)
    {
        var references = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var dtsx in dtsxDocuments)
        {
            // Blank documents are skipped rather than failing the whole build.
            if (string.IsNullOrWhiteSpace(dtsx))
            {
                continue;
            }

            XDocument document;
            try
            {
                // One unreadable package fails the entire map, because a missing package could
                // hide an ambiguous alias.
                document = XDocument.Parse(dtsx, LoadOptions.PreserveWhitespace);
            }
            catch (XmlException exception)
            {
                return Result<IReadOnlyDictionary<string, string>>.Failure(
                    "CVT0038",
                    ("Destination", "SSIS source packages"),
                    ("Error", "An SSIS package could not be read while linking Execute Package tasks: " + exception.Message));
            }

            // Matched by local name only, so connection managers are found whatever XML namespace
            // prefix the package uses.
            var managers = from element in document.Descendants()
                           where element.Name.LocalName == ConnectionManagerElement
                           select element;

            foreach (var manager in managers)
            {
                var connectionName = Attribute(manager, ObjectNameAttribute);
                // A manager without a connection name cannot be referenced by an Execute Package
                // task, so it adds no alias.
                if (string.IsNullOrWhiteSpace(connectionName))
                {
                    continue;
                }

                if (!TryPackageFileName(manager, out var packageFile, out var conflict))
                {
                    // A manager that names no package file is not a package connection and is
                    // ignored; only a real conflict fails.
                    if (!conflict)
                    {
                        continue;
                    }

                    return Failure($"Connection manager '{connectionName}' names more than one package file.");
                }
                var packageKey = naming.Key(packageFile);
                // A file name that normalizes to nothing cannot serve as a target key.
                if (packageKey.Length == 0)
                {
                    continue;
                }

                // Both the connection name and the file's own key become aliases, so a task may
                // refer to the child by either.
                foreach (var aliasKey in new[]
                {
                    naming.Key(connectionName),
                    packageKey
                })
                {
                    if (aliasKey.Length == 0)
                    {
                        continue;
                    }

                    // Re-registering an alias for the same package is allowed; only a different
                    // target fails.
                    if (references.TryGetValue(aliasKey, out var existing) &&
                        !string.Equals(existing, packageKey, StringComparison.OrdinalIgnoreCase))
                    {
                        return Failure($"Execute Package alias '{aliasKey}' names both '{existing}' and '{packageKey}'.");
                    }

                    references[aliasKey] = packageKey;
                }
            }
        }

        return Result<IReadOnlyDictionary<string, string>>.Success(references);
    }

    private static Result<IReadOnlyDictionary<string, string>> Failure(string error)
    {
        return Result<IReadOnlyDictionary<string, string>>.Failure(SsisExecutePackageLinkError.Create(error));
    }

    /// <summary>
    /// Reads the package-file reference of a Package Connection Manager. Returns the `.dtsx` file name of the
    /// executable or package file it points at, from its `ConnectionString` attribute
    /// (`Data Source=&lt;target-package-name-or-path&gt;.dtsx`).
    /// Sets <paramref name="conflict"/> when a manager names more than one package file and returns false.
    /// </summary>
    internal static bool TryPackageFileName(XElement manager, out string packageFile, out bool conflict)
    {
        packageFile = string.Empty;
        conflict = false;

        string? found = null;
        foreach (var value in ConnectionStringValues(manager))
        {
            // Only the first .dtsx match in each value is taken; later matches in the same string
            // are not checked for conflicts.
            var match = DtsxNameRegex.Match(value);
            if (!match.Success)
            {
                continue;
            }

            // Values that repeat the same file name, ignoring case, do not conflict.
            if (found is not null && !match.Value.Equals(found, StringComparison.OrdinalIgnoreCase))
            {
                conflict = true;
                return false;
            }

            found = match.Value;
        }

        if (found is null)
        {
            return false;
        }

        packageFile = found;
        return true;
    }

    private static IEnumerable<string> ConnectionStringValues(XElement manager)
    {
        // Includes the manager itself, so a ConnectionString on the manager element and one in a
        // nested property expression are both read.
        foreach (var element in manager.DescendantsAndSelf())
        {
            var direct = Attribute(element, ConnectionStringAttribute);
            if (!string.IsNullOrWhiteSpace(direct))
            {
                yield return direct;
            }

            // A PropertyExpression overrides ConnectionString at run time, so its text is checked
            // like a literal value.
            if (element.Name.LocalName != PropertyExpressionElement ||
                !string.Equals(Attribute(element, PropertyNameAttribute), ConnectionStringAttribute, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            yield return element.Value;
        }
    }

    private static string? Attribute(XElement element, string localName)
    {
        return element.Attributes().FirstOrDefault(attribute => attribute.Name.LocalName == localName)?.Value;
    }
}
