/*
 * Holds type matchers that accept a node only if it is of one given AST type, and then check that
 * node's properties in a fixed order against sub-matchers given to the constructor. Optional
 * properties go through an OptionMatcher, whose Specified flag must agree with whether the node's
 * value is present. List properties go through an ISeqMatcher. Match returns one combined result
 * and stops at the first property that fails. MultiMatchCompound uses nested loops to list every
 * combination of sub-results, passing each partial result on to the next property's matcher.
 * GenerateMatchinePattern writes the same property structure out as pattern text, with each
 * sub-matcher appending its own part.
 */
namespace Miberia.Transact.Sql.Ast.AMG
{
  using Miberia.AnsiSql.AST;
  using System;
  using System.Collections.Generic;
  using System.Text;
  using Zenletia.Common.Tools.Matching;
  using Zenletia.Common.AST;

  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    public partial class TSqlRoutineBodyMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Stores the six sub-matchers, one per node property, in the same order that Match,
      /// MultiMatchCompound and GenerateMatchinePattern visit those properties.
      /// </summary>
      public TSqlRoutineBodyMatcher(OptionMatcher AasPropMatcher, OptionMatcher BeginPropMatcher, OptionMatcher ExternalNamePropMatcher, OptionMatcher AtomicBlockPropMatcher, ISeqMatcher<ISqlStatement> StatementsPropMatcher, OptionMatcher End_PropMatcher)
      {
        this.AasPropMatcher = AasPropMatcher;
        this.BeginPropMatcher = BeginPropMatcher;
        this.ExternalNamePropMatcher = ExternalNamePropMatcher;
        this.AtomicBlockPropMatcher = AtomicBlockPropMatcher;
        this.StatementsPropMatcher = StatementsPropMatcher;
        this.End_PropMatcher = End_PropMatcher;
      }
      /// <summary>
      /// Returns Fail for any compound that is not a TSqlRoutineBody. Otherwise it starts from a
      /// successful result and checks Aas, Begin, ExternalName, AtomicBlock, Statements and End_ in
      /// turn. Once one of them fails, no later property is examined.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TSqlRoutineBody node)
        {
          IMatchResult _result = new MatchResult(true);
          { // Matching Aas
            IMatchResult submatch;
            // An optional property passes only when its presence agrees with its matcher. A
            // present value needs a specified matcher and is then matched as an atom; an absent
            // value needs an unspecified matcher. For example, Aas absent while
            // AasPropMatcher.Specified is true gives Fail, and so does a null Aas.
            if (node.Aas is { HasValue: true } && AasPropMatcher.Specified)
              submatch = AasPropMatcher.Matcher.MatchAtom(node.Aas.Value);
            else if (node.Aas is { HasValue: false } && !AasPropMatcher.Specified)
              submatch = new MatchResult(true);
            else submatch = MatchResult.Fail;
            // The failing submatch itself is returned, not MatchResult.Fail, so the caller gets
            // whatever that sub-matcher reported.
            if (!submatch.Success) return submatch;
            // Each passing submatch is folded into the running result through Combine, so the
            // value returned at the end includes every property's contribution.
            _result = _result.Combine(submatch);
          }
          { // Matching Begin
            IMatchResult submatch;
            if (node.Begin is { HasValue: true } && BeginPropMatcher.Specified)
              submatch = BeginPropMatcher.Matcher.MatchAtom(node.Begin.Value);
            else if (node.Begin is { HasValue: false } && !BeginPropMatcher.Specified)
              submatch = new MatchResult(true);
            else submatch = MatchResult.Fail;
            if (!submatch.Success) return submatch;
            _result = _result.Combine(submatch);
          }
          { // Matching ExternalName
            IMatchResult submatch;
            // ExternalName holds a compound, so it uses MatchCompound instead of MatchAtom. The
            // presence rule is the same as for Aas.
            if (node.ExternalName is { HasValue: true } && ExternalNamePropMatcher.Specified)
              submatch = ExternalNamePropMatcher.Matcher.MatchCompound(node.ExternalName.Value);
            else if (node.ExternalName is { HasValue: false } && !ExternalNamePropMatcher.Specified)
              submatch = new MatchResult(true);
            else submatch = MatchResult.Fail;
            if (!submatch.Success) return submatch;
            _result = _result.Combine(submatch);
          }
          { // Matching AtomicBlock
            IMatchResult submatch;
            // AtomicBlock is also a compound and follows the same presence rule.
            if (node.AtomicBlock is { HasValue: true } && AtomicBlockPropMatcher.Specified)
              submatch = AtomicBlockPropMatcher.Matcher.MatchCompound(node.AtomicBlock.Value);
            else if (node.AtomicBlock is { HasValue: false } && !AtomicBlockPropMatcher.Specified)
              submatch = new MatchResult(true);
            else submatch = MatchResult.Fail;
            if (!submatch.Success) return submatch;
            _result = _result.Combine(submatch);
          }
          { // Matching Statements
            // Statements is a list and has no presence check. The sequence matcher alone decides
            // whether the list, including an empty one, is accepted.
            var submatch = StatementsPropMatcher.Match(0, node.Statements);
            if (!submatch.Success) return submatch;
            _result = _result.Combine(submatch);
          }
          { // Matching End_
            IMatchResult submatch;
            if (node.End_ is { HasValue: true } && End_PropMatcher.Specified)
              submatch = End_PropMatcher.Matcher.MatchAtom(node.End_.Value);
            else if (node.End_ is { HasValue: false } && !End_PropMatcher.Specified)
              submatch = new MatchResult(true);
            else submatch = MatchResult.Fail;
            if (!submatch.Success) return submatch;
            _result = _result.Combine(submatch);
          }
          return _result;
        }
        else return MatchResult.Fail;
      }
      /// <summary>
      /// A lazy generator that yields one result for each way all six properties can match
      /// together; a compound that is not a TSqlRoutineBody yields nothing. currBs seeds the chain,
      /// and each property's matcher is given the result produced by the property before it. For
      /// example, two Aas alternatives with one alternative for every later property yield two
      /// results.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult bs = currBs;
        if (compound is TSqlRoutineBody node)
        {
          // Matching Aas
          IEnumerable<IMatchResult> successfulAasMatch;
          if (node.Aas is { HasValue: true } && AasPropMatcher.Specified)
            successfulAasMatch = AasPropMatcher.Matcher.MultiMatchAtom(node.Aas.Value, bs, ctxt);
          else if (node.Aas is { HasValue: false } && !AasPropMatcher.Specified)
            successfulAasMatch = MatchResult.SingleElementSequence(bs);
          else yield break;
          foreach (var mAas in successfulAasMatch)
          { // Matching Begin
            IEnumerable<IMatchResult> successfulBeginMatch;
            // bs is set again from the current outer alternative on every pass. This keeps a value
            // written by the deeper loops on an earlier pass from reaching this property's
            // matcher.
            bs = mAas;
            if (node.Begin is { HasValue: true } && BeginPropMatcher.Specified)
              successfulBeginMatch = BeginPropMatcher.Matcher.MultiMatchAtom(node.Begin.Value, bs, ctxt);
            else if (node.Begin is { HasValue: false } && !BeginPropMatcher.Specified)
              successfulBeginMatch = MatchResult.SingleElementSequence(bs);
            else break;
            foreach (var mBegin in successfulBeginMatch)
            { // Matching ExternalName
              IEnumerable<IMatchResult> successfulExternalNameMatch;
              bs = mBegin;
              // ExternalName alternatives come from the compound form of the multi-match, seeded
              // with the chosen Begin alternative.
              if (node.ExternalName is { HasValue: true } && ExternalNamePropMatcher.Specified)
                successfulExternalNameMatch = ExternalNamePropMatcher.Matcher.MultiMatchCompound(node.ExternalName.Value, bs, ctxt);
              else if (node.ExternalName is { HasValue: false } && !ExternalNamePropMatcher.Specified)
                successfulExternalNameMatch = MatchResult.SingleElementSequence(bs);
              else yield break;
              foreach (var mExternalName in successfulExternalNameMatch)
              { // Matching AtomicBlock
                IEnumerable<IMatchResult> successfulAtomicBlockMatch;
                bs = mExternalName;
                if (node.AtomicBlock is { HasValue: true } && AtomicBlockPropMatcher.Specified)
                  successfulAtomicBlockMatch = AtomicBlockPropMatcher.Matcher.MultiMatchCompound(node.AtomicBlock.Value, bs, ctxt);
                else if (node.AtomicBlock is { HasValue: false } && !AtomicBlockPropMatcher.Specified)
                  successfulAtomicBlockMatch = MatchResult.SingleElementSequence(bs);
                else yield break;
                foreach (var mAtomicBlock in successfulAtomicBlockMatch)
                { // Matching Statements
                  bs = mAtomicBlock;
                  // Statements alternatives come straight from the sequence matcher, with no
                  // presence check, seeded with the chosen AtomicBlock alternative.
                  foreach (var mStatements in StatementsPropMatcher.MultiMatch(0, node.Statements, bs, ctxt))
                  { // Matching End_
                    IEnumerable<IMatchResult> successfulEnd_Match;
                    bs = mStatements;
                    if (node.End_ is { HasValue: true } && End_PropMatcher.Specified)
                      successfulEnd_Match = End_PropMatcher.Matcher.MultiMatchAtom(node.End_.Value, bs, ctxt);
                    else if (node.End_ is { HasValue: false } && !End_PropMatcher.Specified)
                      successfulEnd_Match = MatchResult.SingleElementSequence(bs);
                    else yield break;
                    // Results are yielded only at this innermost level, so each one has passed
                    // through all six property matchers in order.
                    foreach (var mEnd_ in successfulEnd_Match)
                    {
                      bs = mEnd_;
                      yield return bs;
                    }
                  }
                }
              }
            }
          }
        }
      }
      /// <summary>
      /// Appends text of the form (TSqlRoutineBody _: ((@`_.Aas` :A)&amp;(@`_.Begin`
      /// :B)&amp;…&amp;(@`_.End_` :E))). Each letter stands for the text its sub-matcher appends,
      /// and there is one &amp;-joined group per property, in the same order as Match.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlRoutineBody _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Aas` :");
        AasPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Begin` :");
        BeginPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ExternalName` :");
        ExternalNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.AtomicBlock` :");
        AtomicBlockPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Statements` :");
        StatementsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.End_` :");
        End_PropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        // These two closing parentheses balance the opening ones written by the first append and
        // by the ": (" append.
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches a TSqlSaveTransaction by an optional Transaction atom and an optional
    /// TransactionName compound, using the same presence rule as the routine-body matcher.
    /// </summary>
    public class TSqlSaveTransactionMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Each OptionMatcher pairs a Specified flag with the Matcher that is used when the node's
      /// value is present.
      /// </summary>
      private OptionMatcher TransactionPropMatcher;
      private OptionMatcher TransactionNamePropMatcher;
      public TSqlSaveTransactionMatcher(OptionMatcher TransactionPropMatcher, OptionMatcher TransactionNamePropMatcher)
      {
        this.TransactionPropMatcher = TransactionPropMatcher;
        this.TransactionNamePropMatcher = TransactionNamePropMatcher;
      }
      /// <summary>
      /// Fails for any other node type. Transaction is checked first, and if it fails, the method
      /// returns before TransactionName is looked at.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TSqlSaveTransaction node)
        {
          IMatchResult _result = new MatchResult(true);
          { // Matching Transaction
            IMatchResult submatch;
            if (node.Transaction is { HasValue: true } && TransactionPropMatcher.Specified)
              submatch = TransactionPropMatcher.Matcher.MatchAtom(node.Transaction.Value);
            else if (node.Transaction is { HasValue: false } && !TransactionPropMatcher.Specified)
              submatch = new MatchResult(true);
            else submatch = MatchResult.Fail;
            if (!submatch.Success) return submatch;
            _result = _result.Combine(submatch);
          }
          { // Matching TransactionName
            IMatchResult submatch;
            // TransactionName goes through MatchCompound. For example, a node with no
            // TransactionName passes only if TransactionNamePropMatcher.Specified is false.
            if (node.TransactionName is { HasValue: true } && TransactionNamePropMatcher.Specified)
              submatch = TransactionNamePropMatcher.Matcher.MatchCompound(node.TransactionName.Value);
            else if (node.TransactionName is { HasValue: false } && !TransactionNamePropMatcher.Specified)
              submatch = new MatchResult(true);
            else submatch = MatchResult.Fail;
            if (!submatch.Success) return submatch;
            _result = _result.Combine(submatch);
          }
          return _result;
        }
        else return MatchResult.Fail;
      }
      /// <summary>
      /// Yields one result for each pair of Transaction and TransactionName alternatives, with the
      /// TransactionName matcher seeded by the chosen Transaction alternative. If both are absent
      /// and unspecified, the single alternative built from currBs is what gets yielded.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult bs = currBs;
        if (compound is TSqlSaveTransaction node)
        {
          IEnumerable<IMatchResult> successfulTransactionMatch;
          if (node.Transaction is { HasValue: true } && TransactionPropMatcher.Specified)
            successfulTransactionMatch = TransactionPropMatcher.Matcher.MultiMatchAtom(node.Transaction.Value, bs, ctxt);
          else if (node.Transaction is { HasValue: false } && !TransactionPropMatcher.Specified)
            successfulTransactionMatch = MatchResult.SingleElementSequence(bs);
          else yield break;
          foreach (var mTransaction in successfulTransactionMatch)
          {
            IEnumerable<IMatchResult> successfulTransactionNameMatch;
            // Resetting bs from the loop variable keeps each Transaction alternative separate from
            // what earlier passes wrote.
            bs = mTransaction;
            if (node.TransactionName is { HasValue: true } && TransactionNamePropMatcher.Specified)
              successfulTransactionNameMatch = TransactionNamePropMatcher.Matcher.MultiMatchCompound(node.TransactionName.Value, bs, ctxt);
            else if (node.TransactionName is { HasValue: false } && !TransactionNamePropMatcher.Specified)
              successfulTransactionNameMatch = MatchResult.SingleElementSequence(bs);
            else break;
            foreach (var mTransactionName in successfulTransactionNameMatch)
            {
              bs = mTransactionName;
              yield return bs;
            }
          }
        }
      }
      /// <summary>
      /// For the sub-matcher texts T and N, this writes (TSqlSaveTransaction _: ((@`_.Transaction`
      /// :T)&amp;(@`_.TransactionName` :N))).
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlSaveTransaction _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Transaction` :");
        TransactionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.TransactionName` :");
        TransactionNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// All three properties of the node are lists, so this matcher has no presence checks; each
    /// list is judged only by its sequence matcher.
    /// </summary>
    public class TSqlSelectBodyMatcher : BaseTypeMatcher
    {
      private ISeqMatcher<ISqlSelectBodyStartOption> StartOptionsPropMatcher;
      private ISeqMatcher<SqlExpr> ColumnsPropMatcher;
      private ISeqMatcher<SqlSelectBodyClause> SelectBodyClausesPropMatcher;
      public TSqlSelectBodyMatcher(ISeqMatcher<ISqlSelectBodyStartOption> StartOptionsPropMatcher, ISeqMatcher<SqlExpr> ColumnsPropMatcher, ISeqMatcher<SqlSelectBodyClause> SelectBodyClausesPropMatcher)
      {
        this.StartOptionsPropMatcher = StartOptionsPropMatcher;
        this.ColumnsPropMatcher = ColumnsPropMatcher;
        this.SelectBodyClausesPropMatcher = SelectBodyClausesPropMatcher;
      }
      /// <summary>
      /// Checks StartOptions, Columns and SelectBodyClauses in that order, and returns the first
      /// failing submatch as soon as there is one.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TSqlSelectBody node)
        {
          IMatchResult _result = new MatchResult(true);
          { // Matching StartOptions
            // An empty StartOptions list is still handed to the sequence matcher, which decides
            // whether an empty list is accepted.
            var submatch = StartOptionsPropMatcher.Match(0, node.StartOptions);
            if (!submatch.Success) return submatch;
            _result = _result.Combine(submatch);
          }
          { // Matching Columns
            var submatch = ColumnsPropMatcher.Match(0, node.Columns);
            if (!submatch.Success) return submatch;
            _result = _result.Combine(submatch);
          }
          { // Matching SelectBodyClauses
            var submatch = SelectBodyClausesPropMatcher.Match(0, node.SelectBodyClauses);
            if (!submatch.Success) return submatch;
            _result = _result.Combine(submatch);
          }
          return _result;
        }
        else return MatchResult.Fail;
      }
      /// <summary>
      /// The three nested loops produce the cross product of alternatives. For example, 2
      /// StartOptions alternatives, 3 Columns alternatives each and 1 clause alternative each give
      /// 6 results. The inner matchers run again for every outer alternative, because each run is
      /// seeded with that alternative.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult bs = currBs;
        if (compound is TSqlSelectBody node)
        {
          foreach (var mStartOptions in StartOptionsPropMatcher.MultiMatch(0, node.StartOptions, bs, ctxt))
          {
            // bs is overwritten before the Columns matcher starts, so that matcher is seeded with
            // this StartOptions alternative and not with currBs.
            bs = mStartOptions;
            foreach (var mColumns in ColumnsPropMatcher.MultiMatch(0, node.Columns, bs, ctxt))
            {
              bs = mColumns;
              // The clause matcher is seeded with the chosen Columns alternative, so every result
              // yielded includes all three lists.
              foreach (var mSelectBodyClauses in SelectBodyClausesPropMatcher.MultiMatch(0, node.SelectBodyClauses, bs, ctxt))
              {
                bs = mSelectBodyClauses;
                yield return bs;
              }
            }
          }
        }
      }
      /// <summary>
      /// For the sub-matcher texts S, C and K, this writes (TSqlSelectBody _: ((@`_.StartOptions`
      /// :S)&amp;(@`_.Columns` :C)&amp;(@`_.SelectBodyClauses` :K))).
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TSqlSelectBody _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.StartOptions` :");
        StartOptionsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Columns` :");
        ColumnsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.SelectBodyClauses` :");
        SelectBodyClausesPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    public partial class TSqlSendStatementMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Lpar, Rpar, Message and Type are optional atoms, Name and Expression are optional
      /// compounds, and Arguments is the only list; the matcher kind for each property follows from
      /// this.
      /// </summary>
      private OptionMatcher LparPropMatcher;
      private ISeqMatcher<SqlExpr> ArgumentsPropMatcher;
      private OptionMatcher RparPropMatcher;
      private OptionMatcher MessagePropMatcher;
      private OptionMatcher TypePropMatcher;
      private OptionMatcher NamePropMatcher;
      private OptionMatcher ExpressionPropMatcher;
      /// <summary>
      /// Stores the seven sub-matchers in the order that Match visits the properties.
      /// </summary>
      public TSqlSendStatementMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<SqlExpr> ArgumentsPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher MessagePropMatcher, OptionMatcher TypePropMatcher, OptionMatcher NamePropMatcher, OptionMatcher ExpressionPropMatcher)
      {
        this.LparPropMatcher = LparPropMatcher;
        this.ArgumentsPropMatcher = ArgumentsPropMatcher;
        this.RparPropMatcher = RparPropMatcher;
        this.MessagePropMatcher = MessagePropMatcher;
        this.TypePropMatcher = TypePropMatcher;
        this.NamePropMatcher = NamePropMatcher;
        this.ExpressionPropMatcher = ExpressionPropMatcher;
      }
      /// <summary>
      /// Fails for any other node type. It visits Lpar, Arguments, Rpar, Message, Type, Name and
      /// Expression in that order and stops at the first property that fails.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is TSqlSendStatement node)
        {
          IMatchResult _result = new MatchResult(true);
          { // Matching Lpar
            IMatchResult submatch;
            // For example, a node whose Lpar is present while LparPropMatcher is not specified
            // fails here, and none of the six later properties is checked.
            if (node.Lpar is { HasValue: true } && LparPropMatcher.Specified)
              submatch = LparPropMatcher.Matcher.MatchAtom(node.Lpar.Value);
            else if (node.Lpar is { HasValue: false } && !LparPropMatcher.Specified)
              submatch = new MatchResult(true);
            else submatch = MatchResult.Fail;
            if (!submatch.Success) return submatch;
            _result = _result.Combine(submatch);
          }
          { // Matching Arguments
            // Arguments has no presence check. The sequence matcher decides whether the list,
            // including an empty one, is accepted.
            var submatch = ArgumentsPropMatcher.Match(0, node.Arguments);
            if (!submatch.Success) return submatch;
            _result = _result.Combine(submatch);
          }
          { // Matching Rpar
            IMatchResult submatch;
            if (node.Rpar is { HasValue: true } && RparPropMatcher.Specified)
              submatch = RparPropMatcher.Matcher.MatchAtom(node.Rpar.Value);
            else if (node.Rpar is { HasValue: false } && !RparPropMatcher.Specified)
              submatch = new MatchResult(true);
            else submatch = MatchResult.Fail;
            if (!submatch.Success) return submatch;
            _result = _result.Combine(submatch);
          }
          { // Matching Message
            IMatchResult submatch;
            // Message follows the same presence rule as Lpar and is matched as an atom.
            if (node.Message is { HasValue: true } && MessagePropMatcher.Specified)
              submatch = MessagePropMatcher.Matcher.MatchAtom(node.Message.Value);
            else if (node.Message is { HasValue: false } && !MessagePropMatcher.Specified)
              submatch = new MatchResult(true);
            else submatch = MatchResult.Fail;
            if (!submatch.Success) return submatch;
            _result = _result.Combine(submatch);
          }
          { // Matching Type
            IMatchResult submatch;
            if (node.Type is { HasValue: true } && TypePropMatcher.Specified)
              submatch = TypePropMatcher.Matcher.MatchAtom(node.Type.Value);
            else if (node.Type is { HasValue: false } && !TypePropMatcher.Specified)
              submatch = new MatchResult(true);
            else submatch = MatchResult.Fail;
            if (!submatch.Success) return submatch;
            _result = _result.Combine(submatch);
          }
          { // Matching Name
            IMatchResult submatch;
            // Name is a compound, so it uses MatchCompound. A null Name fails just as a presence
            // mismatch does.
            if (node.Name is { HasValue: true } && NamePropMatcher.Specified)
              submatch = NamePropMatcher.Matcher.MatchCompound(node.Name.Value);
            else if (node.Name is { HasValue: false } && !NamePropMatcher.Specified)
              submatch = new MatchResult(true);
            else submatch = MatchResult.Fail;
            if (!submatch.Success) return submatch;
            _result = _result.Combine(submatch);
          }
          { // Matching Expression
            IMatchResult submatch;
            // Expression is a compound, matched with MatchCompound under the same presence rule.
            if (node.Expression is { HasValue: true } && ExpressionPropMatcher.Specified)
              submatch = ExpressionPropMatcher.Matcher.MatchCompound(node.Expression.Value);
            else if (node.Expression is { HasValue: false } && !ExpressionPropMatcher.Specified)
              submatch = new MatchResult(true);
            else submatch = MatchResult.Fail;
            if (!submatch.Success) return submatch;
            _result = _result.Combine(submatch);
          }
          // Reached only when all seven checks have passed, so the result includes every
          // property's combined submatch.
          return _result;
        }
        else return MatchResult.Fail;
      }
    }
  }
}
