/*
 * Turns shell-variable sites found inside a database-object name into parameterized-reference
 * items and hands each one to the injected calculator. Accept filters the sites. BuildItem splits
 * the qualified text with TdQualifiedNameLayout.Split into source parts. Each non-null part is
 * then passed through ConvertBashToCliSyntax to fill the matching target field.
 */
using Miberia.Snow.Assessment;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql.Parser;
using Snowflake.SnowConvert.CodeUnitRegistry;
using System;
using System.ComponentModel.Composition;
using System.Data.Common;
using System.Linq.Expressions;

namespace Miberia.Snow.T12ToSnow.PreConversionAssessment;

[Export(typeof(IParameterizedReferenceCollector))]
public sealed class ParameterizedReferenceCollector : IParameterizedReferenceCollector
{
    private readonly IParameterizedReferenceCalculator calculator;

    [ImportingConstructor]
    public ParameterizedReferenceCollector(IParameterizedReferenceCalculator calculator)
    {
        this.calculator = calculator;
    }

    public void Accept(string scriptFilePath, ShellVariableSite site)
    {
        // The site needs a qualified text, which QualifiedNameSegmentRefiner sets, so an unrefined
        // DbObject site with empty text is dropped here.
        if (site is null
            || site.Position != ShellVariableSitePosition.DbObject
            || string.IsNullOrEmpty(site.QualifiedFullText))
        {
            return;
        }

        // For "db.${S}.t", the item gets database "db", schema "${S}" and name "t", with each
        // target field holding that part after CLI conversion; ObjectId keeps the whole text.
        ParameterizedReferenceItem item = BuildItem(scriptFilePath, site.QualifiedFullText);
        calculator.Add(item);
    }

    private static ParameterizedReferenceItem BuildItem(string scriptFilePath, string qualifiedFullText)
    {
        (string? database, string? schema, string name) = TdQualifiedNameLayout.Split(qualifiedFullText);

        return new ParameterizedReferenceItem
        {
            ObjectId = qualifiedFullText,
            SourcePlatform = SourcePlatform.T12Data,
            SourceDatabase = database,
            SourceSchema = schema,
            SourceName = name,
            TargetDatabase = WrapAsCliTemplate(database),
            TargetSchema = WrapAsCliTemplate(schema),
            TargetName = WrapAsCliTemplate(name) ?? string.Empty,
            FilePath = scriptFilePath
        };
    }

    /// <summary>
    /// Parts that Split left null stay null, so for a two-part name TargetDatabase is null and no
    /// conversion runs on it.
    /// </summary>
    private static string? WrapAsCliTemplate(string? text)
        => text is null ? null : TdsToSnowBashVariableReplacingUtils.ConvertBashToCliSyntax(text);
}
