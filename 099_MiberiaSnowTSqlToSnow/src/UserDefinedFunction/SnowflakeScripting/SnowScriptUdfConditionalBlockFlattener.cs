/*
 * Flattens BEGIN…END compound blocks into the statement list around them, and does the same inside
 * IF bodies, ELSEIF branches and ELSE branches at any depth. Each rewrite step returns its input
 * object unchanged when nothing inside it changed, and builds a new node only when something did.
 * Callers of the other methods check for change by reference or by the out flag. Rewrite returns
 * null when nothing changed anywhere, so callers must test for null before using the result.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;

public static class SnowScriptUdfConditionalBlockFlattener
{
  private static SqlEmit Sql => SqlEmit.Instance;
  private static SfEmit Sf => SfEmit.Instance;

  public static Sequence<ISqlStatement> Rewrite(Sequence<ISqlStatement> statements)
  {
    var rewritten = RewriteStatements(statements, out var changed);
    // A null result means "no change"; the caller keeps its original statement list.
    return changed ? rewritten : null!;
  }

  private static Sequence<ISqlStatement> RewriteStatements(Sequence<ISqlStatement> statements, out bool changed)
  {
    List<ISqlStatement> result = [];
    changed = false;
    foreach (var statement in statements)
    {
      if (TryGetFlattenableCompound(statement, out var compound))
      {
        // The block's own statements are also rewritten, so nested flattenable blocks and IFs
        // inside the spliced block are handled in the same pass.
        result.AddRange(RewriteStatements(compound.Statements, out _));
        changed = true;
        continue;
      }

      var rewritten = RewriteConditional(statement);
      // RewriteConditional returns the same reference when it found nothing to change, so a
      // reference comparison is enough to detect a rewrite.
      changed |= !ReferenceEquals(rewritten, statement);
      result.Add(rewritten);
    }

    // Returning the original sequence when nothing changed lets the caller's flags and reference
    // checks stay accurate.
    return changed ? Sequence.Create(result) : statements;
  }

  private static ISqlStatement RewriteConditional(ISqlStatement statement)
  {
    if (Unwrap(statement) is not SqlBaseIf conditional)
    {
      return statement;
    }

    var statementsChanged = RewriteStatements(conditional.Statements, out var bodyChanged);
    var elseIfStatements = RewriteElseIfStatements(conditional.ElseIf, out var elseIfChanged);
    var elseStatement = RewriteElse(conditional.Else, out var elseChanged);
    // When every branch is unchanged, the original statement is kept, together with its wrapper.
    if (!bodyChanged && !elseIfChanged && !elseChanged)
    {
      return statement;
    }

    // Only the branch bodies are rebuilt; the condition expression is reused as it is.
    return Sf.Stat(Sf.IfStatement(conditional.ConditionalExpression, statementsChanged, elseIfStatements, elseStatement), true);
  }

  private static Sequence<SqlElseIf> RewriteElseIfStatements(Sequence<SqlElseIf> elseIfStatements, out bool changed)
  {
    List<SqlElseIf> result = [];
    changed = false;
    foreach (var elseIf in elseIfStatements)
    {
      var statements = RewriteStatements(elseIf.Statements, out var branchChanged);
      if (!branchChanged)
      {
        result.Add(elseIf);
        continue;
      }

      changed = true;
      result.Add(Sf.ElseIf(Sql.ElseIfStartDefinition(), elseIf.ConditionalExpression, true, statements));
    }

    return changed ? Sequence.Create(result) : elseIfStatements;
  }

  private static SqlElse RewriteElse(Option<SqlElse> elseClause, out bool changed)
  {
    changed = false;
    if (!elseClause.HasValue)
    {
      // A missing ELSE gives null with changed left false, and the rebuilt IF receives that null.
      return null;
    }

    var statements = RewriteStatements(elseClause.Value.Statements, out changed);
    return changed ? Sql.Else(statements) : elseClause.Value;
  }

  private static bool TryGetFlattenableCompound(ISqlStatement statement, [NotNullWhen(true)] out SqlCompoundStat? compound)
  {
    compound = null;
    // A block is spliced only if all of its content lives in Statements. Flattening a block that
    // has an exception handler, an end label or a declare section would drop that part. Flattening
    // a block with declarations or empty queries in its body would move them into the enclosing
    // scope. An empty block is also kept.
    if (Unwrap(statement) is not SqlCompoundStat candidate
        || candidate.Statements.Count == 0
        || candidate.Exception.HasValue
        || candidate.EndLabelName.HasValue
        || candidate is SfCompoundStat { DeclareSection.HasValue: true }
        || candidate.Statements.Any(IsDeclarationOrPlaceholder))
    {
      return false;
    }

    compound = candidate;
    return true;
  }

  private static bool IsDeclarationOrPlaceholder(ISqlStatement statement) => Unwrap(statement) is SqlDeclareStatement or SfInlineDeclaration or SfEmptyQuery;

  /// <summary>
  /// If the statement is a wrapper that adds termination, the wrapped statement is returned.
  /// Otherwise, or when the wrapper yields null, the statement itself is returned.
  /// </summary>
  private static ISqlStatement Unwrap(ISqlStatement statement) => (statement as ISqlStatementWithTermination)?.GetStatement() ?? statement;
}
