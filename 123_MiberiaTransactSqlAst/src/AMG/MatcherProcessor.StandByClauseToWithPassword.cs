/*
 * Matchers here test T-SQL syntax tree nodes (ICompound) against patterns, one nested matcher
 * class per node type, all inside the partial MatcherProcessor. Each matcher first checks the
 * node's runtime type, then hands each property to the sub-matcher passed to its constructor, in a
 * fixed order. Match returns one combined result and stops at the first property that fails.
 * MultiMatchCompound threads a binding state through the sub-matchers in nested loops and yields
 * every complete combination. GenerateMatchinePattern writes the same structure back as pattern
 * text, so a property's position in the text follows the order used by both matching methods.
 */
namespace Miberia.Transact.Sql.Ast.AMG
{
    using System.Linq;
    
    using System;
    using Zenletia.Common.AST;
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Matching;
    using System.Text.RegularExpressions;
    using System.Diagnostics.CodeAnalysis;
    
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TSqlStandByClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes the pattern text for a standby clause node: the type name, then the Value and
            /// RecoveryOption sub-patterns, each labelled with its property path and joined by
            /// "&amp;", all wrapped in parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlStandByClause _");
                builder.Append(": (");
                builder.Append("(");
                // If the Value sub-matcher writes V and the RecoveryOption one writes R, the
                // finished text is "(TSqlStandByClause _: ((@`_.Value` :V)&(@`_.RecoveryOption`
                // :R)))".
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RecoveryOption` :");
                RecoveryOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a with-restore-option node by applying one sequence matcher to its RestoreOption
        /// property.
        /// </summary>
        public class TSqlWithRestoreOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A sequence matcher, not a plain IMatcher, so it is called with a start index rather
            /// than through MatchCompound or MatchAtom.
            /// </summary>
            private ISeqMatcher<TSqlRestoreOption> RestoreOptionPropMatcher;
            
            public TSqlWithRestoreOptionMatcher(ISeqMatcher<TSqlRestoreOption> RestoreOptionPropMatcher)
            {
                this.RestoreOptionPropMatcher = RestoreOptionPropMatcher;
                
            }

            /// <summary>
            /// Succeeds only for a TSqlWithRestoreOption node whose RestoreOption sequence matches;
            /// any other node type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is TSqlWithRestoreOption c)
                {
                    IMatchResult part;
                    
                    result = new MatchResult(true);
                    // The sequence is matched from index 0, so the sub-pattern is anchored at its
                    // first element.
                    part = RestoreOptionPropMatcher.Match(0, c.RestoreOption);
                    // On failure the sub-matcher's own result is returned as it is, not
                    // MatchResult.Fail, so whatever that result holds reaches the caller.
                    if (!part.Success) return part;
                    result = result.Combine(part);
                    
                }
                else 
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Yields one result for each way the RestoreOption sequence can match from index 0,
            /// each built on the incoming state currBs. A node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if(compound is TSqlWithRestoreOption c)
                {
                    
                    // Results are passed through lazily, so the sequence matcher runs only as far
                    // as the caller enumerates.
                    foreach(var next in RestoreOptionPropMatcher.MultiMatch(0, c.RestoreOption, curr, ctxt))
                    {
                        curr = next;
                        yield return curr;
                    }
                    
                }
            }

            /// <summary>
            /// Writes "(TSqlWithRestoreOption _: ((@`_.RestoreOption` :" followed by the sequence
            /// matcher's text and three closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlWithRestoreOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RestoreOption` :");
                RestoreOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TSqlDefaultCache nodes. It has no sub-matchers, so the type test is the whole
        /// match.
        /// </summary>
        public class TSqlDefaultCacheMatcher : BaseTypeMatcher
        {
            
            public TSqlDefaultCacheMatcher()
            {
                
            }

            /// <summary>
            /// Succeeds for any TSqlDefaultCache instance and fails for every other node, with no
            /// property checks.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is TSqlDefaultCache c)
                {
                    
                    result = new MatchResult(true);
                    
                }
                else 
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// For a matching node it yields the incoming state once, unchanged, because there are
            /// no properties to bind.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if(compound is TSqlDefaultCache c)
                {
                    
                    yield return curr;
                    
                }
                // Reached after the single yield or straight away on a type mismatch, so a
                // mismatch gives an empty sequence, which callers read as no match.
                yield break;
            }

            /// <summary>
            /// With no properties the pattern is only the typed wildcard "(TSqlDefaultCache _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlDefaultCache _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// A type-only matcher for TSqlElseIfStartDefinition nodes. It works like the default-cache
        /// matcher: it succeeds on type alone and yields the incoming state once.
        /// </summary>
        public class TSqlElseIfStartDefinitionMatcher : BaseTypeMatcher
        {
            
            public TSqlElseIfStartDefinitionMatcher()
            {
                
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is TSqlElseIfStartDefinition c)
                {
                    
                    result = new MatchResult(true);
                    
                }
                else 
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if(compound is TSqlElseIfStartDefinition c)
                {
                    
                    yield return curr;
                    
                }
                yield break;
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlElseIfStartDefinition _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// A type-only matcher for TSqlAllSymmetricKeys nodes. It succeeds on type alone, yields
        /// the incoming state once, and writes "(TSqlAllSymmetricKeys _)" as its pattern.
        /// </summary>
        public class TSqlAllSymmetricKeysMatcher : BaseTypeMatcher
        {
            
            public TSqlAllSymmetricKeysMatcher()
            {
                
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is TSqlAllSymmetricKeys c)
                {
                    
                    result = new MatchResult(true);
                    
                }
                else 
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if(compound is TSqlAllSymmetricKeys c)
                {
                    
                    yield return curr;
                    
                }
                yield break;
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlAllSymmetricKeys _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a certificate decryption mechanism on its certificate name and on an optional
        /// with-password flag, which must be present or absent to agree with the pattern.
        /// </summary>
        public class TSqlCertificateDecryptionMechanismMatcher : BaseTypeMatcher
        {
            private IMatcher CertificateNamePropMatcher;
            /// <summary>
            /// An OptionMatcher: Specified tells whether the pattern expects a WithPasswordSet
            /// value, and Matcher checks that value when one is expected.
            /// </summary>
            private OptionMatcher WithPasswordSetPropMatcher;
            
            public TSqlCertificateDecryptionMechanismMatcher(IMatcher CertificateNamePropMatcher, OptionMatcher WithPasswordSetPropMatcher)
            {
                this.CertificateNamePropMatcher = CertificateNamePropMatcher;
                this.WithPasswordSetPropMatcher = WithPasswordSetPropMatcher;
                
            }

            /// <summary>
            /// Checks CertificateName first and returns at once if it fails, so the optional flag
            /// is only checked after the name has matched.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is TSqlCertificateDecryptionMechanism c)
                {
                    IMatchResult part;
                    
                    result = new MatchResult(true);
                    part = CertificateNamePropMatcher.MatchCompound(c.CertificateName);
                
                    if (!part.Success) return part;
                    result = result.Combine(part);
                    // The flag passes in two cases: the node has a value and the pattern specifies
                    // one, in which case the inner matcher decides, or neither has one. For
                    // example, a node without the flag matched against a pattern that specifies it
                    // falls to the else branch and fails.
                    if(c.WithPasswordSet.HasValue && WithPasswordSetPropMatcher.Specified)
                    {
                        part = WithPasswordSetPropMatcher.Matcher.MatchCompound(c.WithPasswordSet.Value);
                    }
                    else if(!c.WithPasswordSet.HasValue && !WithPasswordSetPropMatcher.Specified)
                    {
                        part = new MatchResult(true);
                    }
                    else
                    {
                        // A present/absent disagreement in either direction is a failure.
                        part = MatchResult.Fail;
                    }
                    if (!part.Success) return part;
                    result = result.Combine(part);
                    
                }
                else 
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Produces every combination of certificate-name bindings and flag bindings, each
            /// built on the state left by the name step.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if(compound is TSqlCertificateDecryptionMechanism c)
                {
                    
                    // Each state yielded by the name matcher is the starting state for the flag
                    // step. If the name matcher yields two states and the flag matcher one for
                    // each, two results come out.
                    foreach(var _currBs_ in CertificateNamePropMatcher.MultiMatchCompound(c.CertificateName, curr, ctxt))
                    {
                        curr = _currBs_;
                        
                        IEnumerable<IMatchResult> _queue_1;
                        // The same presence rules as in Match. When both sides lack the flag, the
                        // current state passes through as a one-element sequence. On a
                        // disagreement the loop is left with break, and since the test does not
                        // depend on the name binding, nothing is yielded at all.
                        if(c.WithPasswordSet.HasValue && WithPasswordSetPropMatcher.Specified)
                        {
                            _queue_1 = WithPasswordSetPropMatcher.Matcher.MultiMatchCompound(c.WithPasswordSet.Value, curr, ctxt);
                        } else
                        if(!c.WithPasswordSet.HasValue && !WithPasswordSetPropMatcher.Specified)
                        {
                            _queue_1 = MatchResult.SingleElementSequence(curr);
                        } else
                        break;
                        
                        // Forwards each flag result as a finished match for this node.
                        foreach(var _currBs_1 in _queue_1)
                        {
                            curr = _currBs_1;
                            yield return curr;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the CertificateName and WithPasswordSet sub-patterns joined by "&amp;". The
            /// option matcher writes its own text, including for the case where no value is
            /// specified.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlCertificateDecryptionMechanism _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CertificateName` :");
                CertificateNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithPasswordSet` :");
                WithPasswordSetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// A type-only matcher for TSqlCloseMasterKey nodes. It succeeds on type alone, yields the
        /// incoming state once, and writes "(TSqlCloseMasterKey _)".
        /// </summary>
        public class TSqlCloseMasterKeyMatcher : BaseTypeMatcher
        {
            
            public TSqlCloseMasterKeyMatcher()
            {
                
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is TSqlCloseMasterKey c)
                {
                    
                    result = new MatchResult(true);
                    
                }
                else 
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if(compound is TSqlCloseMasterKey c)
                {
                    
                    yield return curr;
                    
                }
                yield break;
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlCloseMasterKey _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a close-symmetric-key node through a single sub-matcher applied to its
        /// CloseSymmetricOption property.
        /// </summary>
        public class TSqlCloseSymmetricKeyMatcher : BaseTypeMatcher
        {
            private IMatcher CloseSymmetricOptionPropMatcher;
            
            public TSqlCloseSymmetricKeyMatcher(IMatcher CloseSymmetricOptionPropMatcher)
            {
                this.CloseSymmetricOptionPropMatcher = CloseSymmetricOptionPropMatcher;
                
            }

            /// <summary>
            /// Succeeds only if the node has the right type and CloseSymmetricOption matches. The
            /// first failing part is returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is TSqlCloseSymmetricKey c)
                {
                    IMatchResult part;
                    
                    result = new MatchResult(true);
                    part = CloseSymmetricOptionPropMatcher.MatchCompound(c.CloseSymmetricOption);
                
                    if (!part.Success) return part;
                    result = result.Combine(part);
                    
                }
                else 
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Yields each state the option sub-matcher produces from currBs. A node of another
            /// type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if(compound is TSqlCloseSymmetricKey c)
                {
                    
                    foreach(var _currBs_ in CloseSymmetricOptionPropMatcher.MultiMatchCompound(c.CloseSymmetricOption, curr, ctxt))
                    {
                        curr = _currBs_;
                        yield return curr;
                    }
                }
            }

            /// <summary>
            /// If the option sub-matcher writes X, the text is "(TSqlCloseSymmetricKey _:
            /// ((@`_.CloseSymmetricOption` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlCloseSymmetricKey _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CloseSymmetricOption` :");
                CloseSymmetricOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an open-master-key node by its PasswordValue property alone.
        /// </summary>
        public class TSqlOpenMasterKeyMatcher : BaseTypeMatcher
        {
            private IMatcher PasswordValuePropMatcher;
            
            public TSqlOpenMasterKeyMatcher(IMatcher PasswordValuePropMatcher)
            {
                this.PasswordValuePropMatcher = PasswordValuePropMatcher;
                
            }

            /// <summary>
            /// Type test, then one compound match on PasswordValue. A failing sub-result is
            /// returned as it is, and a success is folded in with Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is TSqlOpenMasterKey c)
                {
                    IMatchResult part;
                    
                    result = new MatchResult(true);
                    part = PasswordValuePropMatcher.MatchCompound(c.PasswordValue);
                
                    if (!part.Success) return part;
                    result = result.Combine(part);
                    
                }
                else 
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Passes through every state the PasswordValue matcher produces from currBs, lazily
            /// and in its order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if(compound is TSqlOpenMasterKey c)
                {
                    
                    foreach(var _currBs_ in PasswordValuePropMatcher.MultiMatchCompound(c.PasswordValue, curr, ctxt))
                    {
                        curr = _currBs_;
                        yield return curr;
                    }
                }
            }

            /// <summary>
            /// Writes the typed wildcard with a single labelled PasswordValue sub-pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlOpenMasterKey _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PasswordValue` :");
                PasswordValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an open-symmetric-key node on KeyName and DecryptionMechanism, both of which
        /// must match.
        /// </summary>
        public class TSqlOpenSymmetricKeyMatcher : BaseTypeMatcher
        {
            private IMatcher KeyNamePropMatcher;
            private IMatcher DecryptionMechanismPropMatcher;
            
            public TSqlOpenSymmetricKeyMatcher(IMatcher KeyNamePropMatcher, IMatcher DecryptionMechanismPropMatcher)
            {
                this.KeyNamePropMatcher = KeyNamePropMatcher;
                this.DecryptionMechanismPropMatcher = DecryptionMechanismPropMatcher;
                
            }

            /// <summary>
            /// Properties are checked in order: KeyName, then DecryptionMechanism. A KeyName
            /// failure returns before the decryption mechanism is looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is TSqlOpenSymmetricKey c)
                {
                    IMatchResult part;
                    
                    result = new MatchResult(true);
                    part = KeyNamePropMatcher.MatchCompound(c.KeyName);
                
                    if (!part.Success) return part;
                    result = result.Combine(part);
                    // The decryption mechanism is itself a node, so the sub-matcher here may be
                    // one of the decryption-mechanism matchers in this class, which run their own
                    // type test.
                    part = DecryptionMechanismPropMatcher.MatchCompound(c.DecryptionMechanism);
                
                    if (!part.Success) return part;
                    result = result.Combine(part);
                    
                }
                else 
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// A nested search: for each KeyName binding it enumerates every DecryptionMechanism
            /// binding built on top of it. With 2 name states and 3 mechanism states for each, up
            /// to 6 results are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if(compound is TSqlOpenSymmetricKey c)
                {
                    
                    foreach(var _currBs_ in KeyNamePropMatcher.MultiMatchCompound(c.KeyName, curr, ctxt))
                    {
                        curr = _currBs_;
                        
                        // The inner matcher starts from the state just produced by the outer one,
                        // so bindings made while matching the key name carry into the mechanism
                        // match.
                        foreach(var _currBs_1 in DecryptionMechanismPropMatcher.MultiMatchCompound(c.DecryptionMechanism, curr, ctxt))
                        {
                            curr = _currBs_1;
                            yield return curr;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes KeyName and DecryptionMechanism sub-patterns joined by "&amp;", in the same
            /// order that Match and MultiMatchCompound use.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlOpenSymmetricKey _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.KeyName` :");
                KeyNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DecryptionMechanism` :");
                DecryptionMechanismPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a password decryption mechanism by its PasswordValue property, in the same way
        /// as the open-master-key matcher.
        /// </summary>
        public class TSqlPasswordDecryptionMechanismMatcher : BaseTypeMatcher
        {
            private IMatcher PasswordValuePropMatcher;
            
            public TSqlPasswordDecryptionMechanismMatcher(IMatcher PasswordValuePropMatcher)
            {
                this.PasswordValuePropMatcher = PasswordValuePropMatcher;
                
            }

            /// <summary>
            /// Type test, then PasswordValue. The first failing part is returned unchanged, and a
            /// success is combined into the result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is TSqlPasswordDecryptionMechanism c)
                {
                    IMatchResult part;
                    
                    result = new MatchResult(true);
                    part = PasswordValuePropMatcher.MatchCompound(c.PasswordValue);
                
                    if (!part.Success) return part;
                    result = result.Combine(part);
                    
                }
                else 
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Yields every PasswordValue binding built on currBs. A node of another type yields
            /// nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if(compound is TSqlPasswordDecryptionMechanism c)
                {
                    
                    foreach(var _currBs_ in PasswordValuePropMatcher.MultiMatchCompound(c.PasswordValue, curr, ctxt))
                    {
                        curr = _currBs_;
                        yield return curr;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlPasswordDecryptionMechanism _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PasswordValue` :");
                PasswordValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a symmetric-key decryption mechanism on its keyword, its key name and an
        /// optional with-password flag that must be present or absent to agree with the pattern.
        /// </summary>
        public class TSqlSymmetricKeyDecryptionMechanismMatcher : BaseTypeMatcher
        {
            private IMatcher AsymmetricSymmetricKeywordPropMatcher;
            private IMatcher AsymKeyNamePropMatcher;
            private OptionMatcher WithPasswordSetPropMatcher;
            
            public TSqlSymmetricKeyDecryptionMechanismMatcher(IMatcher AsymmetricSymmetricKeywordPropMatcher, IMatcher AsymKeyNamePropMatcher, OptionMatcher WithPasswordSetPropMatcher)
            {
                this.AsymmetricSymmetricKeywordPropMatcher = AsymmetricSymmetricKeywordPropMatcher;
                this.AsymKeyNamePropMatcher = AsymKeyNamePropMatcher;
                this.WithPasswordSetPropMatcher = WithPasswordSetPropMatcher;
                
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is TSqlSymmetricKeyDecryptionMechanism c)
                {
                    IMatchResult part;
                    
                    result = new MatchResult(true);
                    // The keyword is matched with MatchAtom instead of MatchCompound, so the
                    // sub-matcher is used on a leaf value rather than a child node.
                    part = AsymmetricSymmetricKeywordPropMatcher.MatchAtom(c.AsymmetricSymmetricKeyword);
                
                    if (!part.Success) return part;
                    result = result.Combine(part);
                    part = AsymKeyNamePropMatcher.MatchCompound(c.AsymKeyName);
                
                    if (!part.Success) return part;
                    result = result.Combine(part);
                    // The same optional-flag rules as the certificate mechanism: both present
                    // means the inner matcher decides, both absent means success, and a mismatch
                    // fails.
                    if(c.WithPasswordSet.HasValue && WithPasswordSetPropMatcher.Specified)
                    {
                        part = WithPasswordSetPropMatcher.Matcher.MatchCompound(c.WithPasswordSet.Value);
                    }
                    else if(!c.WithPasswordSet.HasValue && !WithPasswordSetPropMatcher.Specified)
                    {
                        part = new MatchResult(true);
                    }
                    else
                    {
                        part = MatchResult.Fail;
                    }
                    if (!part.Success) return part;
                    result = result.Combine(part);
                    
                }
                else 
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// A three-level nested search over the keyword, the key name and the flag, where each
            /// level starts from the state left by the level above it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if(compound is TSqlSymmetricKeyDecryptionMechanism c)
                {
                    
                    // Keyword bindings come from MultiMatchAtom, the enumerating form of the atom
                    // match used in Match.
                    foreach(var _currBs_ in AsymmetricSymmetricKeywordPropMatcher.MultiMatchAtom(c.AsymmetricSymmetricKeyword, curr, ctxt))
                    {
                        curr = _currBs_;
                        
                        foreach(var _currBs_1 in AsymKeyNamePropMatcher.MultiMatchCompound(c.AsymKeyName, curr, ctxt))
                        {
                            curr = _currBs_1;
                            
                            IEnumerable<IMatchResult> _queue_2;
                            // If the flag's presence disagrees with the pattern, yield break ends
                            // the whole enumeration. The test does not depend on the outer
                            // bindings, so no result would be produced for any of them.
                            if(c.WithPasswordSet.HasValue && WithPasswordSetPropMatcher.Specified)
                            {
                                _queue_2 = WithPasswordSetPropMatcher.Matcher.MultiMatchCompound(c.WithPasswordSet.Value, curr, ctxt);
                            } else
                            if(!c.WithPasswordSet.HasValue && !WithPasswordSetPropMatcher.Specified)
                            {
                                _queue_2 = MatchResult.SingleElementSequence(curr);
                            } else
                            yield break;
                            
                            foreach(var _currBs_2 in _queue_2)
                            {
                                curr = _currBs_2;
                                yield return curr;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the three labelled sub-patterns joined by "&amp;", in the same keyword, key
            /// name, flag order used for matching.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlSymmetricKeyDecryptionMechanism _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AsymmetricSymmetricKeyword` :");
                AsymmetricSymmetricKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsymKeyName` :");
                AsymKeyNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithPasswordSet` :");
                WithPasswordSetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TSqlWithPasswordMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The sub-matcher for this node's PasswordValue property, set once by the constructor.
            /// </summary>
            private IMatcher PasswordValuePropMatcher;
            
            public TSqlWithPasswordMatcher(IMatcher PasswordValuePropMatcher)
            {
                this.PasswordValuePropMatcher = PasswordValuePropMatcher;
                
            }
        }
    }
}
