/*
 * Matches nodes of several SAP-related tree types against patterns built from one sub-matcher per
 * property, as nested classes of the shared matcher processor. Each matcher first tests the node's
 * runtime type, then visits its properties in a fixed declaration order. Match returns one
 * combined result and stops at the first failing property. MultiMatchCompound lazily enumerates
 * every way the properties can match, handing each partial result to the next property's matcher.
 * GenerateMatchinePattern writes the same property order as pattern text. Properties held in an
 * OptionMatcher match only when the node value and the pattern are both present or both absent.
 */
#pragma warning disable 219
namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    using System.Linq;
    using System.Collections.Generic;
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Zenletia.Common.Exceptions;
    using Zenletia.Common.Visitors;
    using Zenletia.Common.Tools.Matching;
    using System.Text;
    using global::Snowflake.Etl.AST.AMG;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region Matcher declarations

        /// <summary>InfPcSapOutputPortMatcher</summary>
        public partial class InfPcSapOutputPortMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields every result under which an InfPcSapOutputPort node matches, starting from
            /// currBs; a node of any other type produces an empty sequence rather than a failure
            /// result. The four properties are chained as nested loops, so the number of results is
            /// the product of the alternatives each level offers. For example, two PortName
            /// alternatives, each extended by one FieldName, one VarName and three DsqInstName
            /// alternatives, yield six results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // res carries the partial result down the nesting. Each loop level reassigns it
                // before handing it to the next property's matcher, so deeper matchers always
                // extend the result chosen by the enclosing levels.
                var res = currBs;
                if (compound is InfPcSapOutputPort)
                {
                    var c = (InfPcSapOutputPort)compound;
                    IEnumerable<IMatchResult> it0;
                    // PortName is optional on the node, and the pattern side is an OptionMatcher;
                    // the inner sub-matcher is consulted only when both have a value.
                    if (c.PortName.HasValue && this.PortNamePropMatcher.Specified)
                    {
                        // The inner matcher receives the unwrapped PortName value together with
                        // the incoming result. Each result it yields becomes the starting point
                        // for FieldName.
                        it0 = (this.PortNamePropMatcher.Matcher.MultiMatchCompound((ICompound)c.PortName.Value, res, ctxt));
                    }
                    else if (!c.PortName.HasValue && !this.PortNamePropMatcher.Specified)
                    {
                        // Both sides absent counts as a match that adds nothing, so the current
                        // result passes through as a one-element sequence and the nesting
                        // continues unchanged.
                        it0 = (MatchResult.SingleElementSequence(res));
                    }
                    else
                    {
                        // A value on only one side means no match. This test depends only on the
                        // node and the pattern, not on res, so ending the whole enumeration here
                        // loses no alternatives.
                        yield break;
                    }
                    foreach (var r1 in it0)
                    {
                        res = r1;
                        IEnumerable<IMatchResult> it1;
                        if (c.FieldName.HasValue && this.FieldNamePropMatcher.Specified)
                        {
                            it1 = (this.FieldNamePropMatcher.Matcher.MultiMatchCompound((ICompound)c.FieldName.Value, res, ctxt));
                        }
                        else if (!c.FieldName.HasValue && !this.FieldNamePropMatcher.Specified)
                        {
                            it1 = (MatchResult.SingleElementSequence(res));
                        }
                        else
                        {
                            // Leaving the it0 loop ends the method, because nothing follows that
                            // loop, so this has the same effect as the yield break used for the
                            // other optional properties. The presence test does not depend on r1,
                            // so later PortName alternatives would fail the same way.
                            break;
                        }
                        foreach (var r2 in it1)
                        {
                            res = r2;
                            IEnumerable<IMatchResult> it2;
                            if (c.VarName.HasValue && this.VarNamePropMatcher.Specified)
                            {
                                it2 = (this.VarNamePropMatcher.Matcher.MultiMatchCompound((ICompound)c.VarName.Value, res, ctxt));
                            }
                            else if (!c.VarName.HasValue && !this.VarNamePropMatcher.Specified)
                            {
                                it2 = (MatchResult.SingleElementSequence(res));
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (var r3 in it2)
                            {
                                res = r3;
                                // DsqInstName has no option check and is matched directly, so its
                                // matcher alone decides whether any result survives this last
                                // level.
                                foreach (var r4 in this.DsqInstNamePropMatcher.MultiMatchCompound((ICompound)c.DsqInstName, res, ctxt))
                                {
                                    res = r4;
                                    // Each complete chain through all four properties is yielded
                                    // as soon as it is found. A caller that stops after the first
                                    // result therefore never runs the remaining alternatives.
                                    yield return res;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the pattern as text of the form (InfPcSapOutputPort _: ((@`_.PortName`
            /// :P)&amp;(@`_.FieldName` :F)&amp;...)). Each placeholder is filled by that property's
            /// own matcher writing into the same builder, in the same property order that
            /// MultiMatchCompound uses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcSapOutputPort _");
                builder.Append(": (");
                builder.Append("(");
                // The @`_.PortName` label ties the following sub-pattern to that property of the
                // node bound as _.
                builder.Append("@`_.PortName` :");
                this.PortNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // & joins the property sub-patterns, in line with the matching methods, which
                // require every property to succeed.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FieldName` :");
                this.FieldNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.VarName` :");
                this.VarNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DsqInstName` :");
                this.DsqInstNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closing parentheses balance the "(" and ": (" written at the start, so
                // the sub-matchers' output stays enclosed in this matcher's pattern.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>InfPcSapProgramMatcher</summary>
        public class InfPcSapProgramMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Name and ProgramType use plain matchers and are always checked. The five
            /// OptionMatcher fields pair a Specified flag with an inner Matcher, which is used only
            /// when the node also has that value.
            /// </summary>
            private IMatcher NamePropMatcher;
            private IMatcher ProgramTypePropMatcher;
            private OptionMatcher InstallTimePropMatcher;
            private OptionMatcher HostNamePropMatcher;
            private OptionMatcher UserNamePropMatcher;
            private OptionMatcher ClientSpacePropMatcher;
            private OptionMatcher IsValidPropMatcher;
            /// <summary>InfPcSapProgramMatcher Constructor</summary>
            public InfPcSapProgramMatcher(IMatcher NamePropMatcher, IMatcher ProgramTypePropMatcher, OptionMatcher InstallTimePropMatcher, OptionMatcher HostNamePropMatcher, OptionMatcher UserNamePropMatcher, OptionMatcher ClientSpacePropMatcher, OptionMatcher IsValidPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.ProgramTypePropMatcher = ProgramTypePropMatcher;
                this.InstallTimePropMatcher = InstallTimePropMatcher;
                this.HostNamePropMatcher = HostNamePropMatcher;
                this.UserNamePropMatcher = UserNamePropMatcher;
                this.ClientSpacePropMatcher = ClientSpacePropMatcher;
                this.IsValidPropMatcher = IsValidPropMatcher;
            }

            /// <summary>
            /// Checks an InfPcSapProgram node against all seven property matchers in order and
            /// returns the combination of their results. A node of any other type returns
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is InfPcSapProgram)
                {
                    IMatchResult mr;
                    var c = (InfPcSapProgram)compound;
                    // The accumulator starts as a bare success so that Combine has something to
                    // merge each property's result into.
                    res = new MatchResult(true);
                    mr = this.NamePropMatcher.MatchCompound((ICompound)c.Name);
                    if (!mr.Success)
                    {
                        // The failing property's own result is returned, not the partial
                        // accumulator, and later properties are never examined. For example, a
                        // ProgramType mismatch leaves InstallTime through IsValid unchecked.
                        return mr;
                    }
                    // Only a successful property result reaches Combine, so each merge adds one
                    // passing property to the accumulator.
                    res = res.Combine(mr);
                    mr = this.ProgramTypePropMatcher.MatchCompound((ICompound)c.ProgramType);
                    if (!mr.Success)
                    {
                        return mr;
                    }
                    res = res.Combine(mr);
                    // Both present delegates to the inner matcher, and both absent is a neutral
                    // success. A mismatch in presence becomes MatchResult.Fail, so the shared
                    // check below rejects it.
                    if (c.InstallTime.HasValue && this.InstallTimePropMatcher.Specified)
                    {
                        mr = this.InstallTimePropMatcher.Matcher.MatchCompound((ICompound)c.InstallTime.Value);
                    }
                    else if (!c.InstallTime.HasValue && !this.InstallTimePropMatcher.Specified)
                    {
                        mr = new MatchResult(true);
                    }
                    else
                    {
                        mr = MatchResult.Fail;
                    }
                    // One failure test serves all three branches. That is why the both-absent case
                    // builds a fresh success instead of skipping ahead.
                    if (!mr.Success)
                    {
                        return mr;
                    }
                    res = res.Combine(mr);
                    if (c.HostName.HasValue && this.HostNamePropMatcher.Specified)
                    {
                        mr = this.HostNamePropMatcher.Matcher.MatchCompound((ICompound)c.HostName.Value);
                    }
                    else if (!c.HostName.HasValue && !this.HostNamePropMatcher.Specified)
                    {
                        mr = new MatchResult(true);
                    }
                    else
                    {
                        mr = MatchResult.Fail;
                    }
                    if (!mr.Success)
                    {
                        return mr;
                    }
                    res = res.Combine(mr);
                    if (c.UserName.HasValue && this.UserNamePropMatcher.Specified)
                    {
                        mr = this.UserNamePropMatcher.Matcher.MatchCompound((ICompound)c.UserName.Value);
                    }
                    else if (!c.UserName.HasValue && !this.UserNamePropMatcher.Specified)
                    {
                        mr = new MatchResult(true);
                    }
                    else
                    {
                        mr = MatchResult.Fail;
                    }
                    if (!mr.Success)
                    {
                        return mr;
                    }
                    res = res.Combine(mr);
                    if (c.ClientSpace.HasValue && this.ClientSpacePropMatcher.Specified)
                    {
                        mr = this.ClientSpacePropMatcher.Matcher.MatchCompound((ICompound)c.ClientSpace.Value);
                    }
                    else if (!c.ClientSpace.HasValue && !this.ClientSpacePropMatcher.Specified)
                    {
                        mr = new MatchResult(true);
                    }
                    else
                    {
                        mr = MatchResult.Fail;
                    }
                    if (!mr.Success)
                    {
                        return mr;
                    }
                    res = res.Combine(mr);
                    if (c.IsValid.HasValue && this.IsValidPropMatcher.Specified)
                    {
                        mr = this.IsValidPropMatcher.Matcher.MatchCompound((ICompound)c.IsValid.Value);
                    }
                    else if (!c.IsValid.HasValue && !this.IsValidPropMatcher.Specified)
                    {
                        mr = new MatchResult(true);
                    }
                    else
                    {
                        mr = MatchResult.Fail;
                    }
                    if (!mr.Success)
                    {
                        return mr;
                    }
                    res = res.Combine(mr);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                // On success, res holds every property's contribution, merged in declaration
                // order.
                return res;
            }




            /// <summary>
            /// Backtracking counterpart of Match: it takes the result built so far in currBs and
            /// yields each extension under which all seven properties match, rather than stopping
            /// at the first. Match tests each property on its own and combines afterwards. Here, by
            /// contrast, every sub-matcher receives the result chosen by the enclosing levels and
            /// extends it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is InfPcSapProgram)
                {
                    var c = (InfPcSapProgram)compound;
                    // Name and ProgramType are mandatory, so their matchers are iterated directly.
                    // If either yields nothing, the whole method yields nothing.
                    foreach (var r1 in this.NamePropMatcher.MultiMatchCompound((ICompound)c.Name, res, ctxt))
                    {
                        res = r1;
                        foreach (var r2 in this.ProgramTypePropMatcher.MultiMatchCompound((ICompound)c.ProgramType, res, ctxt))
                        {
                            res = r2;
                            IEnumerable<IMatchResult> it3;
                            if (c.InstallTime.HasValue && this.InstallTimePropMatcher.Specified)
                            {
                                it3 = (this.InstallTimePropMatcher.Matcher.MultiMatchCompound((ICompound)c.InstallTime.Value, res, ctxt));
                            }
                            else if (!c.InstallTime.HasValue && !this.InstallTimePropMatcher.Specified)
                            {
                                it3 = (MatchResult.SingleElementSequence(res));
                            }
                            else
                            {
                                // Ends the entire iterator, including any pending Name or
                                // ProgramType alternatives. The presence mismatch would repeat
                                // identically for each of those alternatives, so none could have
                                // produced a result.
                                yield break;
                            }
                            foreach (var r3 in it3)
                            {
                                res = r3;
                                IEnumerable<IMatchResult> it4;
                                if (c.HostName.HasValue && this.HostNamePropMatcher.Specified)
                                {
                                    it4 = (this.HostNamePropMatcher.Matcher.MultiMatchCompound((ICompound)c.HostName.Value, res, ctxt));
                                }
                                else if (!c.HostName.HasValue && !this.HostNamePropMatcher.Specified)
                                {
                                    it4 = (MatchResult.SingleElementSequence(res));
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (var r4 in it4)
                                {
                                    res = r4;
                                    IEnumerable<IMatchResult> it5;
                                    if (c.UserName.HasValue && this.UserNamePropMatcher.Specified)
                                    {
                                        it5 = (this.UserNamePropMatcher.Matcher.MultiMatchCompound((ICompound)c.UserName.Value, res, ctxt));
                                    }
                                    else if (!c.UserName.HasValue && !this.UserNamePropMatcher.Specified)
                                    {
                                        it5 = (MatchResult.SingleElementSequence(res));
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (var r5 in it5)
                                    {
                                        res = r5;
                                        IEnumerable<IMatchResult> it6;
                                        if (c.ClientSpace.HasValue && this.ClientSpacePropMatcher.Specified)
                                        {
                                            it6 = (this.ClientSpacePropMatcher.Matcher.MultiMatchCompound((ICompound)c.ClientSpace.Value, res, ctxt));
                                        }
                                        else if (!c.ClientSpace.HasValue && !this.ClientSpacePropMatcher.Specified)
                                        {
                                            it6 = (MatchResult.SingleElementSequence(res));
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (var r6 in it6)
                                        {
                                            res = r6;
                                            IEnumerable<IMatchResult> it7;
                                            if (c.IsValid.HasValue && this.IsValidPropMatcher.Specified)
                                            {
                                                it7 = (this.IsValidPropMatcher.Matcher.MultiMatchCompound((ICompound)c.IsValid.Value, res, ctxt));
                                            }
                                            else if (!c.IsValid.HasValue && !this.IsValidPropMatcher.Specified)
                                            {
                                                it7 = (MatchResult.SingleElementSequence(res));
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            foreach (var r7 in it7)
                                            {
                                                res = r7;
                                                // Only a result that passed through all seven levels
                                                // is yielded; partial results are never returned to
                                                // the caller.
                                                yield return res;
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
            /// Emits the pattern text for all seven properties in the same order Match uses. Each
            /// is wrapped as (@`_.Prop` :sub) and joined by &amp;, and optional properties are
            /// rendered by their own OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcSapProgram _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ProgramType` :");
                this.ProgramTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InstallTime` :");
                this.InstallTimePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.HostName` :");
                this.HostNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UserName` :");
                this.UserNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ClientSpace` :");
                this.ClientSpacePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IsValid` :");
                this.IsValidPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>InfPcSapProgramFlowObjectMatcher</summary>
        public class InfPcSapProgramFlowObjectMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Seven plain matchers, RefSourceName through DsqInstName, are always checked. The two
            /// OptionMatcher fields apply their inner matchers only when the node carries the
            /// corresponding value.
            /// </summary>
            private IMatcher RefSourceNamePropMatcher;
            private IMatcher RefDbdNamePropMatcher;
            private IMatcher RefSourceInstNamePropMatcher;
            private IMatcher TypePropMatcher;
            private IMatcher JoinBitmapPropMatcher;
            private IMatcher OrderPropMatcher;
            private IMatcher DsqInstNamePropMatcher;
            private OptionMatcher SapFunctionInstancePropMatcher;
            private OptionMatcher SapCodeBlockPropMatcher;
            /// <summary>InfPcSapProgramFlowObjectMatcher Constructor</summary>
            public InfPcSapProgramFlowObjectMatcher(IMatcher RefSourceNamePropMatcher, IMatcher RefDbdNamePropMatcher, IMatcher RefSourceInstNamePropMatcher, IMatcher TypePropMatcher, IMatcher JoinBitmapPropMatcher, IMatcher OrderPropMatcher, IMatcher DsqInstNamePropMatcher, OptionMatcher SapFunctionInstancePropMatcher, OptionMatcher SapCodeBlockPropMatcher)
            {
                // Parameter order mirrors the field order, which is also the order every method
                // below visits the properties. Swapping two IMatcher arguments compiles without
                // complaint but pairs each matcher with the wrong property. Every argument is
                // dereferenced without a check when matching or writing the pattern, so none may
                // be null.
                this.RefSourceNamePropMatcher = RefSourceNamePropMatcher;
                this.RefDbdNamePropMatcher = RefDbdNamePropMatcher;
                this.RefSourceInstNamePropMatcher = RefSourceInstNamePropMatcher;
                this.TypePropMatcher = TypePropMatcher;
                this.JoinBitmapPropMatcher = JoinBitmapPropMatcher;
                this.OrderPropMatcher = OrderPropMatcher;
                this.DsqInstNamePropMatcher = DsqInstNamePropMatcher;
                this.SapFunctionInstancePropMatcher = SapFunctionInstancePropMatcher;
                this.SapCodeBlockPropMatcher = SapCodeBlockPropMatcher;
            }

            /// <summary>
            /// Uses the same short-circuit scheme as the program matcher, over nine properties:
            /// seven unconditional checks, then the two optional ones. The first failing result is
            /// returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is InfPcSapProgramFlowObject)
                {
                    IMatchResult mr;
                    var c = (InfPcSapProgramFlowObject)compound;
                    res = new MatchResult(true);
                    mr = this.RefSourceNamePropMatcher.MatchCompound((ICompound)c.RefSourceName);
                    if (!mr.Success)
                    {
                        return mr;
                    }
                    res = res.Combine(mr);
                    mr = this.RefDbdNamePropMatcher.MatchCompound((ICompound)c.RefDbdName);
                    if (!mr.Success)
                    {
                        return mr;
                    }
                    res = res.Combine(mr);
                    mr = this.RefSourceInstNamePropMatcher.MatchCompound((ICompound)c.RefSourceInstName);
                    if (!mr.Success)
                    {
                        return mr;
                    }
                    res = res.Combine(mr);
                    mr = this.TypePropMatcher.MatchCompound((ICompound)c.Type);
                    if (!mr.Success)
                    {
                        return mr;
                    }
                    res = res.Combine(mr);
                    mr = this.JoinBitmapPropMatcher.MatchCompound((ICompound)c.JoinBitmap);
                    if (!mr.Success)
                    {
                        return mr;
                    }
                    res = res.Combine(mr);
                    mr = this.OrderPropMatcher.MatchCompound((ICompound)c.Order);
                    if (!mr.Success)
                    {
                        return mr;
                    }
                    res = res.Combine(mr);
                    mr = this.DsqInstNamePropMatcher.MatchCompound((ICompound)c.DsqInstName);
                    if (!mr.Success)
                    {
                        return mr;
                    }
                    res = res.Combine(mr);
                    // SapFunctionInstance is checked only after all seven mandatory properties
                    // have passed, so a node that fails earlier never reaches this inner matcher.
                    if (c.SapFunctionInstance.HasValue && this.SapFunctionInstancePropMatcher.Specified)
                    {
                        mr = this.SapFunctionInstancePropMatcher.Matcher.MatchCompound((ICompound)c.SapFunctionInstance.Value);
                    }
                    else if (!c.SapFunctionInstance.HasValue && !this.SapFunctionInstancePropMatcher.Specified)
                    {
                        mr = new MatchResult(true);
                    }
                    else
                    {
                        mr = MatchResult.Fail;
                    }
                    if (!mr.Success)
                    {
                        return mr;
                    }
                    res = res.Combine(mr);
                    if (c.SapCodeBlock.HasValue && this.SapCodeBlockPropMatcher.Specified)
                    {
                        mr = this.SapCodeBlockPropMatcher.Matcher.MatchCompound((ICompound)c.SapCodeBlock.Value);
                    }
                    else if (!c.SapCodeBlock.HasValue && !this.SapCodeBlockPropMatcher.Specified)
                    {
                        mr = new MatchResult(true);
                    }
                    else
                    {
                        mr = MatchResult.Fail;
                    }
                    if (!mr.Success)
                    {
                        return mr;
                    }
                    res = res.Combine(mr);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }




            /// <summary>
            /// Nests nine levels deep: seven mandatory property enumerations followed by two
            /// optional ones, each level extending the result from the level above. Suppose every
            /// level offers one alternative except JoinBitmap and Order, which offer two each. Then
            /// four results are yielded: the first JoinBitmap alternative with both Order
            /// alternatives, then the second JoinBitmap alternative with both.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is InfPcSapProgramFlowObject)
                {
                    var c = (InfPcSapProgramFlowObject)compound;
                    foreach (var r1 in this.RefSourceNamePropMatcher.MultiMatchCompound((ICompound)c.RefSourceName, res, ctxt))
                    {
                        res = r1;
                        foreach (var r2 in this.RefDbdNamePropMatcher.MultiMatchCompound((ICompound)c.RefDbdName, res, ctxt))
                        {
                            res = r2;
                            foreach (var r3 in this.RefSourceInstNamePropMatcher.MultiMatchCompound((ICompound)c.RefSourceInstName, res, ctxt))
                            {
                                res = r3;
                                foreach (var r4 in this.TypePropMatcher.MultiMatchCompound((ICompound)c.Type, res, ctxt))
                                {
                                    res = r4;
                                    foreach (var r5 in this.JoinBitmapPropMatcher.MultiMatchCompound((ICompound)c.JoinBitmap, res, ctxt))
                                    {
                                        res = r5;
                                        foreach (var r6 in this.OrderPropMatcher.MultiMatchCompound((ICompound)c.Order, res, ctxt))
                                        {
                                            res = r6;
                                            foreach (var r7 in this.DsqInstNamePropMatcher.MultiMatchCompound((ICompound)c.DsqInstName, res, ctxt))
                                            {
                                                res = r7;
                                                IEnumerable<IMatchResult> it8;
                                                if (c.SapFunctionInstance.HasValue && this.SapFunctionInstancePropMatcher.Specified)
                                                {
                                                    it8 = (this.SapFunctionInstancePropMatcher.Matcher.MultiMatchCompound((ICompound)c.SapFunctionInstance.Value, res, ctxt));
                                                }
                                                else if (!c.SapFunctionInstance.HasValue && !this.SapFunctionInstancePropMatcher.Specified)
                                                {
                                                    it8 = (MatchResult.SingleElementSequence(res));
                                                }
                                                else
                                                {
                                                    // The optional checks sit innermost, so a presence
                                                    // mismatch is found only after the seven mandatory
                                                    // matchers have produced their first complete
                                                    // result. It then ends the enumeration before
                                                    // anything has been yielded.
                                                    yield break;
                                                }
                                                foreach (var r8 in it8)
                                                {
                                                    res = r8;
                                                    IEnumerable<IMatchResult> it9;
                                                    if (c.SapCodeBlock.HasValue && this.SapCodeBlockPropMatcher.Specified)
                                                    {
                                                        it9 = (this.SapCodeBlockPropMatcher.Matcher.MultiMatchCompound((ICompound)c.SapCodeBlock.Value, res, ctxt));
                                                    }
                                                    else if (!c.SapCodeBlock.HasValue && !this.SapCodeBlockPropMatcher.Specified)
                                                    {
                                                        it9 = (MatchResult.SingleElementSequence(res));
                                                    }
                                                    else
                                                    {
                                                        yield break;
                                                    }
                                                    foreach (var r9 in it9)
                                                    {
                                                        res = r9;
                                                        yield return res;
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
            /// Renders the nine property patterns in constructor order, mandatory ones first, so
            /// the text follows the same order in which the matchers are applied.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcSapProgramFlowObject _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RefSourceName` :");
                this.RefSourceNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RefDbdName` :");
                this.RefDbdNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RefSourceInstName` :");
                this.RefSourceInstNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Type` :");
                this.TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.JoinBitmap` :");
                this.JoinBitmapPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Order` :");
                this.OrderPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DsqInstName` :");
                this.DsqInstNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SapFunctionInstance` :");
                this.SapFunctionInstancePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SapCodeBlock` :");
                this.SapCodeBlockPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>InfPcSapStructureMatcher</summary>
        public class InfPcSapStructureMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// SapStructureFieldsPropMatcher works on the node's whole sequence of structure fields
            /// rather than on a single compound, which is why it is typed to
            /// InfPcSapStructureField.
            /// </summary>
            private IMatcher NamePropMatcher;
            private ISeqMatcher<InfPcSapStructureField> SapStructureFieldsPropMatcher;
            /// <summary>InfPcSapStructureMatcher Constructor</summary>
            public InfPcSapStructureMatcher(IMatcher NamePropMatcher, ISeqMatcher<InfPcSapStructureField> SapStructureFieldsPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.SapStructureFieldsPropMatcher = SapStructureFieldsPropMatcher;
            }

            /// <summary>
            /// Checks the Name first and then the field sequence, returning the first failure
            /// unchanged. A full success combines both results.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is InfPcSapStructure)
                {
                    IMatchResult mr;
                    var c = (InfPcSapStructure)compound;
                    res = new MatchResult(true);
                    mr = this.NamePropMatcher.MatchCompound((ICompound)c.Name);
                    if (!mr.Success)
                    {
                        return mr;
                    }
                    res = res.Combine(mr);
                    // Sequence matching starts at index 0, the first field; what happens from that
                    // position is left to the sequence matcher.
                    mr = this.SapStructureFieldsPropMatcher.Match(0, (ISequence<InfPcSapStructureField>)c.SapStructureFields);
                    if (!mr.Success)
                    {
                        return mr;
                    }
                    res = res.Combine(mr);
                }
                else
                {
                    // A node of any other type fails outright, without consulting either
                    // sub-matcher.
                    res = MatchResult.Fail;
                }
                return res;
            }




            /// <summary>
            /// Name alternatives form the outer loop and field-sequence alternatives the inner one,
            /// so results come out grouped by Name alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is InfPcSapStructure)
                {
                    var c = (InfPcSapStructure)compound;
                    foreach (var r1 in this.NamePropMatcher.MultiMatchCompound((ICompound)c.Name, res, ctxt))
                    {
                        res = r1;
                        // Each alternative the sequence matcher produces for the field list,
                        // starting at position 0, is yielded once for each Name result it extends.
                        foreach (var r2 in this.SapStructureFieldsPropMatcher.MultiMatch(0, (ISequence<InfPcSapStructureField>)c.SapStructureFields, res, ctxt))
                        {
                            res = r2;
                            yield return res;
                        }
                    }
                }
            }

            /// <summary>
            /// The sequence matcher writes its own pattern for the field list inside the
            /// SapStructureFields slot, after the Name sub-pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcSapStructure _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SapStructureFields` :");
                this.SapStructureFieldsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>InfPcSapStructureFieldMatcher</summary>
        public partial class InfPcSapStructureFieldMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Name and DataType use plain matchers. Precision, Scale and Order are held as
            /// OptionMatcher, pairing a Specified flag with an inner matcher, like the optional
            /// properties of the other matchers here.
            /// </summary>
            private IMatcher NamePropMatcher;
            private IMatcher DataTypePropMatcher;
            private OptionMatcher PrecisionPropMatcher;
            private OptionMatcher ScalePropMatcher;
            private OptionMatcher OrderPropMatcher;
        }
        #endregion Matcher declarations
    }
}
