namespace Snowflake.SnowConvert.EtlToDbt.Variables;

/// <summary>
/// Names the key shapes of ETL variable references.
/// </summary>
public enum EtlVariableKeyShape
{
    /// <summary>Scoped namespaced key.</summary>
    ScopedNamespaceName,

    /// <summary>Two-segment namespaced key, e.g. <c>User::Name</c> or <c>System::Name</c>.</summary>
    NamespaceName,
}

/// <summary>
/// Language-specific syntax an SSIS / Informatica variable reference uses to write a variable
/// inside SQL or an expression.
/// </summary>
public interface IEtlVariableReferenceSyntax
{
    /// <summary>
    /// Parses the provided expression string into the (Category, Name) shape the consumers expect.
    /// </summary>
    (string? Category, string Name) Parse(string variableReference);

    /// <summary>
    /// Returns whether the expression syntax denotes a project variable / parameter rather than
    /// a component variable.
    /// </summary>
    bool IsProjectVariable(string variableReference);
}
