/*
 * Turns dotted identifier lists into Teradata JSON access segments and finds where the JSON-typed
 * part of a name ends. IsJsonIdentList consumes identifiers from the front of the list it is
 * given. It stops at the first prefix whose type resolves to "Json" while identifiers still
 * remain. The leftover identifiers stay in localContext.IdentLinkedList, ready for
 * CreateJsonAccessList to turn into object-member segments. GetQualifiedNameExprIdentList flattens
 * a qualified name into the identifier list those methods take.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;

namespace Miberia.Snow.T12ToSnow.Json;

static class JsonEntityReferenceUtils
{
    public const string JsonName = "Json";
    public static List<TdJsonAccess> CreateJsonAccessList(
        this LinkedList<SqlIdent> identLinkedList,
        bool hasWildCardAccess = false)
    {
        List<TdJsonAccess> jsonAccessList = new List<TdJsonAccess>();

        // A null list yields an empty access list instead of an exception.
        if (identLinkedList is null)
        {
            return jsonAccessList;
        }

        foreach (var ident in identLinkedList)
        {
            jsonAccessList.Add(TdEmit.Instance.JsonObjectMemberAccess(ident, true));
        }

        if (hasWildCardAccess)
        {
            jsonAccessList.Add(TdEmit.Instance.JsonWildcardAccess(true));
        }

        return jsonAccessList;
    }

    public static bool IsJsonIdentList(
        LinkedList<SqlIdent> identList,
        T12ToSnowReplacerContext context,
        ref TdJsonEntityReferenceLocalContext localContext)
    {
        // The caller's list itself is stored and then shortened by RemoveFirst, so after the call
        // it holds only the identifiers that follow the JSON prefix.
        localContext.IdentLinkedList = identList;

        // Assemble the name one part at a time.
        SqlExprName sqlExprName = null;

        // For a.b.c where a.b is a Json column: a is tried first and fails; a.b then matches with
        // c still left, so OutputExpression becomes a.b.
        while (localContext.IdentLinkedList.Count > 0)
        {
            if (sqlExprName is null)
            {
                sqlExprName = SqlEmit.Instance.SingleNameExpr(
                    localContext.IdentLinkedList.First.Value);
            }
            else
            {
                sqlExprName = SqlEmit.Instance.QualifiedNameExpr(sqlExprName,
                    SqlEmit.Instance.SingleNameExpr(
                        localContext.IdentLinkedList.First.Value));
            }

            localContext.IdentLinkedList.RemoveFirst();

            var symbolType = TdTypeSolver.Instance.GetType(
                sqlExprName,
                (ISymbolKey key) => context.SymbolResolver.GetSymbol(key));

            // A Json-typed name with nothing after it is not treated as dot notation; if no prefix
            // matches, the loop empties the list and returns false.
            if (symbolType is not null &&
                symbolType.Name.Equals(JsonName) &&
                localContext.IdentLinkedList.Count > 0)
            {
                localContext.OutputExpression = sqlExprName;
                return true;
            }
        }

        return false;
    }

    public static LinkedList<SqlIdent> GetQualifiedNameExprIdentList(
            this SqlQualifiedNameExpr qualifiedName)
    {
        SqlExpr currentElement = qualifiedName;
        var identNamesLinkedList = new LinkedList<SqlIdent>();

        // The loop walks down the Left side of the name and prepends each Right part. For
        // ((a.b).c) it adds c, then b, then the single name a, giving a, b, c.
        while (currentElement is SqlQualifiedNameExpr currentQualifiedName)
        {
            identNamesLinkedList.AddFirst(
                currentQualifiedName.Right.GetName(NameFormat.Partial));

            currentElement = currentQualifiedName.Left;
        }

        if (currentElement is SqlSingleNameExpr sqlSingleName)
        {
            identNamesLinkedList.AddFirst(sqlSingleName.Name);
        }

        return identNamesLinkedList;
    }
}
