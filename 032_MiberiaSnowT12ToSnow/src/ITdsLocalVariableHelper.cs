using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Defines methods to evaluate and build Teradata local variables for transformation to Snowflake.
    /// </summary>
    public interface ITdsLocalVariableHelper
    {
        /// <summary>
        /// Checks if the input string contains the placeholder required for replacing a local variable.
        /// </summary>
        bool ContainsLocalVariablePlaceholder(string input, bool isMload);

        /// <summary>
        /// Builds a SqlExpr representing the concatenation of the given input.
        /// </summary>
        SqlExpr BuildConcatExpression(string input);

        /// <summary>
        /// Adds a setvariable identifier to the given string.
        /// </summary>
        string BuildSetVariableIdentifier(string input);

        /// <summary>
        /// Determines whether there are no concatenation and coalesce expressions contained in the string.
        /// </summary>
        bool IsNotConcatenated(string input);

        /// <summary>
        /// Normalizes the given string to make it a valid variable name.
        /// </summary>
        string BuildNormalizedLocalVariableName(string input);

        /// <summary>
        /// Builds the text of an identifier function call.
        /// </summary>
        string BuildIdentifierFunctionCall(string normalizedName);

        /// <summary>
        /// Builds a SqlDeclarationItemWithSemiColon representing the declaration of a local variable.
        /// </summary>
        SqlDeclarationItemWithSemiColon BuildVariableDeclaration(string fullName, string normalizedName);
    }
}
