/*
 * Declares the node's public child fields and the null check that the validating internal
 * constructors call before storing members.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;


using ICopyTrackerTokenSource = Zenletia.Common.Tools.ICopyTrackerTokenSource;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>
/// Atom: Function Option1 ... OptionN
/// </summary>
public partial class TdTableFunction : SqlTableReference,IT12DataAst
{
  public readonly SqlKeyword Table;

  public readonly SqlPunctuator Lpar;

  public readonly SqlExpr Function;

  public readonly Sequence<ITdTableFunctionOption> Options;

  public readonly SqlPunctuator Rpar;
  /// <summary>
  /// The two optional children are not part of MemberValidation.
  /// </summary>
  public readonly Option<SqlAsClause> AsClause;
  public readonly Option<TdColumnNamesSequence> ColumnNamesSequence;

  /// <summary>
  /// Checks in parameter order and reports only the first null member; for example, if lpar and
  /// rpar are both null, the exception names "Lpar".
  /// </summary>
  private static partial bool MemberValidation(        SqlKeyword table,        SqlPunctuator lpar,        SqlExpr function,        Sequence<ITdTableFunctionOption> options,        SqlPunctuator rpar)  {
    var notNullMemberName =
      table is null ? "Table" :
      lpar is null ? "Lpar" :
      function is null ? "Function" :
      options is null ? "Options" :
      rpar is null ? "Rpar" :
       null;
    if (notNullMemberName != null)
    {
      throw new ArgumentNullException(notNullMemberName, "TdTableFunction must not contain null members.");
    }
    return true;
  }
}
