using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Finds cursor variable declarations whose variable is not referenced anywhere
/// else in the enclosing routine body, batch or unit. A reference is a whole-word,
/// case-insensitive match of the `@name` variable in any token outside the
/// declaration itself.
/// </summary>
public static class TSqlUnreferencedCursorVariableScan
{
    /// <summary>
    /// Only names that begin with this prefix are treated as variables, which leaves named cursors
    /// such as `DECLARE c CURSOR` out.
    /// </summary>
    private const char VariablePrefix = '@';

    /// <summary>
    /// Name of a `DECLARE @v CURSOR` declared without an assignment whose @v the
    /// enclosing scope never references outside this declaration; null when the
    /// declaration is referenced, assigned, declares more than one variable, or is
    /// not a cursor variable.
    /// </summary>
    public static string? GetUnreferencedName(
        TSqlLocalVariableDeclare declaration,
        TSqlPreProcessContext context)
    {
        // Multi-variable and initialized declarations are never reported, because dropping them
        // would lose other variables or an assignment.
        if (declaration.VariablesNames.Names.Count != 1
            || declaration.AssignExpression.HasValue
            || !IsCursorType(declaration))
        {
            return null;
        }

        return GetUnreferencedName(declaration, declaration.VariablesNames.Names.First(), context);
    }

    /// <summary>
    /// Name of a cursor declaration without a query or name part when the enclosing
    /// scope never references its variable outside this declaration; null when the
    /// declaration has that part or is referenced.
    /// </summary>
    public static string? GetUnreferencedName(
        SqlCursorDeclare declaration,
        TSqlPreProcessContext context)
    {
        if (declaration.SetQueryOrName.HasValue)
        {
            return null;
        }

        return GetUnreferencedName(declaration, declaration.CursorName, context);
    }

    private static string? GetUnreferencedName(
        Compound declaration,
        ISqlName declaredName,
        TSqlPreProcessContext context)
    {
        string? name = declaredName.GetName();
        // A lone "@" or an empty name is rejected, so Mentions never searches for the bare prefix.
        if (name == null || name.Length <= 1 || name[0] != VariablePrefix)
        {
            return null;
        }

        // Without an enclosing body, batch or unit there is no scope to search, so the variable
        // counts as referenced and is kept.
        Compound? scope = FindScope(context);
        if (scope == null)
        {
            return null;
        }

        // Tokens are compared by reference, so identical text inside the declaration itself does
        // not count as a use.
        HashSet<Atom> declaredTokens = declaration.Descendants().OfType<Atom>()
            .ToHashSet<Atom>(ReferenceEqualityComparer.Instance);
        foreach (Atom atom in scope.Descendants().OfType<Atom>())
        {
            if (!declaredTokens.Contains(atom) && Mentions(atom.Text, name))
            {
                return null;
            }
        }

        return name;
    }

    public static bool IsCursorType(TSqlLocalVariableDeclare declaration)
    {
        SqlDataType? dataType = declaration.DataType.HasValue
            && declaration.DataType.Value is SqlDataTypeAttribute attribute
            ? attribute.DataType
            : null;

        return dataType != null
            && "CURSOR".Equals(dataType.GetName(), System.StringComparison.OrdinalIgnoreCase);
    }

    private static Compound? FindScope(TSqlPreProcessContext context)
    {
        // The declaration's whole routine body: a nested block's use counts too.
        foreach (Compound ancestor in context.GetParents())
        {
            if (ancestor is SqlRoutineBody or TSqlsBatch or TSqlsUnit)
            {
                return ancestor;
            }
        }

        return null;
    }

    private static bool Mentions(string text, string variableName)
    {
        // A whole-word match of the `@name` variable: a longer name sharing the
        // prefix continues the identifier and must not count.
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }

        // The search steps forward one character at a time, so overlapping hits are checked too.
        // Example: in "@cc@c" the name "@c" first matches at 0, where the next character 'c'
        // continues the identifier, and then at 3, where it ends the text.
        for (int index = text.IndexOf(variableName, System.StringComparison.OrdinalIgnoreCase);
             index >= 0;
             index = text.IndexOf(variableName, index + 1, System.StringComparison.OrdinalIgnoreCase))
        {
            int after = index + variableName.Length;
            // Only the character after the match is checked, not the one before.
            if (after == text.Length || !ContinuesIdentifier(text[after]))
            {
                return true;
            }
        }

        return false;
    }

    private static bool ContinuesIdentifier(char character)
    {
        // SQL Server identifier continuation characters: letters, digits,
        // and @ $ # _.
        return char.IsLetterOrDigit(character)
            || character is '_' or '@' or '$' or '#';
    }
}
