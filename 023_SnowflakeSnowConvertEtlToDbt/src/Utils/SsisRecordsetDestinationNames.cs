/*
 * Derives the names used to store and read back a Recordset Destination's rows. The variable name
 * comes from the component's VariableName property, and the input columns are sanitized
 * identifiers. The table name is SC_RS_<package>_<variable constant>, sanitized as a whole, and
 * BuildReadQuery selects the columns from public.<table>. The package part comes from the scoped
 * package name when one is given, otherwise from the input file name.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public static class SsisRecordsetDestinationNames
{
    private const string VariableNameProperty = "VariableName";
    private const string TablePrefix = "SC_RS";

    /// <summary>
    /// Property text that is just a pair of quotes counts as no variable, the same as missing or
    /// blank text.
    /// </summary>
    private const string EmptyTextContentsArtifact = "\"\"";

    public static string? GetVariableName(DtsxComponent component)
    {
        DtsxProperty? property = component.Properties.FirstOrDefault(
            p => string.Equals(p.Name.Value.AsString(), VariableNameProperty, StringComparison.OrdinalIgnoreCase));

        if (property?.TextContents?.Value?.Text is null)
        {
            return null;
        }

        string? variableName = property.TextContents.Value.AsString()?.Trim();
        if (string.IsNullOrEmpty(variableName) || variableName == EmptyTextContentsArtifact)
        {
            return null;
        }

        return variableName;
    }

    public static IReadOnlyList<string> GetColumnNames(DtsxComponent component) =>
        component.Inputs.SelectMany(input => input.InputColumns.Columns)
            .Select(column => EtlNameUtilities.SanitizeIdentifier(column.CachedName.Value.Value.AsString(), true))
            .ToList();

    public static string GetPackageName(string? inputFileName, string? scopedPackageName) =>
        scopedPackageName is not null
            ? SsisNameUtilities.ObjectPackageName(scopedPackageName)
            : SsisNameUtilities.GetPackageNameFromFileName(inputFileName);

    public static string GetTableName(string packageName, string variableName) =>
        SsisNameUtilities.SanitizeName($"{TablePrefix}_{packageName}_{SsisVariableReferenceUtils.ConvertToDbtConstantReference(variableName)}");

    public static string SchemaName => "public";

    /// <summary>
    /// Joins the column names unquoted, relying on GetColumnNames having sanitized them.
    /// </summary>
    public static string BuildReadQuery(string tableName, IReadOnlyList<string> columnNames) =>
        $"SELECT {string.Join(", ", columnNames)} FROM {SchemaName}.{tableName}";
}
