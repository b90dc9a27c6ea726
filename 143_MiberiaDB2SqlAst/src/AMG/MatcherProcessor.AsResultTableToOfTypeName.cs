/*
 * Matches DB2 SQL syntax-tree nodes against structured patterns, with one nested matcher class per
 * node type. Each matcher receives sub-matchers for its node's properties through its constructor.
 * Match tests a node once: it fails on the wrong node type and otherwise folds each property's
 * result into a single result with Combine, stopping at the first failure. MultiMatchCompound does
 * the same lazily but yields every way the node can match, passing the incoming result through the
 * properties in order so each property's matches build on the previous one's.
 * GenerateMatchinePattern writes the same structure out as pattern text.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
namespace Miberia.DB2.Sql.Ast.AMG{
    public abstract partial class MatcherProcessor:BaseMatcherProcessor{
        public partial class Db2AsResultTableMatcher:BaseTypeMatcher{
            /// <summary>
            /// Yields nothing when the node is not a Db2AsResultTable. Otherwise, for each
            /// AsSubqueryClause result, it yields every CopyOptions result that extends it. With 2
            /// results for the first property and 3 for the second, up to 6 results come out in
            /// nested order. Nothing runs until the caller enumerates.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
                var acc= currBs;
                if(compound is Db2AsResultTable c){
                    // Each result for the first property becomes the starting state for the
                    // second, so whatever the first match recorded is carried forward.
                    foreach(var kw in AsSubqueryClausePropMatcher.MultiMatchCompound(c.AsSubqueryClause,acc,ctxt)){
                        acc=kw;
                        // The inner call is made right after acc is set to kw. The inner
                        // enumeration therefore starts from this outer result, and later changes
                        // to acc inside the loop do not alter the arguments it was created with.
                        foreach(var dc0 in CopyOptionsPropMatcher.MultiMatch(0,c.CopyOptions,acc,ctxt)){
                            acc = dc0;
                            yield return acc;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(Db2AsResultTable _: ((@`_.AsSubqueryClause` :X)&amp;(@`_.CopyOptions`
            /// :Y)))", where X and Y are the texts written by the two sub-matchers. Four
            /// parentheses open and four close, so the appends must stay paired if a property is
            /// added or removed.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                builder.Append("Db2AsResultTable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AsSubqueryClause` :");
                AsSubqueryClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The "&" joins the two property clauses, so both must hold in the written
                // pattern, just as both must match in MultiMatchCompound.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CopyOptions` :");
                CopyOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for Db2BusinessTimeWithoutOverlaps nodes, whose only property is an optional
        /// Comma.
        /// </summary>
        public class Db2BusinessTimeWithoutOverlapsMatcher:BaseTypeMatcher{
            /// <summary>
            /// Specified tells whether the pattern expects a Comma, and Matcher tests the value
            /// when one is expected.
            /// </summary>
            private OptionMatcher CommaPropMatcher;
            public Db2BusinessTimeWithoutOverlapsMatcher(OptionMatcher CommaPropMatcher):base(){
                this.CommaPropMatcher = CommaPropMatcher;
            }
            /// <summary>
            /// Returns Fail for other node types. Otherwise the result depends on whether the node
            /// has a Comma and whether the pattern specifies one.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound){
                IMatchResult rslt;
                if(compound is Db2BusinessTimeWithoutOverlaps c){
                    IMatchResult subResult;
                    // Starts from a success so that Combine has a base to fold the property
                    // results into.
                    rslt = new MatchResult(true);
                    // A present Comma with a specified pattern is matched as an atom. If both are
                    // absent, the match succeeds. A Comma on only one side fails: for example, a
                    // node with a Comma fails against a pattern that leaves it unspecified.
                    if(c.Comma.HasValue && CommaPropMatcher.Specified){
                        subResult=CommaPropMatcher.Matcher.MatchAtom(c.Comma.Value);
                    }
                    else if(!c.Comma.HasValue && !CommaPropMatcher.Specified){
                        subResult=new MatchResult(true);
                    }
                    else{
                        subResult=MatchResult.Fail;
                    }
                    // Returns the failing sub-result itself rather than MatchResult.Fail, so the
                    // caller sees what the property matcher produced.
                    if(!subResult.Success){return subResult;}
                    rslt = rslt.Combine(subResult);
                }
                else{
                    rslt=MatchResult.Fail;
                }
                return rslt;
            }
            /// <summary>
            /// Follows the same presence rules as Match but yields every result, each extending
            /// currBs. A presence mismatch or a wrong node type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
                var acc= currBs;
                if(compound is Db2BusinessTimeWithoutOverlaps c){
                    System.Collections.Generic.IEnumerable<IMatchResult> mmr;
                    if(c.Comma.HasValue && CommaPropMatcher.Specified){
                        mmr=CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value,acc,ctxt);
                    }
                    else if(!c.Comma.HasValue && !CommaPropMatcher.Specified){
                        // When both the value and the pattern are absent, there is nothing to add,
                        // so acc becomes the only result.
                        mmr=MatchResult.SingleElementSequence(acc);
                    }
                    else{
                        // On a presence mismatch the iterator ends with no results, which the
                        // caller reads as no match.
                        yield break;
                    }
                    foreach(var kw in mmr){
                        acc = kw;
                        yield return acc;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                builder.Append("Db2BusinessTimeWithoutOverlaps _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for Db2CcsiClause nodes, whose Keyword holds one of two alternatives identified
        /// by Kind.
        /// </summary>
        public class Db2CcsiClauseMatcher:BaseTypeMatcher{
            /// <summary>
            /// The ChoiceMatcher's Kind names which alternative the pattern expects, and its
            /// Matcher tests that alternative.
            /// </summary>
            private ChoiceMatcher KeywordPropMatcher;
            public Db2CcsiClauseMatcher(ChoiceMatcher KeywordPropMatcher):base(){
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound){
                IMatchResult rslt;
                if(compound is Db2CcsiClause c){
                    IMatchResult subResult;
                    rslt = new MatchResult(true);
                    // The node's Kind must equal the pattern's before any value is examined. A
                    // node of Kind 1 checked against a pattern of Kind 2 fails at once.
                    if(c.Keyword.Kind == KeywordPropMatcher.Kind){
                        // Kind 1 carries an atom in Value1 and Kind 2 carries a compound in
                        // Value2, so each is passed to the matching method for its shape.
                        if(c.Keyword.Kind == 1){
                            subResult=KeywordPropMatcher.Matcher.MatchAtom(c.Keyword.Value1);
                        }
                        else if(c.Keyword.Kind == 2){
                            subResult=KeywordPropMatcher.Matcher.MatchCompound(c.Keyword.Value2);
                        }
                        else{
                            // A Kind other than 1 or 2 fails even when node and pattern agree on
                            // it.
                            subResult=MatchResult.Fail;
                        }
                    }
                    else{
                        subResult=MatchResult.Fail;
                    }
                    if(!subResult.Success){return subResult;}
                    rslt = rslt.Combine(subResult);
                }
                else{
                    rslt=MatchResult.Fail;
                }
                return rslt;
            }
            /// <summary>
            /// Enumerating form of Match. A Kind mismatch, an unknown Kind or a wrong node type
            /// yields nothing, because the iterator then ends without a yield.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
                var acc= currBs;
                if(compound is Db2CcsiClause c){
                    if(c.Keyword.Kind == KeywordPropMatcher.Kind){
                        System.Collections.Generic.IEnumerable<IMatchResult> mmr;
                        if(c.Keyword.Kind == 1){
                            mmr=KeywordPropMatcher.Matcher.MultiMatchAtom(c.Keyword.Value1,acc,ctxt);
                        }
                        else if(c.Keyword.Kind == 2){
                            mmr=KeywordPropMatcher.Matcher.MultiMatchCompound(c.Keyword.Value2,acc,ctxt);
                        }
                        else{
                            yield break;
                        }
                        // Passes through every result of the chosen alternative's matcher
                        // unchanged.
                        foreach(var kw in mmr){
                            acc = kw;
                            yield return acc;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(Db2CcsiClause _: ((@`_.Keyword` :X)))", with X written by the
            /// ChoiceMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                builder.Append("Db2CcsiClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for Db2CheckConstraintDefinition nodes with two optional properties,
        /// SearchCondition and FunctionalDependency, checked in that order.
        /// </summary>
        public class Db2CheckConstraintDefinitionMatcher:BaseTypeMatcher{
            private OptionMatcher SearchConditionPropMatcher;
            private OptionMatcher FunctionalDependencyPropMatcher;
            public Db2CheckConstraintDefinitionMatcher(OptionMatcher SearchConditionPropMatcher, OptionMatcher FunctionalDependencyPropMatcher):base(){
                this.SearchConditionPropMatcher = SearchConditionPropMatcher;
                this.FunctionalDependencyPropMatcher = FunctionalDependencyPropMatcher;
            }
            /// <summary>
            /// Each optional property follows the presence rules: it is matched when both node and
            /// pattern have it and passes when both lack it. The first failure is returned at once,
            /// so FunctionalDependency is never examined if SearchCondition fails.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound){
                IMatchResult rslt;
                if(compound is Db2CheckConstraintDefinition c){
                    IMatchResult subResult;
                    rslt = new MatchResult(true);
                    if(c.SearchCondition.HasValue && SearchConditionPropMatcher.Specified){
                        subResult=SearchConditionPropMatcher.Matcher.MatchCompound(c.SearchCondition.Value);
                    }
                    else if(!c.SearchCondition.HasValue && !SearchConditionPropMatcher.Specified){
                        subResult=new MatchResult(true);
                    }
                    else{
                        subResult=MatchResult.Fail;
                    }
                    if(!subResult.Success){return subResult;}
                    rslt = rslt.Combine(subResult);
                    // By this point rslt already holds the SearchCondition outcome, and this
                    // second result is combined onto it.
                    if(c.FunctionalDependency.HasValue && FunctionalDependencyPropMatcher.Specified){
                        subResult=FunctionalDependencyPropMatcher.Matcher.MatchCompound(c.FunctionalDependency.Value);
                    }
                    else if(!c.FunctionalDependency.HasValue && !FunctionalDependencyPropMatcher.Specified){
                        subResult=new MatchResult(true);
                    }
                    else{
                        subResult=MatchResult.Fail;
                    }
                    if(!subResult.Success){return subResult;}
                    rslt = rslt.Combine(subResult);
                }
                else{
                    rslt=MatchResult.Fail;
                }
                return rslt;
            }
            /// <summary>
            /// Yields every combination of SearchCondition results followed by FunctionalDependency
            /// results, each extending the previous one. A presence mismatch on either property
            /// produces no results.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
                var acc= currBs;
                if(compound is Db2CheckConstraintDefinition c){
                    System.Collections.Generic.IEnumerable<IMatchResult> mmr;
                    if(c.SearchCondition.HasValue && SearchConditionPropMatcher.Specified){
                        mmr=SearchConditionPropMatcher.Matcher.MultiMatchCompound(c.SearchCondition.Value,acc,ctxt);
                    }
                    else if(!c.SearchCondition.HasValue && !SearchConditionPropMatcher.Specified){
                        mmr=MatchResult.SingleElementSequence(acc);
                    }
                    else{
                        yield break;
                    }
                    // Each SearchCondition result becomes the starting state from which
                    // FunctionalDependency is matched.
                    foreach(var kw in mmr){
                        acc = kw;
                        System.Collections.Generic.IEnumerable<IMatchResult> mmr1;
                        if(c.FunctionalDependency.HasValue && FunctionalDependencyPropMatcher.Specified){
                            mmr1=FunctionalDependencyPropMatcher.Matcher.MultiMatchCompound(c.FunctionalDependency.Value,acc,ctxt);
                        }
                        else if(!c.FunctionalDependency.HasValue && !FunctionalDependencyPropMatcher.Specified){
                            mmr1=MatchResult.SingleElementSequence(acc);
                        }
                        else{
                            // The break leaves the outer loop. FunctionalDependency's presence
                            // does not depend on the outer result, so a mismatch would fail for
                            // every remaining outer result, and stopping here yields nothing at
                            // all.
                            break;
                        }
                        foreach(var dc0 in mmr1){
                            acc = dc0;
                            yield return acc;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(Db2CheckConstraintDefinition _: ((@`_.SearchCondition`
            /// :X)&amp;(@`_.FunctionalDependency` :Y)))". The OptionMatchers write X and Y, so the
            /// texts for absent and present values come from them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                builder.Append("Db2CheckConstraintDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SearchCondition` :");
                SearchConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FunctionalDependency` :");
                FunctionalDependencyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for Db2DataInitiallyDeferred nodes, which have no properties to compare, so a
        /// match is decided by node type alone.
        /// </summary>
        public class Db2DataInitiallyDeferredMatcher:BaseTypeMatcher{
            public Db2DataInitiallyDeferredMatcher():base(){
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound){
                IMatchResult rslt;
                if(compound is Db2DataInitiallyDeferred){
                    rslt = new MatchResult(true);
                }
                else{
                    rslt=MatchResult.Fail;
                }
                return rslt;
            }
            /// <summary>
            /// Yields the incoming result exactly once for the right node type, adding nothing to
            /// it, and yields nothing otherwise.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
                var acc= currBs;
                if(compound is Db2DataInitiallyDeferred){
                    yield return acc;
                }
                else{
                    yield break;
                }
            }
            /// <summary>
            /// Writes just "(Db2DataInitiallyDeferred _)", with no property clause because there
            /// are no properties.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                builder.Append("Db2DataInitiallyDeferred _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for Db2DefinitionOnly nodes. Like the previous matcher it has no properties, so
        /// only the node type is tested.
        /// </summary>
        public class Db2DefinitionOnlyMatcher:BaseTypeMatcher{
            public Db2DefinitionOnlyMatcher():base(){
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound){
                IMatchResult rslt;
                if(compound is Db2DefinitionOnly){
                    rslt = new MatchResult(true);
                }
                else{
                    rslt=MatchResult.Fail;
                }
                return rslt;
            }
            /// <summary>
            /// Yields currBs once for a Db2DefinitionOnly node and nothing for any other node.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
                var acc= currBs;
                if(compound is Db2DefinitionOnly){
                    yield return acc;
                }
                else{
                    yield break;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                builder.Append("Db2DefinitionOnly _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for Db2ForStringSubtypeData nodes with one required StringSubtype property.
        /// </summary>
        public class Db2ForStringSubtypeDataMatcher:BaseTypeMatcher{
            private IMatcher StringSubtypePropMatcher;
            public Db2ForStringSubtypeDataMatcher(IMatcher StringSubtypePropMatcher):base(){
                this.StringSubtypePropMatcher = StringSubtypePropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound){
                IMatchResult rslt;
                if(compound is Db2ForStringSubtypeData c){
                    IMatchResult subResult;
                    rslt = new MatchResult(true);
                    // StringSubtype is tested as an atom, and there is no presence check because
                    // the property is required rather than optional.
                    subResult=StringSubtypePropMatcher.MatchAtom(c.StringSubtype);
                    if(!subResult.Success){return subResult;}
                    rslt = rslt.Combine(subResult);
                }
                else{
                    rslt=MatchResult.Fail;
                }
                return rslt;
            }
            /// <summary>
            /// Yields each result of the StringSubtype matcher, each extending currBs. It yields
            /// nothing if that matcher yields nothing or the node type differs.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
                var acc= currBs;
                if(compound is Db2ForStringSubtypeData c){
                    foreach(var kw in StringSubtypePropMatcher.MultiMatchAtom(c.StringSubtype,acc,ctxt)){
                        acc = kw;
                        yield return acc;
                    }
                }
            }
            /// <summary>
            /// Writes "(Db2ForStringSubtypeData _: ((@`_.StringSubtype` :X)))", with X written by
            /// the sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                builder.Append("Db2ForStringSubtypeData _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StringSubtype` :");
                StringSubtypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for Db2Hierarchy nodes with one required HierarchyName property.
        /// </summary>
        public class Db2HierarchyMatcher:BaseTypeMatcher{
            private IMatcher HierarchyNamePropMatcher;
            public Db2HierarchyMatcher(IMatcher HierarchyNamePropMatcher):base(){
                this.HierarchyNamePropMatcher = HierarchyNamePropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound){
                IMatchResult rslt;
                if(compound is Db2Hierarchy c){
                    IMatchResult subResult;
                    rslt = new MatchResult(true);
                    // HierarchyName is a compound, so it goes to MatchCompound, unlike the atom
                    // properties in the neighbouring matchers.
                    subResult=HierarchyNamePropMatcher.MatchCompound(c.HierarchyName);
                    if(!subResult.Success){return subResult;}
                    rslt = rslt.Combine(subResult);
                }
                else{
                    rslt=MatchResult.Fail;
                }
                return rslt;
            }
            /// <summary>
            /// Passes through every HierarchyName result, each built on currBs.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
                var acc= currBs;
                if(compound is Db2Hierarchy c){
                    foreach(var kw in HierarchyNamePropMatcher.MultiMatchCompound(c.HierarchyName,acc,ctxt)){
                        acc = kw;
                        yield return acc;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                builder.Append("Db2Hierarchy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.HierarchyName` :");
                HierarchyNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for Db2MaintainedBy nodes, whose Keyword is a single atom here, not the two-way
        /// choice used by Db2CcsiClauseMatcher.
        /// </summary>
        public class Db2MaintainedByMatcher:BaseTypeMatcher{
            private IMatcher KeywordPropMatcher;
            public Db2MaintainedByMatcher(IMatcher KeywordPropMatcher):base(){
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound){
                IMatchResult rslt;
                if(compound is Db2MaintainedBy c){
                    IMatchResult subResult;
                    rslt = new MatchResult(true);
                    // The sub-matcher's result decides the whole match because Keyword is the only
                    // property.
                    subResult=KeywordPropMatcher.MatchAtom(c.Keyword);
                    if(!subResult.Success){return subResult;}
                    rslt = rslt.Combine(subResult);
                }
                else{
                    rslt=MatchResult.Fail;
                }
                return rslt;
            }
            /// <summary>
            /// Yields each Keyword match result. An empty sequence means the node does not match.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
                var acc= currBs;
                if(compound is Db2MaintainedBy c){
                    foreach(var kw in KeywordPropMatcher.MultiMatchAtom(c.Keyword,acc,ctxt)){
                        acc = kw;
                        yield return acc;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                builder.Append("Db2MaintainedBy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for Db2MaterializedQueryDefinition nodes with two required compound properties,
        /// AsSubquery and RefreshableTable.
        /// </summary>
        public class Db2MaterializedQueryDefinitionMatcher:BaseTypeMatcher{
            private IMatcher AsSubqueryPropMatcher;
            private IMatcher RefreshableTablePropMatcher;
            public Db2MaterializedQueryDefinitionMatcher(IMatcher AsSubqueryPropMatcher, IMatcher RefreshableTablePropMatcher):base(){
                this.AsSubqueryPropMatcher = AsSubqueryPropMatcher;
                this.RefreshableTablePropMatcher = RefreshableTablePropMatcher;
            }
            /// <summary>
            /// Both properties must match, AsSubquery first. If AsSubquery fails, its failing
            /// result is returned and RefreshableTable is not tested.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound){
                IMatchResult rslt;
                if(compound is Db2MaterializedQueryDefinition c){
                    IMatchResult subResult;
                    rslt = new MatchResult(true);
                    subResult=AsSubqueryPropMatcher.MatchCompound(c.AsSubquery);
                    if(!subResult.Success){return subResult;}
                    rslt = rslt.Combine(subResult);
                    subResult=RefreshableTablePropMatcher.MatchCompound(c.RefreshableTable);
                    if(!subResult.Success){return subResult;}
                    rslt = rslt.Combine(subResult);
                }
                else{
                    rslt=MatchResult.Fail;
                }
                return rslt;
            }
            /// <summary>
            /// Yields every pairing of an AsSubquery result with a RefreshableTable result built on
            /// it. With 2 and 1 results, up to 2 come out, in AsSubquery order.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
                var acc= currBs;
                if(compound is Db2MaterializedQueryDefinition c){
                    foreach(var kw in AsSubqueryPropMatcher.MultiMatchCompound(c.AsSubquery,acc,ctxt)){
                        acc = kw;
                        // The inner match starts from the outer result kw, so it extends what
                        // AsSubquery recorded.
                        foreach(var dc0 in RefreshableTablePropMatcher.MultiMatchCompound(c.RefreshableTable,acc,ctxt)){
                            acc = dc0;
                            yield return acc;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(Db2MaterializedQueryDefinition _: ((@`_.AsSubquery`
            /// :X)&amp;(@`_.RefreshableTable` :Y)))", with the clauses in the same order as the
            /// matching.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                builder.Append("Db2MaterializedQueryDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AsSubquery` :");
                AsSubqueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RefreshableTable` :");
                RefreshableTablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class Db2OfTypeNameMatcher:BaseTypeMatcher{
            /// <summary>
            /// Tests the required UserDefinedTypeName compound.
            /// </summary>
            private IMatcher UserDefinedTypeNamePropMatcher;
            /// <summary>
            /// Decides whether TypedTableOption must be present and how it is matched when it is.
            /// </summary>
            private OptionMatcher TypedTableOptionPropMatcher;
            public Db2OfTypeNameMatcher(IMatcher UserDefinedTypeNamePropMatcher, OptionMatcher TypedTableOptionPropMatcher):base(){
                this.UserDefinedTypeNamePropMatcher = UserDefinedTypeNamePropMatcher;
                this.TypedTableOptionPropMatcher = TypedTableOptionPropMatcher;
            }
            /// <summary>
            /// The required name is checked first, then the optional TypedTableOption under the
            /// presence rules. The first failing sub-result is returned as it is, and a node of
            /// another type gives Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound){
                IMatchResult rslt;
                if(compound is Db2OfTypeName c){
                    IMatchResult subResult;
                    rslt = new MatchResult(true);
                    subResult=UserDefinedTypeNamePropMatcher.MatchCompound(c.UserDefinedTypeName);
                    if(!subResult.Success){return subResult;}
                    rslt = rslt.Combine(subResult);
                    // The option is matched only when both the node and the pattern have it. If
                    // both lack it the match succeeds, and if only one has it the match fails.
                    if(c.TypedTableOption.HasValue && TypedTableOptionPropMatcher.Specified){
                        subResult=TypedTableOptionPropMatcher.Matcher.MatchCompound(c.TypedTableOption.Value);
                    }
                    else if(!c.TypedTableOption.HasValue && !TypedTableOptionPropMatcher.Specified){
                        subResult=new MatchResult(true);
                    }
                    else{
                        subResult=MatchResult.Fail;
                    }
                    if(!subResult.Success){return subResult;}
                    rslt = rslt.Combine(subResult);
                }
                else{
                    rslt=MatchResult.Fail;
                }
                return rslt;
            }
        }
    }
}
