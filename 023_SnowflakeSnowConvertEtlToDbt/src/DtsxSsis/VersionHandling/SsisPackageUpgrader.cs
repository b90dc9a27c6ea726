/*
 * Normalizes legacy SSIS package XML so that a later parser can read it. On disk it re-encodes a
 * file to UTF-8 without BOM. In memory it reads the package format version and the assembly
 * versions in type strings to decide whether an upgrade is needed, then rewrites the XDocument in
 * a fixed order: format version, type names and componentClassIDs, DTS:Executables wrappers,
 * generated refIds, and finally Data Flow path ids remapped to those refIds. Every step writes
 * what it changed, what it could not upgrade and any warnings into one shared
 * SsisVersionUpgradeResult. Only the encoding fix uses the injected file system service; the XML
 * steps are static.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.XPath;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.VersionHandling;

/// <summary>
/// Upgrades SSIS packages to a modern format (15.0 assembly references) for improved parsing compatibility.
/// Handles version 2-8 packages and upgrades assembly references to version 15.0.
/// </summary>
internal class SsisPackageUpgrader
{
    /// <summary>
    /// Minimum package format version for 15.0 assembly references.
    /// Versions below 8 need upgrade to ensure compatibility with modern assemblies.
    /// </summary>
    private const int MinSupportedPackageFormatVersion = 8;

    /// <summary>
    /// Buffer size used when reading and writing package files.
    /// </summary>
    private const int EncodingReadBufferSize = 65536;

    /// <summary>
    /// Reusable UTF-8 encoding instance (no BOM).
    /// </summary>
    private static readonly UTF8Encoding Utf8WithoutBom = new UTF8Encoding(false);

    /// <summary>
    /// The target assembly version for 15.0 components (SQL Server 2019).
    /// </summary>
    internal static readonly Version TargetAssemblyVersion = new Version(15, 0, 0, 0);

    /// <summary>
    /// XML namespace for DTS 2.x attributes.
    /// </summary>
    private static readonly XNamespace DtsNamespace = "www.microsoft.com/SqlServer/Dts";

    /// <summary>
    /// Regex to extract version numbers from .NET assembly-qualified type names.
    /// </summary>
    private static readonly Regex AssemblyVersionRegex = new(
        @"Version=(\d+\.\d+\.\d+\.\d+)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// File system abstraction used by the encoding fix alone: streamed reads, temp-file creation,
    /// the final move and cleanup on failure.
    /// </summary>
    private readonly IFileSystemService fileSystemService;

    /// <summary>
    /// The service is stored as given. Only TryFixEncodingIssues and its two private helpers use
    /// it; every XML step can run without an instance.
    /// </summary>
    internal SsisPackageUpgrader(IFileSystemService fileSystemService)
    {
        this.fileSystemService = fileSystemService;
    }

    #region Main Upgrade Method

    /// <summary>
    /// Mutates the document in place and returns nothing. Each step before the enricher returns
    /// early on a document with no root element, so an empty XDocument passes through unchanged.
    /// ConvertOldFormatPropertiesToAttributes, UpgradeUserComponentTypeNames and
    /// SanitizeEmptyElements are not part of this sequence and must be called separately when
    /// wanted.
    /// </summary>
    internal static void ApplyAllUpgrades(XDocument document, SsisVersionUpgradeResult result, ILogger? logger)
    {
        // Order matters: upgrade version before component types, and generate refIds LAST
        // so they have access to final component information
        UpgradePackageFormatVersion(document, result);
        // Runs before wrapping, so the container check in WrapChildExecutablesInContainers
        // compares the already mapped ExecutableType values against ContainerExecutableTypes.
        UpgradeOldFormatExecutableTypes(document, result);
        // Afterwards, moved children sit under a DTS:Executables element, which ProcessExecutables
        // walks with its second loop and its prefix-free refId rule.
        WrapChildExecutablesInContainers(document, result, logger); // Fix structure BEFORE generating refIds
        // Generation is skipped as a whole when the root already has a non-empty DTS:refId. In
        // that case the next step relies on whatever refId attributes the package already carries.
        GenerateRefIdAttributes(document, result, logger);
        // Needs the unqualified refId attributes on outputs and inputs. Without them the id maps
        // stay empty and no path is rewritten.
        UpdateDataFlowPathIds(document, result, logger);
        // Populate the per-path / per-input / per-output Data Flow attributes
        // that legacy packages do not carry.
        SsisPipelineColumnEnricher.Enrich(document, result, logger);
    }

    #endregion

    #region Encoding Detection

    /// <summary>
    /// Detects the actual encoding of an XML file from its declaration.
    /// </summary>
    /// <param name="filePath">Path to the XML file</param>
    /// <param name="result">Result object to track fixes applied</param>
    /// <param name="logger">Optional logger for diagnostic messages</param>
    /// <returns>True if the file encoding was upgraded to UTF-8</returns>
    /// <remarks>
    /// Reads raw bytes via `ReadAllBytes`, lets `XmlDeclaredEncoding.ResolveEncoding`
    /// honor the XML declaration, and writes UTF-8 atomically via
    /// `WriteAtomicallyAsUtf8`. Files already encoded as UTF-8 are left untouched.
    /// </remarks>
    internal bool TryFixEncodingIssues(string filePath, SsisVersionUpgradeResult result, ILogger? logger)
    {
        // Any exception, including one rethrown by WriteAtomicallyAsUtf8 after it deletes its temp
        // file, is logged and turned into false. Callers therefore see a failure as "nothing
        // changed", and the original file is only ever replaced by the final move.
        try
        {
            byte[] sourceBytes = ReadAllBytes(filePath);
            // An empty file has no declaration to honor, so it is reported as unchanged.
            if (sourceBytes.Length == 0)
            {
                return false;
            }

            // The comparison uses code pages, so a UTF-8 result matches whether or not the file
            // starts with a BOM. Only a different declared or detected encoding continues to the
            // rewrite.
            Encoding sourceEncoding = XmlDeclaredEncoding.ResolveEncoding(sourceBytes, out _);
            if (sourceEncoding.CodePage == Encoding.UTF8.CodePage)
            {
                // Already UTF-8 (with or without BOM): no round-trip needed.
                return false;
            }

            logger?.LogInformation(
                "SSIS Version Upgrade: Converting XML from {SourceEncoding} to UTF-8: {FilePath}",
                sourceEncoding.WebName, filePath);

            // The bytes are decoded with the encoding they were written in. The declaration is
            // then rewritten to utf-8 so that it agrees with the bytes about to be written; a
            // stale declaration would make an XML reader decode the UTF-8 output with the old
            // encoding.
            string fileContent = XmlDeclaredEncoding.Decode(sourceBytes);
            fileContent = XmlDeclaredEncoding.RewriteDeclarationEncoding(fileContent, "utf-8");

            // Replaces the file only after the whole converted text is staged. A failure before
            // the move leaves the original bytes in place.
            WriteAtomicallyAsUtf8(filePath, fileContent);

            // WebName gives the encoding's registered name. For example, a UTF-16 source records
            // OriginalValue "utf-16" and NewValue "UTF-8".
            result.Modifications.Add(new SsisUpgradeModification
            {
                Type = SsisUpgradeModificationType.EncodingFix,
                Description = $"Fixed encoding from {sourceEncoding.WebName} to UTF-8",
                OriginalValue = sourceEncoding.WebName,
                NewValue = "UTF-8"
            });

            return true;
        }
        catch (Exception ex)
        {
            // Logged with the exception, and the method returns false, the same value used for
            // "already UTF-8" and "empty".
            logger?.LogError(ex, "SSIS Version Upgrade: Error checking encoding for {FilePath}: {Message}", filePath, ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Reads all raw bytes from a file through the file system service's stream API,
    /// without any text decoding step.
    /// </summary>
    private byte[] ReadAllBytes(string filePath)
    {
        using Stream stream = fileSystemService.OpenRead(filePath, EncodingReadBufferSize, FileOptions.SequentialScan);
        // The whole file is buffered in memory, since the encoding helpers work on a complete byte
        // array.
        using var memoryStream = new MemoryStream();
        stream.CopyTo(memoryStream);
        // ToArray returns exactly the bytes copied, not the stream's larger internal buffer.
        return memoryStream.ToArray();
    }

    /// <summary>
    /// Writes a text atomically as UTF-8 (no BOM) by staging the content in a
    /// same-directory temp file and moving it over the target.
    /// </summary>
    private void WriteAtomicallyAsUtf8(string filePath, string content)
    {
        // The temp file goes in the target's own directory, so the move below stays within the
        // same location instead of copying across directories.
        string directory = fileSystemService.GetParentDirectory(filePath);
        // The name is a leading dot, the target's file name, a 32-hex-digit Guid ("N" format, no
        // dashes) and ".tmp". Concurrent calls on the same file therefore never share a temp path.
        string tempFile = $".{Path.GetFileName(filePath)}.{Guid.NewGuid():N}.tmp";
        string tempPath = fileSystemService.PathCombine(directory, tempFile);

        try
        {
            // The using block closes the stream before the move, so the temp file is complete and
            // no longer held open when it replaces the target.
            using (Stream stream = fileSystemService.CreateFile(
                       tempPath, EncodingReadBufferSize, FileOptions.SequentialScan))
            {
                // The whole text is encoded into one array and written in a single call. The
                // shared encoder instance is never asked for a preamble, so no BOM bytes are
                // added.
                byte[] bytes = Utf8WithoutBom.GetBytes(content);
                stream.Write(bytes);
                stream.Flush();
            }

            // Overwrite is true, so the staged file replaces the existing package in one move.
            fileSystemService.MoveFile(tempPath, filePath, true);
        }
        catch
        {
            // Removes the staged file and rethrows, so the caller still sees the failure.
            // TryFixEncodingIssues is the one that catches it.
            fileSystemService.DeleteFile(tempPath);
            throw;
        }
    }

    #endregion

    #region Old Format Conversion

    /// <summary>
    /// Converts SQL Server 2005 DTS:Property subelement format to modern DTS:Attribute format.
    /// Pattern: &lt;DTS:Executable DTS:ExecutableType="..."&gt;&lt;DTS:Property DTS:Name="X"&gt;value&lt;/DTS:Property&gt;&lt;/DTS:Executable&gt;
    /// </summary>
    internal static bool ConvertOldFormatPropertiesToAttributes(
        XDocument document,
        SsisVersionUpgradeResult result,
        ILogger? logger)
    {
        // A document without a root is reported as unmodified.
        var root = document.Root;
        if (root is null)
        {
            return false;
        }

        // Set only when an attribute is actually added. A duplicate DTS:Property that is merely
        // dropped still changes the tree, but it leaves this false and records no modification.
        var modified = false;

        // Properties that should be converted to attributes on Executable elements
        string[] executableProperties = { "DTSID", "ExecutableType", "CreationName", "ObjectName", "refId",
            "DelayValidation", "Description", "Disabled", "DisableEventHandlers",
            "FailPackageOnFailure", "FailParentOnFailure", "ForceExecValue", "ForcedExecutionValue",
            "ForcedExecutionValueType", "ISOLevel", "LocaleID", "LoggingMode", "MaxErrorCount",
            "TransactionOption" };

        // Visit every element in the document
        var executables = root.DescendantsAndSelf().ToList();

        // Every element is inspected, not only DTS:Executable, so the root package and any other
        // element with matching DTS:Property children are converted too. The descendants are
        // captured with ToList first because the loop removes nodes.
        foreach (var executable in executables)
        {
            // Look for DTS:Property child elements that should be attributes
            var propertyChildren = executable.Elements(DtsNamespace + "Property")
                .Where(p =>
                {
                    // A DTS:Property without a DTS:Name attribute never matches and stays in
                    // place. The name is compared case-insensitively against the list above.
                    var name = p.Attribute(DtsNamespace + "Name");
                    return name != null && executableProperties.Contains(name.Value, StringComparer.OrdinalIgnoreCase);
                })
                .ToList();

            foreach (var property in propertyChildren)
            {
                // The attribute name keeps the spelling found in the package. For example, a
                // property named "objectname" passes the case-insensitive filter and becomes
                // DTS:objectname, not DTS:ObjectName.
                var propertyName = property.Attribute(DtsNamespace + "Name")?.Value;
                // Value joins all text inside the property, including text nested in child
                // elements.
                var propertyValue = property.Value;

                // Always true after the filter above; the check only satisfies the nullable
                // annotation.
                if (propertyName != null)
                {
                    // Convert to attribute on the Executable element
                    var attrName = DtsNamespace + propertyName;

                    // Don't overwrite if attribute already exists; drop the duplicate property
                    if (executable.Attribute(attrName) != null)
                    {
                        // An existing attribute wins over the old-style child: the child is
                        // dropped and the attribute keeps its value.
                        property.Remove();
                    }
                    else
                    {
                        // The property text is copied as an attribute value. The ToList above
                        // means removing the property does not disturb this loop.
                        executable.SetAttributeValue(attrName, propertyValue);

                        // Remove the old DTS:Property child element
                        property.Remove();

                        modified = true;
                        // OriginalValue is rebuilt text, not the exact source markup, so
                        // attributes other than DTS:Name are not shown in it.
                        result.Modifications.Add(new SsisUpgradeModification
                        {
                            Type = SsisUpgradeModificationType.OldFormatConversion,
                            Description = $"Converted DTS:Property '{propertyName}' to attribute on {executable.Name.LocalName}",
                            OriginalValue = $"<DTS:Property DTS:Name=\"{propertyName}\">{propertyValue}</DTS:Property>",
                            NewValue = $"{propertyName}=\"{propertyValue}\""
                        });
                    }
                }
            }
        }

        if (modified)
        {
            logger?.LogInformation(
                "SSIS Version Upgrade: Converted old SQL Server 2005 property format to modern attribute format"
            );
        }

        // Returns true only when at least one attribute was created.
        return modified;
    }

    #endregion

    #region Version Detection

    /// <summary>
    /// Collects version evidence from the whole package into a new SsisVersionInfo. A document
    /// without a root returns that object without filling any fields.
    /// </summary>
    internal static SsisVersionInfo DetectVersion(XDocument document)
    {
        var info = new SsisVersionInfo();
        var root = document.Root;

        if (root is null)
        {
            return info;
        }

        // The value is 0 when no parseable PackageFormatVersion property sits directly under the
        // root.
        info.PackageFormatVersion = ExtractPackageFormatVersion(root);
        info.LastModifiedProductVersion = root.Attribute(DtsNamespace + "LastModifiedProductVersion")?.Value;
        info.VersionBuild = root.Attribute(DtsNamespace + "VersionBuild")?.Value;
        info.CreationDate = root.Attribute(DtsNamespace + "CreationDate")?.Value;

        var assemblyVersions = new List<Version>();

        // DescendantsAndSelf includes the root, and both ExecutableType and CreationName are
        // checked on every element. One element can therefore add two versions and two outdated
        // entries.
        foreach (var element in root.DescendantsAndSelf())
        {
            var executableType = element.Attribute(DtsNamespace + "ExecutableType")?.Value;
            if (!string.IsNullOrEmpty(executableType))
            {
                var version = ExtractAssemblyVersion(executableType);
                if (version is not null)
                {
                    assemblyVersions.Add(version);
                    if (version < TargetAssemblyVersion)
                    {
                        // The full type string is stored once per element. A type used by ten
                        // tasks appears ten times.
                        info.OutdatedAssemblyReferences.Add(executableType);
                    }
                }
            }

            var creationName = element.Attribute(DtsNamespace + "CreationName")?.Value;
            if (!string.IsNullOrEmpty(creationName))
            {
                var version = ExtractAssemblyVersion(creationName);
                if (version is not null)
                {
                    assemblyVersions.Add(version);
                    if (version < TargetAssemblyVersion)
                    {
                        info.OutdatedAssemblyReferences.Add(creationName);
                    }
                }
            }
        }

        // Min and Max stay unset when no type string carried a version, which sends
        // DetermineSqlServerVersion to its format-version fallback.
        if (assemblyVersions.Count > 0)
        {
            info.MinAssemblyVersion = assemblyVersions.Min();
            info.MaxAssemblyVersion = assemblyVersions.Max();
        }

        // The order matters: the SQL Server guess needs MaxAssemblyVersion, and ShouldUpgrade,
        // called last, reads HasOldComponentClassIds.
        info.SqlServerVersion = DetermineSqlServerVersion(info);
        info.HasOldComponentClassIds = HasOldComponentClassIdFormats(document);
        info.NeedsUpgrade = ShouldUpgrade(info);

        return info;
    }

    /// <summary>
    /// Only direct DTS:Property children of the root are checked, and the name comparison is
    /// case-sensitive. A matching property with non-numeric text is skipped and the search
    /// continues; if nothing matches, the result is 0.
    /// </summary>
    internal static int ExtractPackageFormatVersion(XElement root)
    {
        foreach (var element in root.Elements(DtsNamespace + "Property"))
        {
            var nameAttr = element.Attribute(DtsNamespace + "Name");
            if (nameAttr?.Value == "PackageFormatVersion" && int.TryParse(element.Value, out var formatVersion))
            {
                return formatVersion;
            }
        }
        return 0;
    }

    /// <summary>
    /// Empty or null input returns null without running the regex.
    /// </summary>
    internal static Version? ExtractAssemblyVersion(string typeString)
    {
        if (string.IsNullOrEmpty(typeString))
            return null;

        // Only the first "Version=" occurrence counts, and it must have four numeric parts. For
        // example, "Version=15.0" does not match, and the method returns null.
        var match = AssemblyVersionRegex.Match(typeString);
        if (match.Success && Version.TryParse(match.Groups[1].Value, out var version))
        {
            return version;
        }
        return null;
    }

    internal static SqlServerVersion DetermineSqlServerVersion(SsisVersionInfo versionInfo)
    {
        if (versionInfo.MaxAssemblyVersion is not null)
        {
            return versionInfo.MaxAssemblyVersion.Major switch
            {
                9 => SqlServerVersion.Sql2005,
                10 when versionInfo.MaxAssemblyVersion.Minor >= 50 => SqlServerVersion.Sql2008R2,
                10 => SqlServerVersion.Sql2008,
                11 => SqlServerVersion.Sql2012,
                12 => SqlServerVersion.Sql2014,
                13 => SqlServerVersion.Sql2016,
                14 => SqlServerVersion.Sql2017,
                15 => SqlServerVersion.Sql2019,
                16 => SqlServerVersion.Sql2022,
                _ => SqlServerVersion.Unknown
            };
        }

        // Fallback when no type string carries "Version=": format 2 maps to 2005, 3 to 2008,
        // 6 to 2012, 8 to 2014, and anything else, including 0, maps to Unknown.
        return versionInfo.PackageFormatVersion switch
        {
            2 => SqlServerVersion.Sql2005,
            3 => SqlServerVersion.Sql2008,
            6 => SqlServerVersion.Sql2012,
            8 => SqlServerVersion.Sql2014,
            _ => SqlServerVersion.Unknown
        };
    }

    /// <summary>
    /// A missing format version (0) never triggers an upgrade by itself, and 8 or above does not
    /// either. Format 6, for example, returns true.
    /// </summary>
    internal static bool ShouldUpgrade(SsisVersionInfo versionInfo)
    {
        if (versionInfo.PackageFormatVersion > 0 && versionInfo.PackageFormatVersion < MinSupportedPackageFormatVersion)
            return true;

        // For info built by DetectVersion, this check and the MinAssemblyVersion check below
        // agree. A version under 15.0 exists exactly when the outdated list is non-empty.
        if (versionInfo.OutdatedAssemblyReferences.Count > 0)
            return true;

        if (versionInfo.MinAssemblyVersion is not null && versionInfo.MinAssemblyVersion < TargetAssemblyVersion)
            return true;

        // Old-style or known-GUID componentClassID values alone are enough to require an upgrade,
        // even when every version is current.
        if (versionInfo.HasOldComponentClassIds)
            return true;

        return false;
    }

    /// <summary>
    /// Scans descendants of the root, not the root itself, for the unqualified componentClassID
    /// attribute. It stops at the first old-format value.
    /// </summary>
    internal static bool HasOldComponentClassIdFormats(XDocument document)
    {
        var root = document.Root;
        if (root is null)
            return false;

        var componentClassIds = root.Descendants()
            .Select(e => e.Attribute("componentClassID")?.Value)
            .Where(v => !string.IsNullOrEmpty(v));

        // The Where clause has already removed null and empty values, which is why the
        // null-forgiving operator below holds.
        foreach (var classId in componentClassIds)
        {
            // The prefix tests ignore case, so "dtstransform.x" counts as old format just as
            // "DTSTransform.X" does.
            if (classId!.StartsWith("DTSTransform.", StringComparison.OrdinalIgnoreCase) ||
                classId.StartsWith("DTS.", StringComparison.OrdinalIgnoreCase) ||
                classId.StartsWith("DTSAdapter.", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            // Also flag known GUIDs that need resolution to friendly names
            if (classId.StartsWith("{") && classId.EndsWith("}") &&
                SsisComponentMappings.KnownGuidComponentClassIds.ContainsKey(classId))
            {
                return true;
            }
        }

        return false;
    }

    #endregion

    #region Individual Upgrade Methods

    /// <summary>
    /// Raises a PackageFormatVersion below 8 to 8. A missing property is not added.
    /// </summary>
    internal static void UpgradePackageFormatVersion(XDocument document, SsisVersionUpgradeResult result)
    {
        var root = document.Root;
        if (root is null)
            return;

        // Only direct DTS:Property children of the root are checked, matching
        // ExtractPackageFormatVersion.
        foreach (var propertyElement in root.Elements(DtsNamespace + "Property"))
        {
            var nameAttr = propertyElement.Attribute(DtsNamespace + "Name");
            if (nameAttr?.Value == "PackageFormatVersion")
            {
                var originalValue = propertyElement.Value;
                // For example, "2" becomes "8". Values of 8 or more and non-numeric text are left
                // unchanged, and nothing is recorded for them.
                if (int.TryParse(originalValue, out var formatVersion) && formatVersion < MinSupportedPackageFormatVersion)
                {
                    propertyElement.Value = MinSupportedPackageFormatVersion.ToString();
                    result.Modifications.Add(new SsisUpgradeModification
                    {
                        Type = SsisUpgradeModificationType.PackageFormatVersion,
                        Description = "Updated PackageFormatVersion",
                        OriginalValue = originalValue,
                        NewValue = MinSupportedPackageFormatVersion.ToString()
                    });
                }
                // Stops at the first PackageFormatVersion property whether or not it changed, so
                // any later duplicates are never examined.
                break;
            }
        }
    }

    /// <summary>
    /// A document without a root is left unchanged.
    /// </summary>
    internal static void UpgradeOldFormatExecutableTypes(XDocument document, SsisVersionUpgradeResult result)
    {
        var root = document.Root;
        if (root is null)
            return;

        // For each element, including the root, the two DTS type attributes are mapped first and
        // the pipeline componentClassID second. Each helper returns quietly when its attribute is
        // absent.
        foreach (var element in root.DescendantsAndSelf())
        {
            UpgradeOldFormatAttribute(element, DtsNamespace + "ExecutableType", result);
            UpgradeOldFormatAttribute(element, DtsNamespace + "CreationName", result);
            UpgradeComponentClassId(element, result);
        }
    }

    /// <summary>
    /// Converts assembly-qualified `property[@name='UserComponentTypeName']` values
    /// (type name followed by assembly, Version, Culture and PublicKeyToken) into the
    /// simple namespace-qualified type name.
    ///
    /// Only `UserComponentTypeName` property values are simplified; other
    /// assembly-qualified type references are preserved.
    /// </summary>
    internal static void UpgradeUserComponentTypeNames(XDocument document, SsisVersionUpgradeResult result)
    {
        // A document without a root is left unchanged.
        var root = document.Root;
        if (root is null)
            return;

        // Matches elements named "property" in any namespace and in any letter case, with an
        // unqualified name attribute. The comma filter keeps only values that look
        // assembly-qualified.
        foreach (var property in root.Descendants()
                                      .Where(e => e.Name.LocalName.Equals("property", StringComparison.OrdinalIgnoreCase))
                                      .Where(e => string.Equals(e.Attribute("name")?.Value, "UserComponentTypeName", StringComparison.OrdinalIgnoreCase))
                                      .Where(e => !string.IsNullOrEmpty(e.Value) && e.Value.Contains(',')))
        {
            var originalValue = property.Value;
            // A null result or an unchanged string leaves the property as it was and records
            // nothing.
            var convertedValue = SsisComponentMappings.ConvertAssemblyQualifiedToSimpleType(originalValue);

            if (convertedValue is not null && convertedValue != originalValue)
            {
                // Setting Value replaces the element's text content with the short type name.
                property.Value = convertedValue;
                result.Modifications.Add(new SsisUpgradeModification
                {
                    Type = SsisUpgradeModificationType.ExecutableTypeUpdate,
                    Description = "Simplified assembly-qualified UserComponentTypeName to short form",
                    OriginalValue = originalValue,
                    NewValue = convertedValue
                });
            }
        }
    }

    /// <summary>
    /// Moves DTS:Executable elements that sit directly inside the root or inside a container-type
    /// executable into a new DTS:Executables child.
    /// </summary>
    internal static void WrapChildExecutablesInContainers(XDocument document, SsisVersionUpgradeResult result, ILogger? logger)
    {
        var root = document.Root;
        if (root is null)
            return;

        // Totals the moved executables across all containers for the single summary entry below.
        var wrappingCount = 0;

        // Process all containers (Package, ForLoop, ForEachLoop, Sequence, EventHandler, PipelineTask)
        // Wrap child executables that are not in a DTS:Executables wrapper
        var allElements = root.DescendantsAndSelf().ToList();

        // The element list is captured first because the loop moves nodes. The root is always
        // treated as a container; any other element must have an ExecutableType listed in
        // ContainerExecutableTypes.
        foreach (var container in allElements)
        {
            var executableType = container.Attribute(DtsNamespace + "ExecutableType")?.Value;

            // Skip if not a container type
            if (container != root &&
                (string.IsNullOrEmpty(executableType) || !SsisComponentMappings.ContainerExecutableTypes.Contains(executableType)))
            {
                continue;
            }

            // Find direct child DTS:Executable elements (not in DTS:Executables wrapper)
            var directChildren = container.Elements(DtsNamespace + "Executable")
                .Where(e => e.Parent?.Name != DtsNamespace + "Executables")
                .ToList();

            // Containers with no loose executables get no wrapper.
            if (directChildren.Count == 0)
                continue;

            // Create a DTS:Executables wrapper for these children
            var executablesWrapper = new XElement(DtsNamespace + "Executables");

            // Move all direct child executables into the wrapper
            foreach (var child in directChildren)
            {
                // Detaching before adding moves the same element instead of adding a copy, as LINQ
                // to XML does for a node that still has a parent. This keeps references in the
                // captured list valid, and sibling order is preserved.
                child.Remove();
                executablesWrapper.Add(child);
            }

            // Insert the wrapper after the last metadata element, otherwise as the first child
            // Standard SSIS order: PropertyExpression, Assignment, Variable, ConnectionManager, Executable(s), ObjectData
            var lastMetadataElement = container.Elements()
                .LastOrDefault(e => e.Name == DtsNamespace + "Property" ||
                                   e.Name == DtsNamespace + "Variable" ||
                                   e.Name == DtsNamespace + "Variables" ||
                                   e.Name == DtsNamespace + "ConnectionManager" ||
                                   e.Name == DtsNamespace + "ConnectionManagers" ||
                                   e.Name == DtsNamespace + "ForEachEnumerator" ||
                                   e.Name == DtsNamespace + "ForEachVariableMapping" ||
                                   e.Name == DtsNamespace + "ForEachVariableMappings" ||
                                   e.Name == DtsNamespace + "LoggingOptions" ||
                                   e.Name == DtsNamespace + "LogProvider" ||
                                   e.Name == DtsNamespace + "LogProviders" ||
                                   e.Name == DtsNamespace + "PropertyExpression" ||
                                   e.Name == DtsNamespace + "Configurations");

            // The wrapper follows the last listed metadata child. For example, children [Property,
            // Property, Executable, ObjectData] become [Property, Property, Executables,
            // ObjectData].
            if (lastMetadataElement is not null)
            {
                lastMetadataElement.AddAfterSelf(executablesWrapper);
            }
            else
            {
                // With no metadata children, the wrapper becomes the first child.
                container.AddFirst(executablesWrapper);
            }

            wrappingCount += directChildren.Count;

            // "Package" is only a log label, used when the container has no DTS:ObjectName
            // attribute.
            var containerName = container.Attribute(DtsNamespace + "ObjectName")?.Value ?? "Package";
            logger?.LogDebug(
                "SSIS Version Upgrade: Wrapped {Count} child executable(s) in DTS:Executables for container '{Container}'",
                directChildren.Count, containerName);
        }

        if (wrappingCount > 0)
        {
            logger?.LogInformation(
                "SSIS Version Upgrade: Wrapped {Count} child executable(s) in DTS:Executables containers for parser compatibility",
                wrappingCount);

            // One modification covers every container touched, recording the total count.
            result.Modifications.Add(new SsisUpgradeModification
            {
                Type = SsisUpgradeModificationType.Other,
                Description = $"Wrapped {wrappingCount} child executables in DTS:Executables containers",
                OriginalValue = "Direct child DTS:Executable elements",
                NewValue = "DTS:Executables wrapper with children"
            });
        }
    }

    /// <summary>
    /// Builds path-like DTS:refId values from the root down, so that later steps and the parser can
    /// identify elements by name.
    /// </summary>
    internal static void GenerateRefIdAttributes(XDocument document, SsisVersionUpgradeResult result, ILogger? logger)
    {
        var root = document.Root;
        if (root is null)
            return;

        // Check if package already has refId
        var existingRefId = root.Attribute(DtsNamespace + "refId");
        // The root's refId is taken as a sign that the package already has ids, so nothing is
        // generated, even if some descendants lack them.
        if (existingRefId is not null && !string.IsNullOrEmpty(existingRefId.Value))
        {
            logger?.LogDebug("SSIS Version Upgrade: Package already has refId attributes, skipping generation");
            return;
        }

        var refIdsGenerated = 0;
        // The root always gets "Package", whatever its object name. Every other id is built from
        // it, for example "Package\Load" for a task named Load.
        var parentRefId = "Package";

        // Generate refId for root Package element
        root.SetAttributeValue(DtsNamespace + "refId", parentRefId);
        refIdsGenerated++;

        // Process all child elements recursively
        GenerateRefIdsForChildren(root, parentRefId, result, ref refIdsGenerated);

        // Always true here, since the root id was just counted; the check guards the summary
        // entry.
        if (refIdsGenerated > 0)
        {
            logger?.LogInformation("SSIS Version Upgrade: Generated {Count} refId attributes for element identification", refIdsGenerated);
            result.Modifications.Add(new SsisUpgradeModification
            {
                Type = SsisUpgradeModificationType.Other,
                Description = $"Generated {refIdsGenerated} refId attributes for parser compatibility",
                OriginalValue = string.Empty,
                NewValue = $"{refIdsGenerated} refId attributes"
            });
        }
    }

    /// <summary>
    /// Called recursively for the root, each event handler and each executable. It sets ids on
    /// direct children only, and only on the element kinds handled below.
    /// </summary>
    internal static void GenerateRefIdsForChildren(XElement parent, string parentRefId, SsisVersionUpgradeResult result, ref int refIdsGenerated)
    {
        // ConnectionManagers
        foreach (var connMgr in parent.Elements(DtsNamespace + "ConnectionManager"))
        {
            // Only direct DTS:ConnectionManager children are seen here. Managers without a name
            // get no refId.
            var objectName = GetObjectName(connMgr);
            if (string.IsNullOrEmpty(objectName))
                continue;

            // For example, "Package.ConnectionManagers[SourceDb]".
            var refId = $"{parentRefId}.ConnectionManagers[{objectName}]";
            connMgr.SetAttributeValue(DtsNamespace + "refId", refId);
            refIdsGenerated++;
        }

        // Variables (both DTS:Variable and DTS:PackageVariable formats)
        foreach (var variable in parent.Elements(DtsNamespace + "Variable"))
        {
            var objectName = GetObjectName(variable);
            // A variable without DTS:Namespace is treated as User. For example, Counter becomes
            // "Package.Variables[User::Counter]"; nameless variables are skipped.
            var ns = variable.Attribute(DtsNamespace + "Namespace")?.Value ?? "User";
            if (string.IsNullOrEmpty(objectName))
                continue;

            var refId = $"{parentRefId}.Variables[{ns}::{objectName}]";
            variable.SetAttributeValue(DtsNamespace + "refId", refId);
            refIdsGenerated++;
        }

        // DTSX 2005/2008 format uses DTS:PackageVariable instead of DTS:Variable
        foreach (var packageVar in parent.Elements(DtsNamespace + "PackageVariable"))
        {
            // Same rule as DTS:Variable, so both element forms produce the same refId shape.
            var objectName = GetObjectName(packageVar);
            var ns = packageVar.Attribute(DtsNamespace + "Namespace")?.Value ?? "User";
            if (string.IsNullOrEmpty(objectName))
                continue;

            var refId = $"{parentRefId}.Variables[{ns}::{objectName}]";
            packageVar.SetAttributeValue(DtsNamespace + "refId", refId);
            refIdsGenerated++;
        }

        // EventHandlers
        foreach (var eventHandler in parent.Elements(DtsNamespace + "EventHandler"))
        {
            // The name falls back from CreationName to EventName to "UnknownEvent", so every
            // handler gets an id, for example "Package.EventHandlers[OnError]".
            var eventName = eventHandler.Attribute(DtsNamespace + "CreationName")?.Value
                         ?? eventHandler.Attribute(DtsNamespace + "EventName")?.Value
                         ?? "UnknownEvent";
            var refId = $"{parentRefId}.EventHandlers[{eventName}]";
            eventHandler.SetAttributeValue(DtsNamespace + "refId", refId);
            refIdsGenerated++;

            // GenerateRefIdsForChildren already ends with ProcessExecutables. Both calls build
            // from the same refId, so executables reached twice receive the same value.
            GenerateRefIdsForChildren(eventHandler, refId, result, ref refIdsGenerated);
            ProcessExecutables(eventHandler, refId, result, ref refIdsGenerated);
        }

        // PrecedenceConstraints
        foreach (var constraint in parent.Elements(DtsNamespace + "PrecedenceConstraint"))
        {
            // GetObjectName may return null, which becomes "Constraint". Nameless constraints
            // under one parent therefore share "Package.PrecedenceConstraints[Constraint]".
            var objectName = GetObjectName(constraint) ?? "Constraint";
            var refId = $"{parentRefId}.PrecedenceConstraints[{objectName}]";
            constraint.SetAttributeValue(DtsNamespace + "refId", refId);
            refIdsGenerated++;
        }

        // Executables (Tasks)
        ProcessExecutables(parent, parentRefId, result, ref refIdsGenerated);
    }

    /// <summary>
    /// Assigns ids to executables in both layouts, then to pipeline elements in this element's own
    /// DTS:ObjectData, recursing into each executable.
    /// </summary>
    internal static void ProcessExecutables(XElement parent, string parentRefId, SsisVersionUpgradeResult result, ref int refIdsGenerated)
    {
        // Format 2: Direct child DTS:Executable elements with DTS attributes
        foreach (var executable in parent.Elements(DtsNamespace + "Executable"))
        {
            var executableType = executable.Attribute(DtsNamespace + "ExecutableType")?.Value ?? string.Empty;
            // A package-type executable placed directly under the root is skipped, because the
            // root already holds the "Package" id. The test is any ExecutableType containing
            // "Package" in any case, and it applies only in this loop.
            if (executableType.Contains("Package", StringComparison.OrdinalIgnoreCase) && parent == executable.Document?.Root)
            {
                continue;
            }

            // Nameless executables fall back to "Executable", so several of them share one id.
            var taskName = GetObjectName(executable);
            if (string.IsNullOrEmpty(taskName))
                taskName = "Executable";
            // Executables use a backslash. For example, task Load inside sequence Seq gets
            // "Package\Seq\Load".
            var refId = $"{parentRefId}\\{taskName}";
            executable.SetAttributeValue(DtsNamespace + "refId", refId);
            refIdsGenerated++;

            // The recursion gives the task's own connection managers, variables, handlers,
            // constraints and children ids under the task's refId.
            GenerateRefIdsForChildren(executable, refId, result, ref refIdsGenerated);
        }

        // Format 1: DTS:Executables wrapper with DTS:Executable children
        var executablesCollection = parent.Element(DtsNamespace + "Executables");
        if (executablesCollection is not null)
        {
            // These children follow the same naming rule as the direct ones but have no
            // package-type skip.
            foreach (var executable in executablesCollection.Elements(DtsNamespace + "Executable"))
            {
                var taskName = GetObjectName(executable);
                if (string.IsNullOrEmpty(taskName))
                    taskName = "Executable";
                var refId = $"{parentRefId}\\{taskName}";
                executable.SetAttributeValue(DtsNamespace + "refId", refId);
                refIdsGenerated++;

                GenerateRefIdsForChildren(executable, refId, result, ref refIdsGenerated);
            }
        }

        // Process pipeline components within ObjectData
        var objectData = parent.Element(DtsNamespace + "ObjectData");
        // Pipeline ids use this element's refId as prefix. For a Data Flow task reached from the
        // loops above, that prefix is the task's own refId.
        if (objectData is not null)
        {
            ProcessPipelineComponents(objectData, parentRefId, result, ref refIdsGenerated);
        }
    }

    /// <summary>
    /// Uses the first descendant named "pipeline" in any namespace or case. Any further pipelines
    /// in the same ObjectData get no ids.
    /// </summary>
    internal static void ProcessPipelineComponents(XElement objectData, string parentRefId, SsisVersionUpgradeResult result, ref int refIdsGenerated)
    {
        var pipeline = objectData.Descendants()
            .FirstOrDefault(e => e.Name.LocalName.Equals("pipeline", StringComparison.OrdinalIgnoreCase));
        if (pipeline is null)
            return;

        // Process components
        foreach (var component in pipeline.Descendants().Where(e => e.Name.LocalName.Equals("component", StringComparison.OrdinalIgnoreCase)))
        {
            var componentName = component.Attribute("name")?.Value;
            if (string.IsNullOrEmpty(componentName))
                continue;

            var componentRefId = $"{parentRefId}\\{componentName}";
            component.SetAttributeValue("refId", componentRefId);
            refIdsGenerated++;

            // Process outputs and inputs within each component
            ProcessComponentOutputsAndInputs(component, componentRefId, ref refIdsGenerated);
        }

        // Process paths
        foreach (var path in pipeline.Descendants().Where(e => e.Name.LocalName.Equals("path", StringComparison.OrdinalIgnoreCase)))
        {
            var pathName = path.Attribute("name")?.Value;
            if (string.IsNullOrEmpty(pathName))
                continue;

            // Paths are named from the task's refId, not a component's, for example
            // "Package\Load.Paths[Reader Output]". Nameless paths are skipped.
            var refId = $"{parentRefId}.Paths[{pathName}]";
            path.SetAttributeValue("refId", refId);
            refIdsGenerated++;
        }
    }

    /// <summary>
    /// Searches all descendants of the component, so outputs and inputs at any depth are included.
    /// Unnamed ones and their columns are skipped.
    /// </summary>
    internal static void ProcessComponentOutputsAndInputs(XElement component, string componentRefId, ref int refIdsGenerated)
    {
        foreach (var output in component.Descendants().Where(e => e.Name.LocalName.Equals("output", StringComparison.OrdinalIgnoreCase)))
        {
            var outputName = output.Attribute("name")?.Value;
            if (string.IsNullOrEmpty(outputName))
                continue;

            // For example, output Out of component "Package\Load\Reader" becomes
            // "Package\Load\Reader.Outputs[Out]".
            var outputRefId = $"{componentRefId}.Outputs[{outputName}]";
            output.SetAttributeValue("refId", outputRefId);
            refIdsGenerated++;

            foreach (var column in output.Descendants().Where(e => e.Name.LocalName.Equals("outputColumn", StringComparison.OrdinalIgnoreCase)))
            {
                var columnName = column.Attribute("name")?.Value;
                if (string.IsNullOrEmpty(columnName))
                    continue;

                // A column then becomes "...Outputs[Out].Columns[Id]". Matching on outputColumn is
                // case-insensitive.
                var columnRefId = $"{outputRefId}.Columns[{columnName}]";
                column.SetAttributeValue("refId", columnRefId);
                refIdsGenerated++;
            }
        }

        foreach (var input in component.Descendants().Where(e => e.Name.LocalName.Equals("input", StringComparison.OrdinalIgnoreCase)))
        {
            var inputName = input.Attribute("name")?.Value;
            if (string.IsNullOrEmpty(inputName))
                continue;

            // Inputs follow the same scheme with ".Inputs[Name]", and their inputColumn children
            // with ".Columns[Name]".
            var inputRefId = $"{componentRefId}.Inputs[{inputName}]";
            input.SetAttributeValue("refId", inputRefId);
            refIdsGenerated++;

            foreach (var column in input.Descendants().Where(e => e.Name.LocalName.Equals("inputColumn", StringComparison.OrdinalIgnoreCase)))
            {
                var columnName = column.Attribute("name")?.Value;
                if (string.IsNullOrEmpty(columnName))
                    continue;

                var columnRefId = $"{inputRefId}.Columns[{columnName}]";
                column.SetAttributeValue("refId", columnRefId);
                refIdsGenerated++;
            }
        }
    }

    /// <summary>
    /// Prefers a non-empty DTS:ObjectName attribute and falls back to an old-style DTS:Property
    /// named ObjectName. It returns null when neither exists, and an empty string when the property
    /// is present but empty.
    /// </summary>
    internal static string? GetObjectName(XElement element)
    {
        var objectNameAttr = element.Attribute(DtsNamespace + "ObjectName");
        if (!string.IsNullOrEmpty(objectNameAttr?.Value))
            return objectNameAttr.Value;

        return element.Elements(DtsNamespace + "Property")
            .FirstOrDefault(p => p.Attribute(DtsNamespace + "Name")?.Value == "ObjectName")?.Value;
    }

    /// <summary>
    /// Rewrites path startId and endId values from numeric output or input ids to the refIds
    /// generated earlier.
    /// </summary>
    internal static void UpdateDataFlowPathIds(XDocument document, SsisVersionUpgradeResult result, ILogger? logger)
    {
        var root = document.Root;
        if (root is null)
            return;

        var pathsUpdated = 0;

        // Each pipeline is handled on its own, so the same numeric id used in two Data Flows never
        // maps to the wrong refId.
        foreach (var pipeline in root.Descendants()
            .Where(e => e.Name.LocalName.Equals("pipeline", StringComparison.OrdinalIgnoreCase)))
        {
            // Keys are the exact id strings. Only outputs and inputs that have both an id and a
            // refId are entered, and a later duplicate id overwrites an earlier one.
            var outputIdMap = new Dictionary<string, string>();
            var inputIdMap = new Dictionary<string, string>();

            foreach (var component in pipeline.Descendants()
                .Where(e => e.Name.LocalName.Equals("component", StringComparison.OrdinalIgnoreCase)))
            {
                foreach (var output in component.Descendants()
                    .Where(e => e.Name.LocalName.Equals("output", StringComparison.OrdinalIgnoreCase)))
                {
                    var outputId = output.Attribute("id")?.Value;
                    var outputRefId = output.Attribute("refId")?.Value;
                    if (!string.IsNullOrEmpty(outputId) && !string.IsNullOrEmpty(outputRefId))
                    {
                        outputIdMap[outputId] = outputRefId;
                    }
                }

                foreach (var input in component.Descendants()
                    .Where(e => e.Name.LocalName.Equals("input", StringComparison.OrdinalIgnoreCase)))
                {
                    var inputId = input.Attribute("id")?.Value;
                    var inputRefId = input.Attribute("refId")?.Value;
                    if (!string.IsNullOrEmpty(inputId) && !string.IsNullOrEmpty(inputRefId))
                    {
                        inputIdMap[inputId] = inputRefId;
                    }
                }
            }

            // For example, output id "2" with refId "Package\Load\Reader.Outputs[Out]" turns a
            // path startId of "2" into that refId. Ids with no mapping stay as they were.
            foreach (var path in pipeline.Descendants()
                .Where(e => e.Name.LocalName.Equals("path", StringComparison.OrdinalIgnoreCase)))
            {
                var startIdAttr = path.Attribute("startId");
                var endIdAttr = path.Attribute("endId");

                // After one pass, startId holds a refId that is not a numeric key, so running the
                // method again changes nothing.
                if (startIdAttr is not null && outputIdMap.TryGetValue(startIdAttr.Value, out var newStartId))
                {
                    var oldId = startIdAttr.Value;
                    startIdAttr.Value = newStartId;
                    // The count is per attribute, so a path whose start and end are both mapped
                    // adds two.
                    pathsUpdated++;
                    logger?.LogDebug("Updated path startId from '{OldId}' to '{NewId}'", oldId, newStartId);
                }

                if (endIdAttr is not null && inputIdMap.TryGetValue(endIdAttr.Value, out var newEndId))
                {
                    var oldId = endIdAttr.Value;
                    endIdAttr.Value = newEndId;
                    pathsUpdated++;
                    logger?.LogDebug("Updated path endId from '{OldId}' to '{NewId}'", oldId, newEndId);
                }
            }
        }

        if (pathsUpdated > 0)
        {
            logger?.LogInformation(
                "SSIS Version Upgrade: Updated {Count} Data Flow path IDs from numeric to refId format",
                pathsUpdated
            );
            // One summary modification covers all pipelines.
            result.Modifications.Add(new SsisUpgradeModification
            {
                Type = SsisUpgradeModificationType.Other,
                Description = $"Updated {pathsUpdated} Data Flow path IDs from numeric to refId format",
                OriginalValue = "Numeric lineage IDs (e.g., '2', '220')",
                NewValue = "RefId format (e.g., 'Package\\Task\\Component.Outputs[Name]')"
            });
        }
    }

    /// <summary>
    /// Resolves a pipeline componentClassID in three stages: a known GUID mapping, possibly
    /// overridden by contactInfo; a third-party vendor check; and, for unknown braced GUIDs,
    /// contactInfo alone. Any other value stays as it is.
    /// </summary>
    internal static void UpgradeComponentClassId(XElement element, SsisVersionUpgradeResult result)
    {
        var attr = element.Attribute("componentClassID");
        if (attr is null || string.IsNullOrEmpty(attr.Value))
            return;

        var originalValue = attr.Value;
        // The component name is used only in Location strings and messages, with "Unknown" when no
        // name attribute exists.
        var componentName = element.Attribute("name")?.Value ?? "Unknown";

        if (SsisComponentMappings.KnownGuidComponentClassIds.TryGetValue(originalValue, out var friendlyName))
        {
            // A contactInfo-based resolution takes precedence over the GUID mapping.
            var resolved = SsisComponentMappings.ResolveFromContactInfo(element);
            // A non-null contactInfo result always wins. The inequality test only skips assigning
            // a value identical to the mapped one.
            if (resolved is not null && resolved != friendlyName)
            {
                friendlyName = resolved;
            }

            attr.Value = friendlyName;
            result.Modifications.Add(new SsisUpgradeModification
            {
                Type = SsisUpgradeModificationType.ComponentClassIdUpdate,
                Description = "Converted componentClassID from GUID to friendly name",
                OriginalValue = originalValue,
                NewValue = friendlyName,
                Location = $"component[@name='{componentName}']"
            });
            return;
        }

        // A third-party class id is left unchanged and recorded as non-upgradable instead of being
        // rewritten.
        var vendor = SsisComponentMappings.DetectThirdPartyVendor(originalValue);
        if (vendor is not null)
        {
            result.NonUpgradableItems.Add(new SsisNonUpgradableItem
            {
                ItemType = "ThirdPartyComponent",
                ItemName = componentName,
                Reason = $"Third-party component from vendor '{vendor}' cannot be automatically upgraded",
                SuggestedAction = $"Contact {vendor} for upgrade tools or use their latest component version",
                Location = $"component[@name='{componentName}']/@componentClassID"
            });
            return;
        }

        // Last-resort: an unknown GUID — try contactInfo as a final fallback.
        if (originalValue.StartsWith("{") && originalValue.EndsWith("}"))
        {
            // Only braced values reach this branch. Non-GUID, non-vendor ids such as names that
            // are already friendly are left alone with no record.
            var contextResolved = SsisComponentMappings.ResolveFromContactInfo(element);
            if (contextResolved is not null)
            {
                attr.Value = contextResolved;
                result.Modifications.Add(new SsisUpgradeModification
                {
                    Type = SsisUpgradeModificationType.ComponentClassIdUpdate,
                    Description = "Resolved componentClassID from contactInfo (unknown GUID)",
                    OriginalValue = $"{originalValue} (contactInfo: {element.Attribute("contactInfo")?.Value?.Split(';')[0]})",
                    NewValue = contextResolved,
                    Location = $"component[@name='{componentName}']"
                });
                return;
            }

            // Unresolved GUIDs stay in the document, and only a warning is added.
            result.Warnings.Add(
                $"Unmapped componentClassID GUID '{originalValue}' for component '{componentName}'. " +
                $"ContactInfo: '{element.Attribute("contactInfo")?.Value ?? "none"}'. " +
                "This component may not be recognized by the parser.");
        }
    }

    #endregion

    #region Empty Element Sanitization

    /// <summary>
    /// Removes SSIS elements and attributes that carry no data, which can cause the
    /// SSIS parser to fail.
    ///
    /// Three sources of emptiness are stripped:
    /// 1. Empty-text leaf DTS:Property elements.
    /// 2. Empty-text leaf elements without attribute data inside DTS:ObjectData but
    ///    OUTSIDE a pipeline.
    /// 3. Empty attribute values on the direct children of DTS:ObjectData that are
    ///    not inside a pipeline (e.g. `<paramBinding paramID="1" variableName="" />`).
    /// </summary>
    internal static bool SanitizeEmptyElements(XDocument document, SsisVersionUpgradeResult result, ILogger? logger)
    {
        // A document without a root returns false with no changes.
        var root = document.Root;
        if (root is null)
        {
            return false;
        }

        // Counts removed elements and removed attributes together, for the log line, the summary
        // entry and the return value.
        var emptyElementCount = 0;

        // 1. Strip empty-text leaf DTS:Property elements and data-less leaf elements
        //    inside ObjectData outside pipelines.
        var emptyElements = root.Descendants()
            .Where(IsTextEmptyLeaf)
            .ToList();

        foreach (var element in emptyElements)
        {
            // An empty DTS:Property is removed even when it carries attributes such as DTS:Name.
            var isPropertyElement = element.Name == DtsNamespace + "Property";
            var hasNoData = CarriesNoData(element);
            // Any other empty leaf must meet all three conditions. For example, an element with
            // paramID="1" has attribute data, so it survives this step, and only its empty
            // attributes are removed in the next one.
            var isOutsideOfPipeline = hasNoData
                && IsWithinObjectData(element)
                && !IsWithinPipeline(element);

            if (isPropertyElement || isOutsideOfPipeline)
            {
                element.Remove();
                emptyElementCount++;
            }
        }

        // 2. Strip empty attributes on direct DTS:ObjectData children OUTSIDE pipelines.
        //    Attributes inside pipelines are kept because column projections may carry
        //    legitimately empty attributes.
        var outsidePipelineAttributes = root.Descendants(DtsNamespace + "ObjectData")
            .SelectMany(od => od.Elements())
            .Where(e => !IsWithinPipeline(e))
            .ToList();

        foreach (var element in outsidePipelineAttributes)
        {
            var emptyAttributes = element.Attributes()
                .Where(a => string.IsNullOrEmpty(a.Value) && a.Name.Namespace != System.Xml.Linq.XNamespace.Xmlns)
                .ToList();

            foreach (var attribute in emptyAttributes)
            {
                attribute.Remove();
                emptyElementCount++;
            }
        }

        if (emptyElementCount > 0)
        {
            logger?.LogInformation(
                "SSIS Version Upgrade: Removed {Count} empty element(s)/attribute(s) for parser compatibility",
                emptyElementCount);

            result.Modifications.Add(new SsisUpgradeModification
            {
                Type = SsisUpgradeModificationType.EmptyElementRemoval,
                Description = $"Removed {emptyElementCount} empty elements/attributes that would crash the parser",
                OriginalValue = $"{emptyElementCount} empty DTS:Property/ObjectData leaf elements/attributes",
                NewValue = "Removed"
            });
        }

        // True whenever at least one element or attribute was removed.
        return emptyElementCount > 0;
    }

    private static bool IsTextEmptyLeaf(XElement element)
    {
        // With no child elements, Value is the element's own text. Whitespace-only text is not
        // empty, so such an element is kept.
        return !element.HasElements && string.IsNullOrEmpty(element.Value);
    }

    private static bool CarriesNoData(XElement element)
    {
        // An attribute counts as data only when it is not a namespace declaration and its value is
        // non-empty, so an element whose only attributes are empty carries no data.
        return !element.Attributes().Any(a => a.Name.Namespace != System.Xml.Linq.XNamespace.Xmlns && !string.IsNullOrEmpty(a.Value));
    }

    private static bool IsWithinObjectData(XElement element)
    {
        // Starts at the parent, so an ObjectData element is not counted as being inside itself.
        for (var ancestor = element.Parent; ancestor is not null; ancestor = ancestor.Parent)
        {
            if (ancestor.Name == DtsNamespace + "ObjectData")
            {
                return true;
            }
        }
        return false;
    }

    private static bool IsWithinPipeline(XElement element)
    {
        for (var ancestor = element.Parent; ancestor is not null; ancestor = ancestor.Parent)
        {
            // Matches a "pipeline" ancestor in any namespace and letter case, the same rule used
            // for finding pipelines elsewhere.
            if (ancestor.Name.LocalName.Equals("pipeline", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Upgrades an old format executable type reference to the modern equivalent.
    /// Also detects third-party components and logs them as non-upgradable.
    /// </summary>
    /// <param name="element">The element containing the attribute</param>
    /// <param name="attributeName">The attribute name (ExecutableType or CreationName)</param>
    /// <param name="result">The result object to track modifications</param>
    internal static void UpgradeOldFormatAttribute(XElement element, XName attributeName, SsisVersionUpgradeResult result)
    {
        // Absent or empty attributes are left alone.
        var attr = element.Attribute(attributeName);
        if (attr is null || string.IsNullOrEmpty(attr.Value))
            return;

        var originalValue = attr.Value;
        // The label prefers DTS:ObjectName, then the unqualified name used by pipeline components,
        // then "Unknown".
        var taskName = element.Attribute(DtsNamespace + "ObjectName")?.Value
                       ?? element.Attribute("name")?.Value
                       ?? "Unknown";

        // Check if it's a third-party component
        var vendor = SsisComponentMappings.DetectThirdPartyVendor(originalValue);
        // The vendor check runs first, so a third-party type is never remapped or simplified, even
        // if the mapping table also lists it.
        if (vendor is not null)
        {
            result.NonUpgradableItems.Add(new SsisNonUpgradableItem
            {
                ItemType = "ThirdPartyTask",
                ItemName = taskName,
                Reason = $"Third-party task/component from vendor '{vendor}' cannot be automatically upgraded",
                SuggestedAction = $"Contact {vendor} for upgrade tools or use their latest component version",
                Location = $"{element.Name.LocalName}[@DTS:ObjectName='{taskName}']/@{attributeName.LocalName}"
            });
            return;
        }

        // The exact value is looked up in the old-format map. A hit replaces the whole attribute
        // value with the modern type name.
        if (SsisComponentMappings.OldFormatTypeMapping.TryGetValue(originalValue, out var newValue))
        {
            attr.Value = newValue;

            result.Modifications.Add(new SsisUpgradeModification
            {
                Type = SsisUpgradeModificationType.ExecutableTypeUpdate,
                Description = $"Converted old format {attributeName.LocalName}",
                OriginalValue = originalValue,
                NewValue = newValue
            });
        }
        else if (originalValue.Contains(','))
        {
            // Values that are not in the map but contain a comma are treated as assembly-qualified
            // and shortened. Values without a comma, and values the converter leaves unchanged,
            // are kept with nothing recorded.
            var simplified = SsisComponentMappings.ConvertAssemblyQualifiedToSimpleType(originalValue);
            if (simplified != null && simplified != originalValue)
            {
                attr.Value = simplified;
                result.Modifications.Add(new SsisUpgradeModification
                {
                    Type = SsisUpgradeModificationType.ExecutableTypeUpdate,
                    Description = $"Simplified assembly-qualified {attributeName.LocalName} to platform type",
                    OriginalValue = originalValue,
                    NewValue = simplified
                });
            }
        }
    }

    #endregion
}
