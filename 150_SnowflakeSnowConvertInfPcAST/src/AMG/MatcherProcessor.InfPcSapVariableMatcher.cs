/*
 * Checks whether an InfPcSapVariable node matches a pattern by testing its nine properties in a
 * fixed order with one sub-matcher per property. It can also write that same pattern out as text.
 * MultiMatchCompound passes one IMatchResult through nested loops, so each sub-matcher starts from
 * the result the previous one produced, and every combination of alternative matches comes out as
 * a separate result. GenerateMatchinePattern visits the properties in the same order and lets each
 * sub-matcher write its own clause. Neither method keeps state between calls; the running result
 * lives only in a local.
 */
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.Messages;
using System.Text;
using Zenletia.Common.NameExtractor;
using Zenletia.Common.Enumeration;
using Zenletia.Common.Tools;
using Zenletia.Common.Contracts;
using Zenletia.Common.DB.Contracts;
using Zenletia.Common.DB;
using Zenletia.Common.ProjectConfiguration;
using Snowflake.SnowConvert.InfPc.AST.AMG;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region SAP_Variables

        public partial class InfPcSapVariableMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Returns a lazy sequence of match results, one for each way all nine properties can
            /// match together. Name, SubType and DsqInstName are always handed to their
            /// sub-matchers. The other six are optional-valued properties, governed by the presence
            /// rule applied further down. Results are produced only as the caller enumerates.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Holds the latest bindings. Each nested loop overwrites it with its own current
                // result before going deeper, so every later sub-matcher sees everything bound so
                // far. A sibling iteration rewrites it from its own loop variable, so nothing
                // leaks between alternatives.
                IMatchResult tmpBs = currBs;
                // Any other node type falls through, and the iterator ends with no results.
                if (compound is InfPcSapVariable)
                {
                    var castCompound = (InfPcSapVariable)compound;

                    // Name is treated as always present and cast straight to ICompound, with no
                    // HasValue check as the optional properties get.
                    foreach (var r1 in NamePropMatcher.MultiMatchCompound((ICompound)castCompound.Name, tmpBs, ctxt))
                    {
                        tmpBs = r1;
                        foreach (var r2 in SubTypePropMatcher.MultiMatchCompound((ICompound)castCompound.SubType, tmpBs, ctxt))
                        {
                            tmpBs = r2;

                            IEnumerable<IMatchResult> r3;
                            // Presence rule for optional properties: a value plus a specified
                            // sub-matcher means the value is matched; no value and no sub-matcher
                            // means the property matches trivially; any mismatch between the two
                            // fails.
                            if (castCompound.VarDef.HasValue && VarDefPropMatcher.Specified)
                            {
                                r3 = VarDefPropMatcher.Matcher.MultiMatchCompound((ICompound)castCompound.VarDef.Value, tmpBs, ctxt);
                            }
                            else if ((!castCompound.VarDef.HasValue && !VarDefPropMatcher.Specified))
                            {
                                // Wraps the unchanged result in a one-element sequence, so the
                                // following loop runs exactly once and the chain carries on
                                // without adding bindings.
                                r3 = MatchResult.SingleElementSequence(tmpBs);
                            }
                            else
                            {
                                // yield break ends the whole iterator, not only this branch. The
                                // test depends only on the node and the sub-matcher, not on
                                // earlier results, so it fails on the first pass and the caller
                                // receives no results at all.
                                yield break;
                            }

                            // r3 was built from tmpBs as it stood when this r2 was current.
                            // Reassigning tmpBs inside the loop does not change the sequence
                            // already being enumerated.
                            foreach (var r4 in r3)
                            {
                                tmpBs = r4;

                                IEnumerable<IMatchResult> r5;
                                // Same presence rule for DataType, checked only after VarDef has
                                // produced a result. Reordering these blocks would change which
                                // bindings each sub-matcher sees.
                                if (castCompound.DataType.HasValue && DataTypePropMatcher.Specified)
                                {
                                    r5 = DataTypePropMatcher.Matcher.MultiMatchCompound((ICompound)castCompound.DataType.Value, tmpBs, ctxt);
                                }
                                else if ((!castCompound.DataType.HasValue && !DataTypePropMatcher.Specified))
                                {
                                    r5 = MatchResult.SingleElementSequence(tmpBs);
                                }
                                else
                                {
                                    yield break;
                                }

                                foreach (var r6 in r5)
                                {
                                    tmpBs = r6;

                                    IEnumerable<IMatchResult> r7;
                                    // Scale follows the same presence rule, starting from bindings
                                    // that already include DataType.
                                    if (castCompound.Scale.HasValue && ScalePropMatcher.Specified)
                                    {
                                        r7 = ScalePropMatcher.Matcher.MultiMatchCompound((ICompound)castCompound.Scale.Value, tmpBs, ctxt);
                                    }
                                    else if ((!castCompound.Scale.HasValue && !ScalePropMatcher.Specified))
                                    {
                                        r7 = MatchResult.SingleElementSequence(tmpBs);
                                    }
                                    else
                                    {
                                        yield break;
                                    }

                                    foreach (var r8 in r7)
                                    {
                                        tmpBs = r8;

                                        IEnumerable<IMatchResult> r9;
                                        // Precision follows the same presence rule. It runs after
                                        // Scale even though the pattern text lists them in the
                                        // same order.
                                        if (castCompound.Precision.HasValue && PrecisionPropMatcher.Specified)
                                        {
                                            r9 = PrecisionPropMatcher.Matcher.MultiMatchCompound((ICompound)castCompound.Precision.Value, tmpBs, ctxt);
                                        }
                                        else if ((!castCompound.Precision.HasValue && !PrecisionPropMatcher.Specified))
                                        {
                                            r9 = MatchResult.SingleElementSequence(tmpBs);
                                        }
                                        else
                                        {
                                            yield break;
                                        }

                                        foreach (var r10 in r9)
                                        {
                                            tmpBs = r10;

                                            IEnumerable<IMatchResult> r11;
                                            // DefaultValue follows the same presence rule. An
                                            // absent value needs an unspecified sub-matcher, or
                                            // the whole match yields nothing.
                                            if (castCompound.DefaultValue.HasValue && DefaultValuePropMatcher.Specified)
                                            {
                                                r11 = DefaultValuePropMatcher.Matcher.MultiMatchCompound((ICompound)castCompound.DefaultValue.Value, tmpBs, ctxt);
                                            }
                                            else if ((!castCompound.DefaultValue.HasValue && !DefaultValuePropMatcher.Specified))
                                            {
                                                r11 = MatchResult.SingleElementSequence(tmpBs);
                                            }
                                            else
                                            {
                                                yield break;
                                            }

                                            foreach (var r12 in r11)
                                            {
                                                tmpBs = r12;

                                                IEnumerable<IMatchResult> r13;
                                                // IsOutputPort is the last optional property. Its
                                                // result feeds the DsqInstName match, which ends the
                                                // chain.
                                                if (castCompound.IsOutputPort.HasValue && IsOutputPortPropMatcher.Specified)
                                                {
                                                    r13 = IsOutputPortPropMatcher.Matcher.MultiMatchCompound((ICompound)castCompound.IsOutputPort.Value, tmpBs, ctxt);
                                                }
                                                else if ((!castCompound.IsOutputPort.HasValue && !IsOutputPortPropMatcher.Specified))
                                                {
                                                    r13 = MatchResult.SingleElementSequence(tmpBs);
                                                }
                                                else
                                                {
                                                    yield break;
                                                }

                                                foreach (var r14 in r13)
                                                {
                                                    tmpBs = r14;

                                                    // DsqInstName, like Name and SubType, is passed on
                                                    // without a presence check.
                                                    foreach (var r15 in DsqInstNamePropMatcher.MultiMatchCompound((ICompound)castCompound.DsqInstName, tmpBs, ctxt))
                                                    {
                                                        tmpBs = r15;
                                                        // Each fully matched path is yielded here. For
                                                        // example, if Name yields 2 results, SubType yields
                                                        // 3 for each of them, and every later step yields 1,
                                                        // the caller receives 2 × 3 = 6 results.
                                                        yield return tmpBs;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Appends the textual pattern for this matcher to builder. It reads "(InfPcSapVariable
            /// _: (" followed by nine clauses joined by "&amp;", each of the form "(@`_.Prop`
            /// :&lt;sub-pattern&gt;)", and then two closing parentheses. Each sub-matcher writes
            /// its own sub-pattern in the same order that MultiMatchCompound uses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Opens the outer group; it is closed by the last Append.
                builder.Append("(");
                builder.Append("InfPcSapVariable _");
                // Opens the group holding the property clauses; it is closed by the second-to-last
                // Append.
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // "&" joins the clauses, so every property pattern must hold at once, the textual
                // form of the nested loops above.
                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.SubType` :");
                SubTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.VarDef` :");
                VarDefPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.DataType` :");
                DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.Scale` :");
                ScalePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.Precision` :");
                PrecisionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.DefaultValue` :");
                DefaultValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.IsOutputPort` :");
                IsOutputPortPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.DsqInstName` :");
                DsqInstNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // Closes the property group opened after the type name.
                builder.Append(")");
                // Closes the outer group, leaving the parentheses balanced as long as each
                // sub-matcher balances its own.
                builder.Append(")");
            }
        }
        #endregion
    }
}
