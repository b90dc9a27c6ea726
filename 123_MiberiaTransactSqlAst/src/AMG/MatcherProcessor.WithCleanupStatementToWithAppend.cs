/*
 * Holds matchers that test T-SQL syntax-tree nodes against a pattern, one matcher class per node
 * type. Each matcher first checks the runtime type of the node it is given. It then passes each
 * relevant property to a child matcher that was handed to its constructor. Match returns a single
 * combined result and stops at the first property that fails. MultiMatchCompound yields every way
 * the properties can match, passing each result on as the starting point for the next property.
 * GenerateMatchinePattern writes the same structure as pattern text, and matchers for node types
 * without checked properties test only the type.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
   /// <summary>
   /// Matcher for 'TSqlWithCleanupStatement'
   /// </summary>
public partial class TSqlWithCleanupStatementMatcher : BaseTypeMatcher
{
/// <summary>
/// Stores the child matcher for the Keyword property, which Match, MultiMatchCompound and
/// GenerateMatchinePattern all use.
/// </summary>
public TSqlWithCleanupStatementMatcher(IMatcher KeywordPropMatcher)
{
   this.KeywordPropMatcher = KeywordPropMatcher;
}

/// <summary>
/// Returns MatchResult.Fail for any node that is not a TSqlWithCleanupStatement. Otherwise it
/// starts from a successful result and merges in the Keyword result. A failing Keyword result is
/// returned as it is, so the caller gets that result rather than the generic Fail.
/// </summary>
public override IMatchResult Match(ICompound compound)
{
   IMatchResult r = MatchResult.Fail;
   if (compound is TSqlWithCleanupStatement tsql_with_cleanup_statementTSqlWithCleanupStatement)
   {
      r = new MatchResult(true);
      IMatchResult m;
      // Keyword is matched as a compound node, so the child matcher walks it like any other
      // subtree.
      m = KeywordPropMatcher.MatchCompound(tsql_with_cleanup_statementTSqlWithCleanupStatement.Keyword);
      if (!m.Success)
         return m;
      r = r.Combine(m);
   }
   return r;
}

/// <summary>
/// Yields one result for each way Keyword can match, and each result extends currBs. A node of
/// another type yields nothing, which callers read as no match. ctxt is passed down unchanged.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
   IMatchResult bs = currBs;
   if (compound is TSqlWithCleanupStatement tsql_with_cleanup_statementTSqlWithCleanupStatement)
   {
      foreach (IMatchResult bs2 in KeywordPropMatcher.MultiMatchCompound(tsql_with_cleanup_statementTSqlWithCleanupStatement.Keyword, bs, ctxt))
      {
         bs = bs2;
         yield return bs;
      }
   }
   else {yield break;}
}

/// <summary>
/// For a Keyword sub-pattern P, this writes "(TSqlWithCleanupStatement _: ((@`_.Keyword` :P)))".
/// Here "_" names the node being matched and "@`_.Keyword`" names the property that P applies to.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
{
   builder.Append("(");
   builder.Append("TSqlWithCleanupStatement _");
   builder.Append(": (");
   builder.Append("(");
   builder.Append("@`_.Keyword` :");
   KeywordPropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append(")");
   builder.Append(")");
}
}/// <summary>
   /// Matcher for 'TSqlConnectionClause'
   /// </summary>
public class TSqlConnectionClauseMatcher : BaseTypeMatcher
{
   /// <summary>
   /// Child matcher applied to the NodeSource property; NodeTargetPropMatcher below does the same
   /// for NodeTarget.
   /// </summary>
   private IMatcher NodeSourcePropMatcher;
private IMatcher NodeTargetPropMatcher;
public TSqlConnectionClauseMatcher(IMatcher NodeSourcePropMatcher, IMatcher NodeTargetPropMatcher)
{
   this.NodeSourcePropMatcher = NodeSourcePropMatcher;
   this.NodeTargetPropMatcher = NodeTargetPropMatcher;
}

/// <summary>
/// NodeSource is checked before NodeTarget. If NodeSource fails, its result is returned at once and
/// NodeTarget is never examined.
/// </summary>
public override IMatchResult Match(ICompound compound)
{
   IMatchResult r = MatchResult.Fail;
   if (compound is TSqlConnectionClause tsql_connection_clauseTSqlConnectionClause)
   {
      r = new MatchResult(true);
      IMatchResult m;
      m = NodeSourcePropMatcher.MatchCompound(tsql_connection_clauseTSqlConnectionClause.NodeSource);
      if (!m.Success)
         return m;
      r = r.Combine(m);
      m = NodeTargetPropMatcher.MatchCompound(tsql_connection_clauseTSqlConnectionClause.NodeTarget);
      if (!m.Success)
         return m;
      r = r.Combine(m);
   }
   return r;
}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
   IMatchResult bs = currBs;
   if (compound is TSqlConnectionClause tsql_connection_clauseTSqlConnectionClause)
   {
      // Nested loops form the cross product of results. Each NodeSource result becomes the
      // starting point for matching NodeTarget. For example, 2 source results and 3 target results
      // for each give up to 6 yields, each carrying the bindings from both properties.
      foreach (IMatchResult bs2 in NodeSourcePropMatcher.MultiMatchCompound(tsql_connection_clauseTSqlConnectionClause.NodeSource, bs, ctxt))
      {
         bs = bs2;
         // The NodeTarget call receives bs when the inner loop starts. Reassigning bs inside the
         // inner loop therefore does not change what this call extends; the next outer pass resets
         // bs to bs2.
         foreach (IMatchResult bs3 in NodeTargetPropMatcher.MultiMatchCompound(tsql_connection_clauseTSqlConnectionClause.NodeTarget, bs, ctxt))
         {
            bs = bs3;
            yield return bs;
         }
      }
   }
}

/// <summary>
/// "&amp;" joins the two property sub-patterns, so the written pattern requires both properties to
/// match.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
{
   builder.Append("(");
   builder.Append("TSqlConnectionClause _");
   builder.Append(": (");
   builder.Append("(");
   builder.Append("@`_.NodeSource` :");
   NodeSourcePropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append("&");
   builder.Append("(");
   builder.Append("@`_.NodeTarget` :");
   NodeTargetPropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append(")");
   builder.Append(")");
}
}/// <summary>
   /// Matcher for 'TSqlConnectionConstraint'
   /// </summary>
public class TSqlConnectionConstraintMatcher : BaseTypeMatcher
{
   /// <summary>
   /// Matches the Connections list as a sequence of TSqlConnectionClause elements.
   /// </summary>
   private ISeqMatcher<TSqlConnectionClause> ConnectionsPropMatcher;
/// <summary>
/// Wraps the matcher for the nullable OnDelete property; Specified tells whether the pattern
/// expects a value at all.
/// </summary>
private OptionMatcher OnDeletePropMatcher;
public TSqlConnectionConstraintMatcher(ISeqMatcher<TSqlConnectionClause> ConnectionsPropMatcher, OptionMatcher OnDeletePropMatcher)
{
   this.ConnectionsPropMatcher = ConnectionsPropMatcher;
   this.OnDeletePropMatcher = OnDeletePropMatcher;
}

public override IMatchResult Match(ICompound compound)
{
   IMatchResult r = MatchResult.Fail;
   if (compound is TSqlConnectionConstraint tsql_connection_constraintTSqlConnectionConstraint)
   {
      r = new MatchResult(true);
      IMatchResult m;
      // The sequence matcher starts at position 0 of Connections.
      m = ConnectionsPropMatcher.Match(0, tsql_connection_constraintTSqlConnectionConstraint.Connections);
      if (!m.Success)
         return m;
      r = r.Combine(m);
      // There are four cases. If both the node value and the pattern are present, the value is
      // matched. If both are absent, the step succeeds. If only one is present, the step fails;
      // for example, a pattern that specifies OnDelete fails against a node whose OnDelete has no
      // value.
      if (tsql_connection_constraintTSqlConnectionConstraint.OnDelete.HasValue && OnDeletePropMatcher.Specified)
         m = OnDeletePropMatcher.Matcher.MatchCompound(tsql_connection_constraintTSqlConnectionConstraint.OnDelete.Value);
      else if (!tsql_connection_constraintTSqlConnectionConstraint.OnDelete.HasValue && !OnDeletePropMatcher.Specified)
         m = new MatchResult(true);
      else 
         m = MatchResult.Fail;
      if (!m.Success)
         return m;
      r = r.Combine(m);
   }
   return r;
}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
   IMatchResult bs = currBs;
   if (compound is TSqlConnectionConstraint tsql_connection_constraintTSqlConnectionConstraint)
   {
      // For each way the Connections list matches, OnDelete is then matched starting from that
      // result.
      foreach (IMatchResult bs2 in ConnectionsPropMatcher.MultiMatch(0, tsql_connection_constraintTSqlConnectionConstraint.Connections, bs, ctxt))
      {
         IEnumerable<IMatchResult> bs3;
         bs = bs2;
         // The presence of OnDelete and Specified are the same on every pass. A mismatch seen on
         // the first pass would recur on every pass, so break ends the enumeration without
         // yielding anything.
         if (tsql_connection_constraintTSqlConnectionConstraint.OnDelete.HasValue && OnDeletePropMatcher.Specified)
            bs3 = OnDeletePropMatcher.Matcher.MultiMatchCompound(tsql_connection_constraintTSqlConnectionConstraint.OnDelete.Value, bs, ctxt);
         else if (!tsql_connection_constraintTSqlConnectionConstraint.OnDelete.HasValue && !OnDeletePropMatcher.Specified)
            bs3 = MatchResult.SingleElementSequence(bs);
         else 
            break;
         foreach (IMatchResult bs4 in bs3)
         {
            bs = bs4;
            yield return bs;
         }
      }
   }
}

public override void GenerateMatchinePattern(StringBuilder builder)
{
   builder.Append("(");
   builder.Append("TSqlConnectionConstraint _");
   builder.Append(": (");
   builder.Append("(");
   builder.Append("@`_.Connections` :");
   ConnectionsPropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append("&");
   builder.Append("(");
   builder.Append("@`_.OnDelete` :");
   // The OptionMatcher writes its own sub-pattern, which covers the case where it expects no
   // value.
   OnDeletePropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append(")");
   builder.Append(")");
}
}/// <summary>
   /// Matcher for 'TSqlDefaultConstraintDefinition'
   /// </summary>
public class TSqlDefaultConstraintDefinitionMatcher : BaseTypeMatcher
{
   /// <summary>
   /// Child matcher for DefaultClause; ColumnNamePropMatcher below handles ColumnName.
   /// </summary>
   private IMatcher DefaultClausePropMatcher;
private IMatcher ColumnNamePropMatcher;
public TSqlDefaultConstraintDefinitionMatcher(IMatcher DefaultClausePropMatcher, IMatcher ColumnNamePropMatcher)
{
   this.DefaultClausePropMatcher = DefaultClausePropMatcher;
   this.ColumnNamePropMatcher = ColumnNamePropMatcher;
}

/// <summary>
/// DefaultClause is checked before ColumnName, and the first failing result is returned without
/// checking the other property.
/// </summary>
public override IMatchResult Match(ICompound compound)
{
   IMatchResult r = MatchResult.Fail;
   if (compound is TSqlDefaultConstraintDefinition tsql_default_constraint_definitionTSqlDefaultConstraintDefinition)
   {
      r = new MatchResult(true);
      IMatchResult m;
      m = DefaultClausePropMatcher.MatchCompound(tsql_default_constraint_definitionTSqlDefaultConstraintDefinition.DefaultClause);
      if (!m.Success)
         return m;
      r = r.Combine(m);
      m = ColumnNamePropMatcher.MatchCompound(tsql_default_constraint_definitionTSqlDefaultConstraintDefinition.ColumnName);
      if (!m.Success)
         return m;
      r = r.Combine(m);
   }
   return r;
}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
   IMatchResult bs = currBs;
   if (compound is TSqlDefaultConstraintDefinition tsql_default_constraint_definitionTSqlDefaultConstraintDefinition)
   {
      // Each DefaultClause result seeds the ColumnName matching, so every yielded result carries
      // bindings from both properties.
      foreach (IMatchResult bs2 in DefaultClausePropMatcher.MultiMatchCompound(tsql_default_constraint_definitionTSqlDefaultConstraintDefinition.DefaultClause, bs, ctxt))
      {
         bs = bs2;
         foreach (IMatchResult bs3 in ColumnNamePropMatcher.MultiMatchCompound(tsql_default_constraint_definitionTSqlDefaultConstraintDefinition.ColumnName, bs, ctxt))
         {
            bs = bs3;
            yield return bs;
         }
      }
   }
}

/// <summary>
/// Writes the two property sub-patterns joined by "&amp;", in the same order Match checks them.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
{
   builder.Append("(");
   builder.Append("TSqlDefaultConstraintDefinition _");
   builder.Append(": (");
   builder.Append("(");
   builder.Append("@`_.DefaultClause` :");
   DefaultClausePropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append("&");
   builder.Append("(");
   builder.Append("@`_.ColumnName` :");
   ColumnNamePropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append(")");
   builder.Append(")");
}
}/// <summary>
   /// Matcher for 'TSqlCreateOrAlterTriggerStart' &lt;- 'SqlTriggerStart';
   /// </summary>
public class TSqlCreateOrAlterTriggerStartMatcher : BaseTypeMatcher
{
   /// <summary>
   /// Child matcher for the trigger Name.
   /// </summary>
   private IMatcher NamePropMatcher;
public TSqlCreateOrAlterTriggerStartMatcher(IMatcher NamePropMatcher)
{
   this.NamePropMatcher = NamePropMatcher;
}

/// <summary>
/// A TSqlCreateOrAlterTriggerStart passes the type test only here, because the check is on this
/// exact type.
/// </summary>
public override IMatchResult Match(ICompound compound)
{
   IMatchResult r = MatchResult.Fail;
   if (compound is TSqlCreateOrAlterTriggerStart tsql_create_or_alter_trigger_startTSqlCreateOrAlterTriggerStart)
   {
      r = new MatchResult(true);
      IMatchResult m;
      // Name is read through the SqlTriggerStart base type, so the member declared on that type is
      // the one matched.
      m = NamePropMatcher.MatchCompound(((SqlTriggerStart)tsql_create_or_alter_trigger_startTSqlCreateOrAlterTriggerStart).Name);
      if (!m.Success)
         return m;
      r = r.Combine(m);
   }
   return r;
}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
   IMatchResult bs = currBs;
   if (compound is TSqlCreateOrAlterTriggerStart tsql_create_or_alter_trigger_startTSqlCreateOrAlterTriggerStart)
   {
      // Yields one result per way Name matches, each extending currBs; the same cast selects the
      // base-type Name.
      foreach (IMatchResult bs2 in NamePropMatcher.MultiMatchCompound(((SqlTriggerStart)tsql_create_or_alter_trigger_startTSqlCreateOrAlterTriggerStart).Name, bs, ctxt))
      {
         bs = bs2;
         yield return bs;
      }
   }
   else {yield break;}
}

public override void GenerateMatchinePattern(StringBuilder builder)
{
   builder.Append("(");
   builder.Append("TSqlCreateOrAlterTriggerStart _");
   builder.Append(": (");
   builder.Append("(");
   builder.Append("@`_.Name` :");
   NamePropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append(")");
   builder.Append(")");
}
}/// <summary>
   /// Matcher for 'TSqlEnableDisableTriggerStatement'
   /// </summary>
public class TSqlEnableDisableTriggerStatementMatcher : BaseTypeMatcher
{
   /// <summary>
   /// Actions is matched as an atom, which is a plain value rather than a subtree.
   /// </summary>
   private IMatcher ActionsPropMatcher;
/// <summary>
/// Triggers holds one of two alternatives, chosen by its Kind. The ChoiceMatcher carries the Kind
/// it expects along with the matcher for that alternative.
/// </summary>
private ChoiceMatcher TriggersPropMatcher;
private IMatcher OnClausePropMatcher;
public TSqlEnableDisableTriggerStatementMatcher(IMatcher ActionsPropMatcher, ChoiceMatcher TriggersPropMatcher, IMatcher OnClausePropMatcher)
{
   this.ActionsPropMatcher = ActionsPropMatcher;
   this.TriggersPropMatcher = TriggersPropMatcher;
   this.OnClausePropMatcher = OnClausePropMatcher;
}

public override IMatchResult Match(ICompound compound)
{
   IMatchResult r = MatchResult.Fail;
   if (compound is TSqlEnableDisableTriggerStatement tsql_enable_disable_trigger_statementTSqlEnableDisableTriggerStatement)
   {
      r = new MatchResult(true);
      IMatchResult m;
      m = ActionsPropMatcher.MatchAtom(tsql_enable_disable_trigger_statementTSqlEnableDisableTriggerStatement.Actions);
      if (!m.Success)
         return m;
      r = r.Combine(m);
      // The node's Kind must equal the matcher's Kind. Kind 1 sends Value1 to the atom matcher and
      // Kind 2 sends Value2 to the compound matcher. Any other Kind fails. For example, a node of
      // Kind 2 against a matcher of Kind 1 fails without either value being looked at.
      if (tsql_enable_disable_trigger_statementTSqlEnableDisableTriggerStatement.Triggers.Kind == TriggersPropMatcher.Kind)
         if (tsql_enable_disable_trigger_statementTSqlEnableDisableTriggerStatement.Triggers.Kind == 1)
            m = TriggersPropMatcher.Matcher.MatchAtom(tsql_enable_disable_trigger_statementTSqlEnableDisableTriggerStatement.Triggers.Value1);
         else if (tsql_enable_disable_trigger_statementTSqlEnableDisableTriggerStatement.Triggers.Kind == 2)
            m = TriggersPropMatcher.Matcher.MatchCompound(tsql_enable_disable_trigger_statementTSqlEnableDisableTriggerStatement.Triggers.Value2);
         else 
            m = MatchResult.Fail;
      else 
         m = MatchResult.Fail;
      if (!m.Success)
         return m;
      r = r.Combine(m);
      // OnClause is checked last, after both Actions and Triggers have succeeded.
      m = OnClausePropMatcher.MatchCompound(tsql_enable_disable_trigger_statementTSqlEnableDisableTriggerStatement.OnClause);
      if (!m.Success)
         return m;
      r = r.Combine(m);
   }
   return r;
}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
   IMatchResult bs = currBs;
   if (compound is TSqlEnableDisableTriggerStatement tsql_enable_disable_trigger_statementTSqlEnableDisableTriggerStatement)
   {
      // Enumerates the three properties in order: Actions, then Triggers, then OnClause. Each
      // level starts from the result of the level above it.
      foreach (IMatchResult bs2 in ActionsPropMatcher.MultiMatchAtom(tsql_enable_disable_trigger_statementTSqlEnableDisableTriggerStatement.Actions, bs, ctxt))
      {
         IEnumerable<IMatchResult> bs3;
         bs = bs2;
         // The Kind comparison does not depend on the Actions result. A mismatch would repeat on
         // every pass, so break stops the whole enumeration with nothing yielded.
         if (tsql_enable_disable_trigger_statementTSqlEnableDisableTriggerStatement.Triggers.Kind == TriggersPropMatcher.Kind)
            if (tsql_enable_disable_trigger_statementTSqlEnableDisableTriggerStatement.Triggers.Kind == 1)
               bs3 = TriggersPropMatcher.Matcher.MultiMatchAtom(tsql_enable_disable_trigger_statementTSqlEnableDisableTriggerStatement.Triggers.Value1, bs, ctxt);
            else if (tsql_enable_disable_trigger_statementTSqlEnableDisableTriggerStatement.Triggers.Kind == 2)
               bs3 = TriggersPropMatcher.Matcher.MultiMatchCompound(tsql_enable_disable_trigger_statementTSqlEnableDisableTriggerStatement.Triggers.Value2, bs, ctxt);
            else 
               break;
         else 
            break;
         // For each Triggers result, all OnClause matches are yielded. The number of results is
         // the product of the match counts at the three levels.
         foreach (IMatchResult bs4 in bs3)
         {
            bs = bs4;
            foreach (IMatchResult bs5 in OnClausePropMatcher.MultiMatchCompound(tsql_enable_disable_trigger_statementTSqlEnableDisableTriggerStatement.OnClause, bs, ctxt))
            {
               bs = bs5;
               yield return bs;
            }
         }
      }
   }
}

/// <summary>
/// Writes three property sub-patterns joined by "&amp;". The Triggers part comes from the
/// ChoiceMatcher.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
{
   builder.Append("(");
   builder.Append("TSqlEnableDisableTriggerStatement _");
   builder.Append(": (");
   builder.Append("(");
   builder.Append("@`_.Actions` :");
   ActionsPropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append("&");
   builder.Append("(");
   builder.Append("@`_.Triggers` :");
   TriggersPropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append("&");
   builder.Append("(");
   builder.Append("@`_.OnClause` :");
   OnClausePropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append(")");
   builder.Append(")");
}
}/// <summary>
   /// Matcher for 'TSqlForActionTime'
   /// </summary>
public class TSqlForActionTimeMatcher : BaseTypeMatcher
{
/// <summary>
/// This node type has no checked properties, so the matcher needs no child matchers.
/// </summary>
public TSqlForActionTimeMatcher()
{
}

/// <summary>
/// Succeeds for any TSqlForActionTime regardless of its contents, and fails for every other node.
/// </summary>
public override IMatchResult Match(ICompound compound)
{
   IMatchResult r = MatchResult.Fail;
   if (compound is TSqlForActionTime tsql_for_action_time)
   {
      r = new MatchResult(true);
   }
   return r;
}

/// <summary>
/// Yields currBs once, unchanged, for a matching type, because there are no properties to bind. Any
/// other type yields nothing.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
   IMatchResult r = currBs;
   if (compound is TSqlForActionTime tsql_for_action_time)
   {
      yield return r;
   }
   else {yield break;}
}

/// <summary>
/// Writes "(TSqlForActionTime _)", a type test without a property list.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
{
   builder.Append("(");
   builder.Append("TSqlForActionTime _");
   builder.Append(")");
}
}/// <summary>
   /// Matcher for 'TSqlLogonTriggerClause'
   /// </summary>
public class TSqlLogonTriggerClauseMatcher : BaseTypeMatcher
{
public TSqlLogonTriggerClauseMatcher()
{
}

/// <summary>
/// Succeeds for any TSqlLogonTriggerClause and fails for every other node.
/// </summary>
public override IMatchResult Match(ICompound compound)
{
   IMatchResult r = MatchResult.Fail;
   if (compound is TSqlLogonTriggerClause tsql_logon_trigger_clause)
   {
      r = new MatchResult(true);
   }
   return r;
}

/// <summary>
/// A matching type passes currBs through as its single result.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
   IMatchResult r = currBs;
   if (compound is TSqlLogonTriggerClause tsql_logon_trigger_clause)
   {
      yield return r;
   }
   else {yield break;}
}

public override void GenerateMatchinePattern(StringBuilder builder)
{
   builder.Append("(");
   builder.Append("TSqlLogonTriggerClause _");
   builder.Append(")");
}
}/// <summary>
   /// Matcher for 'TSqlMultipleTriggerEvent'
   /// </summary>
public class TSqlMultipleTriggerEventMatcher : BaseTypeMatcher
{
   /// <summary>
   /// Matches the TriggerEvents list as a sequence of SqlTriggerEvent elements.
   /// </summary>
   private ISeqMatcher<SqlTriggerEvent> TriggerEventsPropMatcher;
public TSqlMultipleTriggerEventMatcher(ISeqMatcher<SqlTriggerEvent> TriggerEventsPropMatcher)
{
   this.TriggerEventsPropMatcher = TriggerEventsPropMatcher;
}

/// <summary>
/// The sequence matcher starts at position 0 of TriggerEvents, and its result decides the whole
/// match.
/// </summary>
public override IMatchResult Match(ICompound compound)
{
   IMatchResult r = MatchResult.Fail;
   if (compound is TSqlMultipleTriggerEvent tsql_multiple_trigger_eventTSqlMultipleTriggerEvent)
   {
      r = new MatchResult(true);
      IMatchResult m;
      m = TriggerEventsPropMatcher.Match(0, tsql_multiple_trigger_eventTSqlMultipleTriggerEvent.TriggerEvents);
      if (!m.Success)
         return m;
      r = r.Combine(m);
   }
   return r;
}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
   IMatchResult bs = currBs;
   if (compound is TSqlMultipleTriggerEvent tsql_multiple_trigger_eventTSqlMultipleTriggerEvent)
   {
      // Each way the sequence matcher can align the TriggerEvents list is yielded as a separate
      // result extending currBs.
      foreach (IMatchResult bs2 in TriggerEventsPropMatcher.MultiMatch(0, tsql_multiple_trigger_eventTSqlMultipleTriggerEvent.TriggerEvents, bs, ctxt))
      {
         bs = bs2;
         yield return bs;
      }
   }
}

public override void GenerateMatchinePattern(StringBuilder builder)
{
   builder.Append("(");
   builder.Append("TSqlMultipleTriggerEvent _");
   builder.Append(": (");
   builder.Append("(");
   builder.Append("@`_.TriggerEvents` :");
   TriggerEventsPropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append(")");
   builder.Append(")");
}
}/// <summary>
   /// Matcher for 'TSqlTriggerOnAllServerClause'
   /// </summary>
public class TSqlTriggerOnAllServerClauseMatcher : BaseTypeMatcher
{
public TSqlTriggerOnAllServerClauseMatcher()
{
}

/// <summary>
/// Succeeds for any TSqlTriggerOnAllServerClause and fails for every other node.
/// </summary>
public override IMatchResult Match(ICompound compound)
{
   IMatchResult r = MatchResult.Fail;
   if (compound is TSqlTriggerOnAllServerClause tsql_trigger_on_all_server_clause)
   {
      r = new MatchResult(true);
   }
   return r;
}

/// <summary>
/// A matching type yields currBs once, since there is nothing to bind.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
   IMatchResult r = currBs;
   if (compound is TSqlTriggerOnAllServerClause tsql_trigger_on_all_server_clause)
   {
      yield return r;
   }
   else {yield break;}
}

public override void GenerateMatchinePattern(StringBuilder builder)
{
   builder.Append("(");
   builder.Append("TSqlTriggerOnAllServerClause _");
   builder.Append(")");
}
}/// <summary>
   /// Matcher for 'TSqlTriggerOnDatabaseClause'
   /// </summary>
public class TSqlTriggerOnDatabaseClauseMatcher : BaseTypeMatcher
{
public TSqlTriggerOnDatabaseClauseMatcher()
{
}

/// <summary>
/// Succeeds for any TSqlTriggerOnDatabaseClause and fails for every other node.
/// </summary>
public override IMatchResult Match(ICompound compound)
{
   IMatchResult r = MatchResult.Fail;
   if (compound is TSqlTriggerOnDatabaseClause tsql_trigger_on_database_clause)
   {
      r = new MatchResult(true);
   }
   return r;
}

/// <summary>
/// A matching type yields currBs once, unchanged.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
   IMatchResult r = currBs;
   if (compound is TSqlTriggerOnDatabaseClause tsql_trigger_on_database_clause)
   {
      yield return r;
   }
   else {yield break;}
}

public override void GenerateMatchinePattern(StringBuilder builder)
{
   builder.Append("(");
   builder.Append("TSqlTriggerOnDatabaseClause _");
   builder.Append(")");
}
}/// <summary>
   /// Matcher for 'TSqlWithAppend'
   /// </summary>
public partial class TSqlWithAppendMatcher : BaseTypeMatcher
{
public TSqlWithAppendMatcher()
{
}

/// <summary>
/// Succeeds for any TSqlWithAppend and fails for every other node; no properties are examined.
/// </summary>
public override IMatchResult Match(ICompound compound)
{
   IMatchResult r = MatchResult.Fail;
   if (compound is TSqlWithAppend tsql_with_append)
   {
      r = new MatchResult(true);
   }
   return r;
}
}
}
