using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Static helpers that gather declared variable names; every returned set compares names ignoring
/// case.
/// </summary>
public static class OraDeclaredVariableUtils
{
    /// <summary>
    /// Collects the names of variables declared by one declaration section.
    /// </summary>
    public static HashSet<string> GetDeclaredNames(IEnumerable<SqlDeclarationItemWithSemiColon> elements)
    {
        // Only local variable declarations count; cursors, types and other declaration items are
        // skipped, and a name repeated in one section appears once.
        return elements
            .Select(decl => decl.Item)
            .OfType<SqlLocalVariableDeclare>()
            .SelectMany(varDecl => varDecl.VariablesNames.Names)
            .Select(name => name.GetName(NameFormat.ORIGINAL))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Collects the names of variables declared in the current block.
    /// Nested blocks resolve their own declarations independently.
    /// </summary>
    public static HashSet<string> GetDeclaredNames(OraPlSqlBlock block)
    {
        SqlDeclareStatement? declareStatement = block.DeclareSection.HasValue ? block.DeclareSection.Value : null;
        // A missing DECLARE section, or one whose content is not a declaration list, yields an
        // empty set rather than null.
        if (declareStatement?.Value.Value is not SqlDeclarationItemList declare)
        {
            return new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        return GetDeclaredNames(declare.List);
    }
}
