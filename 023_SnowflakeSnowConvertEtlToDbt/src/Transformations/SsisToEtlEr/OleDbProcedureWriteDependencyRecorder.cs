/*
 * Attributes a stored procedure's table writes to an ETL lineage node in an object reference
 * calculator. Record filters the existing references down to INSERT and UPDATE relations whose
 * caller matches the procedure. It copies each one with the caller replaced by "ETL PROCESS" and
 * the lineage ID, then adds the copies back to the same calculator.
 */
using System;
using System.Linq;
using Miberia.Snow.Assessment;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

public static class OleDbProcedureWriteDependencyRecorder
{
    public static void Record(Miberia.Snow.Assessment.IObjectReferenceCalculator? calculator, string? procedureName,
        string lineageId, string? fileName)
    {
        // With no calculator, procedure or lineage ID there is nothing to attach, so the method
        // returns without recording anything.
        if (calculator == null || string.IsNullOrWhiteSpace(procedureName) || string.IsNullOrWhiteSpace(lineageId))
        {
            return;
        }

        // 1. Get the references, we're going to copy but excluding those whose caller is not the procedure
        var references = calculator.GetAllReferences()
            .Where(reference => IsWriteRelation(reference.RelationType) &&
                                CallerMatchesProcedure(reference, procedureName)).ToList();

        // 2. Replace the caller info with the lineage info, and the file
        var copiedReferences = references.Select(reference =>
            CopyOntoComponent(reference, lineageId, fileName ?? reference.FileName));

        // The filtered references were materialised with ToList first. This way the loop walks a
        // fixed list that was taken before any AddDirect call.
        foreach (var updated in copiedReferences)
            calculator.AddDirect(updated);
    }

    private static bool IsWriteRelation(string? relationType) =>
        string.Equals(relationType, "INSERT", StringComparison.OrdinalIgnoreCase) ||
        string.Equals(relationType, "UPDATE", StringComparison.OrdinalIgnoreCase);

    private static bool CallerMatchesProcedure(Reference reference, string procedureName)
    {
        // The copies made by CopyOntoComponent carry this same "ETL PROCESS" caller text, so
        // earlier copies are never matched again as procedure callers.
        if (string.Equals(reference.CallerCodeUnit, "ETL PROCESS",
                StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var simpleName = procedureName.Split('.').Last();

        return NameEquals(reference.CallerCodeUnitName, procedureName) ||
               NameEquals(reference.CallerCodeUnitName, simpleName) ||
               NameEquals(reference.CallerCodeUnitFullName, procedureName) ||
               EndsWithSegment(reference.CallerCodeUnitFullName, simpleName);
    }

    private static bool NameEquals(string? left, string right) =>
        !string.IsNullOrEmpty(left) && string.Equals(left, right, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// The separator before the name keeps partial matches out. For example, "db.Xusp_Load" does
    /// not match "usp_Load".
    /// </summary>
    private static bool EndsWithSegment(string? fullName, string simpleName) =>
        !string.IsNullOrEmpty(fullName) &&
        (fullName.EndsWith($".{simpleName}", StringComparison.OrdinalIgnoreCase) ||
         fullName.EndsWith($"\\{simpleName}", StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// The referenced element, line and relation type are kept from the source. The caller slots
    /// get "ETL PROCESS", "N/A" twice, and the lineage ID twice.
    /// </summary>
    private static Reference CopyOntoComponent(Reference source, string lineageId, string? fileName) => new(
        source.PartitionKey,
        fileName,
        "ETL PROCESS",
        "N/A",
        "N/A",
        lineageId,
        lineageId,
        source.ReferencedElementType,
        source.ReferencedElementDatabase,
        source.ReferencedElementSchema,
        source.ReferencedElementName,
        source.ReferencedElementFullName,
        source.Line,
        source.RelationType);
}
