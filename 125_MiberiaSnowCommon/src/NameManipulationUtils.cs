using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.Common;

/// <summary>
/// Contains utilities for joining complex, qualified names including
/// multiple dots into a simple object name with one dot only (schema.[name])
/// which is the preffered syntax for an object
/// name in scripts where we only care about the name part itself and not
/// the object schema name or the database name
/// </summary>
public static class NameManipulationUtils
{
    /// <summary>
    /// Returns an AST qualified name whose left part is the given string and its right part is the name object. If the left part is an empty string, the same name object is returned.
    /// </summary>
    /// <param name="name"></param>
    /// <param name="leftName"></param>
    /// <returns></returns>
    public static ISqlName AddNameInTheLeftSide(ISqlName name, string leftName)
    {
        // An empty or null left name returns the same instance, not a copy.
        return !string.IsNullOrEmpty(leftName)
            ? JoinNameInTheLeft(name, leftName)
            : name;
    }

    /// <summary>
    /// Create an AST qualified name joining the two given parts
    /// </summary>
    /// <param name="leftPart"></param>
    /// <param name="rightPart"></param>
    /// <returns></returns>
    public static ISqlName JoinNames(ISqlName leftPart, ISqlName rightPart)
    {
        // Any pairing of name kinds not listed falls back to a simple name UNDEFINED rather than
        // throwing, so callers see a placeholder instead of an error.
        return (leftPart, rightPart) switch
        {
            (SqlName sqlLeftPart, SqlSimpleName sqlRightPart)
                => Sql.DotName(sqlLeftPart, sqlRightPart),
            (SqlExprName sqlLeftPart, SqlSingleNameExpr sqlRightPart)
                => Sql.QualifiedNameExpr(sqlLeftPart, sqlRightPart),
            (SqlExprName sqlLeftPart, SqlSimpleName sqlRightPart)
                => Sql.MemberAccessExpr(sqlLeftPart, sqlRightPart),
            _ => Sql.SimpleName("UNDEFINED")
        };
    }

    /// <summary>
    /// Return the left part of the name
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static ISqlName? GetLeftPart(ISqlName name)
    {
        // For a member access the owner counts as the left part; a non-name owner such as a
        // function call gives null through the as cast.
        return name switch
        {
            SqlDotName dotName => dotName.Left as ISqlName,
            SqlQualifiedNameExpr qualifiedNameExpr => qualifiedNameExpr.Left as ISqlName,
            SqlMemberAccessExpr memberAccessExpr => memberAccessExpr.Owner as ISqlName,
            _ => null
        };
    }

    /// <summary>
    /// Return the right part of the name
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static ISqlName? GetRightPart(ISqlName name)
    {
        return name switch
        {
            SqlDotName dotName => dotName.Right,
            SqlQualifiedNameExpr qualifiedNameExpr => qualifiedNameExpr.Right,
            SqlMemberAccessExpr memberAccessExpr => memberAccessExpr.Member,
            _ => null
        };
    }

    /// <summary>
    /// Remove the quotation of names, preserving
    /// the case of quoted names and converting
    /// to upper case the unquoted names.
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    public static string RemoveDoubleQuotesWithCaseSensitivity(ISqlName node)
    {
        return RemoveDoubleQuotesWithCaseSensitivity(node.GetName(NameFormat.SimpleQualified));
    }

    /// <summary>
    /// Same as RemoveDoubleQuotesWithCaseSensitivity using a 
    /// node to get its name but taking the name as an string
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static string RemoveDoubleQuotesWithCaseSensitivity(string name)
    {
        // Only a name both starting and ending with a quote keeps its case; a name quoted on one
        // side only is upper cased with its quote kept.
        return !name.StartsWith("\"") || !name.EndsWith("\"")
               ? name.ToUpper()
               : LiteralEmitterUtils.SingleTrim(name, '\"');
    }

    /// <summary>
    /// Determine if a SqlName is actually a 'qualified name' (e.g. schema.object)
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static bool IsQualifiedName(ISqlName name)
    {
        return name is SqlQualifiedNameExpr or SqlDotName or SqlMemberAccessExpr;
    }

    /// <summary>
    /// SnowFlake, by default, doesn't allow '#' at the beginning
    /// of an identifier, this function replaces the char to an allowed
    /// identifier.
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static string ReplaceHashtagChar(string name)
    {
        // Every occurrence is replaced, not only a leading one.
        return name.Replace("#", "_HASHTAG_");
    }

    /// <summary>
    /// SnowFlake, by default, doesn't allow '@' at the beginning
    /// of an identifier, this function removes the char to an allowed
    /// identifier.
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static string ReplaceAtChar(string name)
    {
        // Every occurrence is replaced, not only a leading one.
        return name.Replace("@", "_AT_");
    }

    /// <summary>
    /// Replaces any white space by underscore 
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static string ReplaceWhitespaceWithUnderscore(string name)
    {
        return name.Replace(' ', '_');
    }

    /// <summary>
    /// Remove double quotes from the start and end of the name
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static string RemoveDoubleQuotes(string name)
    {
        // Every double quote is removed, including any inside the name, not only the ones at the
        // ends.
        return name.Replace("\"", string.Empty);
    }

    /// <summary>
    /// Perform some transformations to pascal up the name provided
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static string PrepareArgumentName(string name)
    {
        //Remove not two valid characters for two valid characters.
        name = ReplaceAtChar(name);
        // Order does not matter here because neither replacement inserts the other character.
        name = ReplaceHashtagChar(name);

        return name;
    }

    /// <summary>
    /// Emits the name' string as a SqlExprName or SqlName type depending on the type
    /// </summary>
    /// <param name="name"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static ISqlName? EmitName(this string name, Type type)
    {
        // SqlExprName is checked first; a type matching neither base gives null.
        if (typeof(SqlExprName).IsAssignableFrom(type))
        {
            return CommonUtils.EmitSqlExprName(name);
        }

        if (typeof(SqlName).IsAssignableFrom(type))
        {
            return CommonUtils.EmitSqlName(name);
        }

        return null;
    }

    /// <summary>
    /// Gets the left and right part of a concatenated name
    /// schema.TableName > LeftPart = schema, RightPart = TableName
    /// </summary>
    /// <param name="fullName"></param>
    /// <param name="leftName"></param>
    /// <param name="rightName"></param>
    public static void GetNameParts(string fullName, out string leftName, out string rightName)
    {
        // Splitting at the last dot keeps all qualifiers on the left, so db.schema.t gives left
        // db.schema and right t.
        GetNameParts(fullName, out leftName, out rightName, fullName.LastIndexOf('.'));
    }

    /// <summary>
    /// Gets the parts using the last separator index provided
    /// </summary>
    /// <param name="fullName"></param>
    /// <param name="leftName"></param>
    /// <param name="rightName"></param>
    /// <param name="lastSeparatorIndex"></param>
    public static void GetNameParts(string fullName, out string leftName, out string rightName, int lastSeparatorIndex)
    {
        leftName = string.Empty;
        rightName = fullName;
        // With no separator the left part is empty and the right part is the whole name.
        if (lastSeparatorIndex != -1)
        {
            leftName = fullName[..lastSeparatorIndex];
            // Trim the separator char
            rightName = fullName[(lastSeparatorIndex + 1)..];
        }
    }

    public static string RemoveAtCharacterFromName(ISqlName name)
    {
        // Only leading @ characters are removed; one inside the name is kept.
        return name.GetName(NameFormat.SimpleQualified).TrimStart('@');
    }

    public static string GetNodeName(SqlExpr node)
    {
        // Qualified names and member accesses return only their leftmost owner name, so a.b.c
        // gives a; unknown node kinds give an empty string.
        return node switch
               {
                   SqlSingleNameExpr nameExpr => nameExpr.GetName(NameFormat.SimpleQualified),
                   SqlQualifiedNameExpr qualifiedName => GetNodeName(qualifiedName.Left),
                   SqlMemberAccessExpr memberAccess => GetNodeName(memberAccess.Owner),
                   SqlFunctionExpr functionExpr => functionExpr.GetFunctionName(NameFormat.SimpleQualified),
                   SfSemiStructuredAccessExpression s => $"{NamingUtils.GetNonTopLevelObjectName(s.Expression)}.{NamingUtils.GetNonTopLevelObjectName(s.MemberName)}",
                   SqlDollarExpression d => $"${d.Number.Text}",
                   _ => string.Empty
               };
    }

    /// <summary>
    /// Determine if the memberAccessExpr has a left Owner that is an actual and individual SqlName
    /// Example: testdbo.t1.text > (testdbo) part that is an individual Name
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    public static bool IsMemberAccessAQualifiedName(this SqlMemberAccessExpr node)
    {
        var owner = node.Owner;

        // Traverse the memberaccess expression to find the last owner and check if it is SqlName
        // which means that this expression is a qualified name
        // Ej 1.  testdbo.t1.text. Owner: testdbo.t1, Owner: testdbo. NEXT CKECK: Last owner testdbo -> SqlName
        // Ej 2.  t1.year(date). Owner: t1, Owner: null NEXT CHECK Last owner null
        while (owner is SqlMemberAccessExpr memberAccessOwner)
        {
            owner = memberAccessOwner.Owner;
        }

        return owner is ISqlName;
    }

    /// <summary>
    /// Gets the name of the expression. May return an empty string.
    /// </summary>
    /// <param name="expr"></param>
    /// <param name="nameFormat"></param>
    /// <returns></returns>
    public static string GetExpressionName(this SqlExpr expr, NameFormat nameFormat = NameFormat.SimpleQualified)
    {
        if (!expr.TryGetName(nameFormat, out string? result))
        {
            return string.Empty;
        }
        
        return result;
    }

    /// <summary>
    /// Determines if the given node is an SqlExprName different from a SqlMemberAccessExpression that is not a qualified name, showing 
    /// a name (name of a SqlLocalVariable, a SqlExprAlias, a SqlSingleNameExpr, or a SqlQualifiedNameExpr)
    /// Example: a. , a.name , @tempvar
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    public static bool IsNameExpr(this SqlExpr node)
    {
        var nameExpr = node as SqlExprName;
        // Any name expression other than a member access qualifies; a member access only does when
        // its innermost owner is a name.
        return nameExpr is not null and not SqlMemberAccessExpr || (nameExpr is SqlMemberAccessExpr member && member.IsMemberAccessAQualifiedName());
    }

    /// <summary>
    /// Transforms name into leftName.name through a new instance.
    /// </summary>
    /// <param name="name"></param>
    /// <param name="leftName"></param>
    /// <returns></returns>
    private static ISqlName JoinNameInTheLeft(ISqlName name, string leftName)
    {
        // A qualified name as input is flattened to its emitted text as the right part, so the
        // result always has exactly two parts.
        switch (name)
        {
            case SqlName:
                {
                    var leftExprName = Sql.SimpleName(leftName);
                    var rightExprName = Sql.SimpleName(name.GetName(NameFormat.SimpleQualified));
                    return Sql.DotName(leftExprName, rightExprName);
                }
            case SqlExprName:
                {
                    var leftExprName = Sql.SingleNameExpr(leftName);
                    var rightExprName = Sql.SingleNameExpr(name.GetName(NameFormat.SimpleQualified));
                    return Sql.QualifiedNameExpr(leftExprName, rightExprName);
                }
        }
        // Names of neither kind are returned unchanged without the left name.
        return name;
    }

    /// <summary>
    /// Sql instance to generate the new ILiteralNodes
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;
}
