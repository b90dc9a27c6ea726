using System;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.Common;

public static class SqlAstUtils
{
    /// <summary>
    /// One shared emitter instance builds every node in this class.
    /// </summary>
    private readonly static Miberia.AnsiSql.AST.SqlEmit Sql = Miberia.AnsiSql.AST.SqlEmit.Instance;

    /// <summary>
    /// Recovers the variable name an EXECUTE body name refers to, either from a dynamic SQL block
    /// with a single branch or from a host parameter.
    /// </summary>
    public static string? RecoverGraftedExecuteName(
        SqlExecuteBodyName execBodyName,
        AstLocatorToken? locator)
    {
        // Only a dynamic block with exactly one branch is printed and read back for its bare
        // variable name; blocks with several branches yield null.
        if (execBodyName.Name is SqlDynamicSqlBlockExpr { Branches.Count: 1 } dynamicBlock)
        {
            var nameText = CommonUtils.PrettyPrint(dynamicBlock.Branches[0], locator);
            return DynamicSql.Tree.DynamicSqlBlockAssembler.From(nameText).GetBareVarName();
        }

        if (execBodyName.Name is SqlHostParameterName hostParam)
        {
            // The name comes with its prefix, and any leading ':', '@' or '$' marks are then
            // stripped, so ":v" and "@v" both give "v".
            return hostParam.GetName(NameFormat.SimpleQualified)?.TrimStart(':', '@', '$');
        }

        return null;
    }

    /// <summary>
    /// Parses a dot-separated qualified name text (for example <c>db.sch.name</c>) into a
    /// <see cref="SqlName"/> chain — a <see cref="SqlSimpleName"/> for the first segment wrapped in one
    /// <see cref="SqlDotName"/> per following segment — so the name can drive the symbol resolver.
    /// </summary>
    public static SqlName BuildQualifiedName(string fullName)
    {
        // Example: "db.sch.proc" becomes DotName(DotName(db, sch), proc), nesting to the left.
        // Dots inside quoted identifiers are split as well.
        string[] parts = fullName.Split('.');
        SqlName name = Sql.SimpleName(Sql.Ident(parts[0]));
        for (int i = 1; i < parts.Length; i++)
        {
            name = Sql.DotName(name, Sql.SimpleName(Sql.Ident(parts[i])));
        }

        return name;
    }

    /// <summary>
    /// Resolves the procedure named by a qualified name text (for example <c>db.sch.proc</c>) through the
    /// given symbol resolver, returning the symbol found for it, or <c>null</c> when no resolver is
    /// given or nothing resolves.
    /// </summary>
    /// <param name="qualifiedName">Dot-separated schema-qualified procedure name text.</param>
    /// <param name="resolver">Symbol resolver to query; no lookup is done when it is <c>null</c>.</param>
    public static ISymbol? ResolveExecuteBodyNameSymbol(string qualifiedName, IAnsiSymbolResolver? resolver)
    {
        if (resolver == null)
        {
            return null;
        }

        // A temporary EXECUTE name node is built only so the key factory derives the same key it
        // would for a parsed statement.
        SqlExecuteBodyName nameNode = Sql.ExecuteBodyName(CommonUtils.NameToExprName(BuildQualifiedName(qualifiedName)), null);
        var symbolKey = SqlSymbolKeyFactory.Instance.CreateKey(nameNode);
        return resolver.GetSymbol(symbolKey);
    }
}
