/*
 * Builds structural matchers for a family of SfDcm AST node types. Each matcher checks a node's
 * runtime type and then hands each of the node's properties to a sub-matcher supplied through the
 * constructor. Match gives one result: it starts from success, folds in each property's result
 * with Combine in declaration order, and returns the first failing property result unchanged.
 * MultiMatchCompound passes a running binding through nested loops over each property's candidate
 * results, so every combination that survives all properties is yielded lazily, starting from
 * currBs and the shared context. GenerateMatchinePattern writes the same pattern as text into a
 * StringBuilder. Optional properties go through OptionMatcher, which succeeds only when the node's
 * value presence and the matcher's Specified flag agree.
 */
namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST.AMG;
    using Miberia.AnsiSql.AST;


      public abstract partial class MatcherProcessor  : Zenletia.Common.Tools.Matching.BaseMatcherProcessor  {
      public partial class SfDcmOnTableMatcher  : Zenletia.Common.Tools.Matching.BaseTypeMatcher  {
      /// <summary>
      /// Enumerates bindings for an SfDcmOnTable node by giving its Name to NamePropMatcher,
      /// starting from currBs. A node of any other type skips the if, so the iterator ends without
      /// yielding anything.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        var ResultBs = currBs;
        if( compound is SfDcmOnTable ){
           var typedCompound = (SfDcmOnTable) compound;
        // Each binding from the name matcher becomes the running result and is yielded at once.
        // The caller's enumeration therefore decides how many alternatives are actually computed.
        foreach( var bs_0 in NamePropMatcher.MultiMatchCompound(typedCompound.Name, ResultBs, ctxt) ) {
            ResultBs =  bs_0;
             yield return  ResultBs;
        }
        }    }
      /// <summary>
      /// Appends "(SfDcmOnTable _: ((@`_.Name` :", then the name matcher's own pattern text, then
      /// three closing parentheses. Opening and closing counts must stay balanced if properties are
      /// added.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
      builder.Append("(");
      builder.Append("SfDcmOnTable _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Name` :");
      NamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
      }
     }
      /// <summary>
      /// Matches SfDcmParameters nodes through one compound property, Parameters, checked by a
      /// single sub-matcher.
      /// </summary>
      public class SfDcmParametersMatcher  : Zenletia.Common.Tools.Matching.BaseTypeMatcher  {
      private IMatcher ParametersPropMatcher;
      /// <summary>
      /// Create a matcher for SfDcmParameters ast nodes, use SfDcmParametersMatcher().
      /// </summary>
      public SfDcmParametersMatcher(
                      IMatcher ParametersPropMatcher): base() {
        this.ParametersPropMatcher = ParametersPropMatcher;
      }
      /// <summary>
      /// A node of the wrong type yields MatchResult.Fail. Otherwise the success seed is combined
      /// with the Parameters result. A failed Parameters result is returned as it is rather than
      /// replaced with Fail, so the caller sees the sub-matcher's own failure.
      /// </summary>
      public override IMatchResult Match(ICompound compound ) {
       IMatchResult ResultBs;
        if( compound is SfDcmParameters ){
           var typedCompound = (SfDcmParameters) compound;
        // Success seed that each property result is combined into. If no property fails, this
        // accumulated value is the answer.
        ResultBs = new MatchResult(true);
        var bs_0 = ParametersPropMatcher.MatchCompound(typedCompound.Parameters);
        if (!bs_0.Success){
           return bs_0;
        }
         ResultBs = ResultBs.Combine(bs_0);
        }else{
         ResultBs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return ResultBs;
      }
      /// <summary>
      /// Lazy counterpart of Match: it yields one binding per way ParametersPropMatcher fits the
      /// Parameters compound, each built on currBs. A node of another type produces an empty
      /// sequence.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        var ResultBs = currBs;
        if( compound is SfDcmParameters ){
           var typedCompound = (SfDcmParameters) compound;
        foreach( var bs_0 in ParametersPropMatcher.MultiMatchCompound(typedCompound.Parameters, ResultBs, ctxt) ) {
            ResultBs =  bs_0;
             yield return  ResultBs;
        }
        }    }
      /// <summary>
      /// Produces "(SfDcmParameters _: ((@`_.Parameters` :" followed by the sub-matcher's text and
      /// three closing parentheses.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
      builder.Append("(");
      builder.Append("SfDcmParameters _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Parameters` :");
      ParametersPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
      }
     }
      /// <summary>
      /// SfDcmRawBlock has three atom properties, Open, Body and Close. Each is checked with
      /// MatchAtom or MultiMatchAtom rather than the compound variants.
      /// </summary>
      public class SfDcmRawBlockMatcher  : Zenletia.Common.Tools.Matching.BaseTypeMatcher  {
      private IMatcher OpenPropMatcher;
      private IMatcher BodyPropMatcher;
      private IMatcher ClosePropMatcher;
      /// <summary>
      /// Create a matcher for SfDcmRawBlock ast nodes, use SfDcmRawBlockMatcher().
      /// </summary>
      public SfDcmRawBlockMatcher(
                      IMatcher OpenPropMatcher, 
                      IMatcher BodyPropMatcher, 
                      IMatcher ClosePropMatcher): base() {
        this.OpenPropMatcher = OpenPropMatcher;
        this.BodyPropMatcher = BodyPropMatcher;
        this.ClosePropMatcher = ClosePropMatcher;
      }
      /// <summary>
      /// Checks Open, Body and Close in that order and stops at the first failing atom. For
      /// example, if Open matches but Body fails, the Body failure is returned and Close is never
      /// inspected.
      /// </summary>
      public override IMatchResult Match(ICompound compound ) {
       IMatchResult ResultBs;
        if( compound is SfDcmRawBlock ){
           var typedCompound = (SfDcmRawBlock) compound;
        ResultBs = new MatchResult(true);
        var bs_0 = OpenPropMatcher.MatchAtom(typedCompound.Open);
        if (!bs_0.Success){
           return bs_0;
        }
         ResultBs = ResultBs.Combine(bs_0);
        var bs_1 = BodyPropMatcher.MatchAtom(typedCompound.Body);
        if (!bs_1.Success){
           return bs_1;
        }
         ResultBs = ResultBs.Combine(bs_1);
        var bs_2 = ClosePropMatcher.MatchAtom(typedCompound.Close);
        if (!bs_2.Success){
           return bs_2;
        }
         ResultBs = ResultBs.Combine(bs_2);
        }else{
         ResultBs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return ResultBs;
      }
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        // bs_6 is the running binding shared by all three nested loops. Each loop overwrites it
        // before entering the next one, so an inner matcher always starts from the binding its
        // enclosing loop just produced.
        var  bs_6 = currBs;
        if( compound is SfDcmRawBlock ){
           var typedCompound = (SfDcmRawBlock) compound;
        // The nested enumeration is a backtracking search. With 2 Open bindings, 1 Body binding
        // for each and 3 Close bindings for each, 2 × 1 × 3 = 6 results are yielded in Open-major
        // order.
        foreach( var bs_3 in OpenPropMatcher.MultiMatchAtom(typedCompound.Open, bs_6, ctxt) ) {
          bs_6 = bs_3;
        foreach( var bs_4 in BodyPropMatcher.MultiMatchAtom(typedCompound.Body, bs_6, ctxt) ) {
          bs_6 = bs_4;
        foreach( var bs_5 in ClosePropMatcher.MultiMatchAtom(typedCompound.Close, bs_6, ctxt) ) {
          bs_6 = bs_5;
             // Yielding only from the innermost loop means a binding reaches the caller only after
             // it has survived all three properties.
             yield return  bs_6;
        }
        }
        }
        } else { //if( compound is SfDcmRawBlock )
             // A node that is not an SfDcmRawBlock gives an empty sequence, which is how the
             // multi-match form expresses failure.
             yield break;
        }
      }
      /// <summary>
      /// Produces "(SfDcmRawBlock _: ((@`_.Open` :…)&amp;(@`_.Body` :…)&amp;(@`_.Close` :…)))". The
      /// &amp; joins the property clauses in the same order that Match checks them.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
      builder.Append("(");
      builder.Append("SfDcmRawBlock _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Open` :");
      OpenPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Body` :");
      BodyPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Close` :");
      ClosePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
      }
     }
      /// <summary>
      /// Matches SfDcmReturns nodes through their single compound property, ReturnsClause.
      /// </summary>
      public class SfDcmReturnsMatcher  : Zenletia.Common.Tools.Matching.BaseTypeMatcher  {
      private IMatcher ReturnsClausePropMatcher;
      /// <summary>
      /// Create a matcher for SfDcmReturns ast nodes, use SfDcmReturnsMatcher().
      /// </summary>
      public SfDcmReturnsMatcher(
                      IMatcher ReturnsClausePropMatcher): base() {
        this.ReturnsClausePropMatcher = ReturnsClausePropMatcher;
      }
      /// <summary>
      /// Same single-property scheme as the parameters matcher. A wrong type gives Fail, and a
      /// failing ReturnsClause result is passed back unchanged.
      /// </summary>
      public override IMatchResult Match(ICompound compound ) {
       IMatchResult ResultBs;
        if( compound is SfDcmReturns ){
           var typedCompound = (SfDcmReturns) compound;
        ResultBs = new MatchResult(true);
        var bs_0 = ReturnsClausePropMatcher.MatchCompound(typedCompound.ReturnsClause);
        if (!bs_0.Success){
           return bs_0;
        }
         ResultBs = ResultBs.Combine(bs_0);
        }else{
         ResultBs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return ResultBs;
      }
      /// <summary>
      /// Yields each binding the ReturnsClause matcher finds, starting from currBs. A node of
      /// another type yields nothing.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        var ResultBs = currBs;
        if( compound is SfDcmReturns ){
           var typedCompound = (SfDcmReturns) compound;
        foreach( var bs_0 in ReturnsClausePropMatcher.MultiMatchCompound(typedCompound.ReturnsClause, ResultBs, ctxt) ) {
            ResultBs =  bs_0;
             yield return  ResultBs;
        }
        }    }
      /// <summary>
      /// Produces "(SfDcmReturns _: ((@`_.ReturnsClause` :" followed by the sub-matcher's text and
      /// three closing parentheses.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
      builder.Append("(");
      builder.Append("SfDcmReturns _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.ReturnsClause` :");
      ReturnsClausePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
      }
     }
      /// <summary>
      /// List is a required compound. From is optional and handled by an OptionMatcher: its
      /// Specified flag says whether the pattern expects a From, and its Matcher is used only when
      /// it does.
      /// </summary>
      public class SfDcmSelectMatcher  : Zenletia.Common.Tools.Matching.BaseTypeMatcher  {
      private IMatcher ListPropMatcher;
      private OptionMatcher FromPropMatcher;
      /// <summary>
      /// Create a matcher for SfDcmSelect ast nodes, use SfDcmSelectMatcher().
      /// </summary>
      public SfDcmSelectMatcher(
                      IMatcher ListPropMatcher, 
                      OptionMatcher FromPropMatcher): base() {
        this.ListPropMatcher = ListPropMatcher;
        this.FromPropMatcher = FromPropMatcher;
      }
      public override IMatchResult Match(ICompound compound ) {
       IMatchResult ResultBs;
        if( compound is SfDcmSelect ){
           var typedCompound = (SfDcmSelect) compound;
        ResultBs = new MatchResult(true);
        // List is checked first, and a failing List result returns before From is considered.
        var bs_0 = ListPropMatcher.MatchCompound(typedCompound.List);
        if (!bs_0.Success){
           return bs_0;
        }
         ResultBs = ResultBs.Combine(bs_0);
        // Decision table for the optional From. If the node has a From and the pattern specifies
        // one, FromPropMatcher.Matcher is applied to From.Value. If neither has one, the result is
        // plain success. If exactly one side has it, the result is Fail, so a pattern without From
        // rejects a select that has one.
        if (typedCompound.From.HasValue && FromPropMatcher.Specified) {
            // bs_0 is reused for the From result. The List result was already combined into
            // ResultBs, so overwriting bs_0 loses nothing.
            bs_0 = FromPropMatcher.Matcher.MatchCompound(typedCompound.From.Value);
        }
        else if (!typedCompound.From.HasValue && !FromPropMatcher.Specified) {
            bs_0 = new MatchResult(true);
        }
        else {
            bs_0 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        if (!bs_0.Success) {
            return bs_0;
        }
        ResultBs = ResultBs.Combine(bs_0);
        }else{
         ResultBs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return ResultBs;
      }
      /// <summary>
      /// Backtracks over List bindings and, for each one, over From bindings, yielding every pair
      /// that fits.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
          var bs_6 = currBs;
        if( compound is SfDcmSelect ){
           var typedCompound = (SfDcmSelect) compound;
        // Each List binding becomes the running result that the From step starts from.
        foreach( var bs_0 in ListPropMatcher.MultiMatchCompound(typedCompound.List, bs_6, ctxt) ) {
        bs_6 = bs_0;
          IEnumerable<IMatchResult> bs_1;
        // Applies the same presence table as Match once per List binding. If exactly one side has
        // a From, yield break ends the whole iterator, not just this iteration. That condition
        // does not depend on the List binding, so it triggers on the first binding and nothing is
        // yielded.
        if( typedCompound.From.HasValue && FromPropMatcher.Specified) {
           bs_1 = FromPropMatcher.Matcher.MultiMatchCompound(typedCompound.From.Value, bs_6, ctxt);
        }
        else if (!typedCompound.From.HasValue && !FromPropMatcher.Specified) {
           // In the both-absent case, SingleElementSequence wraps the current binding so the loop
           // below yields it once and unchanged.
           bs_1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs_6);
        }
        else { yield break; }
        foreach( var bs_2 in bs_1 ) {
           bs_6 = bs_2;
             yield return  bs_6;
        }
        }
        }    }
      /// <summary>
      /// The From clause uses the OptionMatcher's own pattern text, which covers both the specified
      /// and unspecified cases.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
      builder.Append("(");
      builder.Append("SfDcmSelect _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.List` :");
      ListPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.From` :");
      FromPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
      }
     }
      /// <summary>
      /// Matches SfDcmSelectList nodes with an optional atom, Pointer, and a sequence of SqlExpr
      /// items matched by a sequence matcher.
      /// </summary>
      public class SfDcmSelectListMatcher  : Zenletia.Common.Tools.Matching.BaseTypeMatcher  {
      private OptionMatcher PointerPropMatcher;
      private ISeqMatcher<SqlExpr> ItemsPropMatcher;
      /// <summary>
      /// Create a matcher for SfDcmSelectList ast nodes, use SfDcmSelectListMatcher().
      /// </summary>
      public SfDcmSelectListMatcher(
                      OptionMatcher PointerPropMatcher, 
                      ISeqMatcher<SqlExpr> ItemsPropMatcher): base() {
        this.PointerPropMatcher = PointerPropMatcher;
        this.ItemsPropMatcher = ItemsPropMatcher;
      }
      public override IMatchResult Match(ICompound compound ) {
       IMatchResult ResultBs;
        if( compound is SfDcmSelectList ){
           var typedCompound = (SfDcmSelectList) compound;
        ResultBs = new MatchResult(true);
        // Pointer follows the same presence table as From in the select matcher, except that the
        // value is an atom and is checked with MatchAtom.
        if (typedCompound.Pointer.HasValue && PointerPropMatcher.Specified) {
            var bs_0 = PointerPropMatcher.Matcher.MatchAtom(typedCompound.Pointer.Value);
            if (!bs_0.Success) {
                return bs_0;
            }
            ResultBs = ResultBs.Combine(bs_0);
        }
        else if (!typedCompound.Pointer.HasValue && !PointerPropMatcher.Specified) {
            // When both sides lack a Pointer, a plain success is combined in place of a Pointer
            // result, so matching goes on to Items.
            ResultBs = ResultBs.Combine(new MatchResult(true));
        }
        else {
            // A presence mismatch returns Fail at once, before Items is examined.
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        // Items goes to the sequence matcher starting at index 0, the first element of the list.
        var bs_1 = ItemsPropMatcher.Match(0, typedCompound.Items);
        if (!bs_1.Success){
           return bs_1;
        }
         ResultBs = ResultBs.Combine(bs_1);
        }else{
         ResultBs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return ResultBs;
      }
      /// <summary>
      /// First builds the sequence of Pointer bindings from the presence table, then for each one
      /// enumerates the Items bindings and yields them.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
         var ResultBs = currBs;
        if( compound is SfDcmSelectList ){
           var typedCompound = (SfDcmSelectList) compound;
           IEnumerable<IMatchResult> bs_0;
        if( typedCompound.Pointer.HasValue && PointerPropMatcher.Specified) {
           bs_0 = PointerPropMatcher.Matcher.MultiMatchAtom(typedCompound.Pointer.Value, ResultBs, ctxt);
        }
        else if (!typedCompound.Pointer.HasValue && !PointerPropMatcher.Specified) {
           // When neither side has a Pointer, the incoming binding is passed through as a
           // one-element sequence so the Items loop still runs once.
           bs_0 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(ResultBs);
        }
        else { yield break; }
        foreach( var bs_1 in bs_0 ) {
           ResultBs = bs_1;
        // For each Pointer binding, MultiMatch lists every way the sequence pattern fits Items
        // from index 0, each starting from that Pointer binding.
        foreach( var bs_2 in ItemsPropMatcher.MultiMatch(0, typedCompound.Items, ResultBs, ctxt) ) {
           ResultBs = bs_2;
             yield return  ResultBs;
        }
        }
        }    }
      /// <summary>
      /// Produces "(SfDcmSelectList _: ((@`_.Pointer` :…)&amp;(@`_.Items` :…)))", with the Pointer
      /// text coming from the OptionMatcher and the Items text from the sequence matcher.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
      builder.Append("(");
      builder.Append("SfDcmSelectList _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Pointer` :");
      PointerPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Items` :");
      ItemsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
      }
     }
      /// <summary>
      /// Matches SfDcmSemanticDimension nodes through two compound properties, Name and Source.
      /// </summary>
      public class SfDcmSemanticDimensionMatcher  : Zenletia.Common.Tools.Matching.BaseTypeMatcher  {
      private IMatcher NamePropMatcher;
      private IMatcher SourcePropMatcher;
      /// <summary>
      /// Create a matcher for SfDcmSemanticDimension ast nodes, use SfDcmSemanticDimensionMatcher().
      /// </summary>
      public SfDcmSemanticDimensionMatcher(
                      IMatcher NamePropMatcher, 
                      IMatcher SourcePropMatcher): base() {
        this.NamePropMatcher = NamePropMatcher;
        this.SourcePropMatcher = SourcePropMatcher;
      }
      /// <summary>
      /// Name is checked before Source, and the first failing result is returned. Source is never
      /// evaluated if Name fails.
      /// </summary>
      public override IMatchResult Match(ICompound compound ) {
       IMatchResult ResultBs;
        if( compound is SfDcmSemanticDimension ){
           var typedCompound = (SfDcmSemanticDimension) compound;
        ResultBs = new MatchResult(true);
        var bs_0 = NamePropMatcher.MatchCompound(typedCompound.Name);
        if (!bs_0.Success){
           return bs_0;
        }
         ResultBs = ResultBs.Combine(bs_0);
        var bs_1 = SourcePropMatcher.MatchCompound(typedCompound.Source);
        if (!bs_1.Success){
           return bs_1;
        }
         ResultBs = ResultBs.Combine(bs_1);
        }else{
         ResultBs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return ResultBs;
      }
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
    // bs_3 is the running binding. Each Name binding becomes the starting point for the Source
    // enumeration nested inside it.
    var  bs_3 = currBs;
        if( compound is SfDcmSemanticDimension ){
           var typedCompound = (SfDcmSemanticDimension) compound;
        foreach( var bs_0 in NamePropMatcher.MultiMatchCompound(typedCompound.Name, bs_3, ctxt) ) {
    bs_3 = bs_0;
        foreach( var bs_1 in SourcePropMatcher.MultiMatchCompound(typedCompound.Source, bs_3, ctxt) ) {
    bs_3 = bs_1;
             yield return  bs_3;
        }
        }
        } else { //if( compound is SfDcmSemanticDimension )
             yield break;
        }
      }
      /// <summary>
      /// Produces "(SfDcmSemanticDimension _: ((@`_.Name` :…)&amp;(@`_.Source` :…)))".
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
      builder.Append("(");
      builder.Append("SfDcmSemanticDimension _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Name` :");
      NamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Source` :");
      SourcePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
      }
     }
      /// <summary>
      /// Matches SfDcmSemanticDimensions nodes with an atom property, Dimensions, and a sequence of
      /// SfDcmSemanticDimension items.
      /// </summary>
      public class SfDcmSemanticDimensionsMatcher  : Zenletia.Common.Tools.Matching.BaseTypeMatcher  {
      private IMatcher DimensionsPropMatcher;
      private ISeqMatcher<SfDcmSemanticDimension> ItemsPropMatcher;
      /// <summary>
      /// Create a matcher for SfDcmSemanticDimensions ast nodes, use SfDcmSemanticDimensionsMatcher().
      /// </summary>
      public SfDcmSemanticDimensionsMatcher(
                      IMatcher DimensionsPropMatcher, 
                      ISeqMatcher<SfDcmSemanticDimension> ItemsPropMatcher): base() {
        this.DimensionsPropMatcher = DimensionsPropMatcher;
        this.ItemsPropMatcher = ItemsPropMatcher;
      }
      public override IMatchResult Match(ICompound compound ) {
       IMatchResult ResultBs;
        if( compound is SfDcmSemanticDimensions ){
           var typedCompound = (SfDcmSemanticDimensions) compound;
        ResultBs = new MatchResult(true);
        // Dimensions is matched as an atom first. Only if it succeeds is the Items sequence
        // checked from index 0.
        var bs_0 = DimensionsPropMatcher.MatchAtom(typedCompound.Dimensions);
        if (!bs_0.Success){
           return bs_0;
        }
         ResultBs = ResultBs.Combine(bs_0);
        var bs_1 = ItemsPropMatcher.Match(0, typedCompound.Items);
        if (!bs_1.Success){
           return bs_1;
        }
         ResultBs = ResultBs.Combine(bs_1);
        }else{
         ResultBs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return ResultBs;
      }
      /// <summary>
      /// Each Dimensions binding starts a sequence enumeration of Items from index 0. The results
      /// are the cross product of Dimensions and Items alternatives.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
    var  bs_3 = currBs;
        if( compound is SfDcmSemanticDimensions ){
           var typedCompound = (SfDcmSemanticDimensions) compound;
        foreach( var bs_0 in DimensionsPropMatcher.MultiMatchAtom(typedCompound.Dimensions, bs_3, ctxt) ) {
    bs_3 = bs_0;
        foreach( var bs_1 in ItemsPropMatcher.MultiMatch(0, typedCompound.Items, bs_3, ctxt) ) {
    bs_3 = bs_1;
             yield return  bs_3;
        }
        }
        } else { //if( compound is SfDcmSemanticDimensions )
             yield break;
        }
      }
      /// <summary>
      /// Produces "(SfDcmSemanticDimensions _: ((@`_.Dimensions` :…)&amp;(@`_.Items` :…)))".
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
      builder.Append("(");
      builder.Append("SfDcmSemanticDimensions _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Dimensions` :");
      DimensionsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Items` :");
      ItemsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
      }
     }
      /// <summary>
      /// Matches SfDcmSemanticMetric nodes. Name and Argument are compounds, while Function is an
      /// atom, so the middle check uses the atom form of the sub-matcher.
      /// </summary>
      public class SfDcmSemanticMetricMatcher  : Zenletia.Common.Tools.Matching.BaseTypeMatcher  {
      private IMatcher NamePropMatcher;
      private IMatcher FunctionPropMatcher;
      private IMatcher ArgumentPropMatcher;
      /// <summary>
      /// Create a matcher for SfDcmSemanticMetric ast nodes, use SfDcmSemanticMetricMatcher().
      /// </summary>
      public SfDcmSemanticMetricMatcher(
                      IMatcher NamePropMatcher, 
                      IMatcher FunctionPropMatcher, 
                      IMatcher ArgumentPropMatcher): base() {
        this.NamePropMatcher = NamePropMatcher;
        this.FunctionPropMatcher = FunctionPropMatcher;
        this.ArgumentPropMatcher = ArgumentPropMatcher;
      }
      /// <summary>
      /// Checks Name, then Function, then Argument, returning the first failing result unchanged.
      /// For example, a Function mismatch stops the check before Argument is looked at.
      /// </summary>
      public override IMatchResult Match(ICompound compound ) {
       IMatchResult ResultBs;
        if( compound is SfDcmSemanticMetric ){
           var typedCompound = (SfDcmSemanticMetric) compound;
        ResultBs = new MatchResult(true);
        var bs_0 = NamePropMatcher.MatchCompound(typedCompound.Name);
        if (!bs_0.Success){
           return bs_0;
        }
         ResultBs = ResultBs.Combine(bs_0);
        var bs_1 = FunctionPropMatcher.MatchAtom(typedCompound.Function);
        if (!bs_1.Success){
           return bs_1;
        }
         ResultBs = ResultBs.Combine(bs_1);
        var bs_2 = ArgumentPropMatcher.MatchCompound(typedCompound.Argument);
        if (!bs_2.Success){
           return bs_2;
        }
         ResultBs = ResultBs.Combine(bs_2);
        }else{
         ResultBs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return ResultBs;
      }
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
     // bs_6 threads through three nested loops. An Argument binding can therefore depend on what
     // both the Name and Function matches already bound.
     var  bs_6 = currBs;
        if( compound is SfDcmSemanticMetric ){
           var typedCompound = (SfDcmSemanticMetric) compound;
        foreach( var bs_3 in NamePropMatcher.MultiMatchCompound(typedCompound.Name, bs_6, ctxt) ) {
     bs_6 = bs_3;
        foreach( var bs_4 in FunctionPropMatcher.MultiMatchAtom(typedCompound.Function, bs_6, ctxt) ) {
     bs_6 = bs_4;
        foreach( var bs_5 in ArgumentPropMatcher.MultiMatchCompound(typedCompound.Argument, bs_6, ctxt) ) {
     bs_6 = bs_5;
             // Only combinations that fit all three properties are yielded, in Name-major, then
             // Function, then Argument order.
             yield return  bs_6;
        }
        }
        }
        } else { //if( compound is SfDcmSemanticMetric )
             yield break;
        }
      }
      /// <summary>
      /// Produces "(SfDcmSemanticMetric _: ((@`_.Name` :…)&amp;(@`_.Function`
      /// :…)&amp;(@`_.Argument` :…)))", in the same property order as Match.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
      builder.Append("(");
      builder.Append("SfDcmSemanticMetric _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Name` :");
      NamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Function` :");
      FunctionPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Argument` :");
      ArgumentPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
      }
     }
      public partial class SfDcmSemanticMetricsMatcher  : Zenletia.Common.Tools.Matching.BaseTypeMatcher  {
      /// <summary>
      /// Sub-matcher for the atom property Metrics. The Items sequence of SfDcmSemanticMetric nodes
      /// has its own sequence matcher below.
      /// </summary>
      private IMatcher MetricsPropMatcher;
      private ISeqMatcher<SfDcmSemanticMetric> ItemsPropMatcher;
      /// <summary>
      /// Create a matcher for SfDcmSemanticMetrics ast nodes, use SfDcmSemanticMetricsMatcher().
      /// </summary>
      public SfDcmSemanticMetricsMatcher(
                      IMatcher MetricsPropMatcher, 
                      ISeqMatcher<SfDcmSemanticMetric> ItemsPropMatcher): base() {
        this.MetricsPropMatcher = MetricsPropMatcher;
        this.ItemsPropMatcher = ItemsPropMatcher;
      }
      /// <summary>
      /// A wrong type gives Fail. Otherwise the Metrics atom is checked first, then the Items
      /// sequence from index 0, and the first failing result is returned as is.
      /// </summary>
      public override IMatchResult Match(ICompound compound ) {
       IMatchResult ResultBs;
        if( compound is SfDcmSemanticMetrics ){
           var typedCompound = (SfDcmSemanticMetrics) compound;
        ResultBs = new MatchResult(true);
        var bs_0 = MetricsPropMatcher.MatchAtom(typedCompound.Metrics);
        if (!bs_0.Success){
           return bs_0;
        }
         ResultBs = ResultBs.Combine(bs_0);
        // The sequence matcher starts at position 0 and is given the whole Items collection. Its
        // result is combined only if the Metrics atom already matched.
        var bs_1 = ItemsPropMatcher.Match(0, typedCompound.Items);
        if (!bs_1.Success){
           return bs_1;
        }
         ResultBs = ResultBs.Combine(bs_1);
        }else{
         ResultBs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
        return ResultBs;
      }
     }
    }
}
