using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
  /// <summary>
  /// Holds cursor information collected from a cursor definition, usage, or for loop
  /// </summary>
  public struct CursorInfo
  {
    public ICompound? Query { get; private set; }
    public string CursorName { get; set; }
    public IDictionary<string, SqlExpr> Parameters { get; private set; }
    public bool HasFetchBulkUsage { get; set; }
    public ICompound? OpenForStatement { get; set; }

    /// <summary>
    /// Sets the cursor query from a cursor definition node
    /// </summary>
    public bool Set(OraPlCursorDefinition node)
    {
      this.Query = node.SelectQuery.QueryExpression;
      return true;
    }

    /// <summary>
    /// Sets the cursor query from a member access expression
    /// </summary>
    public bool Set(SqlMemberAccessExpr node)
    {
      var name = node.GetName();
      this.Query = SqlEmit.Instance.Select(
        SqlEmit.Instance.SelectBody(
          startOptions: null,
          columns: Sequence.Create<SqlExpr, SqlComma>(SqlEmit.Instance.SingleNameExpr("*")),
          selectBodyClauses: Sequence.Create<SqlSelectBodyClause>(
            SqlEmit.Instance.FromClause(
              from: true,
              tables: Sequence.Create<SqlFromElement, SqlComma>(
                OraEmit.Instance.NameObjectReference(
                  name: SqlEmit.Instance.SimpleName((SqlIdent)name.GetName(NameFormat.Fullname)),
                  options: null
                )
              )))));
      return true;
    }

    /// <summary>
    /// Sets the cursor query from an open for statement
    /// </summary>
    public bool Set(OraPlOpenForStatement node, IDecorable decorable)
    {
      this.Query = (ICompound) node.ForValue.Value;
      this.OpenForStatement = node;
      return true;
    }

    /// <summary>
    /// Sets the HasFetchBulkUsage flag from a fetch statement
    /// </summary>
    public bool SetAssessmentFlag(SqlFetchStatement node)
    {
      HasFetchBulkUsage = node.Action.Value is OraFetchBulkCollect;
      return true;
    }

    /// <summary>
    /// Sets the cursor query from a SELECT statement using the given select body clauses
    /// </summary>
    public bool Set(SqlSelect node, IList<SqlSelectBodyClause> clauses)
    {
      var newBody = new SqlSelectBody.Builder(node.SelectBody)
      {
        SelectBodyClauses = clauses.ToSeq()
      };
      this.Query = SqlEmit.Instance.Select(newBody.Build(), null);
      return true;
    }
    
    /// <summary>
    /// Sets the cursor arguments from an open statement
    /// </summary>
    public bool Set(OraPlOpenStatement node, IAnsiSymbolResolver resolver)
    {
      this.Parameters = OraCursorArgumentsUtils.GetArguments(node, resolver);
      return true;
    }
  }
}
