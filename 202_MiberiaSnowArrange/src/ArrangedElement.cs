/*
 * Holds one arranged SQL object: where it came from and where it goes, its database, schema, name
 * and type, its code, line count, duplicate count and errors. The database and schema start with
 * the shared defaults.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Arrange;

public class ArrangedElement(string filename)
{
    private string database = ArrangeExtensions.UnspecifiedDatabase;
    private string schema = ArrangeExtensions.DefaultSchema;

    public string ObjectFolder { get; set; }

    public string Database
    {
        get => database;
        set
        {
            // Null or empty values are ignored, so the property keeps its current value, which
            // starts as the default database.
            if (value is null || value.Equals(string.Empty))
            {
                return;
            }

            database = value;
        }
    }

    public string Schema
    {
        get => schema;
        set
        {
            // Null or empty values are ignored, so the schema stays "dbo" unless a real name is
            // set.
            if (value is null || value.Equals(string.Empty))
            {
                return;
            }

            schema = value;
        }
    }

    public string ObjectName { get; set; }

    /// <summary>
    /// Starts as the file name passed to the constructor.
    /// </summary>
    public string Source { get; set; } = filename;

    public string Destination { get; set; }

    public int Duplicated { get; set; }

    public int Loc { get; set; }

    public List<string> Errors { get; set; } = [];

    public string Code { get; set; }

    public PrintPrecedence PrintPrecedence { get; internal set; }

    public string ObjectType { get; set; }

    internal bool UsesSyntheticDefaultDatabase { get; set; }
}
