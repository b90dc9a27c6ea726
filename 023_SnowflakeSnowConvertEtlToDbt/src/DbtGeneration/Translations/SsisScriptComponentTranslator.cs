/*
 * Builds a dbt view model for a script component by projecting every output column of the
 * transformation from a CTE over its input. Translate indexes the component's assignments by
 * column name and asks BuildExpression for one expression per column. It aliases each expression
 * to the column's name and wraps the SELECT in a WITH clause that holds the input CTE. Columns
 * whose assignment is marked untranslated are still projected, as NULL, and are also reported in a
 * leading SQL comment and as a conversion-level issue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translates an SSIS Script Component transformation to a dbt model.
/// Column assignments and constant literals of the <see cref="SsisScriptComponentTransformation"/>
/// are compiled to SELECT expressions over the input data.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class SsisScriptComponentTranslator : BaseEtlElementTranslator
{
    /// <summary>
    /// Gets the type name this translator applies to.
    /// </summary>
    public override string TypeNameToApplyTo => typeof(SsisScriptComponentTransformation).FullName!;

    /// <summary>
    /// Translates a script component transformation into a dbt model.
    /// </summary>
    /// <param name="transformation">The <see cref="SsisScriptComponentTransformation"/>.</param>
    /// <param name="ctx">The ETL-to-dbt conversion context.</param>
    /// <returns>A single-element array containing the <see cref="IntermediateQueryForDbt"/>.</returns>
    public override ITranslationResult[] Translate(Transformation transformation, IEtlIrToDbtContext ctx)
    {
        var script = (SsisScriptComponentTransformation)transformation;
        var inputCte = CreateCteFromInput(transformation, ctx);
        // Lookup is case-insensitive, so two assignments whose column names differ only in case
        // make ToDictionary throw.
        var byColumn = script.Assignments.ToDictionary(
            assignment => assignment.ColumnName, assignment => assignment, StringComparer.OrdinalIgnoreCase);
        var projectionItems = new List<SqlExpr>();
        var untranslatedColumns = new List<string>();
        foreach (var column in transformation.Columns)
        {
            // When no assignment exists, mapped stays null, and BuildExpression then passes the
            // column through unchanged from the source alias.
            byColumn.TryGetValue(column.Name, out var mapped);
            if (mapped?.Kind == SsisScriptColumnAssignmentKind.Untranslated)
            {
                untranslatedColumns.Add(column.Name);
            }
            // Every column yields exactly one projection item, whatever its assignment kind, so
            // the output keeps the transformation's column order.
            projectionItems.Add(Sql.ExprAlias(
                BuildExpression(mapped, column.Name),
                Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(column.Name)), true)));
        }
        // A transformation without columns still produces valid SQL by selecting every input
        // column.
        if (projectionItems.Count == 0)
        {
            projectionItems.Add(Sql.SingleNameExpr(Sql.Ident("*")));
        }
        var mainSelect = Sql.Select(
            Sql.SelectBody(null,
                projectionItems.ToArray(),
                [Sql.FromClause(true,
                    [Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName), [Sql.AsCorrelationName(true, Sql.SimpleName(SourceDataAlias))])]
                )]
            )
        );
        if (untranslatedColumns.Count > 0)
        {
            // The untranslated column names are joined in column order, for example "A, B", and
            // this same list is passed to the registered issue.
            var warning = "-- ** SSC-EWI ** Script assignments not translated: " + string.Join(", ", untranslatedColumns);
            mainSelect = mainSelect.AddCommentInPosition(
                CommentPos.Before,
                warning);
            // A transformation without a name is reported under the fallback label instead.
            ctx.RegisterConversionLevelIssue(EtlIssues.ScriptComponentAssignmentsNotTranslated, transformation.Name ?? "ScriptComponent",
                string.Join(", ", untranslatedColumns));
        }
        var sqlCte = Sql.WithCte(mainSelect, null, new SqlWithElement[] { inputCte });
        var modelName = ctx.GetModelName(transformation);
        // Only the view materialization and the boolean flags are set here; the other positional
        // arguments are left null.
        var metadata = new DbtArtifactMetadata(null, DbtModelMaterialization.View, null, null, null, null, null, null, null,
            null, null, null, false, null, null, null, true);
        return
        [
            new IntermediateQueryForDbt(
                sqlCte,
                modelName,
                transformation,
                metadata,
                modelName
            )
        ];
    }

    /// <summary>
    /// Resolves one column's expression in precedence order: pass-through, renamed input copy,
    /// literal, and finally NULL.
    /// </summary>
    private static SqlExpr BuildExpression(SsisScriptColumnAssignment? assignment, string columnName)
    {
        if (assignment == null)
        {
            return Sql.QualifiedNameExpr(Sql.SingleNameExpr(Sql.Ident(SourceDataAlias)), Sql.SingleNameExpr(Sql.Ident(columnName)));
        }
        // An input copy without a source column skips this branch and ends as NULL.
        if (assignment.Kind == SsisScriptColumnAssignmentKind.InputCopy && assignment.SourceColumn != null)
        {
            return Sql.QualifiedNameExpr(Sql.SingleNameExpr(Sql.Ident(SourceDataAlias)), Sql.SingleNameExpr(Sql.Ident(assignment.SourceColumn)));
        }
        if (assignment.Kind == SsisScriptColumnAssignmentKind.Literal)
        {
            // The true, false and null checks ignore case, so "TRUE" or "Null" become SQL keywords
            // rather than quoted strings.
            if (assignment.LiteralValue?.Equals("true", StringComparison.OrdinalIgnoreCase) == true)
            {
                return Sql.LiteralExpr(Sql.Literal(true));
            }
            if (assignment.LiteralValue?.Equals("false", StringComparison.OrdinalIgnoreCase) == true)
            {
                return Sql.LiteralExpr(Sql.Literal(false));
            }
            if (assignment.LiteralValue?.Equals("null", StringComparison.OrdinalIgnoreCase) == true)
            {
                return Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null));
            }
            // Single quotes are doubled and the value is wrapped in quotes, so O'Brien becomes
            // 'O''Brien', and a missing value becomes ''.
            var escapedLiteral = (assignment.LiteralValue ?? string.Empty).Replace("'", "''");
            return Sql.LiteralExpr(Sql.Literal($"'{escapedLiteral}'", LiteralKind.String));
        }
        // This is reached for untranslated assignments, for input copies without a source column,
        // and for any other kind.
        return Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null));
    }
}
