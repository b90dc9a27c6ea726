/*
 * Maps template category names to arrays of Sparks node-kind constants, so the SQL template reader
 * can resolve these categories for Sparks templates.
 */
namespace Snowflake.CodeModeling.Spark.Script.AST;

using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

/// <summary>A Sparks template reader.</summary>
[ExcludeFromCodeCoverage]
public class SparksTemplateReader : SqlTemplateReader
{
  /// <inheritdoc/>
  protected override Dictionary<string, int[]> Setup()
  {
    var result = new Dictionary<string, int[]>();

    result.Add("Punctuator", new[] { SparksConstants.Comma });
    // Atom covers the punctuator, comma, identifier, keyword, literal and operator kinds, the same
    // group defined in the language setup.
    result.Add("Atom", new[] { SparksConstants.Punctuator, SparksConstants.Comma, SparksConstants.Ident, SparksConstants.Keyword, SparksConstants.Literal, SparksConstants.Operator });
    result.Add("Compound", new[] { SparksConstants.EmptyStat, SparksConstants.StatWithTermination, SparksConstants.Unit });
    // Stat lists only the two statement kinds, so a unit node never falls under this category.
    result.Add("Stat", new[] { SparksConstants.EmptyStat, SparksConstants.StatWithTermination });

    return result;
  }
}
