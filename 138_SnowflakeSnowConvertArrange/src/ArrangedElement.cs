/*
 * Holds one arranged SQL object's placement data and code, immutable after initialization except
 * the Duplicated counter, and orders a set of such elements by print precedence.
 */
using System.IO.Abstractions;

namespace Snowflake.SnowConvert.Arrange;

public sealed class ArrangedElement(string source)
{
    private string database = "database_unspecified";
    private string schema = "dbo";

    public IReadOnlyList<string> Errors
    {
        get;
        init;
    } = [];

    public string Source
    {
        get;
    } = source ?? throw new ArgumentNullException(nameof(source));

    public string Database
    {
        get => database;
        // Null or empty input is ignored so the field keeps its default; for example, setting
        // Database to "" still reads back as database_unspecified.
        init
        {
            if (!string.IsNullOrEmpty(value))
            {
                database = value;
            }
        }
    }

    public string Schema
    {
        get => schema;
        // Same rule as Database: an empty or null value leaves "dbo" in place.
        init
        {
            if (!string.IsNullOrEmpty(value))
            {
                schema = value;
            }
        }
    }

    public required string ObjectName
    {
        get;
        init;
    }

    public required string ObjectType
    {
        get;
        init;
    }

    public required string ObjectFolder
    {
        get;
        init;
    }

    public required string Destination
    {
        get;
        init;
    }

    public required string Code
    {
        get;
        init;
    }

    public int Loc
    {
        get;
        init;
    }

    public PrintPrecedence PrintPrecedence
    {
        get;
        init;
    }

    public bool UsesSyntheticDefaultDatabase
    {
        get;
        init;
    }

    /// <summary>
    /// This is the only settable member, so unlike every other property it can change after
    /// construction.
    /// </summary>
    public int Duplicated { get; set; }
}

public static class ArrangedElementSorter
{
    public static IReadOnlyList<ArrangedElement> Sort(IEnumerable<ArrangedElement> elements)
    {
        ArgumentNullException.ThrowIfNull(elements);

        // OrderBy is a stable sort, so elements with equal precedence keep their input order;
        // ToList materializes the result once.
        return elements.OrderBy(element => element.PrintPrecedence).ToList();
    }
}
