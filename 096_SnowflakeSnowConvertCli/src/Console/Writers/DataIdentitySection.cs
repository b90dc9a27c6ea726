using Snowflake.SnowConvert.Cli.Console.Formatting;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// Renders the connection-identity rows ("Snowflake connection" / "Source connection" /
/// "Metadata database" / "Metadata schema" / "Affinity") shared by the workflow
/// Configuration table and the workflow Status panel, so both show the same labels and
/// the same row ordering.
/// </summary>
internal static class DataIdentitySection
{
    private const string LabelSnowflake = "Snowflake connection";
    private const string LabelSource = "Source connection";
    private const string LabelDatabase = "Metadata database";
    private const string LabelSchema = "Metadata schema";
    private const string LabelAffinity = "Affinity";

    /// <summary>
    /// Renders the connection-identity block as its own label/value table, without the
    /// workflow-config header or settings rows. Used by the cloud "Status" panel.
    /// Does nothing for a null identity.
    /// </summary>
    public static void WriteConfigTable(IAnsiConsole console, DataConnectionIdentity? identity)
    {
        if (identity is not { } id)
        {
            return;
        }

        // Width 20 matches the Configuration table built in WriteOptions, so the identity rows
        // align the same way in both blocks.
        var table = ConsoleFormatters.CreateConfigTable(labelWidth: 20);
        AppendTo(table, id);
        console.Write(table);
    }

    /// <summary>
    /// Appends the connection-identity label/value rows to an existing
    /// Configuration <paramref name="table"/>.
    /// </summary>
    public static void AppendTo(Table table, DataConnectionIdentity id)
    {
        // Row order here must stay in step with the Grid overload below; both surfaces are
        // expected to list the identity in the same order.
        AppendRow(table, LabelSnowflake, id.SnowflakeConnection);
        AppendRow(table, LabelSource, id.SourceConnection);
        AppendRow(table, LabelDatabase, id.MetadataDatabase);
        // A fixed schema name becomes null here and is then dropped by AppendRow, so only a custom
        // schema gets a row.
        AppendRow(table, LabelSchema, SchemaForDisplay(id.MetadataSchema));
        // Affinity is optional; a null or empty value simply omits the row rather than showing a
        // blank label.
        AppendRow(table, LabelAffinity, id.Affinity);
    }

    /// <summary>
    /// Appends the connection-identity rows to an existing Status <paramref name="grid"/>,
    /// so the connections line up with the rest of the Status panel.
    /// </summary>
    public static void AppendTo(Grid grid, DataConnectionIdentity id)
    {
        AppendRow(grid, LabelSnowflake, id.SnowflakeConnection);
        AppendRow(grid, LabelSource, id.SourceConnection);
        AppendRow(grid, LabelDatabase, id.MetadataDatabase);
        AppendRow(grid, LabelSchema, SchemaForDisplay(id.MetadataSchema));
        AppendRow(grid, LabelAffinity, id.Affinity);
    }

    // The fixed metadata schemas are not displayed.
    private static string? SchemaForDisplay(string schema) =>
        schema == "DATA_MIGRATION"
        || schema == "DATA_VALIDATION"
        || schema == "COMMON"
            ? null
            : schema;

    private static void AppendRow(Table table, string label, string? value)
    {
        // Empty values are skipped as well as null, so an unset connection name never produces a
        // label with no value.
        if (string.IsNullOrEmpty(value))
        {
            return;
        }

        ConsoleFormatters.AddConfigRow(table, label, value);
    }

    private static void AppendRow(Grid grid, string label, string? value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return;
        }

        // The label is greyed to match the other Status grid rows; the value is a Text, so square
        // brackets in it are not parsed as markup.
        grid.AddRow(
            new Text(label, new Style(Color.Grey)),
            new Text(value));
    }
}
