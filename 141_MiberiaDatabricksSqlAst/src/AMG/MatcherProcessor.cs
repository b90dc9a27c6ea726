using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Atom = Zenletia.Common.AST.Atom;
using Miberia.Databricks.Sql.Ast;
using Miberia.Hv.Sql.Ast;
using Miberia.AnsiSql.AST;
using OptionMatcher = Zenletia.Common.Tools.Matching.OptionMatcher;

namespace Miberia.Databricks.Sql.Ast.AMG
{
    /// <summary>
    /// Represents base class that automatically dispatches to CreateTypeMatcher methods
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public abstract class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Factory used to create new matchers
        /// </summary>
        public ASTMatcherFactory Factory = new ASTMatcherFactory();

        /// <summary>
        /// Initializes a new instance of the <see cref="MatcherProcessor"/> class.
        /// </summary>
        public MatcherProcessor()
        {
            // The table has seven slots, indexed by the DbxConstants values; only Stat and
            // DeltaTableReference get a handler here, so other slots stay null.
            functions = new Func<ICompound, IPrepareContext, IMatcher>[7];
            functions[DbxConstants.Stat] = PrepareStatMatcher;
            functions[DbxConstants.DeltaTableReference] = PrepareDeltaTableReferenceMatcher;
        }

        /// <summary>
        /// This method generates a IMatcher for a given compound Atom
        /// </summary>
        /// <param name="xP">the abstract syntax compound to be transformed into a IMatcher</param>
        /// <param name="ctxt">the prepare context thar holds global state</param>
        /// <returns>The transformed xP node</returns>
        public virtual IMatcher PrepareStatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast throws if the dispatcher hands in any node other than a DbxStat; the table
            // entry keeps these in step.
            var typedNode = ((DbxStat)xP);

            // Stat and Semicolon are reached through HvStat, so DbxStat must keep deriving from
            // HvStat for these casts to hold.
            var prop1 = PrepareTypeMatcher(((HvStat)typedNode).Stat, ctxt);
            // With no semicolon the option matcher is built with a null inner matcher, so the
            // pattern then requires the semicolon to be absent too.
            var prop2 = PrepareOptionTypeMatcher(false, ((HvStat)typedNode).Semicolon.HasValue ? PrepareAtomValueMatcher(((HvStat)typedNode).Semicolon.Value, ctxt) : null);
            
            return Factory.CreateDbxStatMatcher(prop1, prop2);
        }

        /// <summary>
        /// This method generates a IMatcher for a given compound Atom
        /// </summary>
        /// <param name="xP">the abstract syntax compound to be transformed into a IMatcher</param>
        /// <param name="ctxt">the prepare context thar holds global state</param>
        /// <returns>The transformed xP node</returns>
        public virtual IMatcher PrepareDeltaTableReferenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var typedNode = ((DbxDeltaTableReference)xP);

            // The four property matchers are built in the same order the factory takes them;
            // swapping two would pair a matcher with the wrong property.
            var prop1 = PrepareTypeMatcher(typedNode.TableOrQuery, ctxt);
            var prop2 = PrepareAtomValueMatcher(typedNode.VersionOrTimestamp, ctxt);
            var prop3 = PrepareTypeMatcher(typedNode.VersionExpression, ctxt);
            // Options lives on SqlTableFactor, so the node is cast up to reach it; the sequence
            // matcher covers the whole list, empty included.
            var prop4 = PrepareCompoundSequenceTypeMatcher(((SqlTableFactor)typedNode).Options, ctxt);
            
            return Factory.CreateDbxDeltaTableReferenceMatcher(prop1, prop2, prop3, prop4);
        }

        /// <summary>
        /// Matcher class for DbxStat
        /// </summary>
        public class DbxStatMatcher : BaseTypeMatcher
        {
            IMatcher StatPropMatcher;
            OptionMatcher SemicolonPropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref="DbxStatMatcher"/> class
            /// </summary>
            /// <param name="StatPropMatcher">The matcher for Stat</param>
            /// <param name="SemicolonPropMatcher">The matcher for Semicolon</param>
            public DbxStatMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
            {
                this.StatPropMatcher = StatPropMatcher;
                this.SemicolonPropMatcher = SemicolonPropMatcher;
            }

            /// <summary>
            /// Applies the match algorithm returning a IMatchResult result.
            /// </summary>
            /// <param name="compound">The compound to be matched</param>
            /// <returns>The match result</returns>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult res;
                // Any node that is not a DbxStat fails at once rather than throwing.
                if (compound is DbxStat)
                {
                    var typedNode = (DbxStat)compound;
                    res = new MatchResult(true);
                    
                    // Each property is matched in turn and the first failure is returned as is, so
                    // later properties are never tried and no partial bindings are combined.
                    var tmpRes0 = StatPropMatcher.MatchCompound(typedNode.Stat);
                    if (!tmpRes0.Success)
                        return tmpRes0;
                    res = res.Combine(tmpRes0);

                    // Four cases: both present matches the atom; both absent succeeds; present on
                    // one side only fails. A pattern without a semicolon thus never matches a
                    // statement that has one.
                    tmpRes0 = typedNode.Semicolon.HasValue && SemicolonPropMatcher.Specified ? SemicolonPropMatcher.Matcher.MatchAtom(typedNode.Semicolon.Value) : (!typedNode.Semicolon.HasValue && !SemicolonPropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail);
                    if (!tmpRes0.Success)
                        return tmpRes0;
                    res = res.Combine(tmpRes0);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// Applies the match algorithm returning a IMatchResult enumarator result.
            /// </summary>
            /// <param name="compound">The compound to be matched</param>
            /// <returns>A enumerator of match results</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // currBsRes carries the bindings so far; each nested level starts from the result
                // of the level above.
                var currBsRes = currBs;

                if (compound is DbxStat)
                {
                    var typedNode = (DbxStat)compound;
                    
                    foreach (var tmpRes0 in StatPropMatcher.MultiMatchCompound(typedNode.Stat, currBsRes, ctxt))
                    {
                        currBsRes = tmpRes0;
                        
                        // The semicolon yields the same three-way outcome as Match, but as
                        // sequences: absent on both sides yields the current bindings once, and a
                        // mismatch yields nothing, which drops that Stat alternative.
                        foreach(var enm in typedNode.Semicolon.HasValue && SemicolonPropMatcher.Specified ? SemicolonPropMatcher.Matcher.MultiMatchAtom(typedNode.Semicolon.Value, currBsRes, ctxt) : (!typedNode.Semicolon.HasValue && !SemicolonPropMatcher.Specified ? MatchResult.SingleElementSequence(currBsRes) : MatchResult.EmptyEnumerable))
                        {
                            yield return enm;
                        }
                    }
                }
                // A node of any other type yields no results rather than a failure value.
                yield break;
            }

            /// <summary>
            /// Generates the Matching pattern syntax.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                // The text reads as "(DbxStat _: ((@`_.Stat` :P1)&(@`_.Semicolon` :P2)))", where
                // each P is written by the property's own matcher.
                builder.Append("DbxStat _");
                {
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Stat` :");
                    StatPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Semicolon` :");
                    SemicolonPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher class for DbxDeltaTableReference
        /// </summary>
        public class DbxDeltaTableReferenceMatcher : BaseTypeMatcher
        {
            IMatcher TableOrQueryPropMatcher;
            IMatcher VersionOrTimestampPropMatcher;
            IMatcher VersionExpressionPropMatcher;
            ISeqMatcher<Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref="DbxDeltaTableReferenceMatcher"/> class
            /// </summary>
            /// <param name="TableOrQueryPropMatcher">The matcher for TableOrQuery</param>
            /// <param name="VersionOrTimestampPropMatcher">The matcher for VersionOrTimestamp</param>
            /// <param name="VersionExpressionPropMatcher">The matcher for VersionExpression</param>
            /// <param name="OptionsPropMatcher">The matcher for Options</param>
            public DbxDeltaTableReferenceMatcher(IMatcher TableOrQueryPropMatcher, IMatcher VersionOrTimestampPropMatcher, IMatcher VersionExpressionPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher)
            {
                this.TableOrQueryPropMatcher = TableOrQueryPropMatcher;
                this.VersionOrTimestampPropMatcher = VersionOrTimestampPropMatcher;
                this.VersionExpressionPropMatcher = VersionExpressionPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            /// <summary>
            /// Applies the match algorithm returning a IMatchResult result.
            /// </summary>
            /// <param name="compound">The compound to be matched</param>
            /// <returns>The match result</returns>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult res;
                // As in DbxStatMatcher, a wrong node type fails without throwing and the first
                // failing property ends the match.
                if (compound is DbxDeltaTableReference)
                {
                    var typedNode = (DbxDeltaTableReference)compound;
                    res = new MatchResult(true);
                    
                    var tmpRes0 = TableOrQueryPropMatcher.MatchCompound(typedNode.TableOrQuery);
                    if (!tmpRes0.Success)
                        return tmpRes0;
                    res = res.Combine(tmpRes0);

                    // VersionOrTimestamp is an atom, so it goes through MatchAtom, not
                    // MatchCompound.
                    tmpRes0 = VersionOrTimestampPropMatcher.MatchAtom(typedNode.VersionOrTimestamp);
                    if (!tmpRes0.Success)
                        return tmpRes0;
                    res = res.Combine(tmpRes0);

                    tmpRes0 = VersionExpressionPropMatcher.MatchCompound(typedNode.VersionExpression);
                    if (!tmpRes0.Success)
                        return tmpRes0;
                    res = res.Combine(tmpRes0);

                    // Matching starts at index 0, so the option sequence is matched from its first
                    // element.
                    tmpRes0 = OptionsPropMatcher.Match(0, typedNode.Options);
                    if (!tmpRes0.Success)
                        return tmpRes0;
                    res = res.Combine(tmpRes0);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// Applies the match algorithm returning a IMatchResult enumarator result.
            /// </summary>
            /// <param name="compound">The compound to be matched</param>
            /// <returns>A enumerator of match results</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBsRes = currBs;

                if (compound is DbxDeltaTableReference)
                {
                    var typedNode = (DbxDeltaTableReference)compound;
                    
                    // The loops nest in property order, so each alternative found for TableOrQuery
                    // is extended by every alternative for the later properties; the count of
                    // results is the product of the counts at each level.
                    foreach (var tmpRes0 in TableOrQueryPropMatcher.MultiMatchCompound(typedNode.TableOrQuery, currBsRes, ctxt))
                    {
                        currBsRes = tmpRes0;
                        
                        foreach (var tmpRes1 in VersionOrTimestampPropMatcher.MultiMatchAtom(typedNode.VersionOrTimestamp, currBsRes, ctxt))
                        {
                            currBsRes = tmpRes1;
                            
                            foreach (var tmpRes2 in VersionExpressionPropMatcher.MultiMatchCompound(typedNode.VersionExpression, currBsRes, ctxt))
                            {
                                currBsRes = tmpRes2;
                                
                                foreach (var tmpRes3 in OptionsPropMatcher.MultiMatch(0, typedNode.Options, currBsRes, ctxt))
                                {
                                    currBsRes = tmpRes3;
                                    // Only combinations where all four properties matched are
                                    // yielded.
                                    yield return currBsRes;
                                }
                            }
                        }
                    }
                }
                yield break;
            }

            /// <summary>
            /// Generates the Matching pattern syntax.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                // The properties are joined with "&" in the same order they are matched.
                builder.Append("DbxDeltaTableReference _");
                {
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.TableOrQuery` :");
                    TableOrQueryPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.VersionOrTimestamp` :");
                    VersionOrTimestampPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.VersionExpression` :");
                    VersionExpressionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Options` :");
                    OptionsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }
    }
}
