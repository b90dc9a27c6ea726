namespace Miberia.Snow.TSqlToSnow.Utils;

using Miberia.AnsiSql.AST;

/// <summary>
/// A column declared in the WITH clause of an <c>OPENJSON</c> call: its name, JSON path and
/// declared type.
/// </summary>
public class TSqlOpenJsonDeclaredColumn
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TSqlOpenJsonDeclaredColumn"/> class.
    /// </summary>
    /// <param name="name">The column name.</param>
    /// <param name="path">The JSON path the column reads.</param>
    /// <param name="declaredType">The declared data type.</param>
    public TSqlOpenJsonDeclaredColumn(string name, string path, SqlDataType declaredType)
    {
        // Values are stored as given, and no check is made on empty names or paths.
        Name = name;
        Path = path;
        DeclaredType = declaredType;
    }

    /// <summary>Gets the column name.</summary>
    public string Name { get; }

    /// <summary>Gets the JSON path the column reads.</summary>
    public string Path { get; }

    /// <summary>Gets the declared data type.</summary>
    public SqlDataType DeclaredType { get; }
}
