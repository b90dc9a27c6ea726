namespace Zenletia.Common.AST;

/// <summary>
/// Well-known decoration keys shared between the framework and the tools that store decorations
/// on an <see cref="AstSourceBuilder"/>. The values are the literal keys the callers also pass directly.
/// </summary>
public static class EssentialId
{
    /// <summary>Key of the assessment scopes decoration.</summary>
    public static long AssessmentScopesDecoration => 636694123420039425L;

    /// <summary>Key of the assessment additional details decoration.</summary>
    public static long AdditionalDetails => 937643865915731749L;
}
