using System.Collections.Concurrent;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Snowflake.SnowConvert.Arrange;

/*
Maps statement types to the rules that name and file them.

`TSqlStatement` itself is in the table too: a statement of no other listed type falls back to it and is filed under the name of its source file.
*/
public sealed class TSqlRuleTable
{
  /// <summary>
  /// The parameterless table uses the default rules, which include the required fallback for
  /// TSqlStatement.
  /// </summary>
  public TSqlRuleTable()
      : this(CreateDefaultRules())
  {
  }

  /// <summary>
  /// Exactly one rule per statement type; a second rule for the same type makes the constructor
  /// throw.
  /// </summary>
  private readonly Dictionary<Type, TSqlTypeRule> rules = [];
  /// <summary>
  /// Caches the rule found per concrete statement type, so the base-type walk runs once per type;
  /// concurrent callers may share one table.
  /// </summary>
  private readonly ConcurrentDictionary<Type, TSqlTypeRule> selected = new();

  public TSqlRuleTable(IEnumerable<TSqlTypeRule> rules)
  {
    ArgumentNullException.ThrowIfNull(rules);

    foreach (var rule in rules)
    {
      if (!this.rules.TryAdd(rule.StatementType, rule))
      {
        throw new ArgumentException("Two rules are for " + rule.StatementType.Name + ".", nameof(rules));
      }
    }
    // Without this fallback, FindRule could fail for a statement type that matches no listed rule.
    if (!this.rules.ContainsKey(typeof(TSqlStatement)))
    {
      throw new ArgumentException("A rule for TSqlStatement is required: it files the other statements.", nameof(rules));
    }
  }

  public TSqlTypeRule Select(TSqlStatement statement)
  {
    ArgumentNullException.ThrowIfNull(statement);

    // Keyed by the runtime type, so a subclass of a listed type gets its nearest ancestor's rule
    // unless it has its own.
    return selected.GetOrAdd(statement.GetType(), FindRule);
  }

  /*
  Whether a rule other than the fallback one files this statement.
*/
  public bool IsObjectDefinition(TSqlStatement statement) => Select(statement).StatementType != typeof(TSqlStatement);

  private static List<TSqlTypeRule> CreateDefaultRules() =>
  [
    /*Tables*/
    TSqlTypeRule.For<CreateTableStatement>("table", "table", s => TSqlObjectNames.From(s.SchemaObjectName)),

    /*Views*/
    TSqlTypeRule.For<CreateViewStatement>("view", "view", s => TSqlObjectNames.From(s.SchemaObjectName)),
    TSqlTypeRule.For<CreateOrAlterViewStatement>("view", "view", s => TSqlObjectNames.From(s.SchemaObjectName)),

    TSqlTypeRule.For<AlterViewStatement>("alter", "view", s => TSqlObjectNames.From(s.SchemaObjectName), PrintPrecedence.Last),

    TSqlTypeRule.For<AlterTableStatement>("alter", "table", s => TSqlObjectNames.From(s.SchemaObjectName), PrintPrecedence.Last),

    /*Procedures*/
    /*
      Covers CREATE, ALTER and CREATE OR ALTER PROCEDURE alike.
  */
    TSqlTypeRule.For<ProcedureStatementBody>("procedure", "procedure", s => TSqlObjectNames.From(s.ProcedureReference.Name),
      headerRewrite: TSqlHeaderRewrite.AlterProcedure),

    /*Functions*/
    TSqlTypeRule.For<FunctionStatementBody>("function", "function", s => TSqlObjectNames.From(s.Name)),

    /*Triggers*/
    TSqlTypeRule.For<TriggerStatementBody>("trigger", "trigger", s => TSqlObjectNames.From(s.Name)),

    /*Sequences*/
    TSqlTypeRule.For<CreateSequenceStatement>("sequence", "sequence", s => TSqlObjectNames.From(s.Name)),

    /*Types*/
    TSqlTypeRule.For<CreateTypeStatement>("type", "type", s => TSqlObjectNames.From(s.Name)),

    /*Indexes*/
    TSqlTypeRule.For<CreateIndexStatement>("index", "index", s => TSqlObjectNames.ForIndex(s.OnName, s.Name)),
    TSqlTypeRule.For<CreateColumnStoreIndexStatement>("index", "index", s => TSqlObjectNames.ForIndex(s.OnName, s.Name)),

    /*Schemas, databases and principals*/
    TSqlTypeRule.For<CreateSchemaStatement>("schema", "schema", s => new TSqlObjectName("database_unspecified", s.Name.Value, s.Name.Value)),
    TSqlTypeRule.For<CreateDatabaseStatement>("database", "database", s => new TSqlObjectName(s.DatabaseName.Value, "dbo", s.DatabaseName.Value)),
    TSqlTypeRule.For<CreateUserStatement>("user", "user", s => TSqlObjectNames.ForPrincipal(s.Name)),
    TSqlTypeRule.For<CreateRoleStatement>("role", "role", s => TSqlObjectNames.ForPrincipal(s.Name)),

    /*
      Any other statement: filed under the name of its source file.
  */
    TSqlTypeRule.ForFile<TSqlStatement>("unknown_type", "unknown_type", (_, fileStem) => new TSqlObjectName("database_unspecified", "dbo", fileStem), PrintPrecedence.Last),
  ];

  /*
  Assumes a chain reaches TSqlStatement, which the constructor guarantees.
*/
  private TSqlTypeRule FindRule(Type statementType)
  {
    // Walks from the concrete type up through its base types, so a more specific rule wins over a
    // more general one.
    for (var type = statementType; type != null; type = type.BaseType)
    {
      if (rules.TryGetValue(type, out var rule))
      {
        return rule;
      }
    }
    // Only reached when no type on the chain is in the table.
    return rules[typeof(TSqlStatement)];
  }
}
