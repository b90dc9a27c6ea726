#nullable disable
namespace Miberia.Snow.AnsiToSnow.PreProcess;

using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

/// <summary>Pre-process delegate that detects FORMAT clauses in table definitions and records the external table file type.</summary>
[Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
/// <summary>Initializes a new instance of the <see cref="SqlExternalTableFormatOptionPreProcess"/> class.</summary>
public class SqlExternalTableFormatOptionPreProcess() : BaseSearchAstDelegate<SqlNameExprValue, PreProcessContext>
{

    /// <summary>The specified node is applicable if it contains the FORMAT clause with a value.</summary>
    /// <param name="node">The <see cref="SqlNameExprValue"/> node to be tested.</param>
    /// <param name="ctx">The <see cref="PreProcessContext"/> instance containing the conversion context.</param>
    /// <returns>True if the node is a FORMAT clause that has a value; otherwise false.</returns>
    protected override bool IsApplicable(SqlNameExprValue node, PreProcessContext ctx)
    {
        // The option name is compared without regard to case against the context's
        // FormatClauseName rather than a literal; a FORMAT option with no value is skipped, so the
        // later read of Value.Value never runs on an empty option.
        return node.Name.GetName(NameFormat.SimpleQualified)
            .Equals(ctx.FormatClauseName, StringComparison.OrdinalIgnoreCase) && node.Value.HasValue;
    }

    /// <summary>Obtains information about the value of the FORMAT option</summary>
    /// <param name="node">The <see cref="SqlNameExprValue"/> node to be processed.</param>
    /// <param name="ctx">The <see cref="PreProcessContext"/> instance containing the conversion context.</param>
    protected override void EnterNodeLogic(SqlNameExprValue node, PreProcessContext ctx)
    {
        var fileTypeStringRepresentation = GetFormatValue(node);
        // A format string missing from FileTypeMappings stores -1 instead of failing, so readers
        // of ExternalTableFileType must treat -1 as an unknown file type.
        ctx.ExternalTableFileType = ctx.FileTypeMappings
            .TryGetValue(fileTypeStringRepresentation, out var fileType)
                ? (int)fileType
                : -1;

        // This check stands apart from the mapping lookup, so a GOOGLE_SHEETS format sets the
        // spreadsheet flag whether or not the mapping knows it; the flag is only ever set to true
        // here and never cleared.
        if (GetFormatValue(node).Equals("GOOGLE_SHEETS", StringComparison.OrdinalIgnoreCase))
        {
            ctx.IsSpreadsheetsTable = true;
        }
    }

    /// <summary>Gets the FORMAT value without quotes</summary>
    protected string GetFormatValue(SqlNameExprValue node)
    {
        // Quotes are removed so that a quoted value such as 'CSV' matches the same mapping key as
        // the bare value CSV.
        return node.Value.Value.GetValue().RemoveQuotes();
    }
}
