/*
 * Registers a custom type symbol when an EXECUTE calls sp_addtype. The call must have at least two
 * unnamed arguments: a type name, and a literal holding the base type definition.
 * TryGetAliasDefinition checks the call's shape, extracts and unquotes the name, and parses the
 * definition with a new TSqlParser. Visit turns that parsed type into a type through the context's
 * type analyzer. It then adds a scope symbol whose factory builds a SqlTopLevelCustomTypeSymbol.
 * Any failing check stops processing without error.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.Parser;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Loader;

/// <summary>
/// Registers custom types created in scripts by sp_addtype.
/// </summary>
[Export("PartialSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class TSqlSpAddTypeLoader : SearchAstDelegate<SqlExecute, TSqlSymbolLoaderContext>
{
    /// <summary>
    /// Compared, ignoring case, with the module name after TSqlQualifiedName.Unqualify, so case
    /// differences such as Sp_AddType still match.
    /// </summary>
    private const string SpAddType = "SP_ADDTYPE";

    public override int Priority => 1;

    protected override void Visit(SqlExecute node, TSqlSymbolLoaderContext ctx)
    {
        var created = false;
        if (!TryGetAliasDefinition(node, out var typeName, out var baseType))
            return;

        // A true result always sets baseType from a non-null parsed type, so the null-forgiving
        // operator holds here.
        var kind = ctx.TypeAnalyzer.CreateType(baseType!);
        // A base type the analyzer cannot build registers nothing.
        if (kind is null)
            return;

        var scopeData = new ScopeData(typeName, true);
        // The factory takes Key, Name and Schema from the ScopeData it is handed and captures kind
        // from this call.
        ctx.SymbolTableLoader.AddScopeSymbol<SqlExecute, TSqlSymbolLoaderContext>(node, ctx, ref scopeData,
            (SqlExecute _, TSqlSymbolLoaderContext _, ref ScopeData scopeData) =>
                new SqlTopLevelCustomTypeSymbol(scopeData.Key, scopeData.Name, scopeData.Schema, kind),
            out created);
    }

    private static bool TryGetAliasDefinition(SqlExecute node, out string typeName, out SqlDataType? baseType)
    {
        // Both outputs are set first, so every false return leaves an empty name and a null type.
        typeName = string.Empty;
        baseType = null;
        if (node.ExecuteBody is not TSqlExecuteBody body ||
            !TSqlQualifiedName.Unqualify(body.ModuleName.Name.GetName(NameFormat.SimpleQualified)).Equals(SpAddType, StringComparison.OrdinalIgnoreCase))
            return false;

        var positional = new List<SqlExpr>();
        // Any named argument or non-procedure argument rejects the whole call, so only purely
        // positional calls are recognised.
        foreach (var argument in body.Parameters)
            if (argument is not TSqlExecuteProcedureArg { Name.HasValue: false } procedureArg)
                return false;
            else
                positional.Add(procedureArg.Value);
        // Extra arguments beyond the second are accepted but not read. The first must be a literal
        // or a name; the second must be a literal, because it is parsed as SQL text.
        if (positional.Count < 2 ||
            positional[0] is not (SqlLiteralExpr or SqlExprName) ||
            positional[1] is not SqlLiteralExpr definition)
            return false;

        // The discard arm only completes the switch, since the check above allows just the two
        // handled kinds. For example, 'Ssn' becomes Ssn and a bare name Ssn stays Ssn.
        typeName = positional[0] switch
        {
            SqlLiteralExpr literal => Unquote(literal.Literal.Text),
            SqlExprName literal => literal.GetName(NameFormat.SimpleQualified),
            _ => string.Empty
        };
        // A dot marks a qualified name, so only single-part type names are registered.
        if (string.IsNullOrEmpty(typeName) || typeName.Contains('.'))
            return false;

        var parser = new TSqlParser(null, false);
        var sql = Unquote(definition.Literal.Text);
        // The parse result can be null, an error node or a user-defined type, and each of these
        // rejects the call below.
        var parsedType = parser.ParseDataType(sql, default);
        // No nested UDTs.
        if (parsedType is null or SqlUserDefinedType || parsedType.IsError)
            return false;
        baseType = parsedType;
        return true;
    }

    /// <summary>
    /// Trims whitespace and any Unicode prefix, then single and then double quotes from both ends,
    /// so for example N'varchar(10)' becomes varchar(10). Quotes inside the text are left alone.
    /// </summary>
    private static string Unquote(string text) =>
        (text.Trim() is ['N' or 'n', '\'', ..] prefixed ? prefixed[1..] : text.Trim()).Trim('\'').Trim('"');
}
