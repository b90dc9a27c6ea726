using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translates an Informatica Character Map transformation into Snowflake SQL: a SELECT over a
/// CTE of the input, with <see cref="CharacterMapColumnMapping.MapFlags"/> mapped to Snowflake
/// case-conversion functions. CHARACTER_MAP converts characters between character
/// sets or character subtypes.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class CharacterMapTranslator : BaseGenericTransformationTranslator<CharacterMapTransformation>
{
    // PowerCenter LCMAP_* flag bits (WinNls.h).
    private const uint LcmapLowercase = 0x00000100;
    /// <summary>
    /// Flags are compared as whole values, not bit tests, so a combined value such as Lowercase |
    /// Uppercase matches neither constant.
    /// </summary>
    private const uint LcmapUppercase = 0x00000200;
    private const uint LcmapByteReversal = 0x00000800;
    private const uint LcmapHiragana = 0x00100000;
    private const uint LcmapKatakana = 0x00200000;
    private const uint LcmapHalfWidth = 0x00400000;
    private const uint LcmapFullWidth = 0x00800000;
    private const uint LcmapLinguisticCasing = 0x01000000;
    private const uint LcmapSimplifiedChinese = 0x02000000;
    private const uint LcmapTraditionalChinese = 0x04000000;

    /// <inheritdoc cref="BaseGenericTransformationTranslator{T}.Translate" />
    protected override ITranslationResult[] Translate(
        CharacterMapTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        // The input is wrapped in a CTE, and the outer SELECT reads from it by the name
        // SourceDataName.
        SqlCommonTableExpression cte = CreateCteFromInput(transformation, ctx);
        List<SqlExpr> selectColumns = BuildSelectColumns(transformation);

        SqlSelectBody selectBody = Sql.SelectBody(
            null,
            selectColumns.ToArray(),
            [Sql.FromClause(true, [Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName))])]);

        // The CTE list holds only the input CTE, so the final query has the form WITH <cte> SELECT
        // ... FROM it.
        SqlWithCte queryBody = Sql.WithCte(Sql.Select(selectBody), null, (SqlWithElement[])[cte]);

        // Flag mappings with no auto-generated Snowflake counterpart keep their column unmapped,
        // so the unsupported operation is reported for manual review.
        foreach (CharacterMapColumnMapping mapping in transformation.ColumnMappings
            .Where(m => GetFunctionName(m.MapFlags) == null))
        {
            // One issue is recorded per unsupported mapping. The raw flag value is passed as well,
            // so an unknown combination can still be identified.
            queryBody = ctx.AddIssueToElement(queryBody, EtlIssues.CharacterMapOperationNotSupported,
                GetOperationName(mapping.MapFlags), mapping.MapFlags);
        }

        string modelName = ctx.GetModelName(transformation);
        DbtArtifactMetadata metadata = new();

        return [
            new IntermediateQueryForDbt(queryBody, modelName, transformation, metadata)
        ];
    }

    /// <summary>
    /// Columns are emitted in transformation.Columns order. Mappings whose ColumnName matches no
    /// column produce no output here.
    /// </summary>
    private static List<SqlExpr> BuildSelectColumns(CharacterMapTransformation transformation)
    {
        List<SqlExpr> columns = [];
        foreach (Column col in transformation.Columns)
        {
            // Column names are matched case-insensitively. If there are duplicates, only the first
            // mapping is used.
            CharacterMapColumnMapping? mapping = transformation.ColumnMappings
                .FirstOrDefault(m => string.Equals(m.ColumnName, col.Name, StringComparison.OrdinalIgnoreCase));

            // A column with no mapping passes through unchanged.
            if (mapping == null)
            {
                columns.Add(Sql.SingleNameExpr(col.Name));
                continue;
            }

            // When no source column is named (the configurator leaves it empty), the column reads
            // from itself. For example, a mapping for "name" with LOWER becomes LOWER(name) AS name.
            string sourceName = string.IsNullOrEmpty(mapping.SourceColumnName) ? mapping.ColumnName : mapping.SourceColumnName;
            string? functionName = GetFunctionName(mapping.MapFlags);
            if (functionName != null)
            {
                SqlCompositeFunction converted = Sql.CompositeFunction(
                    Sql.SingleNameExpr(functionName),
                    Sql.ArgumentList(Sql.Argument(Sql.SingleNameExpr(sourceName))));
                columns.Add(Sql.ExprAlias(converted, Sql.AsClause(Sql.SimpleName(col.Name), true)));
            }
            else
            {
                // An unsupported flag passes the column through unconverted; the issue recorded in
                // Translate flags it for review.
                columns.Add(Sql.SingleNameExpr(col.Name));
            }
        }

        return columns;
    }

    /// <summary>
    /// Maps a CHARACTER_MAP operation flag to a Snowflake function, or null when unmapped.
    /// </summary>
    private static string? GetFunctionName(uint mapFlags)
    {
        // Only single lowercase or uppercase flags have a counterpart; any other value, including
        // combined flags, returns null and is reported as unsupported.
        return mapFlags switch
        {
            LcmapLowercase => "LOWER",
            LcmapUppercase => "UPPER",
            _ => null,
        };
    }

    private static string GetOperationName(uint mapFlags)
    {
        // Values not listed, including combined flags, are labelled with their decimal number, for
        // example Unknown(768).
        return mapFlags switch
        {
            LcmapLowercase => "Lowercase",
            LcmapUppercase => "Uppercase",
            LcmapByteReversal => "ByteReversal",
            LcmapHiragana => "Hiragana",
            LcmapKatakana => "Katakana",
            LcmapHalfWidth => "HalfWidth",
            LcmapFullWidth => "FullWidth",
            LcmapLinguisticCasing => "LinguisticCasing",
            LcmapSimplifiedChinese => "SimplifiedChinese",
            LcmapTraditionalChinese => "TraditionalChinese",
            _ => $"Unknown({mapFlags})",
        };
    }
}
