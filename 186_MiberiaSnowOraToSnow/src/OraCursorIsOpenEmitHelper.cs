/*
 * Builds the Snowflake statements that track whether a cursor is open. These are a flag name
 * derived from the cursor name, a BOOLEAN variable declaration that starts FALSE, and an
 * assignment setting the flag to TRUE or FALSE. BuildFlagDeclarations emits one declaration for
 * each flag name recorded as a decoration on a scope node. A flag is therefore declared only when
 * its name appears in that decoration.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.AST;

namespace Miberia.Snow.OraToSnow;

public static class OraCursorIsOpenEmitHelper
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private static readonly SfEmit Sf = SfEmit.Instance;

    private const string TrueText = "TRUE";
    private const string FalseText = "FALSE";
    private const string FlagPrefix = "sc_";
    private const string IsOpenFlagSuffix = "_is_open";
    private const string FallbackBaseName = "cursor";

    /// <summary>
    /// Derives the ordinal-suffixed <c>_is_open</c> flag identifier for a cursor. Occurrence
    /// <c>1</c> yields the unsuffixed form (<c>sc_&lt;name&gt;_is_open</c>); occurrences of
    /// <c>2</c> and above append <c>_N</c> (<c>sc_&lt;name&gt;_is_open_2</c>,
    /// <c>sc_&lt;name&gt;_is_open_3</c>, …). A null or empty simple name falls back to
    /// <c>cursor</c>.
    /// </summary>
    public static string FlagName(string? cursorSimpleName, int occurrence)
    {
        string baseName = string.IsNullOrEmpty(cursorSimpleName) ? FallbackBaseName : cursorSimpleName;
        string core = FlagPrefix + baseName + IsOpenFlagSuffix;
        // Occurrence 0 or a negative value also gives the unsuffixed form; for example ("c1", 3)
        // gives sc_c1_is_open_3.
        return occurrence > 1 ? $"{core}_{occurrence}" : core;
    }

    public static SqlExpr FalseLiteral()
    {
        return Sql.LiteralExpr(Sql.Literal(FalseText, LiteralKind.Bool));
    }

    private static SqlExpr TrueLiteral()
    {
        return Sql.LiteralExpr(Sql.Literal(TrueText, LiteralKind.Bool));
    }

    public static SfStat BuildSetStatement(string flagName, bool isOpen)
    {
        SqlExpr value = isOpen ? TrueLiteral() : FalseLiteral();
        return Sf.Stat(Sf.AssignStat(Sql.SimpleName(flagName), value));
    }

    [SuppressMessage("Design", "MA0051", Justification = "Matches OraCursorDeclareOrderEnsurer.BuildDeclaration's flat shape; nesting via the SqlLocalVariableDeclare method-call would change the emit grammar.")]
    public static SqlDeclarationItemWithSemiColon BuildFlagDeclaration(string flagName)
    {
        var variables = Sql.NameList(new List<SqlName>
            {
                Sql.SimpleName(flagName),
            });

        var dataTypeAttribute = Sql.DataTypeAttribute(
            Sql.SimpleDataType(
                Sql.TypeAliasKeyword(SqlTypeAlias.Boolean)));

        // The DEFAULT FALSE assignment makes the flag start as not open until a set statement
        // changes it.
        var variableAssign = Sql.LocalVariableAssignExpression(
            Sql.AssignDefault(),
            FalseLiteral());

        return Sql.DeclarationItemWithSemiColon(
            Sql.LocalVariableDeclare(variables, dataTypeAttribute, variableAssign));
    }

    public static IEnumerable<SqlDeclarationItemWithSemiColon> BuildFlagDeclarations(
        ICompound? scopeNode,
        IDecorable instance)
    {
        // Because this method is an iterator, the decoration lookup runs on the first enumeration,
        // not at the call. A null scope node, or no recorded flags, yields nothing.
        var flagNames = scopeNode is null
            ? null
            : OraDecorations.GetCursorIsOpenDeclareFlags(scopeNode, instance);

        if (flagNames is null)
        {
            yield break;
        }

        foreach (string flagName in flagNames)
        {
            yield return BuildFlagDeclaration(flagName);
        }
    }
}
