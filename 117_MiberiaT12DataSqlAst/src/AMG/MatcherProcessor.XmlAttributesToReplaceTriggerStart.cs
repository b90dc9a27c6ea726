/*
 * Matches syntax-tree nodes of several types against per-property sub-matchers and writes a text
 * pattern that describes each matcher. Each matcher class gets one sub-matcher per node property
 * from its constructor. Match first tests the node's runtime type, then checks the properties in a
 * fixed order, stops at the first failing property, and merges each success into a running result
 * that starts as `new MatchResult(true)`. MultiMatchCompound is a lazy generator. It starts from a
 * caller-supplied result and context, nests one loop per property, feeds each alternative into the
 * next property's matcher, and yields every complete combination. GenerateMatchinePattern writes
 * the type name, then each property as "@`_.Prop` :" followed by that property's sub-pattern,
 * joined by "&".
 */
namespace Miberia.T12Data.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Miberia.AnsiSql.AST;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdXmlAttributesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes "(TdXmlAttributes _: ((@`_.AttributesElement` :" then the property's own
            /// pattern and three closing brackets. There is only one property, so no "&amp;"
            /// separator is written. The bracket counts must stay balanced with the opening "(", ":
            /// (" and "(" appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdXmlAttributes _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AttributesElement` :");
                AttributesElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdXmlDeclaration node by its single atom property InEx. It is the simplest
        /// shape of matcher in this group: one type test, then one property.
        /// </summary>
        public class TdXmlDeclarationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the InEx atom, set once by the constructor and used by all three
            /// methods, so Match, MultiMatchCompound and the pattern text always agree.
            /// </summary>
            private IMatcher InExPropMatcher;
            public TdXmlDeclarationMatcher(IMatcher InExPropMatcher)
            {
                this.InExPropMatcher = InExPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for any node that is not a TdXmlDeclaration, without
            /// touching the sub-matcher. Otherwise the result depends only on InEx.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdXmlDeclaration)
                {
                    TdXmlDeclaration co = (TdXmlDeclaration)compound;
                    // The running result starts as a success, so combining the first property
                    // result into it keeps that property's outcome and whatever it bound.
                    IMatchResult br = new MatchResult(true);

                    IMatchResult _InExPropMatch = InExPropMatcher.MatchAtom(co.InEx);
                    if (!_InExPropMatch.Success)
                    {
                        // A failing property result is returned as it is, not replaced by
                        // MatchResult.Fail, so the caller receives the sub-matcher's own failure
                        // object.
                        return _InExPropMatch;
                    }
                    br = br.Combine(_InExPropMatch);
                    return br;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Unlike Match, this continues from currBs and the shared context instead of a fresh
            /// success. It yields one result per alternative the InEx matcher produces. A node of
            /// the wrong type gives an empty sequence, not a failure object.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult br = currBs;
                if (compound is TdXmlDeclaration)
                {
                    TdXmlDeclaration co = (TdXmlDeclaration)compound;

                    foreach (IMatchResult br1 in InExPropMatcher.MultiMatchAtom(co.InEx, br, ctxt))
                    {
                        // With a single property, each yielded value is exactly the alternative
                        // just produced. The reassignment only keeps the shape shared with the
                        // multi-property matchers.
                        br = br1;

                        yield return br;
                    }

                }
            }
            /// <summary>
            /// Produces "(TdXmlDeclaration _: ((@`_.InEx` :&lt;sub-pattern&gt;)))". The "_" after
            /// the type name is the same name that the property path "_.InEx" is written against.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdXmlDeclaration _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.InEx` :");
                InExPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdXmlRegularColumnDefinition node by two properties: the compound
        /// ColumnDefinition, then the Element sequence. ColumnDefinition is always checked first.
        /// </summary>
        public class TdXmlRegularColumnDefinitionMatcher : BaseTypeMatcher
        {
            private IMatcher ColumnDefinitionPropMatcher;
            /// <summary>
            /// Sequence matcher over TdRegularColumnDefinitionElement items. Both Match and
            /// MultiMatch call it with a start position of 0, so the whole Element sequence is
            /// matched from its first item.
            /// </summary>
            private ISeqMatcher<TdRegularColumnDefinitionElement> ElementPropMatcher;
            public TdXmlRegularColumnDefinitionMatcher(IMatcher ColumnDefinitionPropMatcher, ISeqMatcher<TdRegularColumnDefinitionElement> ElementPropMatcher)
            {
                this.ColumnDefinitionPropMatcher = ColumnDefinitionPropMatcher;
                this.ElementPropMatcher = ElementPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdXmlRegularColumnDefinition)
                {
                    TdXmlRegularColumnDefinition co = (TdXmlRegularColumnDefinition)compound;
                    IMatchResult br = new MatchResult(true);

                    // ColumnDefinition is a compound, so MatchCompound is used. If it fails,
                    // Element is never examined and that failure is returned.
                    IMatchResult _ColumnDefinitionPropMatch = ColumnDefinitionPropMatcher.MatchCompound(co.ColumnDefinition);
                    if (!_ColumnDefinitionPropMatch.Success)
                    {
                        return _ColumnDefinitionPropMatch;
                    }
                    br = br.Combine(_ColumnDefinitionPropMatch);
                    // Runs only after ColumnDefinition succeeded. Its result is merged into the
                    // one already holding ColumnDefinition's outcome, so the final result carries
                    // both.
                    IMatchResult _ElementPropMatch = ElementPropMatcher.Match(0, co.Element);
                    if (!_ElementPropMatch.Success)
                    {
                        return _ElementPropMatch;
                    }
                    br = br.Combine(_ElementPropMatch);
                    return br;
                }
                return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult br = currBs;
                if (compound is TdXmlRegularColumnDefinition)
                {
                    TdXmlRegularColumnDefinition co = (TdXmlRegularColumnDefinition)compound;

                    // Depth-first product of alternatives. For example, 2 ColumnDefinition
                    // alternatives and 3 Element alternatives each give up to 6 results, with all
                    // Element results for the first ColumnDefinition alternative coming before any
                    // for the second.
                    foreach (IMatchResult br1 in ColumnDefinitionPropMatcher.MultiMatchCompound(co.ColumnDefinition, br, ctxt))
                    {
                        // Resetting br from the outer alternative is needed. Without it, the next
                        // outer iteration's Element call would start from the last inner result
                        // instead of from its own ColumnDefinition alternative.
                        br = br1;

                        // The arguments, including br, are evaluated once when this loop starts.
                        // Assigning br2 inside the loop therefore does not change what the Element
                        // matcher continues from.
                        foreach (IMatchResult br2 in ElementPropMatcher.MultiMatch(0, co.Element, br, ctxt))
                        {
                            br = br2;

                            yield return br;
                        }
                    }

                }
            }
            /// <summary>
            /// Two properties give "(TdXmlRegularColumnDefinition _: ((@`_.ColumnDefinition`
            /// :&lt;p1&gt;)&amp;(@`_.Element` :&lt;p2&gt;)))". The "&amp;" goes only between
            /// property groups, never after the last one.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdXmlRegularColumnDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnDefinition` :");
                ColumnDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Element` :");
                ElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdZoneRoot node by its one compound property, Name. Same structure as the
        /// single-property declaration matcher, but using compound matching instead of atom
        /// matching.
        /// </summary>
        public class TdZoneRootMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            public TdZoneRootMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Any other node type gives MatchResult.Fail. A TdZoneRoot succeeds exactly when Name
            /// matches.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdZoneRoot)
                {
                    TdZoneRoot co = (TdZoneRoot)compound;
                    IMatchResult br = new MatchResult(true);

                    IMatchResult _NamePropMatch = NamePropMatcher.MatchCompound(co.Name);
                    if (!_NamePropMatch.Success)
                    {
                        return _NamePropMatch;
                    }
                    br = br.Combine(_NamePropMatch);
                    return br;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Yields one result per Name alternative, each built on currBs. A node of another type
            /// yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult br = currBs;
                if (compound is TdZoneRoot)
                {
                    TdZoneRoot co = (TdZoneRoot)compound;

                    foreach (IMatchResult br1 in NamePropMatcher.MultiMatchCompound(co.Name, br, ctxt))
                    {
                        br = br1;

                        yield return br;
                    }

                }
            }
            /// <summary>
            /// Produces "(TdZoneRoot _: ((@`_.Name` :&lt;sub-pattern&gt;)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdZoneRoot _");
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
        /// Matches a TdAlterTrigger node by the compound Name and then the AlterTriggerKeyword
        /// atom. Name is checked first, so a keyword mismatch is reported only when Name already
        /// matched.
        /// </summary>
        public class TdAlterTriggerMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            private IMatcher AlterTriggerKeywordPropMatcher;
            public TdAlterTriggerMatcher(IMatcher NamePropMatcher, IMatcher AlterTriggerKeywordPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.AlterTriggerKeywordPropMatcher = AlterTriggerKeywordPropMatcher;
            }
            /// <summary>
            /// Stops at the first failing property. With a non-matching Name, the keyword matcher
            /// is never called, and the Name failure is what the caller sees.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdAlterTrigger)
                {
                    TdAlterTrigger co = (TdAlterTrigger)compound;
                    IMatchResult br = new MatchResult(true);

                    IMatchResult _NamePropMatch = NamePropMatcher.MatchCompound(co.Name);
                    if (!_NamePropMatch.Success)
                    {
                        return _NamePropMatch;
                    }
                    br = br.Combine(_NamePropMatch);
                    // The keyword is an atom, so MatchAtom is used rather than MatchCompound.
                    IMatchResult _AlterTriggerKeywordPropMatch = AlterTriggerKeywordPropMatcher.MatchAtom(co.AlterTriggerKeyword);
                    if (!_AlterTriggerKeywordPropMatch.Success)
                    {
                        return _AlterTriggerKeywordPropMatch;
                    }
                    br = br.Combine(_AlterTriggerKeywordPropMatch);
                    return br;
                }
                return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult br = currBs;
                if (compound is TdAlterTrigger)
                {
                    TdAlterTrigger co = (TdAlterTrigger)compound;

                    // For each Name alternative, the keyword alternatives extend that one. For
                    // example, 1 Name alternative and 2 keyword alternatives give 2 results, both
                    // built on the same Name binding.
                    foreach (IMatchResult br1 in NamePropMatcher.MultiMatchCompound(co.Name, br, ctxt))
                    {
                        br = br1;

                        foreach (IMatchResult br2 in AlterTriggerKeywordPropMatcher.MultiMatchAtom(co.AlterTriggerKeyword, br, ctxt))
                        {
                            br = br2;

                            yield return br;
                        }
                    }

                }
            }
            /// <summary>
            /// Produces "(TdAlterTrigger _: ((@`_.Name` :&lt;p1&gt;)&amp;(@`_.AlterTriggerKeyword`
            /// :&lt;p2&gt;)))". The property order in the pattern matches the order used by Match.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAlterTrigger _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AlterTriggerKeyword` :");
                AlterTriggerKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdBeginAtomicTriggeredStatement node by its ProcedureStatements sequence of
        /// SqlStatementWithTermination items.
        /// </summary>
        public class TdBeginAtomicTriggeredStatementMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<SqlStatementWithTermination> ProcedureStatementsPropMatcher;
            public TdBeginAtomicTriggeredStatementMatcher(ISeqMatcher<SqlStatementWithTermination> ProcedureStatementsPropMatcher)
            {
                this.ProcedureStatementsPropMatcher = ProcedureStatementsPropMatcher;
            }
            /// <summary>
            /// The whole outcome rests on the sequence match. A node of the wrong type gives
            /// MatchResult.Fail without calling the sequence matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdBeginAtomicTriggeredStatement)
                {
                    TdBeginAtomicTriggeredStatement co = (TdBeginAtomicTriggeredStatement)compound;
                    IMatchResult br = new MatchResult(true);

                    // Start position 0 means the sequence matcher sees ProcedureStatements from
                    // its first statement. Whether it needs to consume all of them is up to that
                    // matcher.
                    IMatchResult _ProcedureStatementsPropMatch = ProcedureStatementsPropMatcher.Match(0, co.ProcedureStatements);
                    if (!_ProcedureStatementsPropMatch.Success)
                    {
                        return _ProcedureStatementsPropMatch;
                    }
                    br = br.Combine(_ProcedureStatementsPropMatch);
                    return br;
                }
                return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult br = currBs;
                if (compound is TdBeginAtomicTriggeredStatement)
                {
                    TdBeginAtomicTriggeredStatement co = (TdBeginAtomicTriggeredStatement)compound;

                    // Each way the sequence matcher can match the statements, continuing from
                    // currBs, becomes one yielded result.
                    foreach (IMatchResult br1 in ProcedureStatementsPropMatcher.MultiMatch(0, co.ProcedureStatements, br, ctxt))
                    {
                        br = br1;

                        yield return br;
                    }

                }
            }
            /// <summary>
            /// Produces "(TdBeginAtomicTriggeredStatement _: ((@`_.ProcedureStatements`
            /// :&lt;sub-pattern&gt;)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdBeginAtomicTriggeredStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ProcedureStatements` :");
                ProcedureStatementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdDropTrigger node by its compound Name property. It has the same shape as the
        /// zone-root and help-trigger matchers; only the node type differs.
        /// </summary>
        public class TdDropTriggerMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            public TdDropTriggerMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Non-TdDropTrigger nodes give MatchResult.Fail. Otherwise the Name match result,
            /// merged into the initial success, is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdDropTrigger)
                {
                    TdDropTrigger co = (TdDropTrigger)compound;
                    IMatchResult br = new MatchResult(true);

                    IMatchResult _NamePropMatch = NamePropMatcher.MatchCompound(co.Name);
                    if (!_NamePropMatch.Success)
                    {
                        return _NamePropMatch;
                    }
                    br = br.Combine(_NamePropMatch);
                    return br;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Yields each Name alternative continued from currBs. A node of the wrong type
            /// produces an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult br = currBs;
                if (compound is TdDropTrigger)
                {
                    TdDropTrigger co = (TdDropTrigger)compound;

                    foreach (IMatchResult br1 in NamePropMatcher.MultiMatchCompound(co.Name, br, ctxt))
                    {
                        br = br1;

                        yield return br;
                    }

                }
            }
            /// <summary>
            /// Produces "(TdDropTrigger _: ((@`_.Name` :&lt;sub-pattern&gt;)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDropTrigger _");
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
        /// Matches a TdHelpTrigger node by its compound Name property, in the same way as the
        /// drop-trigger matcher.
        /// </summary>
        public class TdHelpTriggerMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            public TdHelpTriggerMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Non-TdHelpTrigger nodes give MatchResult.Fail. A Name failure is passed back as it
            /// is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdHelpTrigger)
                {
                    TdHelpTrigger co = (TdHelpTrigger)compound;
                    IMatchResult br = new MatchResult(true);

                    IMatchResult _NamePropMatch = NamePropMatcher.MatchCompound(co.Name);
                    if (!_NamePropMatch.Success)
                    {
                        return _NamePropMatch;
                    }
                    br = br.Combine(_NamePropMatch);
                    return br;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Yields one result per Name alternative, each built on currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult br = currBs;
                if (compound is TdHelpTrigger)
                {
                    TdHelpTrigger co = (TdHelpTrigger)compound;

                    foreach (IMatchResult br1 in NamePropMatcher.MultiMatchCompound(co.Name, br, ctxt))
                    {
                        br = br1;

                        yield return br;
                    }

                }
            }
            /// <summary>
            /// Produces "(TdHelpTrigger _: ((@`_.Name` :&lt;sub-pattern&gt;)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdHelpTrigger _");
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
        /// Matches a TdProceduresTriggeredStatement node: an optional Lpar atom, the
        /// ProcedureStatements sequence, then an optional Rpar atom. The two optional atoms go
        /// through OptionMatcher, which adds a presence check before any value match.
        /// </summary>
        public class TdProceduresTriggeredStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// OptionMatcher.Specified tells whether the pattern expects the atom to be present.
            /// Its Matcher is consulted only when the node has the atom and the pattern specifies
            /// it.
            /// </summary>
            private OptionMatcher LparPropMatcher;
            private ISeqMatcher<ISqlTopLevelStatement> ProcedureStatementsPropMatcher;
            private OptionMatcher RparPropMatcher;
            public TdProceduresTriggeredStatementMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<ISqlTopLevelStatement> ProcedureStatementsPropMatcher, OptionMatcher RparPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.ProcedureStatementsPropMatcher = ProcedureStatementsPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdProceduresTriggeredStatement)
                {
                    TdProceduresTriggeredStatement co = (TdProceduresTriggeredStatement)compound;
                    IMatchResult br = new MatchResult(true);

                    IMatchResult _LparPropMatch;
                    // There are four cases. If Lpar is present and specified, its value is
                    // matched. If it is absent and unspecified, that counts as success. If it is
                    // present but unspecified, or absent but specified, the result is
                    // MatchResult.Fail. For example, a node with Lpar whose pattern leaves Lpar
                    // unspecified fails here.
                    if (co.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        _LparPropMatch = LparPropMatcher.Matcher.MatchAtom(co.Lpar.Value);
                    }
                    else
                    {
                        if (!co.Lpar.HasValue && !LparPropMatcher.Specified)
                        {
                            _LparPropMatch = new MatchResult(true);
                        }
                        else
                        {
                            _LparPropMatch = MatchResult.Fail;
                        }
                    }

                    // A failed Lpar ends the match before ProcedureStatements or Rpar are looked
                    // at.
                    if (!_LparPropMatch.Success)
                    {
                        return _LparPropMatch;
                    }
                    br = br.Combine(_LparPropMatch);
                    // Statements are matched from position 0, only after Lpar succeeded, and their
                    // result is merged with the Lpar outcome.
                    IMatchResult _ProcedureStatementsPropMatch = ProcedureStatementsPropMatcher.Match(0, co.ProcedureStatements);
                    if (!_ProcedureStatementsPropMatch.Success)
                    {
                        return _ProcedureStatementsPropMatch;
                    }
                    br = br.Combine(_ProcedureStatementsPropMatch);
                    IMatchResult _RparPropMatch;
                    // Uses the same four-case rule as Lpar, checked only once Lpar and the
                    // statements both matched.
                    if (co.Rpar.HasValue && RparPropMatcher.Specified)
                    {
                        _RparPropMatch = RparPropMatcher.Matcher.MatchAtom(co.Rpar.Value);
                    }
                    else
                    {
                        if (!co.Rpar.HasValue && !RparPropMatcher.Specified)
                        {
                            _RparPropMatch = new MatchResult(true);
                        }
                        else
                        {
                            _RparPropMatch = MatchResult.Fail;
                        }
                    }

                    if (!_RparPropMatch.Success)
                    {
                        return _RparPropMatch;
                    }
                    br = br.Combine(_RparPropMatch);
                    return br;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Mirrors Match, but as nested generators: Lpar alternatives, then statement
            /// alternatives, then Rpar alternatives, each continuing from the previous one.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult br = currBs;
                if (compound is TdProceduresTriggeredStatement)
                {
                    TdProceduresTriggeredStatement co = (TdProceduresTriggeredStatement)compound;

                    // Holds the Lpar alternatives to loop over. It is either the sub-matcher's
                    // lazy sequence or a one-item sequence for the absent-and-unspecified case.
                    IEnumerable<IMatchResult> _LparPropMatches;
                    if (co.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        _LparPropMatches = LparPropMatcher.Matcher.MultiMatchAtom(co.Lpar.Value, br, ctxt);
                    }
                    else
                    {
                        if (!co.Lpar.HasValue && !LparPropMatcher.Specified)
                        {
                            // Passes the current result through unchanged as a single alternative,
                            // so the loop below runs once. Absence of Lpar therefore adds no
                            // bindings but also does not stop the match.
                            _LparPropMatches = MatchResult.SingleElementSequence(br);
                        }
                        else
                        {
                            // On a presence mismatch the whole enumeration ends with no results,
                            // the generator form of MatchResult.Fail.
                            yield break;
                        }
                    }

                    foreach (IMatchResult br1 in _LparPropMatches)
                    {
                        br = br1;

                        foreach (IMatchResult br2 in ProcedureStatementsPropMatcher.MultiMatch(0, co.ProcedureStatements, br, ctxt))
                        {
                            br = br2;

                            // The Rpar check depends only on the node and the matcher, so it gives
                            // the same outcome for every statement alternative. On a mismatch, the
                            // first time it is reached, nothing has been yielded yet.
                            IEnumerable<IMatchResult> _RparPropMatches;
                            if (co.Rpar.HasValue && RparPropMatcher.Specified)
                            {
                                _RparPropMatches = RparPropMatcher.Matcher.MultiMatchAtom(co.Rpar.Value, br, ctxt);
                            }
                            else
                            {
                                if (!co.Rpar.HasValue && !RparPropMatcher.Specified)
                                {
                                    // As with Lpar, when both sides agree that Rpar is absent, the
                                    // statement alternative is passed on unchanged as the only
                                    // Rpar alternative.
                                    _RparPropMatches = MatchResult.SingleElementSequence(br);
                                }
                                else
                                {
                                    // This ends the whole generator, not only the current
                                    // statement alternative. Under the rule above, the sequence is
                                    // then empty.
                                    yield break;
                                }
                            }

                            // Each Rpar alternative completes one full match of all three
                            // properties and is yielded.
                            foreach (IMatchResult br3 in _RparPropMatches)
                            {
                                br = br3;

                                yield return br;
                            }
                        }
                    }

                }
            }
            /// <summary>
            /// Produces "(TdProceduresTriggeredStatement _: ((@`_.Lpar`
            /// :&lt;p1&gt;)&amp;(@`_.ProcedureStatements` :&lt;p2&gt;)&amp;(@`_.Rpar`
            /// :&lt;p3&gt;)))". The optional properties are written through OptionMatcher's own
            /// pattern writer, so an unspecified atom still takes a slot.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdProceduresTriggeredStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ProcedureStatements` :");
                ProcedureStatementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdRenameTrigger node by three properties in order: the OldName compound, the
        /// Aas atom, and the NewName compound.
        /// </summary>
        public class TdRenameTriggerMatcher : BaseTypeMatcher
        {
            private IMatcher OldNamePropMatcher;
            private IMatcher AasPropMatcher;
            private IMatcher NewNamePropMatcher;
            public TdRenameTriggerMatcher(IMatcher OldNamePropMatcher, IMatcher AasPropMatcher, IMatcher NewNamePropMatcher)
            {
                this.OldNamePropMatcher = OldNamePropMatcher;
                this.AasPropMatcher = AasPropMatcher;
                this.NewNamePropMatcher = NewNamePropMatcher;
            }
            /// <summary>
            /// Each property is checked only if all earlier ones matched. A failure on OldName
            /// means Aas and NewName are never examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdRenameTrigger)
                {
                    TdRenameTrigger co = (TdRenameTrigger)compound;
                    IMatchResult br = new MatchResult(true);

                    IMatchResult _OldNamePropMatch = OldNamePropMatcher.MatchCompound(co.OldName);
                    if (!_OldNamePropMatch.Success)
                    {
                        return _OldNamePropMatch;
                    }
                    br = br.Combine(_OldNamePropMatch);
                    // Aas is the only atom of the three, so it is the only one matched with
                    // MatchAtom.
                    IMatchResult _AasPropMatch = AasPropMatcher.MatchAtom(co.Aas);
                    if (!_AasPropMatch.Success)
                    {
                        return _AasPropMatch;
                    }
                    br = br.Combine(_AasPropMatch);
                    IMatchResult _NewNamePropMatch = NewNamePropMatcher.MatchCompound(co.NewName);
                    if (!_NewNamePropMatch.Success)
                    {
                        return _NewNamePropMatch;
                    }
                    br = br.Combine(_NewNamePropMatch);
                    return br;
                }
                return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult br = currBs;
                if (compound is TdRenameTrigger)
                {
                    TdRenameTrigger co = (TdRenameTrigger)compound;

                    // Three nested loops give a depth-first product. For example, 2 OldName, 1 Aas
                    // and 2 NewName alternatives yield 4 results: both NewName results for the
                    // first OldName alternative, then both for the second.
                    foreach (IMatchResult br1 in OldNamePropMatcher.MultiMatchCompound(co.OldName, br, ctxt))
                    {
                        // Each outer reassignment restores br to the current OldName alternative
                        // before the Aas loop starts. The Aas loop's own reassignment does the
                        // same for the NewName loop.
                        br = br1;

                        foreach (IMatchResult br2 in AasPropMatcher.MultiMatchAtom(co.Aas, br, ctxt))
                        {
                            br = br2;

                            foreach (IMatchResult br3 in NewNamePropMatcher.MultiMatchCompound(co.NewName, br, ctxt))
                            {
                                br = br3;

                                yield return br;
                            }
                        }
                    }

                }
            }
            /// <summary>
            /// Produces "(TdRenameTrigger _: ((@`_.OldName` :&lt;p1&gt;)&amp;(@`_.Aas`
            /// :&lt;p2&gt;)&amp;(@`_.NewName` :&lt;p3&gt;)))", with "&amp;" between each pair of
            /// property groups.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdRenameTrigger _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OldName` :");
                OldNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Aas` :");
                AasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NewName` :");
                NewNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TdReplaceTriggerStartMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the compound Name property, fixed by the constructor.
            /// </summary>
            private IMatcher NamePropMatcher;
            public TdReplaceTriggerStartMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for any node that is not a TdReplaceTriggerStart. Otherwise
            /// the Name match decides the outcome, with a failing Name result passed back as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdReplaceTriggerStart)
                {
                    TdReplaceTriggerStart co = (TdReplaceTriggerStart)compound;
                    IMatchResult br = new MatchResult(true);

                    IMatchResult _NamePropMatch = NamePropMatcher.MatchCompound(co.Name);
                    if (!_NamePropMatch.Success)
                    {
                        return _NamePropMatch;
                    }
                    br = br.Combine(_NamePropMatch);
                    return br;
                }
                return MatchResult.Fail;
            }
        }
    }
}
