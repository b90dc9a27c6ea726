/*
 * Defines matchers that test whether an AST node has a given Oracle SQL node type and then check
 * its properties through sub-matchers passed to the constructor. Match returns one result: it
 * checks the runtime type, then checks properties in declaration order, folding each success into
 * a running result and returning the first failing result at once. MultiMatchCompound lists every
 * way the node can match, passing the incoming result and context down through nested loops so
 * that each yielded result carries bindings from all properties. GenerateMatchinePattern writes a
 * text pattern of the same shape, recursing into each sub-matcher in the same property order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using static Miberia.Ora.Sql.Ast.AMG.MatcherProcessor;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Matching;


namespace Miberia.Ora.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {


   /// <summary>
   /// Matches on node type alone; no properties are checked, so any OraSystemGenerated instance
   /// succeeds.
   /// </summary>
   public class OraSystemGeneratedMatcher : BaseTypeMatcher {

    public OraSystemGeneratedMatcher():base() {}

    /// <summary>
    /// Returns a new successful result for an OraSystemGenerated node and MatchResult.Fail for any
    /// other compound, including null, because the is-test is false for null.
    /// </summary>
    override public IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
        IMatchResult bs=MatchResult.Fail;
        if( compound is Miberia.Ora.Sql.Ast.OraSystemGenerated) {
            Miberia.Ora.Sql.Ast.OraSystemGenerated c=(Miberia.Ora.Sql.Ast.OraSystemGenerated)compound;
            bs = new MatchResult(true);
        }
        else {
            bs=MatchResult.Fail;
        }
        return bs;
    }


    /// <summary>
    /// Yields the incoming result unchanged, once, for a matching node, so no bindings are added;
    /// any other node yields nothing, which callers see as no match.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        IMatchResult bs = currBs;

if( compound is Miberia.Ora.Sql.Ast.OraSystemGenerated) {
    Miberia.Ora.Sql.Ast.OraSystemGenerated c=(Miberia.Ora.Sql.Ast.OraSystemGenerated)compound;
    yield return bs;
}
else yield break;
 
    }



    /// <summary>
    /// Writes "(OraSystemGenerated _)" with no property clauses, since the type is the whole
    /// pattern.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
builder.Append( "(");
builder.Append( "OraSystemGenerated _" );
builder.Append( ")");
    }
   }




   /// <summary>
   /// Matches an update statement property by property: two compound properties, two sequences
   /// matched from index 0, and two optional clauses governed by OptionMatcher presence rules.
   /// </summary>
   public class OraUpdateStatementMatcher : BaseTypeMatcher {
      private IMatcher UpdateStartPropMatcher;
      private ISeqMatcher<Miberia.AnsiSql.AST.ISqlUpdateTarget> TargetTablePropMatcher;
      private IMatcher SetClausePropMatcher;
      private ISeqMatcher<Miberia.AnsiSql.AST.SqlUpdateOption> UpdateOptionsPropMatcher;
      /// <summary>
      /// OptionMatcher.Specified tells whether the pattern expects the clause to be present; its
      /// Matcher is consulted only when both the pattern and the node have the clause.
      /// </summary>
      private OptionMatcher ReturningClausePropMatcher;
      private OptionMatcher ErrorLoggingPropMatcher;

    public OraUpdateStatementMatcher(IMatcher UpdateStartPropMatcher
            ,ISeqMatcher<Miberia.AnsiSql.AST.ISqlUpdateTarget> TargetTablePropMatcher
            ,IMatcher SetClausePropMatcher
            ,ISeqMatcher<Miberia.AnsiSql.AST.SqlUpdateOption> UpdateOptionsPropMatcher
            ,OptionMatcher ReturningClausePropMatcher
            ,OptionMatcher ErrorLoggingPropMatcher
            ):base() {
        this.UpdateStartPropMatcher=UpdateStartPropMatcher;
        this.TargetTablePropMatcher=TargetTablePropMatcher;
        this.SetClausePropMatcher=SetClausePropMatcher;
        this.UpdateOptionsPropMatcher=UpdateOptionsPropMatcher;
        this.ReturningClausePropMatcher=ReturningClausePropMatcher;
        this.ErrorLoggingPropMatcher=ErrorLoggingPropMatcher;
    }

    /// <summary>
    /// Properties are checked in the order UpdateStart, TargetTable, SetClause, UpdateOptions,
    /// ReturningClause, ErrorLogging. The first failing sub-result is returned as is, so later
    /// properties are never examined.
    /// </summary>
    override public IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
        IMatchResult bs=MatchResult.Fail;
        if( compound is Miberia.Ora.Sql.Ast.OraUpdateStatement) {
            Miberia.Ora.Sql.Ast.OraUpdateStatement c=(Miberia.Ora.Sql.Ast.OraUpdateStatement)compound;
            bs = new MatchResult(true);
            IMatchResult bs1=UpdateStartPropMatcher.MatchCompound(c.UpdateStart);
            if(!bs1.Success) return bs1;
            // Folds this property's result into the running result, which started as a bare
            // success at the type check.
            bs=bs.Combine(bs1);
            // Sequence matchers take a start index; 0 matches the TargetTable sequence from its
            // first element.
            bs1=TargetTablePropMatcher.Match(0, c.TargetTable);
            if(!bs1.Success) return bs1;
            bs=bs.Combine(bs1);
            bs1=SetClausePropMatcher.MatchCompound(c.SetClause);
            if(!bs1.Success) return bs1;
            bs=bs.Combine(bs1);
            bs1=UpdateOptionsPropMatcher.Match(0, c.UpdateOptions);
            if(!bs1.Success) return bs1;
            bs=bs.Combine(bs1);
            // An optional clause matches only when the node and the pattern agree on presence. If
            // both have it, the inner matcher decides; if both lack it, the result is a plain
            // success. Any mismatch fails the whole statement, e.g. a node with a returning clause
            // against an unspecified pattern returns Fail.
            if(c.ReturningClause.HasValue && ReturningClausePropMatcher.Specified) bs1=ReturningClausePropMatcher.Matcher.MatchCompound(c.ReturningClause.Value);
            else if(!c.ReturningClause.HasValue && !ReturningClausePropMatcher.Specified) bs1=new MatchResult(true);
            else return MatchResult.Fail;
            if(!bs1.Success) return bs1;
            bs=bs.Combine(bs1);
            if(c.ErrorLogging.HasValue && ErrorLoggingPropMatcher.Specified) bs1=ErrorLoggingPropMatcher.Matcher.MatchCompound(c.ErrorLogging.Value);
            else if(!c.ErrorLogging.HasValue && !ErrorLoggingPropMatcher.Specified) bs1=new MatchResult(true);
            else return MatchResult.Fail;
            if(!bs1.Success) return bs1;
            bs=bs.Combine(bs1);
        }
        else {
            bs=MatchResult.Fail;
        }
        return bs;
    }


    /// <summary>
    /// Enumerates every combination of property matches depth first. Each nested loop restarts for
    /// every result of the loop around it, beginning from the bindings that result holds. For
    /// example, if TargetTable matches two ways and every other property matches one way, two
    /// results are yielded.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        IMatchResult bs = currBs;

if( compound is Miberia.Ora.Sql.Ast.OraUpdateStatement) {
    Miberia.Ora.Sql.Ast.OraUpdateStatement c=(Miberia.Ora.Sql.Ast.OraUpdateStatement)compound;
        foreach(var bs1 in UpdateStartPropMatcher.MultiMatchCompound(c.UpdateStart, bs, ctxt)) {
            // bs is reassigned before the inner enumerator is created, so each inner matcher
            // starts from the result of its enclosing loop rather than from currBs.
            bs=bs1;
        foreach(var bs2 in TargetTablePropMatcher.MultiMatch(0, c.TargetTable, bs, ctxt)) {
            bs=bs2;
        foreach(var bs3 in SetClausePropMatcher.MultiMatchCompound(c.SetClause, bs, ctxt)) {
            bs=bs3;
        foreach(var bs4 in UpdateOptionsPropMatcher.MultiMatch(0, c.UpdateOptions, bs, ctxt)) {
            bs=bs4;
            IEnumerable<IMatchResult> bss5;
            // The presence test does not depend on bs, so a mismatch is met before any result is
            // yielded. In that case yield break ends the whole enumeration with nothing, not just
            // this iteration.
            if(c.ReturningClause.HasValue && ReturningClausePropMatcher.Specified) bss5=ReturningClausePropMatcher.Matcher.MultiMatchCompound(c.ReturningClause.Value, bs, ctxt);
            else if(!c.ReturningClause.HasValue && !ReturningClausePropMatcher.Specified) bss5=MatchResult.SingleElementSequence(bs);
            else yield break;
        foreach(var bs5 in bss5) {
            bs=bs5;
            IEnumerable<IMatchResult> bss6;
            if(c.ErrorLogging.HasValue && ErrorLoggingPropMatcher.Specified) bss6=ErrorLoggingPropMatcher.Matcher.MultiMatchCompound(c.ErrorLogging.Value, bs, ctxt);
            else if(!c.ErrorLogging.HasValue && !ErrorLoggingPropMatcher.Specified) bss6=MatchResult.SingleElementSequence(bs);
            else yield break;
        foreach(var bs6 in bss6) {
            bs=bs6;
            // Only results that have passed all six properties reach this point, each carrying the
            // combined bindings.
            yield return bs;
        }}}}}}
}
else yield break;
 
    }



    /// <summary>
    /// Builds "(OraUpdateStatement _: ((@`_.UpdateStart` :P1)&amp;(@`_.TargetTable`
    /// :P2)&amp;…&amp;(@`_.ErrorLogging` :P6)))". Each Pn is written by the sub-matcher, in the
    /// same order that Match checks the properties.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
builder.Append( "(");
builder.Append( "OraUpdateStatement _" );
builder.Append( ": (");
builder.Append( "(");
    builder.Append( "@`_.UpdateStart` :");
    UpdateStartPropMatcher.GenerateMatchinePattern(builder);
builder.Append( ")");
builder.Append( "&" );
builder.Append( "(");
    builder.Append( "@`_.TargetTable` :");
    TargetTablePropMatcher.GenerateMatchinePattern(builder);
builder.Append( ")");
builder.Append( "&" );
builder.Append( "(");
    builder.Append( "@`_.SetClause` :");
    SetClausePropMatcher.GenerateMatchinePattern(builder);
builder.Append( ")");
builder.Append( "&" );
builder.Append( "(");
    builder.Append( "@`_.UpdateOptions` :");
    UpdateOptionsPropMatcher.GenerateMatchinePattern(builder);
builder.Append( ")");
builder.Append( "&" );
builder.Append( "(");
    builder.Append( "@`_.ReturningClause` :");
    ReturningClausePropMatcher.GenerateMatchinePattern(builder);
builder.Append( ")");
builder.Append( "&" );
builder.Append( "(");
    builder.Append( "@`_.ErrorLogging` :");
    ErrorLoggingPropMatcher.GenerateMatchinePattern(builder);
builder.Append( ")");
builder.Append( ")");
builder.Append( ")");
    }
   }




   public partial class OraUpdateTargetNameMatcher : BaseTypeMatcher {
      private IMatcher NameTargetPropMatcher;
      private OptionMatcher PartitionOrDblinkPropMatcher;
      private OptionMatcher AsCorrelationNamePropMatcher;

    /// <summary>
    /// Stores one required matcher for NameTarget and two OptionMatchers, for the optional
    /// PartitionOrDblink and AsCorrelationName properties.
    /// </summary>
    public OraUpdateTargetNameMatcher(IMatcher NameTargetPropMatcher
            ,OptionMatcher PartitionOrDblinkPropMatcher
            ,OptionMatcher AsCorrelationNamePropMatcher
            ):base() {
        this.NameTargetPropMatcher=NameTargetPropMatcher;
        this.PartitionOrDblinkPropMatcher=PartitionOrDblinkPropMatcher;
        this.AsCorrelationNamePropMatcher=AsCorrelationNamePropMatcher;
    }

   }




   /// <summary>
   /// Matches one property, Keyw, which is treated as an atom, so the sub-matcher is called through
   /// MatchAtom and MultiMatchAtom rather than the compound forms.
   /// </summary>
   public class OraMaterializedViewLogMatcher : BaseTypeMatcher {
      private IMatcher KeywPropMatcher;

    public OraMaterializedViewLogMatcher(IMatcher KeywPropMatcher
            ):base() {
        this.KeywPropMatcher=KeywPropMatcher;
    }

    override public IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
        IMatchResult bs=MatchResult.Fail;
        if( compound is Miberia.Ora.Sql.Ast.OraMaterializedViewLog) {
            Miberia.Ora.Sql.Ast.OraMaterializedViewLog c=(Miberia.Ora.Sql.Ast.OraMaterializedViewLog)compound;
            bs = new MatchResult(true);
            // A failing Keyw result is returned directly; otherwise it is combined into the
            // success created at the type check.
            IMatchResult bs1=KeywPropMatcher.MatchAtom(c.Keyw);
            if(!bs1.Success) return bs1;
            bs=bs.Combine(bs1);
        }
        else {
            bs=MatchResult.Fail;
        }
        return bs;
    }


    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        IMatchResult bs = currBs;

if( compound is Miberia.Ora.Sql.Ast.OraMaterializedViewLog) {
    Miberia.Ora.Sql.Ast.OraMaterializedViewLog c=(Miberia.Ora.Sql.Ast.OraMaterializedViewLog)compound;
        // Yields one result per way the Keyw atom matches, each extending the incoming currBs.
        foreach(var bs1 in KeywPropMatcher.MultiMatchAtom(c.Keyw, bs, ctxt)) {
            bs=bs1;
            yield return bs;
        }
}
else yield break;
 
    }



    public override void GenerateMatchinePattern(StringBuilder builder) {
builder.Append( "(");
builder.Append( "OraMaterializedViewLog _" );
builder.Append( ": (");
builder.Append( "(");
    builder.Append( "@`_.Keyw` :");
    KeywPropMatcher.GenerateMatchinePattern(builder);
builder.Append( ")");
builder.Append( ")");
builder.Append( ")");
    }
   }




   /// <summary>
   /// Matches a node whose DropAllOrReuse property is a two-way choice, read through the
   /// ChoiceMatcher's Kind and Matcher.
   /// </summary>
   public class OraDropAllOrReuseStorageMatcher : BaseTypeMatcher {
      private ChoiceMatcher DropAllOrReusePropMatcher;

    public OraDropAllOrReuseStorageMatcher(ChoiceMatcher DropAllOrReusePropMatcher
            ):base() {
        this.DropAllOrReusePropMatcher=DropAllOrReusePropMatcher;
    }

    override public IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
        IMatchResult bs=MatchResult.Fail;
        if( compound is Miberia.Ora.Sql.Ast.OraDropAllOrReuseStorage) {
            Miberia.Ora.Sql.Ast.OraDropAllOrReuseStorage c=(Miberia.Ora.Sql.Ast.OraDropAllOrReuseStorage)compound;
            bs = new MatchResult(true);
            IMatchResult bs1;
            // The node's Kind must equal the pattern's Kind before any sub-match. Kind 1 holds a
            // compound in Value1 and Kind 2 an atom in Value2. A Kind 2 node against a Kind 1
            // pattern fails without calling the inner matcher, and any other kind value also
            // fails.
            if(c.DropAllOrReuse.Kind==DropAllOrReusePropMatcher.Kind) {
                if(c.DropAllOrReuse.Kind==1) bs1=DropAllOrReusePropMatcher.Matcher.MatchCompound(c.DropAllOrReuse.Value1);
                else if(c.DropAllOrReuse.Kind==2) bs1=DropAllOrReusePropMatcher.Matcher.MatchAtom(c.DropAllOrReuse.Value2);
                else bs1=MatchResult.Fail;
            }
            else bs1=MatchResult.Fail;
            if(!bs1.Success) return bs1;
            bs=bs.Combine(bs1);
        }
        else {
            bs=MatchResult.Fail;
        }
        return bs;
    }


    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        IMatchResult bs = currBs;

if( compound is Miberia.Ora.Sql.Ast.OraDropAllOrReuseStorage) {
    Miberia.Ora.Sql.Ast.OraDropAllOrReuseStorage c=(Miberia.Ora.Sql.Ast.OraDropAllOrReuseStorage)compound;
        // When the kinds differ, the block is skipped and the iterator ends with no results; a
        // shared kind other than 1 or 2 ends it through yield break.
        if(c.DropAllOrReuse.Kind==DropAllOrReusePropMatcher.Kind) {
            IEnumerable<IMatchResult> bss1;
            if(c.DropAllOrReuse.Kind==1) bss1=DropAllOrReusePropMatcher.Matcher.MultiMatchCompound(c.DropAllOrReuse.Value1, bs, ctxt);
            else if(c.DropAllOrReuse.Kind==2) bss1=DropAllOrReusePropMatcher.Matcher.MultiMatchAtom(c.DropAllOrReuse.Value2, bs, ctxt);
            else yield break;
        foreach(var bs1 in bss1) {
            bs=bs1;
            yield return bs;
        }}
}
else yield break;
 
    }



    /// <summary>
    /// Builds "(OraDropAllOrReuseStorage _: ((@`_.DropAllOrReuse` :P)))", with P written by the
    /// ChoiceMatcher.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
builder.Append( "(");
builder.Append( "OraDropAllOrReuseStorage _" );
builder.Append( ": (");
builder.Append( "(");
    builder.Append( "@`_.DropAllOrReuse` :");
    DropAllOrReusePropMatcher.GenerateMatchinePattern(builder);
builder.Append( ")");
builder.Append( ")");
builder.Append( ")");
    }
   }




   /// <summary>
   /// Holds two optional clauses, each under the same presence rule. If both are absent in the node
   /// and unspecified in the pattern, the match succeeds with nothing bound.
   /// </summary>
   public class OraUnusableEditionsClauseMatcher : BaseTypeMatcher {
      private OptionMatcher UnusableBeforePropMatcher;
      private OptionMatcher UnusableBeginningWithPropMatcher;

    public OraUnusableEditionsClauseMatcher(OptionMatcher UnusableBeforePropMatcher
            ,OptionMatcher UnusableBeginningWithPropMatcher
            ):base() {
        this.UnusableBeforePropMatcher=UnusableBeforePropMatcher;
        this.UnusableBeginningWithPropMatcher=UnusableBeginningWithPropMatcher;
    }

    override public IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
        IMatchResult bs=MatchResult.Fail;
        if( compound is Miberia.Ora.Sql.Ast.OraUnusableEditionsClause) {
            Miberia.Ora.Sql.Ast.OraUnusableEditionsClause c=(Miberia.Ora.Sql.Ast.OraUnusableEditionsClause)compound;
            bs = new MatchResult(true);
            IMatchResult bs1;
            // A present-versus-absent mismatch returns Fail here, before UnusableBeginningWith is
            // looked at.
            if(c.UnusableBefore.HasValue && UnusableBeforePropMatcher.Specified) bs1=UnusableBeforePropMatcher.Matcher.MatchCompound(c.UnusableBefore.Value);
            else if(!c.UnusableBefore.HasValue && !UnusableBeforePropMatcher.Specified) bs1=new MatchResult(true);
            else return MatchResult.Fail;
            if(!bs1.Success) return bs1;
            bs=bs.Combine(bs1);
            // The second clause is reached only after the first has succeeded and been combined.
            if(c.UnusableBeginningWith.HasValue && UnusableBeginningWithPropMatcher.Specified) bs1=UnusableBeginningWithPropMatcher.Matcher.MatchCompound(c.UnusableBeginningWith.Value);
            else if(!c.UnusableBeginningWith.HasValue && !UnusableBeginningWithPropMatcher.Specified) bs1=new MatchResult(true);
            else return MatchResult.Fail;
            if(!bs1.Success) return bs1;
            bs=bs.Combine(bs1);
        }
        else {
            bs=MatchResult.Fail;
        }
        return bs;
    }


    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        IMatchResult bs = currBs;

if( compound is Miberia.Ora.Sql.Ast.OraUnusableEditionsClause) {
    Miberia.Ora.Sql.Ast.OraUnusableEditionsClause c=(Miberia.Ora.Sql.Ast.OraUnusableEditionsClause)compound;
        IEnumerable<IMatchResult> bss1;
        if(c.UnusableBefore.HasValue && UnusableBeforePropMatcher.Specified) bss1=UnusableBeforePropMatcher.Matcher.MultiMatchCompound(c.UnusableBefore.Value, bs, ctxt);
        else if(!c.UnusableBefore.HasValue && !UnusableBeforePropMatcher.Specified) bss1=MatchResult.SingleElementSequence(bs);
        else yield break;
        // Each result from the UnusableBefore step is extended by every UnusableBeginningWith
        // match, so the number of results is the product of the two counts.
        foreach(var bs1 in bss1) {
            bs=bs1;
            IEnumerable<IMatchResult> bss2;
            if(c.UnusableBeginningWith.HasValue && UnusableBeginningWithPropMatcher.Specified) bss2=UnusableBeginningWithPropMatcher.Matcher.MultiMatchCompound(c.UnusableBeginningWith.Value, bs, ctxt);
            else if(!c.UnusableBeginningWith.HasValue && !UnusableBeginningWithPropMatcher.Specified) bss2=MatchResult.SingleElementSequence(bs);
            else yield break;
        foreach(var bs2 in bss2) {
            bs=bs2;
            yield return bs;
        }}
}
else yield break;
 
    }



    /// <summary>
    /// Builds "(OraUnusableEditionsClause _: ((@`_.UnusableBefore`
    /// :P1)&amp;(@`_.UnusableBeginningWith` :P2)))", where '&amp;' joins the property clauses.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
builder.Append( "(");
builder.Append( "OraUnusableEditionsClause _" );
builder.Append( ": (");
builder.Append( "(");
    builder.Append( "@`_.UnusableBefore` :");
    UnusableBeforePropMatcher.GenerateMatchinePattern(builder);
builder.Append( ")");
builder.Append( "&" );
builder.Append( "(");
    builder.Append( "@`_.UnusableBeginningWith` :");
    UnusableBeginningWithPropMatcher.GenerateMatchinePattern(builder);
builder.Append( ")");
builder.Append( ")");
builder.Append( ")");
    }
   }




   /// <summary>
   /// Checks one compound property, Edition. OraUnusableBeginningWithMatcher has the same shape for
   /// a different node type, so only the type test tells the two apart.
   /// </summary>
   public class OraUnusableBeforeMatcher : BaseTypeMatcher {
      private IMatcher EditionPropMatcher;

    public OraUnusableBeforeMatcher(IMatcher EditionPropMatcher
            ):base() {
        this.EditionPropMatcher=EditionPropMatcher;
    }

    override public IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
        IMatchResult bs=MatchResult.Fail;
        if( compound is Miberia.Ora.Sql.Ast.OraUnusableBefore) {
            Miberia.Ora.Sql.Ast.OraUnusableBefore c=(Miberia.Ora.Sql.Ast.OraUnusableBefore)compound;
            bs = new MatchResult(true);
            // Edition is required; a failing sub-result is returned unchanged as the result of the
            // whole match.
            IMatchResult bs1=EditionPropMatcher.MatchCompound(c.Edition);
            if(!bs1.Success) return bs1;
            bs=bs.Combine(bs1);
        }
        else {
            bs=MatchResult.Fail;
        }
        return bs;
    }


    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        IMatchResult bs = currBs;

if( compound is Miberia.Ora.Sql.Ast.OraUnusableBefore) {
    Miberia.Ora.Sql.Ast.OraUnusableBefore c=(Miberia.Ora.Sql.Ast.OraUnusableBefore)compound;
        // Yields one result per way Edition matches, each built on the incoming result.
        foreach(var bs1 in EditionPropMatcher.MultiMatchCompound(c.Edition, bs, ctxt)) {
            bs=bs1;
            yield return bs;
        }
}
else yield break;
 
    }



    public override void GenerateMatchinePattern(StringBuilder builder) {
builder.Append( "(");
builder.Append( "OraUnusableBefore _" );
builder.Append( ": (");
builder.Append( "(");
    builder.Append( "@`_.Edition` :");
    EditionPropMatcher.GenerateMatchinePattern(builder);
builder.Append( ")");
builder.Append( ")");
builder.Append( ")");
    }
   }




   public class OraUnusableBeginningWithMatcher : BaseTypeMatcher {
      private IMatcher EditionPropMatcher;

    public OraUnusableBeginningWithMatcher(IMatcher EditionPropMatcher
            ):base() {
        this.EditionPropMatcher=EditionPropMatcher;
    }

    /// <summary>
    /// Identical in logic to OraUnusableBeforeMatcher.Match apart from the node type tested, so an
    /// OraUnusableBefore node fails here even when its Edition would match.
    /// </summary>
    override public IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
        IMatchResult bs=MatchResult.Fail;
        if( compound is Miberia.Ora.Sql.Ast.OraUnusableBeginningWith) {
            Miberia.Ora.Sql.Ast.OraUnusableBeginningWith c=(Miberia.Ora.Sql.Ast.OraUnusableBeginningWith)compound;
            bs = new MatchResult(true);
            IMatchResult bs1=EditionPropMatcher.MatchCompound(c.Edition);
            if(!bs1.Success) return bs1;
            bs=bs.Combine(bs1);
        }
        else {
            bs=MatchResult.Fail;
        }
        return bs;
    }


    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        IMatchResult bs = currBs;

if( compound is Miberia.Ora.Sql.Ast.OraUnusableBeginningWith) {
    Miberia.Ora.Sql.Ast.OraUnusableBeginningWith c=(Miberia.Ora.Sql.Ast.OraUnusableBeginningWith)compound;
        foreach(var bs1 in EditionPropMatcher.MultiMatchCompound(c.Edition, bs, ctxt)) {
            bs=bs1;
            yield return bs;
        }
}
else yield break;
 
    }



    public override void GenerateMatchinePattern(StringBuilder builder) {
builder.Append( "(");
builder.Append( "OraUnusableBeginningWith _" );
builder.Append( ": (");
builder.Append( "(");
    builder.Append( "@`_.Edition` :");
    EditionPropMatcher.GenerateMatchinePattern(builder);
builder.Append( ")");
builder.Append( ")");
builder.Append( ")");
    }
   }




   public partial class OraSubstitutableAtAllLevelsMatcher : BaseTypeMatcher {

    /// <summary>
    /// Stores the OptionMatcher for the optional Not atom, which Match, MultiMatchCompound and
    /// GenerateMatchinePattern all read.
    /// </summary>
    public OraSubstitutableAtAllLevelsMatcher(OptionMatcher NotPropMatcher
            ):base() {
        this.NotPropMatcher=NotPropMatcher;
    }

    override public IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
        IMatchResult bs=MatchResult.Fail;
        if( compound is Miberia.Ora.Sql.Ast.OraSubstitutableAtAllLevels) {
            Miberia.Ora.Sql.Ast.OraSubstitutableAtAllLevels c=(Miberia.Ora.Sql.Ast.OraSubstitutableAtAllLevels)compound;
            bs = new MatchResult(true);
            IMatchResult bs1;
            // Not is an atom, so the inner matcher is called through MatchAtom. The usual presence
            // rule applies: a node carrying Not against an unspecified pattern returns Fail.
            if(c.Not.HasValue && NotPropMatcher.Specified) bs1=NotPropMatcher.Matcher.MatchAtom(c.Not.Value);
            else if(!c.Not.HasValue && !NotPropMatcher.Specified) bs1=new MatchResult(true);
            else return MatchResult.Fail;
            if(!bs1.Success) return bs1;
            bs=bs.Combine(bs1);
        }
        else {
            bs=MatchResult.Fail;
        }
        return bs;
    }


    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        IMatchResult bs = currBs;

if( compound is Miberia.Ora.Sql.Ast.OraSubstitutableAtAllLevels) {
    Miberia.Ora.Sql.Ast.OraSubstitutableAtAllLevels c=(Miberia.Ora.Sql.Ast.OraSubstitutableAtAllLevels)compound;
        IEnumerable<IMatchResult> bss1;
        // Absent in both gives the incoming result once; present in both gives one result per way
        // the atom matches.
        if(c.Not.HasValue && NotPropMatcher.Specified) bss1=NotPropMatcher.Matcher.MultiMatchAtom(c.Not.Value, bs, ctxt);
        else if(!c.Not.HasValue && !NotPropMatcher.Specified) bss1=MatchResult.SingleElementSequence(bs);
        else yield break;
        foreach(var bs1 in bss1) {
            bs=bs1;
            yield return bs;
        }
}
else yield break;
 
    }



    /// <summary>
    /// Builds "(OraSubstitutableAtAllLevels _: ((@`_.Not` :P)))", with P written by the
    /// OptionMatcher.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
builder.Append( "(");
builder.Append( "OraSubstitutableAtAllLevels _" );
builder.Append( ": (");
builder.Append( "(");
    builder.Append( "@`_.Not` :");
    NotPropMatcher.GenerateMatchinePattern(builder);
builder.Append( ")");
builder.Append( ")");
builder.Append( ")");
    }
   }

   }





}
