/*
 * Structural matchers for syntax tree nodes covering DROP VIEW statements, index-on-object
 * references, drop behavior, isolation levels, session transaction characteristics and transaction
 * modes. Each matcher first tests the node's runtime type, then checks the node's properties in a
 * fixed order through child matchers, one per property. Match returns one combined result and
 * stops at the first failing property. MultiMatchCompound passes a binding result from one
 * property's matcher to the next through nested loops, so every combination of child alternatives
 * is yielded lazily. GenerateMatchinePattern writes a text pattern that lists the same properties
 * in the same order, joined by &.
 */
#pragma warning disable
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Linq;

namespace Miberia.AnsiSql.AST.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    public partial class SqlDropViewStatementMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Checks IfExists, ViewNames and DropBehavior in that order and stops at the first failure.
      /// On failure it returns that child's own result rather than MatchResult.Fail, so the caller
      /// sees whatever the child reported. Each successful child result is folded into result with
      /// Combine, starting from a fresh success.
      /// </summary>
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
      {
        // A node of any other type fails at once with MatchResult.Fail, and no property matcher is
        // consulted.
        if (compound is SqlDropViewStatement)
        {
          SqlDropViewStatement aSqlDropViewStatement = (SqlDropViewStatement)compound;
          var result = new MatchResult(true);
          IMatchResult sons;
          // An optional property matches only when the node and the option matcher agree on
          // presence. If the value is present and the matcher is specified, the inner matcher
          // decides. If both are absent, the match trivially succeeds. If only one side is
          // present, it fails. For example, a statement without IfExists, checked against a
          // pattern that specifies IfExists, fails here before ViewNames is looked at.
          if (aSqlDropViewStatement.IfExists.HasValue && IfExistsPropMatcher.Specified
          ) { sons = IfExistsPropMatcher.Matcher.MatchCompound(aSqlDropViewStatement.IfExists.Value); }
          else if (!aSqlDropViewStatement.IfExists.HasValue && !IfExistsPropMatcher.Specified
          ) { sons = new MatchResult(true); }
          else { sons = MatchResult.Fail; }
          if (!sons.Success) return sons;
          else result = result.Combine(sons);
          // The view name list goes to a sequence matcher that starts at index 0; its result,
          // success or failure, is treated like any other property's result.
          sons = ViewNamesPropMatcher.Match(0, aSqlDropViewStatement.ViewNames
          );
          if (!sons.Success) return sons;
          else result = result.Combine(sons);
          // DropBehavior follows the same presence rule as IfExists, and a present value is
          // matched as a compound node.
          if (aSqlDropViewStatement.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified
          ) { sons = DropBehaviorPropMatcher.Matcher.MatchCompound(aSqlDropViewStatement.DropBehavior.Value); }
          else if (!aSqlDropViewStatement.DropBehavior.HasValue && !DropBehaviorPropMatcher.Specified
          ) { sons = new MatchResult(true); }
          else { sons = MatchResult.Fail; }
          if (!sons.Success) return sons;
          else result = result.Combine(sons);
          return result;
        }
        else return MatchResult.Fail;
      }

      /// <summary>
      /// Enumerates every way the node can match, starting from the bindings already in currBs.
      /// Each property's matcher receives the result produced for the previous property, so
      /// bindings build up from left to right. Example: IfExists gives two alternatives, each gives
      /// three ViewNames alternatives, and DropBehavior is absent on both sides; up to six results
      /// come out. A node of another type yields nothing.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult res = currBs;
        if (compound is SqlDropViewStatement)
        {
          SqlDropViewStatement aSqlDropViewStatement = (SqlDropViewStatement)compound;
          IEnumerable<IMatchResult> sons;
          // When neither side has IfExists, the incoming result passes through unchanged as a
          // one-element sequence, so the loops below still run once. A presence mismatch ends the
          // enumeration before anything is yielded.
          if (aSqlDropViewStatement.IfExists.HasValue && IfExistsPropMatcher.Specified
          ) { sons = IfExistsPropMatcher.Matcher.MultiMatchCompound(aSqlDropViewStatement.IfExists.Value, res, ctxt); }
          else if (!aSqlDropViewStatement.IfExists.HasValue && !IfExistsPropMatcher.Specified
          ) { sons = MatchResult.SingleElementSequence(res); }
          else yield break;
          foreach (var sons_res in sons)
          {
            // res is overwritten with each alternative before the list is matched, so the
            // ViewNames matcher extends this alternative's bindings rather than the original
            // currBs.
            res = sons_res;
            foreach (var sons_ViewNames in ViewNamesPropMatcher.MultiMatch(0, aSqlDropViewStatement.ViewNames, res, ctxt))
            {
              res = sons_ViewNames;
              IEnumerable<IMatchResult> sons_DropBehavior;
              // This presence check depends only on the node and the option matcher, not on res.
              // If it fails for one alternative, it fails for every alternative, so ending the
              // whole enumeration with yield break loses no result.
              if (aSqlDropViewStatement.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified
              ) { sons_DropBehavior = DropBehaviorPropMatcher.Matcher.MultiMatchCompound(aSqlDropViewStatement.DropBehavior.Value, res, ctxt); }
              else if (!aSqlDropViewStatement.DropBehavior.HasValue && !DropBehaviorPropMatcher.Specified
              ) { sons_DropBehavior = MatchResult.SingleElementSequence(res); }
              else yield break;
              foreach (var sons_DropBehavior_res in sons_DropBehavior)
              {
                res = sons_DropBehavior_res;
                // Results are produced only in this innermost loop. Later alternatives are
                // computed only if the caller keeps iterating.
                yield return res;
              }
            }
          }
        }
      }
      /// <summary>
      /// Binds the node to _ and tags each property as @`_.Name` :, in the same order Match checks
      /// them. The output has the form (SqlDropViewStatement _: ((@`_.IfExists`
      /// :A)&amp;(@`_.ViewNames` :B)&amp;(@`_.DropBehavior` :C))), where the property matchers
      /// write A, B and C.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("SqlDropViewStatement _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.IfExists` :");
        IfExistsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ViewNames` :");
        ViewNamesPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.DropBehavior` :");
        DropBehaviorPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches SqlIndexOnObject nodes: IndexName has no presence test, while On and ObjectName are
    /// optional and go through OptionMatcher. All three child matchers are supplied through the
    /// constructor.
    /// </summary>
    public class SqlIndexOnObjectMatcher : BaseTypeMatcher
    {
      private IMatcher IndexNamePropMatcher;
      private OptionMatcher OnPropMatcher;
      private OptionMatcher ObjectNamePropMatcher;
      /// <summary>
      /// Stores the child matchers as given. Their order here matches the order in which Match,
      /// MultiMatchCompound and the pattern use them.
      /// </summary>
      public SqlIndexOnObjectMatcher(IMatcher IndexNamePropMatcher, OptionMatcher OnPropMatcher, OptionMatcher ObjectNamePropMatcher)
      {
        this.IndexNamePropMatcher = IndexNamePropMatcher;
        this.OnPropMatcher = OnPropMatcher;
        this.ObjectNamePropMatcher = ObjectNamePropMatcher;
      }
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
      {
        if (compound is SqlIndexOnObject)
        {
          SqlIndexOnObject aSqlIndexOnObject = (SqlIndexOnObject)compound;
          var result = new MatchResult(true);
          IMatchResult sons;
          // IndexName is passed straight to its matcher as a compound, with no presence test, and
          // a failure here skips both optional properties.
          sons = IndexNamePropMatcher.MatchCompound(aSqlIndexOnObject.IndexName
          );
          if (!sons.Success) return sons;
          else result = result.Combine(sons);
          // On is matched with MatchAtom rather than MatchCompound, unlike the other two
          // properties. The presence rule is the same as for the optional properties of the DROP
          // VIEW matcher.
          if (aSqlIndexOnObject.On.HasValue && OnPropMatcher.Specified
          ) { sons = OnPropMatcher.Matcher.MatchAtom(aSqlIndexOnObject.On.Value); }
          else if (!aSqlIndexOnObject.On.HasValue && !OnPropMatcher.Specified
          ) { sons = new MatchResult(true); }
          else { sons = MatchResult.Fail; }
          if (!sons.Success) return sons;
          else result = result.Combine(sons);
          // ObjectName is optional and compound. A mismatch in presence returns Fail after
          // IndexName and On have already succeeded.
          if (aSqlIndexOnObject.ObjectName.HasValue && ObjectNamePropMatcher.Specified
          ) { sons = ObjectNamePropMatcher.Matcher.MatchCompound(aSqlIndexOnObject.ObjectName.Value); }
          else if (!aSqlIndexOnObject.ObjectName.HasValue && !ObjectNamePropMatcher.Specified
          ) { sons = new MatchResult(true); }
          else { sons = MatchResult.Fail; }
          if (!sons.Success) return sons;
          else result = result.Combine(sons);
          return result;
        }
        else return MatchResult.Fail;
      }

      /// <summary>
      /// Passes bindings from IndexName into On and then into ObjectName, yielding each full
      /// combination from the innermost loop.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult res = currBs;
        if (compound is SqlIndexOnObject)
        {
          SqlIndexOnObject aSqlIndexOnObject = (SqlIndexOnObject)compound;
          foreach (var sons_res in IndexNamePropMatcher.MultiMatchCompound(aSqlIndexOnObject.IndexName, res, ctxt))
          {
            res = sons_res;
            IEnumerable<IMatchResult> sons_On;
            // On a presence mismatch for On, break leaves the outer loop, and no code follows it,
            // so the enumeration simply ends. The check does not depend on res, so it fails on the
            // first IndexName alternative, before anything has been yielded.
            if (aSqlIndexOnObject.On.HasValue && OnPropMatcher.Specified
            ) { sons_On = OnPropMatcher.Matcher.MultiMatchAtom(aSqlIndexOnObject.On.Value, res, ctxt); }
            else if (!aSqlIndexOnObject.On.HasValue && !OnPropMatcher.Specified
            ) { sons_On = MatchResult.SingleElementSequence(res); }
            else break;
            foreach (var sons_On_res in sons_On)
            {
              // res now holds the bindings after On, which ObjectName's matcher extends.
              res = sons_On_res;
              IEnumerable<IMatchResult> sons_ObjectName;
              if (aSqlIndexOnObject.ObjectName.HasValue && ObjectNamePropMatcher.Specified
              ) { sons_ObjectName = ObjectNamePropMatcher.Matcher.MultiMatchCompound(aSqlIndexOnObject.ObjectName.Value, res, ctxt); }
              else if (!aSqlIndexOnObject.ObjectName.HasValue && !ObjectNamePropMatcher.Specified
              ) { sons_ObjectName = MatchResult.SingleElementSequence(res); }
              else yield break;
              foreach (var sons_ObjectName_res in sons_ObjectName)
              {
                res = sons_ObjectName_res;
                yield return res;
              }
            }
          }
        }
      }
      /// <summary>
      /// Same layout as the DROP VIEW pattern, with IndexName, On and ObjectName joined by &amp; in
      /// that order.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("SqlIndexOnObject _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.IndexName` :");
        IndexNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.On` :");
        OnPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ObjectName` :");
        ObjectNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches by type alone, because no property of the node is examined. Match returns a fresh
    /// success, and MultiMatchCompound yields the incoming result once without adding bindings.
    /// </summary>
    public class SqlRestrictDropBehaviorMatcher : BaseTypeMatcher
    {
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
      {
        if (compound is SqlRestrictDropBehavior)
        {
          SqlRestrictDropBehavior aSqlRestrictDropBehavior = (SqlRestrictDropBehavior)compound;
          var result = new MatchResult(true);
          return result;
        }
        else return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult res = currBs;
        if (compound is SqlRestrictDropBehavior)
        {
          SqlRestrictDropBehavior aSqlRestrictDropBehavior = (SqlRestrictDropBehavior)compound;
          // Exactly one result, unchanged currBs, so a parent's nested loop continues with the
          // bindings it already had.
          yield return res;
        }
        else yield break;
      }
      /// <summary>
      /// A leaf pattern is just the type bound to _, with no property section.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("SqlRestrictDropBehavior _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Type-only matcher built like the restrict drop behavior matcher: success for a matching
    /// type, Fail otherwise.
    /// </summary>
    public class SqlIsolationLevelReadCommittedMatcher : BaseTypeMatcher
    {
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
      {
        if (compound is SqlIsolationLevelReadCommitted)
        {
          SqlIsolationLevelReadCommitted aSqlIsolationLevelReadCommitted = (SqlIsolationLevelReadCommitted)compound;
          var result = new MatchResult(true);
          return result;
        }
        else return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult res = currBs;
        if (compound is SqlIsolationLevelReadCommitted)
        {
          SqlIsolationLevelReadCommitted aSqlIsolationLevelReadCommitted = (SqlIsolationLevelReadCommitted)compound;
          // Yields currBs unchanged once; a node of another type yields nothing.
          yield return res;
        }
        else yield break;
      }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("SqlIsolationLevelReadCommitted _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Type-only matcher: any SqlIsolationLevelReadUncommitted node matches, with no properties
    /// compared.
    /// </summary>
    public class SqlIsolationLevelReadUncommittedMatcher : BaseTypeMatcher
    {
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
      {
        if (compound is SqlIsolationLevelReadUncommitted)
        {
          SqlIsolationLevelReadUncommitted aSqlIsolationLevelReadUncommitted = (SqlIsolationLevelReadUncommitted)compound;
          var result = new MatchResult(true);
          return result;
        }
        else return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult res = currBs;
        if (compound is SqlIsolationLevelReadUncommitted)
        {
          SqlIsolationLevelReadUncommitted aSqlIsolationLevelReadUncommitted = (SqlIsolationLevelReadUncommitted)compound;
          // One unchanged result for a matching type, an empty sequence otherwise.
          yield return res;
        }
        else yield break;
      }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("SqlIsolationLevelReadUncommitted _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Type-only matcher for SqlIsolationLevelRepeatableRead, following the same success, Fail and
    /// single-yield pattern as the other leaves.
    /// </summary>
    public class SqlIsolationLevelRepeatableReadMatcher : BaseTypeMatcher
    {
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
      {
        if (compound is SqlIsolationLevelRepeatableRead)
        {
          SqlIsolationLevelRepeatableRead aSqlIsolationLevelRepeatableRead = (SqlIsolationLevelRepeatableRead)compound;
          var result = new MatchResult(true);
          return result;
        }
        else return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult res = currBs;
        if (compound is SqlIsolationLevelRepeatableRead)
        {
          SqlIsolationLevelRepeatableRead aSqlIsolationLevelRepeatableRead = (SqlIsolationLevelRepeatableRead)compound;
          yield return res;
        }
        else yield break;
      }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("SqlIsolationLevelRepeatableRead _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Type-only matcher for SqlIsolationLevelSerializable; the pattern it writes has no property
    /// section.
    /// </summary>
    public class SqlIsolationLevelSerializableMatcher : BaseTypeMatcher
    {
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
      {
        if (compound is SqlIsolationLevelSerializable)
        {
          SqlIsolationLevelSerializable aSqlIsolationLevelSerializable = (SqlIsolationLevelSerializable)compound;
          var result = new MatchResult(true);
          return result;
        }
        else return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult res = currBs;
        if (compound is SqlIsolationLevelSerializable)
        {
          SqlIsolationLevelSerializable aSqlIsolationLevelSerializable = (SqlIsolationLevelSerializable)compound;
          yield return res;
        }
        else yield break;
      }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("SqlIsolationLevelSerializable _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches SqlSessionTransactionCharacteristics by running its TransactionModes list through a
    /// sequence matcher typed for SqlTransactionMode elements.
    /// </summary>
    public class SqlSessionTransactionCharacteristicsMatcher : BaseTypeMatcher
    {
      private ISeqMatcher<SqlTransactionMode> TransactionModesPropMatcher;
      public SqlSessionTransactionCharacteristicsMatcher(ISeqMatcher<SqlTransactionMode> TransactionModesPropMatcher)
      {
        this.TransactionModesPropMatcher = TransactionModesPropMatcher;
      }
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
      {
        if (compound is SqlSessionTransactionCharacteristics)
        {
          SqlSessionTransactionCharacteristics aSqlSessionTransactionCharacteristics = (SqlSessionTransactionCharacteristics)compound;
          var result = new MatchResult(true);
          IMatchResult sons;
          // The list is matched from index 0, and a failing sequence result is returned as is
          // instead of MatchResult.Fail.
          sons = TransactionModesPropMatcher.Match(0, aSqlSessionTransactionCharacteristics.TransactionModes
          );
          if (!sons.Success) return sons;
          else result = result.Combine(sons);
          return result;
        }
        else return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult res = currBs;
        if (compound is SqlSessionTransactionCharacteristics)
        {
          SqlSessionTransactionCharacteristics aSqlSessionTransactionCharacteristics = (SqlSessionTransactionCharacteristics)compound;
          // The list is the only property, so each alternative from the sequence matcher is
          // yielded directly as a complete result.
          foreach (var sons_TransactionModes in TransactionModesPropMatcher.MultiMatch(0, aSqlSessionTransactionCharacteristics.TransactionModes, res, ctxt))
          {
            res = sons_TransactionModes;
            yield return res;
          }
        }
      }
      /// <summary>
      /// The pattern has a single tagged property, so no &amp; separator is written.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("SqlSessionTransactionCharacteristics _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.TransactionModes` :");
        TransactionModesPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Type-only matcher for SqlSetSession; it succeeds for that type and adds no bindings.
    /// </summary>
    public class SqlSetSessionMatcher : BaseTypeMatcher
    {
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
      {
        if (compound is SqlSetSession)
        {
          SqlSetSession aSqlSetSession = (SqlSetSession)compound;
          var result = new MatchResult(true);
          return result;
        }
        else return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult res = currBs;
        if (compound is SqlSetSession)
        {
          SqlSetSession aSqlSetSession = (SqlSetSession)compound;
          yield return res;
        }
        else yield break;
      }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("SqlSetSession _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches SqlSetSessionCharacteristics: first the SetSession child through an IMatcher, then
    /// the SessionCharacteristics list through a sequence matcher for SqlSessionCharacteristic
    /// elements.
    /// </summary>
    public class SqlSetSessionCharacteristicsMatcher : BaseTypeMatcher
    {
      private IMatcher SetSessionPropMatcher;
      private ISeqMatcher<SqlSessionCharacteristic> SessionCharacteristicsPropMatcher;
      public SqlSetSessionCharacteristicsMatcher(IMatcher SetSessionPropMatcher, ISeqMatcher<SqlSessionCharacteristic> SessionCharacteristicsPropMatcher)
      {
        this.SetSessionPropMatcher = SetSessionPropMatcher;
        this.SessionCharacteristicsPropMatcher = SessionCharacteristicsPropMatcher;
      }
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
      {
        if (compound is SqlSetSessionCharacteristics)
        {
          SqlSetSessionCharacteristics aSqlSetSessionCharacteristics = (SqlSetSessionCharacteristics)compound;
          var result = new MatchResult(true);
          IMatchResult sons;
          // SetSession is checked first, so a failure there returns before the characteristics
          // list is examined.
          sons = SetSessionPropMatcher.MatchCompound(aSqlSetSessionCharacteristics.SetSession
          );
          if (!sons.Success) return sons;
          else result = result.Combine(sons);
          // The characteristics list is matched from index 0, and its success is combined after
          // SetSession's.
          sons = SessionCharacteristicsPropMatcher.Match(0, aSqlSetSessionCharacteristics.SessionCharacteristics
          );
          if (!sons.Success) return sons;
          else result = result.Combine(sons);
          return result;
        }
        else return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult res = currBs;
        if (compound is SqlSetSessionCharacteristics)
        {
          SqlSetSessionCharacteristics aSqlSetSessionCharacteristics = (SqlSetSessionCharacteristics)compound;
          // Each SetSession alternative seeds the list matching. With two SetSession alternatives
          // and three list alternatives each, up to six results are yielded.
          foreach (var sons_res in SetSessionPropMatcher.MultiMatchCompound(aSqlSetSessionCharacteristics.SetSession, res, ctxt))
          {
            res = sons_res;
            foreach (var sons_SessionCharacteristics in SessionCharacteristicsPropMatcher.MultiMatch(0, aSqlSetSessionCharacteristics.SessionCharacteristics, res, ctxt))
            {
              res = sons_SessionCharacteristics;
              yield return res;
            }
          }
        }
      }
      /// <summary>
      /// Writes SetSession and SessionCharacteristics as two tagged sections joined by &amp;, in
      /// the same order as Match.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("SqlSetSessionCharacteristics _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.SetSession` :");
        SetSessionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.SessionCharacteristics` :");
        SessionCharacteristicsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Type-only matcher for SqlTransactionModeAccessReadOnly: success for that type, Fail for
    /// anything else.
    /// </summary>
    public class SqlTransactionModeAccessReadOnlyMatcher : BaseTypeMatcher
    {
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
      {
        if (compound is SqlTransactionModeAccessReadOnly)
        {
          SqlTransactionModeAccessReadOnly aSqlTransactionModeAccessReadOnly = (SqlTransactionModeAccessReadOnly)compound;
          var result = new MatchResult(true);
          return result;
        }
        else return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult res = currBs;
        if (compound is SqlTransactionModeAccessReadOnly)
        {
          SqlTransactionModeAccessReadOnly aSqlTransactionModeAccessReadOnly = (SqlTransactionModeAccessReadOnly)compound;
          // Yields the incoming bindings once for a matching node and nothing otherwise.
          yield return res;
        }
        else yield break;
      }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("SqlTransactionModeAccessReadOnly _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Type-only matcher for SqlTransactionModeAccessReadWrite, shaped the same as the read-only
    /// one.
    /// </summary>
    public class SqlTransactionModeAccessReadWriteMatcher : BaseTypeMatcher
    {
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
      {
        if (compound is SqlTransactionModeAccessReadWrite)
        {
          SqlTransactionModeAccessReadWrite aSqlTransactionModeAccessReadWrite = (SqlTransactionModeAccessReadWrite)compound;
          var result = new MatchResult(true);
          return result;
        }
        else return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult res = currBs;
        if (compound is SqlTransactionModeAccessReadWrite)
        {
          SqlTransactionModeAccessReadWrite aSqlTransactionModeAccessReadWrite = (SqlTransactionModeAccessReadWrite)compound;
          yield return res;
        }
        else yield break;
      }
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("SqlTransactionModeAccessReadWrite _");
        builder.Append(")");
      }
    }

    public partial class SqlTransactionModeDiagnosticsSizeMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Matcher for the node's single SimpleValueSpecification property, which is matched as a
      /// compound with no presence test.
      /// </summary>
      private IMatcher SimpleValueSpecificationPropMatcher;
      public SqlTransactionModeDiagnosticsSizeMatcher(IMatcher SimpleValueSpecificationPropMatcher)
      {
        this.SimpleValueSpecificationPropMatcher = SimpleValueSpecificationPropMatcher;
      }
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
      {
        if (compound is SqlTransactionModeDiagnosticsSize)
        {
          SqlTransactionModeDiagnosticsSize aSqlTransactionModeDiagnosticsSize = (SqlTransactionModeDiagnosticsSize)compound;
          var result = new MatchResult(true);
          IMatchResult sons;
          // A failing child result is returned directly. Otherwise it is combined into the fresh
          // success.
          sons = SimpleValueSpecificationPropMatcher.MatchCompound(aSqlTransactionModeDiagnosticsSize.SimpleValueSpecification
          );
          if (!sons.Success) return sons;
          else result = result.Combine(sons);
          return result;
        }
        else return MatchResult.Fail;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult res = currBs;
        if (compound is SqlTransactionModeDiagnosticsSize)
        {
          SqlTransactionModeDiagnosticsSize aSqlTransactionModeDiagnosticsSize = (SqlTransactionModeDiagnosticsSize)compound;
          // Each alternative from the value matcher is yielded as a complete result, since no
          // other property follows.
          foreach (var sons_res in SimpleValueSpecificationPropMatcher.MultiMatchCompound(aSqlTransactionModeDiagnosticsSize.SimpleValueSpecification, res, ctxt))
          {
            res = sons_res;
            yield return res;
          }
        }
      }
    }
  }
}
