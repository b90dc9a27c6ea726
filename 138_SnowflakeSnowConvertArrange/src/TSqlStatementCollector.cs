using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Snowflake.SnowConvert.Arrange;

/*
Collects a script's statements, depth-first, splitting `BEGIN ... END` blocks and `IF ... ELSE` statements that hold more than one object definition.
*/
public sealed class TSqlStatementCollector(Func<TSqlStatement, bool> isObjectDefinition)
{
  private readonly Func<TSqlStatement, bool> isObjectDefinition = isObjectDefinition ?? throw new ArgumentNullException(nameof(isObjectDefinition));

  public IReadOnlyList<TSqlCollectedStatement> Collect(TSqlScript? script)
  {
    List<TSqlCollectedStatement> statements = [];
    // A null script or one with no batches yields an empty list.
    if (script?.Batches is null)
    {
      return statements;
    }

    foreach (var statement in script.Batches.SelectMany(batch => batch.Statements))
    {
      Visit(statement, statements);
    }
    return statements;
  }

  /*
  What a compound statement runs, in sequence.
*/
  private static IEnumerable<TSqlStatement> ChildrenOf(TSqlStatement node) => node switch
  {
    BeginEndBlockStatement block => block.StatementList.Statements,
    IfStatement ifStatement => new TSqlStatement?[] { ifStatement.ThenStatement, ifStatement.ElseStatement }.OfType<TSqlStatement>(),
    _ => [],
  };

  /*
  A block or a conditional statement.
*/
  private static bool IsCompound(TSqlStatement node) => node is BeginEndBlockStatement or IfStatement;

  /*
  A compound statement holding one object definition is collected as that definition; holding none, it stays whole; holding more, its children are visited one by one.
*/
  private void Visit(TSqlStatement node, List<TSqlCollectedStatement> statements)
  {
    if (!IsCompound(node))
    {
      // A plain statement is collected as its own definition and source.
      statements.Add(new TSqlCollectedStatement(node, node));
      return;
    }

    // Take(2) stops the search once it is known there is more than one definition.
    var definitions = ObjectDefinitionsIn(node).Take(2).ToList();
    switch (definitions.Count)
    {
      case 1:
        // The lone definition names the entry, but the whole compound statement is kept as what
        // gets printed.
        statements.Add(new TSqlCollectedStatement(definitions[0], node));
        break;
      case 0:
        statements.Add(new TSqlCollectedStatement(node, node));
        break;
      default:
        // Each child is visited in turn, so nested compounds are split again by the same rule.
        foreach (var child in ChildrenOf(node))
        {
          Visit(child, statements);
        }
        break;
    }
  }

  /*
  The object definitions a statement holds, looking through nested compound statements.
*/
  private IEnumerable<TSqlStatement> ObjectDefinitionsIn(TSqlStatement node)
  {
    if (IsCompound(node))
    {
      // Only statements inside blocks and IF branches are searched; the condition of an IF is not.
      return ChildrenOf(node).SelectMany(ObjectDefinitionsIn);
    }

    return isObjectDefinition(node) ? [node] : [];
  }
}
