using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Snowflake.SnowConvert.Arrange;

/// <summary>
/// Describes how one statement kind is named, typed, foldered and ordered; rules are built through
/// For or ForFile so GetName matches StatementType.
/// </summary>
public sealed record TSqlTypeRule
{
    /// <summary>
    /// Runtime type that GetName casts to; a statement of another type passed to GetName throws
    /// InvalidCastException.
    /// </summary>
    public required Type StatementType { get; init; }

    public required string ObjectType { get; init; }

    public required string ObjectFolder { get; init; }

    /// <summary>
    /// Defaults to First, the same default both factories use.
    /// </summary>
    public PrintPrecedence Precedence { get; init; } = PrintPrecedence.First;

    public TSqlHeaderRewrite HeaderRewrite { get; init; } = TSqlHeaderRewrite.None;

    /// <summary>
    /// Get the primary name of the statement or empty string in case of inaccessible identifier.
    /// </summary>
    public required Func<TSqlStatement, string, TSqlObjectName> GetName { get; init; }

    /// <summary>
    /// Create a rule based on a specific statement type that naming is based on an <see cref="TSqlObjectName"/>
    /// </summary>
    /// <param name="objectType">Value to store in the database placeholders.</param>
    /// <param name="objectFolder">Arrange target directory and database placeholders.</param>
    /// <param name="getName">Extract schema object name from the TSqlStatement. It has to be a specific type.</param>
    /// <param name="precedence">Determine which object is printed first when they are in the same file.</param>
    /// <param name="headerRewrite">Transform the file after primary object is extracted.</param>
    public static TSqlTypeRule For<TStatement>(
        string objectType,
        string objectFolder,
        Func<TStatement, TSqlObjectName> getName,
        PrintPrecedence precedence = PrintPrecedence.First,
        TSqlHeaderRewrite headerRewrite = TSqlHeaderRewrite.None)
        where TStatement : TSqlStatement
    {
        // Checked here so a null delegate fails at rule creation instead of when the first
        // statement is named.
        ArgumentNullException.ThrowIfNull(getName);
        // HeaderRewrite is only settable through this factory; ForFile rules always keep None.
        return new TSqlTypeRule
        {
            StatementType = typeof(TStatement),
            ObjectType = objectType,
            ObjectFolder = objectFolder,
            Precedence = precedence,
            HeaderRewrite = headerRewrite,
            GetName = (statement, _) => getName((TStatement)statement)
        };
    }

    /// <summary>
    /// Create a rule based on a specific statement type that the name of the object is based on the input file.
    /// </summary>
    /// <param name="objectType">Value to store in the database placeholders.</param>
    /// <param name="objectFolder">Arrange target directory and database placeholders.</param>
    /// <param name="getName">Extract schema object name from the existing name and the input file. It has to be a specific type.</param>
    /// <param name="precedence">Determine which object is printed first when they are in the same file.</param>
    public static TSqlTypeRule ForFile<TStatement>(
        string objectType,
        string objectFolder,
        Func<TStatement, string, TSqlObjectName> getName,
        PrintPrecedence precedence = PrintPrecedence.First)
        where TStatement : TSqlStatement
    {
        // Checked eagerly for the same reason as in For.
        ArgumentNullException.ThrowIfNull(getName);
        return new TSqlTypeRule
        {
            StatementType = typeof(TStatement),
            ObjectType = objectType,
            ObjectFolder = objectFolder,
            Precedence = precedence,
            GetName = (statement, filestem) => getName((TStatement)statement, filestem)
        };
    }
}
