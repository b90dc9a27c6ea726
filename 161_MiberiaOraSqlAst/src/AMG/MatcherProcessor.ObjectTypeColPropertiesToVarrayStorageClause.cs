/*
 * Tests Oracle SQL syntax-tree nodes for column and storage clauses against patterns made of one
 * sub-matcher per node property. Each matcher first checks the node's runtime type, then checks
 * its properties in declaration order. Match stops at the first failure and folds the successful
 * sub-results together with Combine. MultiMatchCompound does the same lazily: the running result
 * is passed from one property to the next through nested loops, so every combination of
 * alternative sub-matches is yielded. GenerateMatchinePattern writes the same structure as text,
 * with the properties joined by "&".
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        /// <summary>
        /// Matcher for <see cref = "Miberia.Ora.Sql.Ast.OraJsonStorageClause">OraJsonStorageClause</see> matcher.
        /// <para>Compound patterned matched</para>
        /// <ul>
        /// <li><see cref = "Miberia.Ora.Sql.Ast.OraJsonStorageClause">OraJsonStorageClause</see></li>
        /// </ul>
        /// </summary>
        public partial class OraJsonStorageClauseMatcher : BaseTypeMatcher
        {
            #region Types
            #endregion

            #region Constructors
            /// <summary>
            /// Stores the three property sub-matchers: a sequence matcher for the JsonColumns list
            /// and option matchers for the two optional properties. Match and MultiMatchCompound
            /// use them in this order: columns, segment name, parameters.
            /// </summary>
            public OraJsonStorageClauseMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlName> JsonColumnsPropMatcher, OptionMatcher LobSegnamePropMatcher, OptionMatcher JsonParametersPropMatcher)
                : base()
            {
                this.JsonColumnsPropMatcher = JsonColumnsPropMatcher;
                this.LobSegnamePropMatcher = LobSegnamePropMatcher;
                this.JsonParametersPropMatcher = JsonParametersPropMatcher;
            }
            #endregion

            #region Methods
            /// <summary>
            /// Returns a failing result if the node is not an OraJsonStorageClause. If a property
            /// check fails, it returns that sub-matcher's own failing result rather than
            /// MatchResult.Fail. Otherwise it returns the Combine of a neutral success with each
            /// property's result, in property order.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // The is-test is false for a null compound, so null input falls to the else branch
                // and returns MatchResult.Fail instead of throwing.
                if (compound is OraJsonStorageClause)
                {
                    IMatchResult result;
                    var node = ((OraJsonStorageClause)compound);
                    // Starts from a plain success so the first real sub-result has something to
                    // combine into.
                    result = new MatchResult(true);
                    {
                        // The sequence matcher is asked to match the whole JsonColumns list
                        // starting at element 0.
                        var r = this.JsonColumnsPropMatcher.Match(0, node.JsonColumns);
                        if (!r.Success) return r;
                        result = result.Combine(r);
                    }
                    {
                        // Optional properties are matched by presence. If the node has a value and
                        // the pattern specifies a matcher, the value is delegated. If both are
                        // absent, a neutral success is combined. If only one side is present, the
                        // match fails. For example, a node with a LobSegname fails against a
                        // pattern whose LobSegname option is left unspecified.
                        if (node.LobSegname.HasValue && LobSegnamePropMatcher.Specified) { var r = LobSegnamePropMatcher.Matcher.MatchCompound(node.LobSegname.Value); if (!r.Success) return r; result = result.Combine(r); }
                        else if (!node.LobSegname.HasValue && !LobSegnamePropMatcher.Specified) { var r = new MatchResult(true); if (!r.Success) return r; result = result.Combine(r); }
                        else
                        {
                            return MatchResult.Fail;
                        }
                    }
                    {
                        // Same presence rule as LobSegname. Because LobSegname is checked first, a
                        // LobSegname failure is returned before JsonParameters is ever looked at.
                        if (node.JsonParameters.HasValue && JsonParametersPropMatcher.Specified) { var r = JsonParametersPropMatcher.Matcher.MatchCompound(node.JsonParameters.Value); if (!r.Success) return r; result = result.Combine(r); }
                        else if (!node.JsonParameters.HasValue && !JsonParametersPropMatcher.Specified) { var r = new MatchResult(true); if (!r.Success) return r; result = result.Combine(r); }
                        else
                        {
                            return MatchResult.Fail;
                        }
                    }
                    // Reaching here means all three properties passed; the result carries every
                    // sub-result combined in order.
                    return result;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Lazily yields every way the node can match, starting from the caller's accumulated
            /// result currBs. Nothing is yielded if the node has another type, so callers see an
            /// empty sequence rather than a failure value.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // result holds the bindings gathered so far; each nested level overwrites it with
                // the alternative it is currently exploring.
                var result = currBs;
                if (compound is OraJsonStorageClause)
                {
                    var c = ((OraJsonStorageClause)compound);
                    // Each columns alternative becomes the starting state for the later
                    // properties. For example, 2 column alternatives, 1 segment result and 3
                    // parameter results yield 6 results in total.
                    foreach (var columnsResult in this.JsonColumnsPropMatcher.MultiMatch(0, c.JsonColumns, result, ctxt))
                    {
                        // The later properties must be matched against this alternative's
                        // bindings, not the original currBs, so the assignment comes before the
                        // option checks.
                        result = columnsResult;
                        System.Collections.Generic.IEnumerable<IMatchResult> lobSegnameResults;
                        // When both sides are absent, SingleElementSequence passes the current
                        // state through unchanged as the only alternative.
                        if (c.LobSegname.HasValue && LobSegnamePropMatcher.Specified) lobSegnameResults = LobSegnamePropMatcher.Matcher.MultiMatchCompound(c.LobSegname.Value, result, ctxt);
                        else if (!c.LobSegname.HasValue && !LobSegnamePropMatcher.Specified) lobSegnameResults = MatchResult.SingleElementSequence(result);
                        else
                        {
                            // The presence check depends only on the node and the matcher, not on
                            // the columns alternative. So when it fails for the first alternative
                            // it would fail for all of them, and ending the whole enumeration here
                            // loses no results.
                            yield break;
                        }
                        foreach (var lobSegnameResult in lobSegnameResults)
                        {
                            result = lobSegnameResult;
                            System.Collections.Generic.IEnumerable<IMatchResult> parametersResults;
                            if (c.JsonParameters.HasValue && JsonParametersPropMatcher.Specified) parametersResults = JsonParametersPropMatcher.Matcher.MultiMatchCompound(c.JsonParameters.Value, result, ctxt);
                            else if (!c.JsonParameters.HasValue && !JsonParametersPropMatcher.Specified) parametersResults = MatchResult.SingleElementSequence(result);
                            else
                            {
                                // Same reasoning as the segment-name check: a presence mismatch on
                                // JsonParameters ends the enumeration, because it would repeat for
                                // every outer alternative.
                                yield break;
                            }
                            foreach (var parametersResult in parametersResults)
                            {
                                result = parametersResult;
                                // Each yield is one complete path through all three properties;
                                // the caller may stop enumerating early and skip the remaining
                                // combinations.
                                yield return result;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(OraJsonStorageClause _: ((@`_.JsonColumns` :A)&amp;(@`_.LobSegname`
            /// :B)&amp;(@`_.JsonParameters` :C)))". Here A, B and C are whatever each sub-matcher
            /// writes. The properties appear in the same order that Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraJsonStorageClause _");
                // Opens the conjunction body that the second-to-last closing parenthesis balances.
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.JsonColumns` :");
                this.JsonColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the per-property clauses, one for each property that must hold.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LobSegname` :");
                this.LobSegnamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.JsonParameters` :");
                this.JsonParametersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closing parentheses balance the ": (" and the very first "(", keeping
                // the pattern well nested.
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }

        /// <summary>
        /// Matcher for <see cref = "Miberia.Ora.Sql.Ast.OraObjectTypeColProperties">OraObjectTypeColProperties</see> matcher.
        /// <para>Compound patterned matched</para>
        /// <ul>
        /// <li><see cref = "Miberia.Ora.Sql.Ast.OraObjectTypeColProperties">OraObjectTypeColProperties</see></li>
        /// </ul>
        /// </summary>
        public class OraObjectTypeColPropertiesMatcher : BaseTypeMatcher
        {
            #region Types
            #endregion

            #region Matchers
            /// <summary>
            /// Both properties are required, so they use plain matchers with no presence check,
            /// unlike the OptionMatcher fields of the optional properties elsewhere in this
            /// document.
            /// </summary>
            private IMatcher ColumnNamePropMatcher;
            private IMatcher SubstitutableColumnClausePropMatcher;
            #endregion

            #region Constructors
            /// <summary>
            /// Takes one matcher per required property, used in this order: column name, then
            /// substitutable-column clause.
            /// </summary>
            public OraObjectTypeColPropertiesMatcher(IMatcher ColumnNamePropMatcher, IMatcher SubstitutableColumnClausePropMatcher)
                : base()
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.SubstitutableColumnClausePropMatcher = SubstitutableColumnClausePropMatcher;
            }
            #endregion

            #region Methods
            /// <summary>
            /// Returns MatchResult.Fail for any other node type, including null. Otherwise the
            /// column name is checked before the clause; the first failing sub-result is returned
            /// as is, or both results are combined on success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraObjectTypeColProperties)
                {
                    IMatchResult result;
                    var node = ((OraObjectTypeColProperties)compound);
                    result = new MatchResult(true);
                    {
                        // Delegated directly, with no presence test, because the property is
                        // required.
                        var r = this.ColumnNamePropMatcher.MatchCompound(node.ColumnName);
                        if (!r.Success) return r;
                        result = result.Combine(r);
                    }
                    {
                        // Only reached after the column name matched; the clause result is folded
                        // into the same combined result.
                        var r = this.SubstitutableColumnClausePropMatcher.MatchCompound(node.SubstitutableColumnClause);
                        if (!r.Success) return r;
                        result = result.Combine(r);
                    }
                    return result;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Yields the product of column-name alternatives and clause alternatives. Each clause
            /// match starts from the bindings of the column-name alternative that produced it. A
            /// node of another type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is OraObjectTypeColProperties)
                {
                    var c = ((OraObjectTypeColProperties)compound);
                    foreach (var columnNameResult in this.ColumnNamePropMatcher.MultiMatchCompound(c.ColumnName, result, ctxt))
                    {
                        result = columnNameResult;
                        // The clause matcher receives the updated result, so bindings from the
                        // column name are visible while matching the clause.
                        foreach (var clauseResult in this.SubstitutableColumnClausePropMatcher.MultiMatchCompound(c.SubstitutableColumnClause, result, ctxt))
                        {
                            result = clauseResult;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(OraObjectTypeColProperties _: ((@`_.ColumnName`
            /// :A)&amp;(@`_.SubstitutableColumnClause` :B)))", with A and B written by the
            /// sub-matchers.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraObjectTypeColProperties _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SubstitutableColumnClause` :");
                this.SubstitutableColumnClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }

        /// <summary>
        /// Matcher for <see cref = "Miberia.Ora.Sql.Ast.OraVarrayColProperties">OraVarrayColProperties</see> matcher.
        /// <para>Compound patterned matched</para>
        /// <ul>
        /// <li><see cref = "Miberia.Ora.Sql.Ast.OraVarrayColProperties">OraVarrayColProperties</see></li>
        /// </ul>
        /// </summary>
        public class OraVarrayColPropertiesMatcher : BaseTypeMatcher
        {
            #region Types
            #endregion

            #region Matchers
            /// <summary>
            /// A choice matcher carries a Kind and one inner matcher. It fits only a node whose
            /// choice property has that same Kind.
            /// </summary>
            private ChoiceMatcher VarrayOrOpaqueTypePropMatcher;
            /// <summary>
            /// The parenthesis properties are optional and follow the presence rule: node value and
            /// Specified must agree.
            /// </summary>
            private OptionMatcher LparPropMatcher;
            private IMatcher VarrayNamePropMatcher;
            private OptionMatcher RparPropMatcher;
            /// <summary>
            /// Required property with two possible kinds; both kinds are compounds.
            /// </summary>
            private ChoiceMatcher VarrayColumDescriptionPropMatcher;
            #endregion

            #region Constructors
            /// <summary>
            /// Takes the five property matchers in node property order. Match, MultiMatchCompound
            /// and GenerateMatchinePattern all use that same order.
            /// </summary>
            public OraVarrayColPropertiesMatcher(ChoiceMatcher VarrayOrOpaqueTypePropMatcher, OptionMatcher LparPropMatcher, IMatcher VarrayNamePropMatcher, OptionMatcher RparPropMatcher, ChoiceMatcher VarrayColumDescriptionPropMatcher)
                : base()
            {
                this.VarrayOrOpaqueTypePropMatcher = VarrayOrOpaqueTypePropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.VarrayNamePropMatcher = VarrayNamePropMatcher;
                this.RparPropMatcher = RparPropMatcher;
                this.VarrayColumDescriptionPropMatcher = VarrayColumDescriptionPropMatcher;
            }
            #endregion

            #region Methods
            /// <summary>
            /// Checks five properties in order: type choice, optional "(", required name, optional
            /// ")", and description choice. It returns the first failing sub-result or
            /// MatchResult.Fail, and otherwise the combination of all five.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraVarrayColProperties)
                {
                    IMatchResult result;
                    var node = ((OraVarrayColProperties)compound);
                    result = new MatchResult(true);
                    {
                        // Choice rule: the node's Kind must equal the matcher's Kind before
                        // anything else is tried. For example, a node of Kind 2 against a matcher
                        // of Kind 1 fails here without calling any sub-matcher.
                        if (node.VarrayOrOpaqueType.Kind == this.VarrayOrOpaqueTypePropMatcher.Kind)
                        {
                            switch (node.VarrayOrOpaqueType.Kind)
                            {
                                // Kind 1 holds an atom (Value1), so MatchAtom is used. Kind 2
                                // holds a compound (Value2), so MatchCompound is used.
                                case 1:
                                    {
                                        var r = this.VarrayOrOpaqueTypePropMatcher.Matcher.MatchAtom(node.VarrayOrOpaqueType.Value1);
                                        if (!r.Success) return r;
                                        result = result.Combine(r);
                                    }
                                    break;
                                case 2:
                                    {
                                        var r = this.VarrayOrOpaqueTypePropMatcher.Matcher.MatchCompound(node.VarrayOrOpaqueType.Value2);
                                        if (!r.Success) return r;
                                        result = result.Combine(r);
                                    }
                                    break;
                                // Any Kind other than 1 or 2 fails, even when node and matcher
                                // agree on it.
                                default: return MatchResult.Fail; 
                            }
                        }
                        else
                            return MatchResult.Fail;
                    }
                    {
                        // Lpar is an optional atom, so MatchAtom is used. A "(" on the node with
                        // no specified pattern, or the reverse, fails.
                        if (node.Lpar.HasValue && LparPropMatcher.Specified) { var r = LparPropMatcher.Matcher.MatchAtom(node.Lpar.Value); if (!r.Success) return r; result = result.Combine(r); }
                        else if (!node.Lpar.HasValue && !LparPropMatcher.Specified) { var r = new MatchResult(true); if (!r.Success) return r; result = result.Combine(r); }
                        else
                        {
                            return MatchResult.Fail;
                        }
                    }
                    {
                        // Required name, checked only after the type and "(" have passed.
                        var r = this.VarrayNamePropMatcher.MatchCompound(node.VarrayName);
                        if (!r.Success) return r;
                        result = result.Combine(r);
                    }
                    {
                        // Rpar has the same presence rule as Lpar. The two are checked separately,
                        // so a pattern can require one parenthesis and not the other.
                        if (node.Rpar.HasValue && RparPropMatcher.Specified) { var r = RparPropMatcher.Matcher.MatchAtom(node.Rpar.Value); if (!r.Success) return r; result = result.Combine(r); }
                        else if (!node.Rpar.HasValue && !RparPropMatcher.Specified) { var r = new MatchResult(true); if (!r.Success) return r; result = result.Combine(r); }
                        else
                        {
                            return MatchResult.Fail;
                        }
                    }
                    {
                        // Same choice rule as the type, but here both kinds are compounds, so
                        // MatchCompound is used in each case.
                        if (node.VarrayColumDescription.Kind == this.VarrayColumDescriptionPropMatcher.Kind)
                        {
                            switch (node.VarrayColumDescription.Kind)
                            {
                                case 1:
                                    {
                                        var r = this.VarrayColumDescriptionPropMatcher.Matcher.MatchCompound(node.VarrayColumDescription.Value1);
                                        if (!r.Success) return r;
                                        result = result.Combine(r);
                                    }
                                    break;
                                case 2:
                                    {
                                        var r = this.VarrayColumDescriptionPropMatcher.Matcher.MatchCompound(node.VarrayColumDescription.Value2);
                                        if (!r.Success) return r;
                                        result = result.Combine(r);
                                    }
                                    break;
                                default: return MatchResult.Fail; 
                            }
                        }
                        else
                            return MatchResult.Fail;
                    }
                    // All five properties passed, and the combined result is returned.
                    return result;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Five nested loops yield every combination of alternatives. Each level starts from
            /// the result of the level above it. Type mismatch, an unknown Kind or a presence
            /// mismatch yields nothing more.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is OraVarrayColProperties)
                {
                    var c = ((OraVarrayColProperties)compound);
                    if (c.VarrayOrOpaqueType.Kind == this.VarrayOrOpaqueTypePropMatcher.Kind)
                    {
                        System.Collections.Generic.IEnumerable<IMatchResult> typeResults;
                        // The Kind decides whether atom or compound matching is used, mirroring
                        // Match.
                        switch (c.VarrayOrOpaqueType.Kind)
                        {
                            case 1:
                                typeResults = this.VarrayOrOpaqueTypePropMatcher.Matcher.MultiMatchAtom(c.VarrayOrOpaqueType.Value1, result, ctxt);
                                break;
                            case 2:
                                typeResults = this.VarrayOrOpaqueTypePropMatcher.Matcher.MultiMatchCompound(c.VarrayOrOpaqueType.Value2, result, ctxt);
                                break;
                            // An unknown Kind yields an empty sequence instead of a failure value.
                            default: yield break; 
                        }
                        foreach (var typeResult in typeResults)
                        {
                            result = typeResult;
                            System.Collections.Generic.IEnumerable<IMatchResult> lparResults;
                            // A single-element sequence of the current state stands in for an
                            // absent "(" on both sides, so the loop below runs once.
                            if (c.Lpar.HasValue && LparPropMatcher.Specified) lparResults = LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, result, ctxt);
                            else if (!c.Lpar.HasValue && !LparPropMatcher.Specified) lparResults = MatchResult.SingleElementSequence(result);
                            else
                            {
                                // The presence check depends only on the node and the matcher, so
                                // stopping the whole enumeration here skips no valid result.
                                yield break;
                            }
                            foreach (var lparResult in lparResults)
                            {
                                result = lparResult;
                                // The name matcher receives the state from the current "("
                                // alternative.
                                foreach (var nameResult in this.VarrayNamePropMatcher.MultiMatchCompound(c.VarrayName, result, ctxt))
                                {
                                    result = nameResult;
                                    System.Collections.Generic.IEnumerable<IMatchResult> rparResults;
                                    if (c.Rpar.HasValue && RparPropMatcher.Specified) rparResults = RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, result, ctxt);
                                    else if (!c.Rpar.HasValue && !RparPropMatcher.Specified) rparResults = MatchResult.SingleElementSequence(result);
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (var rparResult in rparResults)
                                    {
                                        result = rparResult;
                                        System.Collections.Generic.IEnumerable<IMatchResult> descriptionResults;
                                        // This choice check is repeated for every Rpar
                                        // alternative, but its outcome depends only on the node
                                        // and the matcher, so it is the same each time.
                                        if (c.VarrayColumDescription.Kind == this.VarrayColumDescriptionPropMatcher.Kind)
                                        {
                                            switch (c.VarrayColumDescription.Kind)
                                            {
                                                case 1:
                                                    descriptionResults = this.VarrayColumDescriptionPropMatcher.Matcher.MultiMatchCompound(c.VarrayColumDescription.Value1, result, ctxt);
                                                    break;
                                                case 2:
                                                    descriptionResults = this.VarrayColumDescriptionPropMatcher.Matcher.MultiMatchCompound(c.VarrayColumDescription.Value2, result, ctxt);
                                                    break;
                                                default: yield break; 
                                            }
                                        }
                                        else
                                        {
                                            // A Kind mismatch on the description ends all
                                            // remaining enumeration.
                                            yield break;
                                        }
                                        foreach (var descriptionResult in descriptionResults)
                                        {
                                            result = descriptionResult;
                                            // One result is yielded for each complete path through
                                            // all five properties.
                                            yield return result;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the type name followed by five "@`_.Property` :" clauses joined by "&amp;",
            /// in the same order Match uses. Each clause is filled in by its sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraVarrayColProperties _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.VarrayOrOpaqueType` :");
                this.VarrayOrOpaqueTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.VarrayName` :");
                this.VarrayNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                this.RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.VarrayColumDescription` :");
                this.VarrayColumDescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }

        /// <summary>
        /// Matcher for <see cref = "Miberia.Ora.Sql.Ast.OraVarrayColumnPropertyDescription">OraVarrayColumnPropertyDescription</see> matcher.
        /// <para>Compound patterned matched</para>
        /// <ul>
        /// <li><see cref = "Miberia.Ora.Sql.Ast.OraVarrayColumnPropertyDescription">OraVarrayColumnPropertyDescription</see></li>
        /// </ul>
        /// </summary>
        public class OraVarrayColumnPropertyDescriptionMatcher : BaseTypeMatcher
        {
            #region Types
            #endregion

            #region Matchers
            /// <summary>
            /// The substitutable column is optional and follows the presence rule; the storage
            /// clause is required.
            /// </summary>
            private OptionMatcher SubstitutableColumnPropMatcher;
            private IMatcher VarrayStorageClausePropMatcher;
            #endregion

            #region Constructors
            /// <summary>
            /// Stores the optional substitutable-column matcher and the required storage-clause
            /// matcher.
            /// </summary>
            public OraVarrayColumnPropertyDescriptionMatcher(OptionMatcher SubstitutableColumnPropMatcher, IMatcher VarrayStorageClausePropMatcher)
                : base()
            {
                this.SubstitutableColumnPropMatcher = SubstitutableColumnPropMatcher;
                this.VarrayStorageClausePropMatcher = VarrayStorageClausePropMatcher;
            }
            #endregion

            #region Methods
            /// <summary>
            /// Checks the optional substitutable column first, then the required storage clause. It
            /// returns the first failing sub-result or MatchResult.Fail, and otherwise their
            /// combination.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraVarrayColumnPropertyDescription)
                {
                    IMatchResult result;
                    var node = ((OraVarrayColumnPropertyDescription)compound);
                    result = new MatchResult(true);
                    {
                        // Presence rule: value and Specified must agree. For example, a pattern
                        // that specifies a substitutable column does not match a node without one.
                        if (node.SubstitutableColumn.HasValue && SubstitutableColumnPropMatcher.Specified) { var r = SubstitutableColumnPropMatcher.Matcher.MatchCompound(node.SubstitutableColumn.Value); if (!r.Success) return r; result = result.Combine(r); }
                        else if (!node.SubstitutableColumn.HasValue && !SubstitutableColumnPropMatcher.Specified) { var r = new MatchResult(true); if (!r.Success) return r; result = result.Combine(r); }
                        else
                        {
                            return MatchResult.Fail;
                        }
                    }
                    {
                        // Reached only if the optional part agreed; the storage clause is
                        // delegated directly.
                        var r = this.VarrayStorageClausePropMatcher.MatchCompound(node.VarrayStorageClause);
                        if (!r.Success) return r;
                        result = result.Combine(r);
                    }
                    return result;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Yields each storage-clause alternative for each substitutable-column alternative.
            /// The presence mismatch is decided once, before any looping.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is OraVarrayColumnPropertyDescription)
                {
                    var c = ((OraVarrayColumnPropertyDescription)compound);
                    System.Collections.Generic.IEnumerable<IMatchResult> substitutableResults;
                    // If both are absent, the current state passes through as the only
                    // alternative.
                    if (c.SubstitutableColumn.HasValue && SubstitutableColumnPropMatcher.Specified) substitutableResults = SubstitutableColumnPropMatcher.Matcher.MultiMatchCompound(c.SubstitutableColumn.Value, result, ctxt);
                    else if (!c.SubstitutableColumn.HasValue && !SubstitutableColumnPropMatcher.Specified) substitutableResults = MatchResult.SingleElementSequence(result);
                    else
                    {
                        // A presence mismatch yields an empty sequence.
                        yield break;
                    }
                    foreach (var substitutableResult in substitutableResults)
                    {
                        result = substitutableResult;
                        // The storage-clause matcher starts from the bindings of the current
                        // substitutable-column alternative.
                        foreach (var storageResult in this.VarrayStorageClausePropMatcher.MultiMatchCompound(c.VarrayStorageClause, result, ctxt))
                        {
                            result = storageResult;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(OraVarrayColumnPropertyDescription _: ((@`_.SubstitutableColumn`
            /// :A)&amp;(@`_.VarrayStorageClause` :B)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraVarrayColumnPropertyDescription _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SubstitutableColumn` :");
                this.SubstitutableColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.VarrayStorageClause` :");
                this.VarrayStorageClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }

        /// <summary>
        /// Matcher for <see cref = "Miberia.Ora.Sql.Ast.OraVarrayLobStorage">OraVarrayLobStorage</see> matcher.
        /// <para>Compound patterned matched</para>
        /// <ul>
        /// <li><see cref = "Miberia.Ora.Sql.Ast.OraVarrayLobStorage">OraVarrayLobStorage</see></li>
        /// </ul>
        /// </summary>
        public class OraVarrayLobStorageMatcher : BaseTypeMatcher
        {
            #region Types
            #endregion

            #region Matchers
            /// <summary>
            /// VarrayOrLob is a required two-kind choice; Partition is optional.
            /// </summary>
            private ChoiceMatcher VarrayOrLobPropMatcher;
            private OptionMatcher PartitionPropMatcher;
            #endregion

            #region Constructors
            /// <summary>
            /// Stores the choice matcher for VarrayOrLob and the option matcher for Partition.
            /// </summary>
            public OraVarrayLobStorageMatcher(ChoiceMatcher VarrayOrLobPropMatcher, OptionMatcher PartitionPropMatcher)
                : base()
            {
                this.VarrayOrLobPropMatcher = VarrayOrLobPropMatcher;
                this.PartitionPropMatcher = PartitionPropMatcher;
            }
            #endregion

            #region Methods
            /// <summary>
            /// Checks the VarrayOrLob choice and then the optional Partition. It returns the first
            /// failing result, or MatchResult.Fail on type, Kind or presence mismatch, and
            /// otherwise their combination.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraVarrayLobStorage)
                {
                    IMatchResult result;
                    var node = ((OraVarrayLobStorage)compound);
                    result = new MatchResult(true);
                    {
                        // The node's Kind must equal the matcher's Kind. Both kinds hold
                        // compounds, so the same MatchCompound path is used for Value1 and Value2.
                        if (node.VarrayOrLob.Kind == this.VarrayOrLobPropMatcher.Kind)
                        {
                            switch (node.VarrayOrLob.Kind)
                            {
                                case 1:
                                    {
                                        var r = this.VarrayOrLobPropMatcher.Matcher.MatchCompound(node.VarrayOrLob.Value1);
                                        if (!r.Success) return r;
                                        result = result.Combine(r);
                                    }
                                    break;
                                case 2:
                                    {
                                        var r = this.VarrayOrLobPropMatcher.Matcher.MatchCompound(node.VarrayOrLob.Value2);
                                        if (!r.Success) return r;
                                        result = result.Combine(r);
                                    }
                                    break;
                                // A Kind other than 1 or 2 fails even when node and matcher agree
                                // on it.
                                default: return MatchResult.Fail; 
                            }
                        }
                        else
                            return MatchResult.Fail;
                    }
                    {
                        // Partition follows the presence rule. For example, an unspecified
                        // Partition pattern matches only nodes with no Partition.
                        if (node.Partition.HasValue && PartitionPropMatcher.Specified) { var r = PartitionPropMatcher.Matcher.MatchCompound(node.Partition.Value); if (!r.Success) return r; result = result.Combine(r); }
                        else if (!node.Partition.HasValue && !PartitionPropMatcher.Specified) { var r = new MatchResult(true); if (!r.Success) return r; result = result.Combine(r); }
                        else
                        {
                            return MatchResult.Fail;
                        }
                    }
                    return result;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Yields every combination of VarrayOrLob alternatives and Partition alternatives. A
            /// type or Kind mismatch yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is OraVarrayLobStorage)
                {
                    var c = ((OraVarrayLobStorage)compound);
                    // With no else branch, a Kind mismatch simply skips the body and the sequence
                    // ends empty.
                    if (c.VarrayOrLob.Kind == this.VarrayOrLobPropMatcher.Kind)
                    {
                        System.Collections.Generic.IEnumerable<IMatchResult> storageResults;
                        switch (c.VarrayOrLob.Kind)
                        {
                            case 1:
                                storageResults = this.VarrayOrLobPropMatcher.Matcher.MultiMatchCompound(c.VarrayOrLob.Value1, result, ctxt);
                                break;
                            case 2:
                                storageResults = this.VarrayOrLobPropMatcher.Matcher.MultiMatchCompound(c.VarrayOrLob.Value2, result, ctxt);
                                break;
                            // An unknown Kind yields an empty sequence.
                            default: yield break; 
                        }
                        foreach (var storageResult in storageResults)
                        {
                            result = storageResult;
                            System.Collections.Generic.IEnumerable<IMatchResult> partitionResults;
                            // If the node has a Partition and the pattern specifies one, the
                            // partition matcher starts from the current storage alternative's
                            // state.
                            if (c.Partition.HasValue && PartitionPropMatcher.Specified) partitionResults = PartitionPropMatcher.Matcher.MultiMatchCompound(c.Partition.Value, result, ctxt);
                            else if (!c.Partition.HasValue && !PartitionPropMatcher.Specified) partitionResults = MatchResult.SingleElementSequence(result);
                            else
                            {
                                // A presence mismatch would repeat for every storage alternative,
                                // so ending here skips no result.
                                yield break;
                            }
                            foreach (var partitionResult in partitionResults)
                            {
                                result = partitionResult;
                                yield return result;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(OraVarrayLobStorage _: ((@`_.VarrayOrLob` :A)&amp;(@`_.Partition` :B)))",
            /// with A and B written by the sub-matchers.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraVarrayLobStorage _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.VarrayOrLob` :");
                this.VarrayOrLobPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Partition` :");
                this.PartitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }

        /// <summary>
        /// Matcher for <see cref = "Miberia.Ora.Sql.Ast.OraVarrayStorageClause">OraVarrayStorageClause</see> matcher.
        /// <para>Compound patterned matched</para>
        /// <ul>
        /// <li><see cref = "Miberia.Ora.Sql.Ast.OraVarrayStorageClause">OraVarrayStorageClause</see></li>
        /// </ul>
        /// </summary>
        public partial class OraVarrayStorageClauseMatcher : BaseTypeMatcher
        {
            #region Types
            #endregion

            #region Matchers
            /// <summary>
            /// Both properties of this clause are optional, so each is held as an option matcher
            /// with its own Specified flag.
            /// </summary>
            private OptionMatcher SecureOrBasicFilePropMatcher;
            private OptionMatcher LobSegnameOrLobParametersPropMatcher;
            #endregion

            #region Constructors
            /// <summary>
            /// Stores the two option matchers: first SecureOrBasicFile, then
            /// LobSegnameOrLobParameters.
            /// </summary>
            public OraVarrayStorageClauseMatcher(OptionMatcher SecureOrBasicFilePropMatcher, OptionMatcher LobSegnameOrLobParametersPropMatcher)
                : base()
            {
                this.SecureOrBasicFilePropMatcher = SecureOrBasicFilePropMatcher;
                this.LobSegnameOrLobParametersPropMatcher = LobSegnameOrLobParametersPropMatcher;
            }
            #endregion
        }
    }
}
