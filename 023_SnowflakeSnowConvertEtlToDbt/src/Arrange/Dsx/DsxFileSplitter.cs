/*
 * Splits one DSX export into per-unit files in two passes over the same source. Collect scans the
 * file sequentially into a model of absolute byte ranges for the header, each unit and each
 * catalogue type. Write then reopens the file for random access, reads the header once, and writes
 * each unit as header plus its own byte range plus the catalogue entries it references. It then
 * copies every collected catalogue whole into its own file, and after closing the source counts
 * the requirement references that cannot be resolved. The offsets in the model are only valid
 * against the file Collect read, so both calls must get the same path.
 */
using System.Text;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;

namespace Snowflake.SnowConvert.EtlToDbt.Arrange.Dsx;

/// <summary>
/// Splits one source <c>.dsx</c> into one output file per unit.
/// </summary>
public sealed class DsxFileSplitter
{
    private const int BufferSize = 65536;

    private readonly ILogger logger;
    private readonly IFileSystemService fileSystem;
    private readonly DsxArrangeReportWriter report;

    public DsxFileSplitter(ILogger logger, IFileSystemService fileSystem, DsxArrangeReportWriter report)
    {
        this.logger = logger;
        this.fileSystem = fileSystem;
        this.report = report;
    }

    /// <summary>Collects the source once: identities and per-type catalogue byte ranges.</summary>
    public DsxFileModel Collect(string sourcePath)
    {
        var sourceStem = fileSystem.GetFileNameWithoutExtension(sourcePath);
        using var source = fileSystem.OpenRead(sourcePath, bufferSize: BufferSize, options: FileOptions.SequentialScan);
        return DsxFileCollector.Collect(source, sourceStem);
    }

    /// <summary>
    /// Re-reads the source and writes one file per identity, resolving unit-scoped
    /// shared-object requirement references against the model's catalogues.
    /// </summary>
    public DsxFileSplitResult Write(
        string sourcePath,
        string sourceRelativePath,
        string unitRoot,
        DsxFileModel model,
        string catalogueStem)
    {
        var unitsWritten = new Dictionary<DsxUnitKind, int>();
        var unitsNotWritten = 0;
        var nameSubstitutions = 0;

        // Random access because CopyRange seeks back and forth between unit ranges and catalogue
        // entry ranges on this one stream.
        using (var source = fileSystem.OpenRead(sourcePath, bufferSize: BufferSize, options: FileOptions.RandomAccess))
        {
            // Every unit and catalogue file starts with these bytes; an empty or inverted header
            // range gives no prefix.
            var headerBytes = model.HeaderEnd > model.HeaderStart
                ? ReadRange(source, model.HeaderStart, model.HeaderEnd)
                : Array.Empty<byte>();

            foreach (var unit in model.Units)
            {
                // Marks a substitution when sanitizing or the collision suffix changes the name;
                // for example, if the unit "Load" needs a suffix, its file is "Load_" plus eight
                // hex characters, which differs from "Load".
                var path = BuildUnitPath(unitRoot, unit, catalogueStem, sourceRelativePath);
                // A file name that differs from the unit name marks a substitution.
                if (!string.Equals(fileSystem.GetFileNameWithoutExtension(path), unit.Name, StringComparison.Ordinal))
                {
                    unit.Substituted = true;
                }

                if (WriteUnit(source, headerBytes, model, unit, path))
                {
                    // GetValueOrDefault gives 0 the first time a kind is seen, so the first
                    // ParallelJob stores 1.
                    unitsWritten[unit.Kind] = unitsWritten.GetValueOrDefault(unit.Kind) + 1;
                }
                else
                {
                    unitsNotWritten++;
                    // A unit that fails to write is still checked for substitution below, so it
                    // can appear in both report lists.
                    report.UnitNotWritten(sourceRelativePath, unit.Kind, unit.Name, path);
                }

                if (unit.Substituted)
                {
                    nameSubstitutions++;
                    report.NameSubstitution(sourceRelativePath, unit.Kind, unit.Name, fileSystem.GetFileName(path));
                }
            }

            // Runs while the source is still open, because catalogues are copied from it by byte
            // range.
            PreserveCatalogues(source, headerBytes, model, unitRoot, catalogueStem);
        }

        // Needs only the model, so it runs after the source stream has been disposed.
        var (gapsAbsent, gapsMissing) = ResolveAndReportRequirements(model, sourceRelativePath);
        return new DsxFileSplitResult(unitsWritten, unitsNotWritten, nameSubstitutions, gapsAbsent, gapsMissing);
    }

    private static byte[] ReadRange(Stream source, long start, long end)
    {
        using var ms = new MemoryStream();
        CopyRange(source, ms, start, end);
        return ms.ToArray();
    }

    /// <summary>
    /// Seeks to the absolute start and copies end minus start bytes in buffer-sized chunks; a range
    /// of 100 to 70000 copies 65536 bytes and then 4364. If the stream ends early, the loop stops
    /// without error and the output is short.
    /// </summary>
    private static void CopyRange(Stream source, Stream destination, long start, long end)
    {
        source.Seek(start, SeekOrigin.Begin);
        var remaining = end - start;
        var buffer = new byte[BufferSize];
        while (remaining > 0)
        {
            var toRead = (int)Math.Min(buffer.Length, remaining);
            var read = source.Read(buffer, 0, toRead);
            if (read <= 0)
            {
                break;
            }
            destination.Write(buffer, 0, read);
            remaining -= read;
        }
    }

    /// <summary>
    /// Ordinal comparison means a case-only difference between the file name and the unit name also
    /// counts as a substitution.
    /// </summary>
    private string BuildUnitPath(string unitRoot, DsxUnitIdentity unit, string catalogueStem, string sourceRelativePath)
    {
        var fileName = FileNameSanitizer.Sanitize(unit.Name, true);
        if (unit.NeedsSuffix)
        {
            // The raw name bytes, a zero byte and the UTF-8 relative source path are hashed
            // together, so two sources holding a unit with the same name get different suffixes.
            fileName = DsxUnitFileNameBuilder.WithCollisionSuffix(fileName, unit.RawNameBytes, Encoding.UTF8.GetBytes(sourceRelativePath));
        }
        fileName += ".dsx";

        return unit.Kind switch
        {
            DsxUnitKind.ParallelJob => fileSystem.PathCombine(unitRoot, "jobs", "parallel", fileName),
            DsxUnitKind.SequenceJob => fileSystem.PathCombine(unitRoot, "jobs", "sequence", fileName),
            DsxUnitKind.ServerJob => fileSystem.PathCombine(unitRoot, "jobs", "server", fileName),
            DsxUnitKind.SharedContainer => fileSystem.PathCombine(unitRoot, "shared-containers", fileName),
            DsxUnitKind.Routines => fileSystem.PathCombine(unitRoot, "catalogs", "routines", catalogueStem + ".dsx"),
            DsxUnitKind.CompiledJob => fileSystem.PathCombine(unitRoot, "compiled-jobs", fileName),
            DsxUnitKind.QsRuleAssembly => fileSystem.PathCombine(unitRoot, "match-specifications", fileName),
            _ => throw new InvalidOperationException($"Unknown DSX unit kind {unit.Kind}")
        };
    }

    /// <summary>Writes header+range+resolved references to a temp sibling, then promotes it.</summary>
    private bool WriteUnit(Stream source, byte[] headerBytes, DsxFileModel model, DsxUnitIdentity unit, string path)
    {
        // Writing to a temp sibling and then moving it means a partly written body never stays at
        // the final path.
        var tempPath = path + ".tmp";
        try
        {
            fileSystem.CreateDirectory(fileSystem.GetDirectoryName(path) ?? string.Empty);
            using (var destination = fileSystem.CreateFile(tempPath, bufferSize: BufferSize, options: FileOptions.SequentialScan))
            {
                destination.Write(headerBytes, 0, headerBytes.Length);
                CopyRange(source, destination, unit.Start, unit.End);
                EmitResolvedRequirements(source, model, unit, destination);
            }
            fileSystem.MoveFile(tempPath, path, overwrite: true);
            return true;
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            // Only I/O and access errors are caught; the temp file is removed and false makes the
            // caller count and report the unit. Any other exception propagates.
            fileSystem.DeleteFile(tempPath);
            return false;
        }
    }

    /// <summary>
    /// Appends, after the unit body, the resolved entries of each required catalogue and
    /// then the resolved parameter sets.
    /// </summary>
    private void EmitResolvedRequirements(Stream source, DsxFileModel model, DsxUnitIdentity unit, Stream destination)
    {
        // This fixed order sets the order of the appended blocks: table definitions, then
        // transforms, then data connections, and parameter sets last.
        foreach (var requirementKey in new[] { "TableDef", "Transform", "DataConnection" })
        {
            if (!model.Catalogues.TryGetValue(CatalogueTypeFor(requirementKey), out var catalogue))
            {
                // If the source has no catalogue of this type, nothing is appended; the gap is
                // reported later by ResolveAndReportRequirements.
                continue;
            }

            var hits = new List<DsxCatalogueEntryInProgress>();
            foreach (var (key, name) in unit.RequirementRefs)
            {
                if (string.Equals(key, requirementKey, StringComparison.Ordinal) &&
                    catalogue.Entries.TryGetValue(name, out var entry))
                {
                    hits.Add(entry);
                }
            }
            EmitCatalogueEntries(source, destination, catalogue.Type, hits);
        }

        if (unit.ParamSetRefs.Count > 0 && model.Catalogues.TryGetValue("DSPARAMETERSETS", out var paramSets))
        {
            // Nulls are dropped for names missing from DSPARAMETERSETS; the final Select only
            // removes nullability for the compiler.
            var hits = unit.ParamSetRefs
                .Select(name => paramSets.Entries.TryGetValue(name, out var e) ? e : null)
                .Where(e => e != null)
                .Select(e => e!)
                .ToList();
            EmitCatalogueEntries(source, destination, paramSets.Type, hits);
        }
    }

    private static string CatalogueTypeFor(string requirementKey) => requirementKey switch
    {
        "TableDef" => "DSTABLEDEFS",
        "Transform" => "DSTRANSFORMS",
        "DataConnection" => "DSDATACONNECTIONS",
        _ => throw new ArgumentOutOfRangeException(nameof(requirementKey))
    };

    /// <summary>
    /// Emits a <c>BEGIN &lt;TYPE&gt;</c> / entries / <c>END &lt;TYPE&gt;</c> block holding the
    /// <paramref name="hits"/>, each distinct byte range once.
    /// </summary>
    private static void EmitCatalogueEntries(Stream source, Stream destination, string type, List<DsxCatalogueEntryInProgress> hits)
    {
        // No BEGIN/END pair is written when nothing resolved, so a unit without hits gets no empty
        // block.
        if (hits.Count == 0)
        {
            return;
        }

        var open = Encoding.ASCII.GetBytes("BEGIN " + type + "\n");
        var close = Encoding.ASCII.GetBytes("END " + type + "\n");
        destination.Write(open, 0, open.Length);
        // DistinctBy keeps the first entry for each byte range, so two reference names that map to
        // the same entry copy its bytes once.
        foreach (var entry in hits.DistinctBy(e => (e.Start, e.End)))
        {
            CopyRange(source, destination, entry.Start, entry.End);
        }
        destination.Write(close, 0, close.Length);
    }

    /// <summary>Writes each collected non-unit type once under its fixed name.</summary>
    private void PreserveCatalogues(Stream source, byte[] headerBytes, DsxFileModel model, string unitRoot, string catalogueStem)
    {
        // DSDATATYPES is preserved here even though no unit requirement ever resolves against it.
        foreach (var (type, segment) in new[]
        {
            ("DSTABLEDEFS", "table-definitions"),
            ("DSPARAMETERSETS", "parameter-sets"),
            ("DSDATACONNECTIONS", "data-connections"),
            ("DSTRANSFORMS", "transforms"),
            ("DSDATATYPES", "data-types")
        })
        {
            if (!model.Catalogues.TryGetValue(type, out var catalogue))
            {
                continue;
            }

            var path = fileSystem.PathCombine(unitRoot, "catalogs", segment, catalogueStem + ".dsx");
            var tempPath = path + ".tmp";
            try
            {
                fileSystem.CreateDirectory(fileSystem.GetDirectoryName(path) ?? string.Empty);
                using (var destination = fileSystem.CreateFile(tempPath, bufferSize: BufferSize, options: FileOptions.SequentialScan))
                {
                    destination.Write(headerBytes, 0, headerBytes.Length);
                    // The whole catalogue range is copied as one piece, not entry by entry.
                    CopyRange(source, destination, catalogue.Start, catalogue.End);
                }
                fileSystem.MoveFile(tempPath, path, overwrite: true);
            }
            catch (IOException e)
            {
                logger.LogWarning(e, "Catalogue file {Path} could not be written", path);
                fileSystem.DeleteFile(tempPath);
            }
        }
    }

    /// <summary>
    /// Resolves every recorded shared-object requirement against the source's collected
    /// catalogues, appending each unmatched name or orphaned reference to the report.
    /// </summary>
    private (int Absent, int NameNotFound) ResolveAndReportRequirements(DsxFileModel model, string sourceRelativePath)
    {
        var absent = 0;
        var nameNotFound = 0;
        foreach (var requirementKey in new[] { "TableDef", "Transform", "DataConnection" })
        {
            var type = CatalogueTypeFor(requirementKey);
            var present = model.Catalogues.ContainsKey(type);
            // Case-insensitive, so a missing name spelled differently by several units is reported
            // once.
            var missingNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var orphans = 0;
            foreach (var unit in model.Units)
            {
                foreach (var (key, name) in unit.RequirementRefs)
                {
                    if (!string.Equals(key, requirementKey, StringComparison.Ordinal))
                    {
                        continue;
                    }
                    if (!present)
                    {
                        // When the catalogue type is absent, every reference counts.
                        // RequirementRefs is deduplicated per unit, so two units that both need
                        // TableDef "Cust" give 2 orphans and a single report call with 2.
                        orphans++;
                    }
                    else if (!model.Catalogues[type].Entries.ContainsKey(name))
                    {
                        missingNames.Add(name);
                    }
                }
            }
            if (orphans > 0)
            {
                report.RequirementCatalogueAbsent(sourceRelativePath, requirementKey, orphans);
                absent += orphans;
            }
            foreach (var name in missingNames)
            {
                report.RequirementNameNotFound(sourceRelativePath, requirementKey, name);
                nameNotFound++;
            }
        }

        // The parameter-set check runs only if some unit references a set, so an absent
        // DSPARAMETERSETS catalogue is not reported otherwise.
        var paramSetReferenced = model.Units.Any(u => u.ParamSetRefs.Count > 0);
        if (paramSetReferenced)
        {
            var present = model.Catalogues.ContainsKey("DSPARAMETERSETS");
            var missingNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var orphans = 0;
            foreach (var unit in model.Units)
            {
                foreach (var name in unit.ParamSetRefs)
                {
                    if (!present)
                    {
                        orphans++;
                    }
                    else if (!model.Catalogues["DSPARAMETERSETS"].Entries.ContainsKey(name))
                    {
                        missingNames.Add(name);
                    }
                }
            }
            if (orphans > 0)
            {
                // Parameter-set gaps are reported under the key "ParameterSet", which is not a
                // catalogue type name.
                report.RequirementCatalogueAbsent(sourceRelativePath, "ParameterSet", orphans);
                absent += orphans;
            }
            foreach (var name in missingNames)
            {
                report.RequirementNameNotFound(sourceRelativePath, "ParameterSet", name);
                nameNotFound++;
            }
        }
        return (absent, nameNotFound);
    }
}
