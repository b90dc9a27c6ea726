/*
 * Recognizes PL/SQL variable declarations that hold ref cursors, either through the built-in
 * SYS_REFCURSOR type or through a name that OraTypeSolver resolves to a ref cursor type symbol. It
 * also finds a routine's own variable declaration by name. The symbol lookup used for the type
 * check is supplied by the caller.
 */
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.OraToSnow.PreProcessRules;

namespace Miberia.Snow.OraToSnow;

public static class OraRefCursorVariableDeclarationUtils
{
    public static bool IsRefCursorVariable(OraPlVariableDeclaration node,
        Func<Miberia.Common.SymbolTable.Interfaces.ISymbolKey, Miberia.Common.SymbolTable.Interfaces.ISymbol> getSymbol)
    {
        // The SYS_REFCURSOR syntax check runs first and needs no symbol lookup.
        return IsSysRefCursorVariable(node)
               || IsRefCursorTypeVariable(node, getSymbol);
    }

    /// <summary>
    /// Searches only the routine's own DECLARE section.
    /// </summary>
    public static OraPlVariableDeclaration? FindVariableDeclaration(
        OraPlProcedureDeclareSectionBody? routineBody, string variableName)
    {
        // Returns null when the body or its DECLARE section is absent or is not a declaration
        // list. Only declarations with exactly one variable name are considered, matching is
        // decided by OraReusedRefCursorPlanner.NamesMatch, and the first match wins.
        if (routineBody?.DeclareSection is { HasValue: true } declareSection
            && declareSection.Value is SqlDeclareStatement { Value: { Value: SqlDeclarationItemList declarations } })
        {
            return declarations.Children(false).OfType<SqlDeclarationItemWithSemiColon>()
                .Select(item => item.Item).OfType<OraPlVariableDeclaration>().FirstOrDefault(variable =>
                    variable.VariablesNames.Names.Count == 1
                    && OraReusedRefCursorPlanner.NamesMatch(
                        variable.VariablesNames.Names.First.GetName(), variableName));
        }

        return null;
    }

    private static bool IsSysRefCursorVariable(OraPlVariableDeclaration node)
    {
        return node.DataType.Value is OraPlDataTypeAttributeRef
        {
            DataType: SqlSimpleDataType { TypeAlias.Kind: (Miberia.AnsiSql.AST.Keyword)OraTypeAlias.Sys_Refcursor }
        };
    }

    private static bool IsRefCursorTypeVariable(OraPlVariableDeclaration node,
        Func<Miberia.Common.SymbolTable.Interfaces.ISymbolKey, Miberia.Common.SymbolTable.Interfaces.ISymbol> getSymbol)
    {
        // Only the first declared name is checked, so a multi-name declaration is classified by
        // its first variable.
        var variableName = node.VariablesNames.Names.First.GetName();
        return OraTypeSolver.Instance.IsType(variableName, getSymbol, out _, typeof(IOraRefCursorTypeSymbol));
    }
}
