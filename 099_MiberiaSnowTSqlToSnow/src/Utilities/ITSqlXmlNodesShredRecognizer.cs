/*
 * Declares work around a TSqlXmlNodesShred: recognizing one from a from-element or a table-valued
 * call, testing from-elements and APPLY clauses, building tables, expressions and tag filter
 * predicates, and collecting names from a FROM clause.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>The contract of <see cref="TSqlXmlNodesShredEmitter"/>, as its callers use it.</summary>
public interface ITSqlXmlNodesShredRecognizer
{
    /// <summary>
    /// Both recognizers take reserved names as an ISet&lt;string&gt;. CollectNames returns a
    /// HashSet&lt;string&gt;, which can be passed straight in.
    /// </summary>
    TSqlXmlNodesShred TryRecognize(SqlFromElement element, ISet<string> reservedNames);
    TSqlXmlNodesShred TryRecognizeCall(SqlTableValuedFunctionCall call, bool isOuter, ISet<string> reservedNames);
    ICompound GetShredNode(SqlFromElement element);
    bool IsLoweredShredElement(SqlFromElement element, IDecorable instance);
    bool IsOuterApply(TSqlCrossOuterApplyClause apply);
    List<SqlFromElement> BuildTables(TSqlXmlNodesShred shred, SqlTableReference leftSide, SqlExpr variableReference);
    SqlTableReference BuildNamespacedShredTable(SqlExpr selectedElements);
    SqlExpr BuildShreddedNode(string leafTag);
    SqlExpr GetReadReceiver(IAst originalCall, SqlExpr ownReceiver, IDecorable instance);
    SqlExpr BuildTagFilterPredicate(TSqlXmlNodesShredTagFilters filters);
    SqlExpr ConjoinTagFilters(TSqlXmlNodesShredTagFilters filters, SqlExpr restriction);
    HashSet<string> CollectNames(SqlFromClause clause);
}
