/*
 * Turns AST nodes and name strings into plain names for assessment. GetItemName first tries the
 * top-level path (a named element whose qualified name is non-empty) and otherwise falls back to
 * the recursive GetNonTopLevelObjectName switch, which joins parts with dots. The remaining
 * helpers are separate utilities: splitting names into parts, finding the enclosing procedure's
 * name, choosing a statement's type name, and splitting off the leading qualifier. No state is
 * shared between calls.
 */
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Teradata;
using SnowFlake.Common.Script.Ast;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.Common;

/// <summary>
/// Class that includes utility methods within the name processing for assessment.
/// </summary>
public static class NamingUtils
{
    /// <summary>
    /// Gets the corresponding node's name
    /// </summary>
    /// <param name="node"></param>
    /// <param name="ctx"></param>
    /// <param name="isTopLevelObject">Returns for the type of name in this node</param>
    /// <returns></returns>
    public static string GetItemName(IAst node, IAssessmentContext ctx, out bool isTopLevelObject)
    {
        // First check if node is of type ISqlTopLevelObject
        string name = GetTopLevelObjectName(node, ctx, out isTopLevelObject)!;
        // isTopLevelObject is true exactly when the name is non-empty, so a named element with an
        // empty name still falls through to the non-top-level lookup.
        if (isTopLevelObject)
        {
            return name;
        }

        // If it is not, check if it is an instance that was declared in a common library (like a subroutine)
        name = GetNonTopLevelObjectName(node)!;
        // Coalesces a null from the recursive lookup, so this method always returns a string and
        // never null.
        name ??= string.Empty;

        return name;
    }

    /// <summary>
    /// Checks the name of the node if it is a top level object definition 
    /// example -> SqlCreateTable
    /// </summary>
    /// <param name="node"></param>
    /// <param name="ctx"></param>
    /// <param name="isTopLevelObject"></param>
    /// <returns></returns>
    public static string GetTopLevelObjectName(IAst node, IAssessmentContext ctx, out bool isTopLevelObject)
    {
        // A node that is not an ISqlNamedElement, or whose name is null or empty, yields an empty
        // string and false.
        string? name = (node as ISqlNamedElement)?.GetName()?.GetName(NameFormat.SimpleQualified);
        isTopLevelObject = !string.IsNullOrEmpty(name);
        return name ?? string.Empty;
    }

    /// <summary>
    /// Returns the name of the non top level object. This considers different cases of Statement, Declarations, SqlArgument and names
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    public static string GetNonTopLevelObjectName(this IAst node)
    {
        // The first matching case wins, so a node fitting several patterns takes the earliest one;
        // reordering cases changes results.
        switch (node)
        {
            case SqlMemberAccessExpr memberAccess:
                // The owner recurses, so for a.b.c the owner a.b yields "a.b" and the member
                // appends ".c".
                return GetNonTopLevelObjectName(memberAccess.Owner) + "." + memberAccess.Member.GetName(NameFormat.SimpleQualified);

            case SqlInsertStatement sqlStatement:
                {
                    var body = sqlStatement.Body as SqlInsertIntoBody;
                    // Only an INSERT INTO body whose target is a SqlInsertionTargetName yields a
                    // name; any other body gives an empty string.
                    return (body?.InsertionTarget as SqlInsertionTargetName)?.InsertionTarget.GetName(NameFormat.SimpleQualified) ?? string.Empty;
                }

            case SqlArgument sqlArgument:
                {
                    return GetNonTopLevelObjectName(sqlArgument.Expr);
                }

            case ISqlNamedElement namedElement:
                return namedElement.GetName().GetName(NameFormat.SimpleQualified);

            case SqlSingleNameExpr sqlName:
                return (string)sqlName.Name;

            case SqlQualifiedNameExpr sqlName:
                return GetNonTopLevelObjectName(sqlName.Left) + "." + GetNonTopLevelObjectName(sqlName.Right);

            case SqlLiteralExpr literalExpr:
                return literalExpr.Literal.Text;

            case SqlSimpleName simpleName:
                return simpleName.GetName(NameFormat.SimpleQualified);

            case SqlLocalVariableDeclare variableDeclare:
                // Only the first declared variable's name is used when a declaration lists
                // several.
                return GetNonTopLevelObjectName(variableDeclare.VariablesNames.Names.First);

            case SfCursorDeclaration varDecl:
                return GetNonTopLevelObjectName(varDecl.Name);

            case SfExceptionDeclaration varDecl:
                return GetNonTopLevelObjectName(varDecl.Name);

            case SfResultsetDeclaration varDecl:
                return GetNonTopLevelObjectName(varDecl.Name);

            case SqlHostParameterName hostParameterName:
                return GetNonTopLevelObjectName(hostParameterName.Identifier);

            case SqlParameterDeclaration parameterDeclaration:
                return GetNonTopLevelObjectName(parameterDeclaration.Name.Value);

            case SqlExprAlias alias:
                return GetNonTopLevelObjectName(alias.Alias.Value);

            case SqlAsClause sqlAsClause:
                return GetNonTopLevelObjectName(sqlAsClause.Name);

            case SqlColumnDefinition columnDefinition:
                return columnDefinition.ColumnName?.GetName(NameFormat.SimpleQualified) ?? string.Empty;

            case SfSemiStructuredAccessExpression s:
                return GetNonTopLevelObjectName(s.Expression) + "." + GetNonTopLevelObjectName(s.MemberName);

            case INonTopLevelUnit nonTopLevelUnit:
                // Prefers the unit's own name and falls back to the name of its expression.
                return nonTopLevelUnit.GetName() ?? GetNonTopLevelObjectName(nonTopLevelUnit.GetExpression()) ?? string.Empty;

            default:
                return string.Empty;
        }
    }

    public static string[] GetNameParts(string nodeName)
    {
        // Each match is either a double-quoted run, taken lazily up to the next quote, or a run of
        // non-dot characters, so db."a.b".t gives db, "a.b" and t, and empty segments as in a..b
        // are dropped.
        return Regex.Matches(nodeName, "[\\\"].+?[\\\"]|[^.]+").Cast<Match>().Select(m => m.Value).ToArray();
    }

    public static string GetProcedureParentName(IAssessmentContext ctx)
    {
        // Uses the first SqlCreateProcedure among the context's parents; with none, the result is
        // an empty string.
        var procParent = ctx.GetParents().FirstOfType<SqlCreateProcedure>(ctx);
        if (procParent != null)
        {
            var name = GetTopLevelObjectName(procParent, ctx, out _);
            return name;
        }

        return string.Empty;
    }

    public static string GetNodeTypeName(ICompound node, bool fullName = false)
    {
        // Unwraps statement-with-termination wrappers so the name reported is the inner
        // statement's, not the wrapper's.
        ICompound statement = node switch
        {
            ISqlStatementWithTermination stmWithTermination => stmWithTermination.GetStatement(),
            IScriptStatWithTermination sfWithTermination => sfWithTermination.GetStat(),
            _ => node
        };

        // fullName picks the CLR type name instead of the friendly name.
        return !fullName
            ? statement.GetFriendlyName()
            : statement.GetType().Name;
    }

    public static (string, string) SplitNameIntoDatabaseAndObjectName(ISqlName name)
    {
        var fullName = name.GetName(NameFormat.SimpleQualified);
        // Splits at the first dot, so db.s.t gives ("db", "s.t").
        var lastIndexOfSeparator = fullName.IndexOf('.');
        if (lastIndexOfSeparator == -1)
        {
            // A name without a dot has an empty database part and is returned whole as the object
            // name.
            return (string.Empty, fullName);
        }

        string databaseName = fullName[..lastIndexOfSeparator];
        string objectName = fullName[(lastIndexOfSeparator + 1)..];

        return (databaseName, objectName);
    }
}
