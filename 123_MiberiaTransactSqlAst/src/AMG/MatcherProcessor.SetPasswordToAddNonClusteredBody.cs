using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast.AMG {
    /// <summary>
    /// A class whose instances represent AMG matcher processors. 
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
        /// <summary>
        /// A class whose instances match the compound structure Miberia.Transact.Sql.Ast.TSqlSetPassword.
        /// </summary>
        public partial class TSqlSetPasswordMatcher : BaseTypeMatcher {
            /// <summary>
            /// Attempts to match the given compound with this one using the given context.
            /// Implementation should assume, whenever possible, that the compound was the
            /// result of successfully doing multimatch on a previous element.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound/*!*/ compound, IMatchResult/*!*/ currBs, IMatchContext/*!*/ ctxt) {
                IMatchResult bs1 = currBs;
                if (compound is TSqlSetPassword) {
                    TSqlSetPassword _ = (TSqlSetPassword)compound;
                    // Each nested foreach extends the bindings from the previous property, so
                    // every combination of alternative matches is tried in turn; an empty sequence
                    // at any level yields nothing for that branch.
                    foreach (IMatchResult bs2 in ValuePropMatcher.MultiMatchCompound(_.Value, bs1, ctxt)) {
                        // bs1 is overwritten on each outer iteration, so the inner matchers always
                        // start from the bindings produced by the enclosing property, not from
                        // currBs.
                        bs1 = bs2;
                        // An optional property matches only when the pattern and the node agree on
                        // presence: both present runs the inner matcher, both absent passes the
                        // current bindings through unchanged as one result, and a mismatch yields
                        // nothing so this branch of the search ends.
                        foreach (IMatchResult bs3 in HashedPropMatcher.Specified && _.Hashed.HasValue ? HashedPropMatcher.Matcher.MultiMatchAtom(_.Hashed.Value, bs1, ctxt) :
                          !HashedPropMatcher.Specified && !_.Hashed.HasValue ? MatchResult.SingleElementSequence(bs1) :
                          Enumerable.Empty<IMatchResult>()) {
                            bs1 = bs3;
                            // Same presence rule as the Hashed property: specified with a value
                            // matches, unspecified with no value passes through, any other
                            // combination produces no result.
                            foreach (IMatchResult bs4 in PasswordOptionPropMatcher.Specified && _.PasswordOption.HasValue ? PasswordOptionPropMatcher.Matcher.MultiMatchCompound(_.PasswordOption.Value, bs1, ctxt) :
                              !PasswordOptionPropMatcher.Specified && !_.PasswordOption.HasValue ? MatchResult.SingleElementSequence(bs1) :
                              Enumerable.Empty<IMatchResult>()) {
                                bs1 = bs4;
                                // A result is yielded only after all three properties have
                                // matched; a node of another type yields an empty sequence rather
                                // than a failure result.
                                yield return bs1;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Adds the machine pattern for the matched node, as it would be specified, to
            /// the given string builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder/*!*/ builder) {
                // The pattern text is a type test on the node followed by a conjunction of one
                // parenthesised binding per property, joined with "&" in the same order the
                // properties are matched.
                builder.Append("(");
                builder.Append("TSqlSetPassword _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Hashed` :");
                HashedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PasswordOption` :");
                PasswordOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// A class whose instances match the compound structure Miberia.Transact.Sql.Ast.TSqlStatusOption.
        /// </summary>
        public class TSqlStatusOptionMatcher : BaseTypeMatcher {
            private IMatcher KeywordPropMatcher;
            
            public TSqlStatusOptionMatcher(IMatcher KeywordPropMatcher) {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            
            /// <summary>
            /// Attempts to match the given compound with this one.
            /// </summary>
            public override IMatchResult/*!*/ Match(ICompound/*!*/ compound) {
                IMatchResult/*!*/ result;
                if (compound is TSqlStatusOption) {
                    TSqlStatusOption _ = (TSqlStatusOption)compound;
                    result = new MatchResult(true);
                    // Keyword is the only property, so the result is either the keyword failure or
                    // the keyword bindings added to an empty success.
                    IMatchResult/*!*/ bs = KeywordPropMatcher.MatchAtom(_.Keyword);
                    if (!bs.Success) {
                        return bs;
                    }
                    result = result.Combine(bs);
                }
                else {
                    // A node of any other type fails without checking properties.
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Attempts to match the given compound with this one using the given context.
            /// Implementation should assume, whenever possible, that the compound was the
            /// result of successfully doing multimatch on a previous element.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound/*!*/ compound, IMatchResult/*!*/ currBs, IMatchContext/*!*/ ctxt) {
                IMatchResult bs = currBs;
                if (compound is TSqlStatusOption) {
                    TSqlStatusOption _ = (TSqlStatusOption)compound;
                    // A node of another type yields an empty sequence rather than a failure
                    // result.
                    foreach (IMatchResult bs1 in KeywordPropMatcher.MultiMatchAtom(_.Keyword, bs, ctxt)) {
                        bs = bs1;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// Adds the machine pattern for the matched node, as it would be specified, to
            /// the given string builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder/*!*/ builder) {
                builder.Append("(");
                builder.Append("TSqlStatusOption _");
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
        /// A class whose instances match the compound structure Miberia.Transact.Sql.Ast.TSqlWithAlterLoginOption.
        /// </summary>
        public class TSqlWithAlterLoginOptionMatcher : BaseTypeMatcher {
            private ISeqMatcher<ISqlSetOption> SetOptionPropMatcher;
            
            public TSqlWithAlterLoginOptionMatcher(ISeqMatcher<ISqlSetOption> SetOptionPropMatcher) {
                this.SetOptionPropMatcher = SetOptionPropMatcher;
            }
            
            /// <summary>
            /// Attempts to match the given compound with this one.
            /// </summary>
            public override IMatchResult/*!*/ Match(ICompound/*!*/ compound) {
                IMatchResult/*!*/ result;
                if (compound is TSqlWithAlterLoginOption) {
                    TSqlWithAlterLoginOption _ = (TSqlWithAlterLoginOption)compound;
                    result = new MatchResult(true);
                    // The sequence matcher is given the whole SetOption list starting at index 0.
                    IMatchResult/*!*/ bs = SetOptionPropMatcher.Match(0, _.SetOption);
                    if (!bs.Success) {
                        return bs;
                    }
                    result = result.Combine(bs);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Attempts to match the given compound with this one using the given context.
            /// Implementation should assume, whenever possible, that the compound was the
            /// result of successfully doing multimatch on a previous element.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound/*!*/ compound, IMatchResult/*!*/ currBs, IMatchContext/*!*/ ctxt) {
                IMatchResult bs = currBs;
                if (compound is TSqlWithAlterLoginOption) {
                    TSqlWithAlterLoginOption _ = (TSqlWithAlterLoginOption)compound;
                    // A sequence matcher may produce several binding sets for the same list; each
                    // is yielded separately.
                    foreach (IMatchResult bs1 in SetOptionPropMatcher.MultiMatch(0, _.SetOption, bs, ctxt)) {
                        bs = bs1;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// Adds the machine pattern for the matched node, as it would be specified, to
            /// the given string builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder/*!*/ builder) {
                builder.Append("(");
                builder.Append("TSqlWithAlterLoginOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SetOption` :");
                SetOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// A class whose instances match the compound structure Miberia.Transact.Sql.Ast.TSqlAlterRoleMember.
        /// </summary>
        public class TSqlAlterRoleMemberMatcher : BaseTypeMatcher {
            private IMatcher AddOrDropPropMatcher;
            private IMatcher DatabasePrincipalPropMatcher;
            
            public TSqlAlterRoleMemberMatcher(IMatcher AddOrDropPropMatcher, IMatcher DatabasePrincipalPropMatcher) {
                this.AddOrDropPropMatcher = AddOrDropPropMatcher;
                this.DatabasePrincipalPropMatcher = DatabasePrincipalPropMatcher;
            }
            
            /// <summary>
            /// Attempts to match the given compound with this one.
            /// </summary>
            public override IMatchResult/*!*/ Match(ICompound/*!*/ compound) {
                IMatchResult/*!*/ result;
                if (compound is TSqlAlterRoleMember) {
                    TSqlAlterRoleMember _ = (TSqlAlterRoleMember)compound;
                    result = new MatchResult(true);
                    // AddOrDrop is matched as an atom and DatabasePrincipal as a compound; a
                    // failure on AddOrDrop skips DatabasePrincipal entirely.
                    IMatchResult/*!*/ bs = AddOrDropPropMatcher.MatchAtom(_.AddOrDrop);
                    if (!bs.Success) {
                        return bs;
                    }
                    result = result.Combine(bs);
                    bs = DatabasePrincipalPropMatcher.MatchCompound(_.DatabasePrincipal);
                    if (!bs.Success) {
                        return bs;
                    }
                    result = result.Combine(bs);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Attempts to match the given compound with this one using the given context.
            /// Implementation should assume, whenever possible, that the compound was the
            /// result of successfully doing multimatch on a previous element.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound/*!*/ compound, IMatchResult/*!*/ currBs, IMatchContext/*!*/ ctxt) {
                IMatchResult bs = currBs;
                if (compound is TSqlAlterRoleMember) {
                    TSqlAlterRoleMember _ = (TSqlAlterRoleMember)compound;
                    foreach (IMatchResult bs1 in AddOrDropPropMatcher.MultiMatchAtom(_.AddOrDrop, bs, ctxt)) {
                        bs = bs1;
                        // DatabasePrincipal matching begins from each set of bindings produced for
                        // AddOrDrop.
                        foreach (IMatchResult bs2 in DatabasePrincipalPropMatcher.MultiMatchCompound(_.DatabasePrincipal, bs, ctxt)) {
                            bs = bs2;
                            yield return bs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Adds the machine pattern for the matched node, as it would be specified, to
            /// the given string builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder/*!*/ builder) {
                builder.Append("(");
                builder.Append("TSqlAlterRoleMember _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AddOrDrop` :");
                AddOrDropPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DatabasePrincipal` :");
                DatabasePrincipalPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// A class whose instances match the compound structure Miberia.Transact.Sql.Ast.TSqlAlterRoleWithName.
        /// </summary>
        public class TSqlAlterRoleWithNameMatcher : BaseTypeMatcher {
            private IMatcher NewNamePropMatcher;
            
            public TSqlAlterRoleWithNameMatcher(IMatcher NewNamePropMatcher) {
                this.NewNamePropMatcher = NewNamePropMatcher;
            }
            
            /// <summary>
            /// Attempts to match the given compound with this one.
            /// </summary>
            public override IMatchResult/*!*/ Match(ICompound/*!*/ compound) {
                IMatchResult/*!*/ result;
                if (compound is TSqlAlterRoleWithName) {
                    TSqlAlterRoleWithName _ = (TSqlAlterRoleWithName)compound;
                    result = new MatchResult(true);
                    // NewName is required: it is always matched, with no presence check.
                    IMatchResult/*!*/ bs = NewNamePropMatcher.MatchCompound(_.NewName);
                    if (!bs.Success) {
                        return bs;
                    }
                    result = result.Combine(bs);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Attempts to match the given compound with this one using the given context.
            /// Implementation should assume, whenever possible, that the compound was the
            /// result of successfully doing multimatch on a previous element.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound/*!*/ compound, IMatchResult/*!*/ currBs, IMatchContext/*!*/ ctxt) {
                IMatchResult bs = currBs;
                if (compound is TSqlAlterRoleWithName) {
                    TSqlAlterRoleWithName _ = (TSqlAlterRoleWithName)compound;
                    foreach (IMatchResult bs1 in NewNamePropMatcher.MultiMatchCompound(_.NewName, bs, ctxt)) {
                        bs = bs1;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// Adds the machine pattern for the matched node, as it would be specified, to
            /// the given string builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder/*!*/ builder) {
                builder.Append("(");
                builder.Append("TSqlAlterRoleWithName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NewName` :");
                NewNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// A class whose instances match the compound structure Miberia.Transact.Sql.Ast.TSqlAddClusteredBody.
        /// </summary>
        public class TSqlAddClusteredBodyMatcher : BaseTypeMatcher {
            private OptionMatcher DelayPropMatcher;
            private OptionMatcher FileGroupDefaultPropMatcher;
            
            public TSqlAddClusteredBodyMatcher(OptionMatcher DelayPropMatcher, OptionMatcher FileGroupDefaultPropMatcher) {
                this.DelayPropMatcher = DelayPropMatcher;
                this.FileGroupDefaultPropMatcher = FileGroupDefaultPropMatcher;
            }
            
            /// <summary>
            /// Attempts to match the given compound with this one.
            /// </summary>
            public override IMatchResult/*!*/ Match(ICompound/*!*/ compound) {
                IMatchResult/*!*/ result;
                if (compound is TSqlAddClusteredBody) {
                    TSqlAddClusteredBody _ = (TSqlAddClusteredBody)compound;
                    result = new MatchResult(true);
                    // Presence rule for an optional property in single-match form: both present
                    // runs the inner matcher, both absent counts as success, and a mismatch in
                    // presence fails the whole node.
                    IMatchResult/*!*/ bs = _.Delay.HasValue && DelayPropMatcher.Specified ? DelayPropMatcher.Matcher.MatchCompound(_.Delay.Value) :
                      !_.Delay.HasValue && !DelayPropMatcher.Specified ? new MatchResult(true) :
                      MatchResult.Fail;
                    // Returns the first failing property result directly, so later properties are
                    // not examined and their bindings are not combined.
                    if (!bs.Success) {
                        return bs;
                    }
                    // Bindings are accumulated with Combine in property order; the final result
                    // holds the bindings of every property that matched.
                    result = result.Combine(bs);
                    bs = _.FileGroupDefault.HasValue && FileGroupDefaultPropMatcher.Specified ? FileGroupDefaultPropMatcher.Matcher.MatchCompound(_.FileGroupDefault.Value) :
                      !_.FileGroupDefault.HasValue && !FileGroupDefaultPropMatcher.Specified ? new MatchResult(true) :
                      MatchResult.Fail;
                    if (!bs.Success) {
                        return bs;
                    }
                    result = result.Combine(bs);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Attempts to match the given compound with this one using the given context.
            /// Implementation should assume, whenever possible, that the compound was the
            /// result of successfully doing multimatch on a previous element.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound/*!*/ compound, IMatchResult/*!*/ currBs, IMatchContext/*!*/ ctxt) {
                IMatchResult bs = currBs;
                if (compound is TSqlAddClusteredBody) {
                    TSqlAddClusteredBody _ = (TSqlAddClusteredBody)compound;
                    // Delay is matched before FileGroupDefault, and the FileGroupDefault matcher
                    // starts from each set of bindings Delay produced.
                    foreach (IMatchResult bs1 in _.Delay.HasValue && DelayPropMatcher.Specified ? DelayPropMatcher.Matcher.MultiMatchCompound(_.Delay.Value, bs, ctxt) :
                      !_.Delay.HasValue && !DelayPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) :
                      Enumerable.Empty<IMatchResult>()) {
                        bs = bs1;
                        // An absent FileGroupDefault on both sides passes the Delay bindings
                        // through as a single result.
                        foreach (IMatchResult bs2 in _.FileGroupDefault.HasValue && FileGroupDefaultPropMatcher.Specified ? FileGroupDefaultPropMatcher.Matcher.MultiMatchCompound(_.FileGroupDefault.Value, bs, ctxt) :
                          !_.FileGroupDefault.HasValue && !FileGroupDefaultPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) :
                          Enumerable.Empty<IMatchResult>()) {
                            bs = bs2;
                            yield return bs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Adds the machine pattern for the matched node, as it would be specified, to
            /// the given string builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder/*!*/ builder) {
                builder.Append("(");
                builder.Append("TSqlAddClusteredBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Delay` :");
                DelayPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FileGroupDefault` :");
                FileGroupDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// A class whose instances match the compound structure Miberia.Transact.Sql.Ast.TSqlAddFileGroupBody.
        /// </summary>
        public class TSqlAddFileGroupBodyMatcher : BaseTypeMatcher {
            private OptionMatcher NonclusteredPropMatcher;
            private ISeqMatcher<SqlColumnNameElement> ColumnsPropMatcher;
            private OptionMatcher FilegroupDefaultPropMatcher;
            
            public TSqlAddFileGroupBodyMatcher(OptionMatcher NonclusteredPropMatcher, ISeqMatcher<SqlColumnNameElement> ColumnsPropMatcher, OptionMatcher FilegroupDefaultPropMatcher) {
                this.NonclusteredPropMatcher = NonclusteredPropMatcher;
                this.ColumnsPropMatcher = ColumnsPropMatcher;
                this.FilegroupDefaultPropMatcher = FilegroupDefaultPropMatcher;
            }
            
            /// <summary>
            /// Attempts to match the given compound with this one.
            /// </summary>
            public override IMatchResult/*!*/ Match(ICompound/*!*/ compound) {
                IMatchResult/*!*/ result;
                if (compound is TSqlAddFileGroupBody) {
                    TSqlAddFileGroupBody _ = (TSqlAddFileGroupBody)compound;
                    result = new MatchResult(true);
                    // Nonclustered is matched as an atom, while FilegroupDefault below is matched
                    // as a compound.
                    IMatchResult/*!*/ bs = _.Nonclustered.HasValue && NonclusteredPropMatcher.Specified ? NonclusteredPropMatcher.Matcher.MatchAtom(_.Nonclustered.Value) :
                      !_.Nonclustered.HasValue && !NonclusteredPropMatcher.Specified ? new MatchResult(true) :
                      MatchResult.Fail;
                    if (!bs.Success) {
                        return bs;
                    }
                    result = result.Combine(bs);
                    // The column sequence is matched from index 0, so the whole Columns list is
                    // offered to the sequence matcher.
                    bs = ColumnsPropMatcher.Match(0, _.Columns);
                    if (!bs.Success) {
                        return bs;
                    }
                    result = result.Combine(bs);
                    bs = _.FilegroupDefault.HasValue && FilegroupDefaultPropMatcher.Specified ? FilegroupDefaultPropMatcher.Matcher.MatchCompound(_.FilegroupDefault.Value) :
                      !_.FilegroupDefault.HasValue && !FilegroupDefaultPropMatcher.Specified ? new MatchResult(true) :
                      MatchResult.Fail;
                    if (!bs.Success) {
                        return bs;
                    }
                    result = result.Combine(bs);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Attempts to match the given compound with this one using the given context.
            /// Implementation should assume, whenever possible, that the compound was the
            /// result of successfully doing multimatch on a previous element.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound/*!*/ compound, IMatchResult/*!*/ currBs, IMatchContext/*!*/ ctxt) {
                IMatchResult bs = currBs;
                if (compound is TSqlAddFileGroupBody) {
                    TSqlAddFileGroupBody _ = (TSqlAddFileGroupBody)compound;
                    foreach (IMatchResult bs1 in _.Nonclustered.HasValue && NonclusteredPropMatcher.Specified ? NonclusteredPropMatcher.Matcher.MultiMatchAtom(_.Nonclustered.Value, bs, ctxt) :
                      !_.Nonclustered.HasValue && !NonclusteredPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) :
                      Enumerable.Empty<IMatchResult>()) {
                        bs = bs1;
                        // Each way the sequence matcher can match the Columns list is tried with
                        // each Nonclustered result, and each of those with FilegroupDefault.
                        foreach (IMatchResult bs2 in ColumnsPropMatcher.MultiMatch(0, _.Columns, bs, ctxt)) {
                            bs = bs2;
                            foreach (IMatchResult bs3 in _.FilegroupDefault.HasValue && FilegroupDefaultPropMatcher.Specified ? FilegroupDefaultPropMatcher.Matcher.MultiMatchCompound(_.FilegroupDefault.Value, bs, ctxt) :
                              !_.FilegroupDefault.HasValue && !FilegroupDefaultPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) :
                              Enumerable.Empty<IMatchResult>()) {
                                bs = bs3;
                                yield return bs;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Adds the machine pattern for the matched node, as it would be specified, to
            /// the given string builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder/*!*/ builder) {
                builder.Append("(");
                builder.Append("TSqlAddFileGroupBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Nonclustered` :");
                NonclusteredPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FilegroupDefault` :");
                FilegroupDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// A class whose instances match the compound structure Miberia.Transact.Sql.Ast.TSqlAddIndexClause.
        /// </summary>
        public class TSqlAddIndexClauseMatcher : BaseTypeMatcher {
            private IMatcher IndexNamePropMatcher;
            private OptionMatcher IndexBodyPropMatcher;
            
            public TSqlAddIndexClauseMatcher(IMatcher IndexNamePropMatcher, OptionMatcher IndexBodyPropMatcher) {
                this.IndexNamePropMatcher = IndexNamePropMatcher;
                this.IndexBodyPropMatcher = IndexBodyPropMatcher;
            }
            
            /// <summary>
            /// Attempts to match the given compound with this one.
            /// </summary>
            public override IMatchResult/*!*/ Match(ICompound/*!*/ compound) {
                IMatchResult/*!*/ result;
                if (compound is TSqlAddIndexClause) {
                    TSqlAddIndexClause _ = (TSqlAddIndexClause)compound;
                    result = new MatchResult(true);
                    // IndexName is required and matched first; IndexBody is optional and follows
                    // the presence rule.
                    IMatchResult/*!*/ bs = IndexNamePropMatcher.MatchCompound(_.IndexName);
                    if (!bs.Success) {
                        return bs;
                    }
                    result = result.Combine(bs);
                    bs = _.IndexBody.HasValue && IndexBodyPropMatcher.Specified ? IndexBodyPropMatcher.Matcher.MatchCompound(_.IndexBody.Value) :
                      !_.IndexBody.HasValue && !IndexBodyPropMatcher.Specified ? new MatchResult(true) :
                      MatchResult.Fail;
                    if (!bs.Success) {
                        return bs;
                    }
                    result = result.Combine(bs);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Attempts to match the given compound with this one using the given context.
            /// Implementation should assume, whenever possible, that the compound was the
            /// result of successfully doing multimatch on a previous element.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound/*!*/ compound, IMatchResult/*!*/ currBs, IMatchContext/*!*/ ctxt) {
                IMatchResult bs = currBs;
                if (compound is TSqlAddIndexClause) {
                    TSqlAddIndexClause _ = (TSqlAddIndexClause)compound;
                    foreach (IMatchResult bs1 in IndexNamePropMatcher.MultiMatchCompound(_.IndexName, bs, ctxt)) {
                        bs = bs1;
                        // IndexBody matching starts from each set of bindings produced for
                        // IndexName.
                        foreach (IMatchResult bs2 in _.IndexBody.HasValue && IndexBodyPropMatcher.Specified ? IndexBodyPropMatcher.Matcher.MultiMatchCompound(_.IndexBody.Value, bs, ctxt) :
                          !_.IndexBody.HasValue && !IndexBodyPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) :
                          Enumerable.Empty<IMatchResult>()) {
                            bs = bs2;
                            yield return bs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Adds the machine pattern for the matched node, as it would be specified, to
            /// the given string builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder/*!*/ builder) {
                builder.Append("(");
                builder.Append("TSqlAddIndexClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IndexName` :");
                IndexNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexBody` :");
                IndexBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// A class whose instances match the compound structure Miberia.Transact.Sql.Ast.TSqlAddNonClusteredBody.
        /// </summary>
        public partial class TSqlAddNonClusteredBodyMatcher : BaseTypeMatcher {
            private IMatcher NonClusteredClausePropMatcher;
            
            public TSqlAddNonClusteredBodyMatcher(IMatcher NonClusteredClausePropMatcher) {
                this.NonClusteredClausePropMatcher = NonClusteredClausePropMatcher;
            }
            
            /// <summary>
            /// Attempts to match the given compound with this one.
            /// </summary>
            public override IMatchResult/*!*/ Match(ICompound/*!*/ compound) {
                IMatchResult/*!*/ result;
                if (compound is TSqlAddNonClusteredBody) {
                    TSqlAddNonClusteredBody _ = (TSqlAddNonClusteredBody)compound;
                    result = new MatchResult(true);
                    // Only the single-match form is defined for this class.
                    IMatchResult/*!*/ bs = NonClusteredClausePropMatcher.MatchCompound(_.NonClusteredClause);
                    if (!bs.Success) {
                        return bs;
                    }
                    result = result.Combine(bs);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
        }
    }
}
