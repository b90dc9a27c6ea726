using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Scala.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region Definitions

            #region SclDclTypeDclMatcher

            /// <summary>
            /// Represents a type match
            /// </summary>
            public partial class SclDclTypeDclMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Match a pattern expression in a concrete AST type asociated with this matcher
                /// </summary>
                /// <param name="compound">compound which should be macthed</param>
                /// <param name="currBs">The current Bindings at the moment of the match</param>
                /// <param name="ctxt">matching context</param>
                /// <returns>Returns a seq with all possible matches with this compound</returns>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    // Results are produced lazily. Nothing is matched until a caller enumerates
                    // them.
                    IMatchResult current = currBs;
                    // A node of any other type gives an empty sequence, meaning no match, rather
                    // than a failed result.
                    if (compound is SclDclTypeDcl match)
                    {
                        foreach (var TypeDclResult in TypeDclPropMatcher.MultiMatchCompound(match.TypeDcl, current, ctxt))
                        {
                            current = TypeDclResult;
                            // Each TypeDcl alternative is yielded as its own binding set, so the
                            // caller sees as many results as the property matcher produces,
                            // possibly none.
                            yield return current;
                        }
                    }
                }

                /// <summary>
                /// Generates the machine readable body pattern of the reference
                /// </summary>
                /// <param name="builder">Receives the code that represent the pattern</param>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");

                        // The underscore binds the matched node. Property paths that follow are
                        // written relative to it as `_.Name`.
                        builder.Append("SclDclTypeDcl _");

                        builder.Append(": (");
                            // Every property sub-pattern is written in its own parentheses, so
                            // nested patterns never merge with their neighbours.
                            builder.Append("("); builder.Append("@`_.TypeDcl` :"); TypeDclPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                        builder.Append(")");

                    builder.Append(")");
                }
            }
            #endregion

            #region SclDclValDclMatcher

            /// <summary>
            /// Specialized matcher for type [Snowflake.SnowConvert.Scala.AST.SclDclValDcl], providing property matching logic
            /// </summary>
            public class SclDclValDclMatcher : BaseTypeMatcher
            {
                private IMatcher ValDclPropMatcher;

                /// <summary>
                /// Creates a new instance based of this matcher
                /// </summary>
                public SclDclValDclMatcher(IMatcher ValDclPropMatcher)
                {
                    this.ValDclPropMatcher = ValDclPropMatcher;
                }

                /// <summary>
                /// Match a pattern expression in a concrete AST type asociated with this matcher
                /// </summary>
                /// <param name="compound">compound which should be matched</param>
                public override IMatchResult Match(ICompound compound)
                {
                    // Fail is the default, so any node of another type returns a failed result.
                    var result = MatchResult.Fail;
                    if (compound is SclDclValDcl typedNode)
                    {
                        // Starts from an empty success so that Combine can add the property
                        // bindings to it.
                        result = new MatchResult(true);

                        var ValDclResult = this.ValDclPropMatcher.MatchCompound(typedNode.ValDcl);
                        // The failed child result is returned as is, not wrapped, and no bindings
                        // from it are combined.
                        if (!ValDclResult.Success)
                            return ValDclResult;
                        result = result.Combine(ValDclResult);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }

                    return result;
                }

                /// <summary>
                /// Match a pattern expression in a concrete AST type asociated with this matcher
                /// </summary>
                /// <param name="compound">compound which should be macthed</param>
                /// <param name="currBs">The current Bindings at the moment of the match</param>
                /// <param name="ctxt">matching context</param>
                /// <returns>Returns a seq with all possible matches with this compound</returns>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult current = currBs;
                    // Any other node type yields nothing.
                    if (compound is SclDclValDcl match)
                    {
                        // The property is cast to ICompound, so the child matcher always receives
                        // it as a compound node.
                        foreach (var ValDclResult in ValDclPropMatcher.MultiMatchCompound((ICompound)match.ValDcl, current, ctxt))
                        {
                            current = ValDclResult;
                            yield return current;
                        }
                    }
                }

                /// <summary>
                /// Generates the machine readable body pattern of the reference
                /// </summary>
                /// <param name="builder">Receives the code that represent the pattern</param>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");

                        // The type name written here must be the same type this matcher tests for,
                        // or the text pattern would describe a different node.
                        builder.Append("SclDclValDcl _");

                        builder.Append(": (");
                            // The backquoted path has to stay equal to the property that
                            // MultiMatchCompound reads, here ValDcl.
                            builder.Append("("); builder.Append("@`_.ValDcl` :"); ValDclPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                        builder.Append(")");

                    builder.Append(")");
                }
            }
            #endregion

            #region SclDclVarDclMatcher

            /// <summary>
            /// Specialized matcher for type [Snowflake.SnowConvert.Scala.AST.SclDclVarDcl], providing property matching logic
            /// </summary>
            public class SclDclVarDclMatcher : BaseTypeMatcher
            {
                private IMatcher VarDclPropMatcher;

                /// <summary>
                /// Creates a new instance based of this matcher
                /// </summary>
                public SclDclVarDclMatcher(IMatcher VarDclPropMatcher)
                {
                    this.VarDclPropMatcher = VarDclPropMatcher;
                }

                /// <summary>
                /// Match a pattern expression in a concrete AST type asociated with this matcher
                /// </summary>
                /// <param name="compound">compound which should be matched</param>
                public override IMatchResult Match(ICompound compound)
                {
                    var result = MatchResult.Fail;
                    // Any other node type fails.
                    if (compound is SclDclVarDcl typedNode)
                    {
                        result = new MatchResult(true);

                        // The single VarDcl property decides the whole match, and its bindings
                        // become the result.
                        var VarDclResult = this.VarDclPropMatcher.MatchCompound(typedNode.VarDcl);
                        if (!VarDclResult.Success)
                            return VarDclResult;
                        result = result.Combine(VarDclResult);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }

                    return result;
                }

                /// <summary>
                /// Match a pattern expression in a concrete AST type asociated with this matcher
                /// </summary>
                /// <param name="compound">compound which should be macthed</param>
                /// <param name="currBs">The current Bindings at the moment of the match</param>
                /// <param name="ctxt">matching context</param>
                /// <returns>Returns a seq with all possible matches with this compound</returns>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult current = currBs;
                    if (compound is SclDclVarDcl match)
                    {
                        // Each VarDcl alternative becomes one result, and no result is produced
                        // when the child matcher gives none.
                        foreach (var VarDclResult in VarDclPropMatcher.MultiMatchCompound(match.VarDcl, current, ctxt))
                        {
                            current = VarDclResult;
                            yield return current;
                        }
                    }
                }

                /// <summary>
                /// Generates the machine readable body pattern of the reference
                /// </summary>
                /// <param name="builder">Receives the code that represent the pattern</param>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");

                        builder.Append("SclDclVarDcl _");

                        builder.Append(": (");
                            builder.Append("("); builder.Append("@`_.VarDcl` :"); VarDclPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                        builder.Append(")");

                    builder.Append(")");
                }
            }
            #endregion

            #region SclDefFunDefMatcher

            /// <summary>
            /// Specialized matcher for type [Snowflake.SnowConvert.Scala.AST.SclDefFunDef], providing property matching logic
            /// </summary>
            public class SclDefFunDefMatcher : BaseTypeMatcher
            {
                private IMatcher FunDefPropMatcher;

                /// <summary>
                /// Creates a new instance based of this matcher
                /// </summary>
                public SclDefFunDefMatcher(IMatcher FunDefPropMatcher)
                {
                    this.FunDefPropMatcher = FunDefPropMatcher;
                }

                /// <summary>
                /// Match a pattern expression in a concrete AST type asociated with this matcher
                /// </summary>
                /// <param name="compound">compound which should be matched</param>
                public override IMatchResult Match(ICompound compound)
                {
                    var result = MatchResult.Fail;
                    if (compound is SclDefFunDef typedNode)
                    {
                        result = new MatchResult(true);

                        // FunDef is the only property checked, and its failure is returned
                        // directly.
                        var FunDefResult = this.FunDefPropMatcher.MatchCompound(typedNode.FunDef);
                        if (!FunDefResult.Success)
                            return FunDefResult;
                        result = result.Combine(FunDefResult);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }

                    return result;
                }

                /// <summary>
                /// Match a pattern expression in a concrete AST type asociated with this matcher
                /// </summary>
                /// <param name="compound">compound which should be macthed</param>
                /// <param name="currBs">The current Bindings at the moment of the match</param>
                /// <param name="ctxt">matching context</param>
                /// <returns>Returns a seq with all possible matches with this compound</returns>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult current = currBs;
                    if (compound is SclDefFunDef match)
                    {
                        // Results come out in the order the FunDef matcher gives them.
                        foreach (var FunDefResult in FunDefPropMatcher.MultiMatchCompound(match.FunDef, current, ctxt))
                        {
                            current = FunDefResult;
                            yield return current;
                        }
                    }
                }

                /// <summary>
                /// Generates the machine readable body pattern of the reference
                /// </summary>
                /// <param name="builder">Receives the code that represent the pattern</param>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");

                        builder.Append("SclDefFunDef _");

                        builder.Append(": (");
                            builder.Append("("); builder.Append("@`_.FunDef` :"); FunDefPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                        builder.Append(")");

                    builder.Append(")");
                }
            }
            #endregion

            #region SclDefPatVarDefMatcher

            /// <summary>
            /// Specialized matcher for type [Snowflake.SnowConvert.Scala.AST.SclDefPatVarDef], providing property matching logic
            /// </summary>
            public class SclDefPatVarDefMatcher : BaseTypeMatcher
            {
                private IMatcher PatVarDefPropMatcher;

                /// <summary>
                /// Creates a new instance based of this matcher
                /// </summary>
                public SclDefPatVarDefMatcher(IMatcher PatVarDefPropMatcher)
                {
                    this.PatVarDefPropMatcher = PatVarDefPropMatcher;
                }

                /// <summary>
                /// Match a pattern expression in a concrete AST type asociated with this matcher
                /// </summary>
                /// <param name="compound">compound which should be matched</param>
                public override IMatchResult Match(ICompound compound)
                {
                    var result = MatchResult.Fail;
                    if (compound is SclDefPatVarDef typedNode)
                    {
                        result = new MatchResult(true);

                        // PatVarDef is the only property checked, and its failure is returned
                        // directly.
                        var PatVarDefResult = this.PatVarDefPropMatcher.MatchCompound(typedNode.PatVarDef);
                        if (!PatVarDefResult.Success)
                            return PatVarDefResult;
                        result = result.Combine(PatVarDefResult);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }

                    return result;
                }

                /// <summary>
                /// Match a pattern expression in a concrete AST type asociated with this matcher
                /// </summary>
                /// <param name="compound">compound which should be macthed</param>
                /// <param name="currBs">The current Bindings at the moment of the match</param>
                /// <param name="ctxt">matching context</param>
                /// <returns>Returns a seq with all possible matches with this compound</returns>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult current = currBs;
                    if (compound is SclDefPatVarDef match)
                    {
                        // One result is produced for each PatVarDef alternative.
                        foreach (var PatVarDefResult in PatVarDefPropMatcher.MultiMatchCompound(match.PatVarDef, current, ctxt))
                        {
                            current = PatVarDefResult;
                            yield return current;
                        }
                    }
                }

                /// <summary>
                /// Generates the machine readable body pattern of the reference
                /// </summary>
                /// <param name="builder">Receives the code that represent the pattern</param>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");

                        builder.Append("SclDefPatVarDef _");

                        builder.Append(": (");
                            builder.Append("("); builder.Append("@`_.PatVarDef` :"); PatVarDefPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                        builder.Append(")");

                    builder.Append(")");
                }
            }
            #endregion

            #region SclDefTmplDefMatcher

            /// <summary>
            /// Specialized matcher for type [Snowflake.SnowConvert.Scala.AST.SclDefTmplDef], providing property matching logic
            /// </summary>
            public class SclDefTmplDefMatcher : BaseTypeMatcher
            {
                private IMatcher TmplDefPropMatcher;

                /// <summary>
                /// Creates a new instance based of this matcher
                /// </summary>
                public SclDefTmplDefMatcher(IMatcher TmplDefPropMatcher)
                {
                    this.TmplDefPropMatcher = TmplDefPropMatcher;
                }

                /// <summary>
                /// Match a pattern expression in a concrete AST type asociated with this matcher
                /// </summary>
                /// <param name="compound">compound which should be matched</param>
                public override IMatchResult Match(ICompound compound)
                {
                    var result = MatchResult.Fail;
                    if (compound is SclDefTmplDef typedNode)
                    {
                        result = new MatchResult(true);

                        // TmplDef is the only property checked, and its failure is returned
                        // directly.
                        var TmplDefResult = this.TmplDefPropMatcher.MatchCompound(typedNode.TmplDef);
                        if (!TmplDefResult.Success)
                            return TmplDefResult;
                        result = result.Combine(TmplDefResult);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }

                    return result;
                }

                /// <summary>
                /// Match a pattern expression in a concrete AST type asociated with this matcher
                /// </summary>
                /// <param name="compound">compound which should be macthed</param>
                /// <param name="currBs">The current Bindings at the moment of the match</param>
                /// <param name="ctxt">matching context</param>
                /// <returns>Returns a seq with all possible matches with this compound</returns>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult current = currBs;
                    if (compound is SclDefTmplDef match)
                    {
                        // One result is produced for each TmplDef alternative.
                        foreach (var TmplDefResult in TmplDefPropMatcher.MultiMatchCompound(match.TmplDef, current, ctxt))
                        {
                            current = TmplDefResult;
                            yield return current;
                        }
                    }
                }

                /// <summary>
                /// Generates the machine readable body pattern of the reference
                /// </summary>
                /// <param name="builder">Receives the code that represent the pattern</param>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");

                        builder.Append("SclDefTmplDef _");

                        builder.Append(": (");
                            builder.Append("("); builder.Append("@`_.TmplDef` :"); TmplDefPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                        builder.Append(")");

                    builder.Append(")");
                }
            }
            #endregion

            #region SclDefTypeDefMatcher

            /// <summary>
            /// Specialized matcher for type [Snowflake.SnowConvert.Scala.AST.SclDefTypeDef], providing property matching logic
            /// </summary>
            public class SclDefTypeDefMatcher : BaseTypeMatcher
            {
                private IMatcher TypeDefPropMatcher;

                /// <summary>
                /// Creates a new instance based of this matcher
                /// </summary>
                public SclDefTypeDefMatcher(IMatcher TypeDefPropMatcher)
                {
                    this.TypeDefPropMatcher = TypeDefPropMatcher;
                }

                /// <summary>
                /// Match a pattern expression in a concrete AST type asociated with this matcher
                /// </summary>
                /// <param name="compound">compound which should be matched</param>
                public override IMatchResult Match(ICompound compound)
                {
                    var result = MatchResult.Fail;
                    if (compound is SclDefTypeDef typedNode)
                    {
                        result = new MatchResult(true);

                        // TypeDef is the only property checked, and its failure is returned
                        // directly.
                        var TypeDefResult = this.TypeDefPropMatcher.MatchCompound(typedNode.TypeDef);
                        if (!TypeDefResult.Success)
                            return TypeDefResult;
                        result = result.Combine(TypeDefResult);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }

                    return result;
                }

                /// <summary>
                /// Match a pattern expression in a concrete AST type asociated with this matcher
                /// </summary>
                /// <param name="compound">compound which should be macthed</param>
                /// <param name="currBs">The current Bindings at the moment of the match</param>
                /// <param name="ctxt">matching context</param>
                /// <returns>Returns a seq with all possible matches with this compound</returns>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult current = currBs;
                    if (compound is SclDefTypeDef match)
                    {
                        // One result is produced for each TypeDef alternative.
                        foreach (var TypeDefResult in TypeDefPropMatcher.MultiMatchCompound(match.TypeDef, current, ctxt))
                        {
                            current = TypeDefResult;
                            yield return current;
                        }
                    }
                }

                /// <summary>
                /// Generates the machine readable body pattern of the reference
                /// </summary>
                /// <param name="builder">Receives the code that represent the pattern</param>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");

                        builder.Append("SclDefTypeDef _");

                        builder.Append(": (");
                            builder.Append("("); builder.Append("@`_.TypeDef` :"); TypeDefPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                        builder.Append(")");

                    builder.Append(")");
                }
            }
            #endregion

            #region SclFunDefConstrBlockMatcher

            /// <summary>
            /// Specialized matcher for type [Snowflake.SnowConvert.Scala.AST.SclFunDefConstrBlock], providing property matching logic
            /// </summary>
            public class SclFunDefConstrBlockMatcher : BaseTypeMatcher
            {
                private IMatcher ConstrBlockPropMatcher;

                /// <summary>
                /// Creates a new instance based of this matcher
                /// </summary>
                public SclFunDefConstrBlockMatcher(IMatcher ConstrBlockPropMatcher)
                {
                    this.ConstrBlockPropMatcher = ConstrBlockPropMatcher;
                }

                /// <summary>
                /// Match a pattern expression in a concrete AST type asociated with this matcher
                /// </summary>
                /// <param name="compound">compound which should be matched</param>
                public override IMatchResult Match(ICompound compound)
                {
                    var result = MatchResult.Fail;
                    if (compound is SclFunDefConstrBlock typedNode)
                    {
                        result = new MatchResult(true);

                        // ConstrBlock is the only property checked, and its failure is returned
                        // directly.
                        var ConstrBlockResult = this.ConstrBlockPropMatcher.MatchCompound(typedNode.ConstrBlock);
                        if (!ConstrBlockResult.Success)
                            return ConstrBlockResult;
                        result = result.Combine(ConstrBlockResult);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }

                    return result;
                }

                /// <summary>
                /// Match a pattern expression in a concrete AST type asociated with this matcher
                /// </summary>
                /// <param name="compound">compound which should be macthed</param>
                /// <param name="currBs">The current Bindings at the moment of the match</param>
                /// <param name="ctxt">matching context</param>
                /// <returns>Returns a seq with all possible matches with this compound</returns>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult current = currBs;
                    if (compound is SclFunDefConstrBlock match)
                    {
                        // One result is produced for each ConstrBlock alternative.
                        foreach (var ConstrBlockResult in ConstrBlockPropMatcher.MultiMatchCompound(match.ConstrBlock, current, ctxt))
                        {
                            current = ConstrBlockResult;
                            yield return current;
                        }
                    }
                }

                /// <summary>
                /// Generates the machine readable body pattern of the reference
                /// </summary>
                /// <param name="builder">Receives the code that represent the pattern</param>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");

                        builder.Append("SclFunDefConstrBlock _");

                        builder.Append(": (");
                            builder.Append("("); builder.Append("@`_.ConstrBlock` :"); ConstrBlockPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                        builder.Append(")");

                    builder.Append(")");
                }
            }
            #endregion

            #region SclFunDefConstrExprMatcher

            /// <summary>
            /// Specialized matcher for type [Snowflake.SnowConvert.Scala.AST.SclFunDefConstrExpr], providing property matching logic
            /// </summary>
            public class SclFunDefConstrExprMatcher : BaseTypeMatcher
            {
                private IMatcher ConstrExprPropMatcher;

                /// <summary>
                /// Creates a new instance based of this matcher
                /// </summary>
                public SclFunDefConstrExprMatcher(IMatcher ConstrExprPropMatcher)
                {
                    this.ConstrExprPropMatcher = ConstrExprPropMatcher;
                }

                /// <summary>
                /// Match a pattern expression in a concrete AST type asociated with this matcher
                /// </summary>
                /// <param name="compound">compound which should be matched</param>
                public override IMatchResult Match(ICompound compound)
                {
                    var result = MatchResult.Fail;
                    if (compound is SclFunDefConstrExpr typedNode)
                    {
                        result = new MatchResult(true);

                        // ConstrExpr is the only property checked, and its failure is returned
                        // directly.
                        var ConstrExprResult = this.ConstrExprPropMatcher.MatchCompound(typedNode.ConstrExpr);
                        if (!ConstrExprResult.Success)
                            return ConstrExprResult;
                        result = result.Combine(ConstrExprResult);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }

                    return result;
                }

                /// <summary>
                /// Match a pattern expression in a concrete AST type asociated with this matcher
                /// </summary>
                /// <param name="compound">compound which should be macthed</param>
                /// <param name="currBs">The current Bindings at the moment of the match</param>
                /// <param name="ctxt">matching context</param>
                /// <returns>Returns a seq with all possible matches with this compound</returns>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult current = currBs;
                    if (compound is SclFunDefConstrExpr match)
                    {
                        // One result is produced for each ConstrExpr alternative.
                        foreach (var ConstrExprResult in ConstrExprPropMatcher.MultiMatchCompound(match.ConstrExpr, current, ctxt))
                        {
                            current = ConstrExprResult;
                            yield return current;
                        }
                    }
                }

                /// <summary>
                /// Generates the machine readable body pattern of the reference
                /// </summary>
                /// <param name="builder">Receives the code that represent the pattern</param>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");

                        builder.Append("SclFunDefConstrExpr _");

                        builder.Append(": (");
                            builder.Append("("); builder.Append("@`_.ConstrExpr` :"); ConstrExprPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                        builder.Append(")");

                    builder.Append(")");
                }
            }
            #endregion

            #region SclFunDefBlockMatcher

            /// <summary>
            /// Specialized matcher for type [Snowflake.SnowConvert.Scala.AST.SclFunDefBlock], providing property matching logic
            /// </summary>
            public class SclFunDefBlockMatcher : BaseTypeMatcher
            {
                private IMatcher FunSigPropMatcher;
                // Option<ISclFunDefBlock>
                private OptionMatcher BlockPropMatcher;

                /// <summary>
                /// Creates a new instance based of this matcher
                /// </summary>
                public SclFunDefBlockMatcher(IMatcher FunSigPropMatcher, OptionMatcher BlockPropMatcher)
                {
                    this.FunSigPropMatcher = FunSigPropMatcher;
                    this.BlockPropMatcher = BlockPropMatcher;
                }

                /// <summary>
                /// Match a pattern expression in a concrete AST type asociated with this matcher
                /// </summary>
                /// <param name="compound">compound which should be matched</param>
                public override IMatchResult Match(ICompound compound)
                {
                    var result = MatchResult.Fail;
                    if (compound is SclFunDefBlock typedNode)
                    {
                        result = new MatchResult(true);

                        // FunSig is required and is checked before the optional Block, so a FunSig
                        // failure is returned without looking at Block.
                        var FunSigResult = this.FunSigPropMatcher.MatchCompound(typedNode.FunSig);
                        if (!FunSigResult.Success)
                            return FunSigResult;
                        result = result.Combine(FunSigResult);

                        // An optional child matches only when presence agrees: node has a value
                        // and the pattern specifies one, or both are absent. Present on one side
                        // only fails, so an omitted pattern does not act as a wildcard.
                        if (typedNode.Block.HasValue && BlockPropMatcher.Specified)
                        {
                            // The earlier FunSig outcome is already folded into result, so the
                            // variable is reused here for the Block outcome.
                            FunSigResult = BlockPropMatcher.Matcher.MatchCompound(typedNode.Block.Value);
                        }
                        else if (!typedNode.Block.HasValue && !BlockPropMatcher.Specified)
                        {
                            FunSigResult = new MatchResult(true);
                        }
                        else
                        {
                            FunSigResult = MatchResult.Fail;
                        }

                        // A failed Block check returns that failure alone, dropping the FunSig
                        // bindings gathered above.
                        if (!FunSigResult.Success)
                            return FunSigResult;
                        result = result.Combine(FunSigResult);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }

                    return result;
                }

                /// <summary>
                /// Match a pattern expression in a concrete AST type asociated with this matcher
                /// </summary>
                /// <param name="compound">compound which should be macthed</param>
                /// <param name="currBs">The current Bindings at the moment of the match</param>
                /// <param name="ctxt">matching context</param>
                /// <returns>Returns a seq with all possible matches with this compound</returns>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult current = currBs;
                    if (compound is SclFunDefBlock match)
                    {
                        foreach (var FunSigResult in FunSigPropMatcher.MultiMatchCompound(match.FunSig, current, ctxt))
                        {
                            // Later steps extend these bindings. Each FunSig alternative restarts
                            // from its own result rather than from what an earlier alternative
                            // left behind.
                            current = FunSigResult;

                            IEnumerable<IMatchResult> BlockResult;
                            // Same presence rule as in Match: both present, matched lazily from
                            // the current bindings; both absent, the current bindings pass through
                            // unchanged.
                            if (match.Block.HasValue && BlockPropMatcher.Specified)
                            {
                                BlockResult = BlockPropMatcher.Matcher.MultiMatchCompound(match.Block.Value, current, ctxt);
                            }
                            else if (!match.Block.HasValue && !BlockPropMatcher.Specified)
                            {
                                // Absent on both sides adds no bindings, so the single element is
                                // just the bindings left by FunSig.
                                BlockResult = MatchResult.SingleElementSequence(current);
                            }
                            else
                            {
                                // A presence mismatch depends only on the node and the pattern,
                                // not on the FunSig bindings, so every later FunSig alternative
                                // would fail too; leaving the loop ends the sequence with no
                                // results.
                                break;
                            }

                            // Each Block alternative becomes one result, so the number of results
                            // is the FunSig alternatives times the Block alternatives for each.
                            foreach ( var specBindings in BlockResult)
                            {
                                current = specBindings;
                                yield return current;
                            }

                        }
                    }
                }

                /// <summary>
                /// Generates the machine readable body pattern of the reference
                /// </summary>
                /// <param name="builder">Receives the code that represent the pattern</param>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");

                        builder.Append("SclFunDefBlock _");

                        builder.Append(": (");
                            builder.Append("("); builder.Append("@`_.FunSig` :"); FunSigPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                            // The ampersand joins property sub-patterns, all of which must hold.
                            builder.Append("&");
                            // The Option matcher writes its own text for the Block part, covering
                            // both the specified and the unspecified case.
                            builder.Append("("); builder.Append("@`_.Block` :"); BlockPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                        builder.Append(")");

                    builder.Append(")");
                }
            }
            #endregion

            #region SclFunDefConstrMatcher

            /// <summary>
            /// Specialized matcher for type [Snowflake.SnowConvert.Scala.AST.SclFunDefConstr], providing property matching logic
            /// </summary>
            public class SclFunDefConstrMatcher : BaseTypeMatcher
            {
                private IMatcher ParamClausePropMatcher;
                // Option<SclFunDefConstrClause>
                private OptionMatcher ParamClausesPropMatcher;
                private IMatcher FunDefConstrClausePropMatcher;

                /// <summary>
                /// Creates a new instance based of this matcher
                /// </summary>
                public SclFunDefConstrMatcher(IMatcher ParamClausePropMatcher, OptionMatcher ParamClausesPropMatcher, IMatcher FunDefConstrClausePropMatcher)
                {
                    this.ParamClausePropMatcher = ParamClausePropMatcher;
                    this.ParamClausesPropMatcher = ParamClausesPropMatcher;
                    this.FunDefConstrClausePropMatcher = FunDefConstrClausePropMatcher;
                }

                /// <summary>
                /// Match a pattern expression in a concrete AST type asociated with this matcher
                /// </summary>
                /// <param name="compound">compound which should be matched</param>
                public override IMatchResult Match(ICompound compound)
                {
                    var result = MatchResult.Fail;
                    if (compound is SclFunDefConstr typedNode)
                    {
                        result = new MatchResult(true);

                        // ParamClause is required and is checked first. Its failure is returned
                        // directly.
                        var ParamClauseResult = this.ParamClausePropMatcher.MatchCompound(typedNode.ParamClause);
                        if (!ParamClauseResult.Success)
                            return ParamClauseResult;
                        result = result.Combine(ParamClauseResult);

                        // Same presence rule as for Block: ParamClauses matches only when the node
                        // and the pattern agree on whether it exists.
                        if (typedNode.ParamClauses.HasValue && ParamClausesPropMatcher.Specified)
                        {
                            ParamClauseResult = ParamClausesPropMatcher.Matcher.MatchCompound(typedNode.ParamClauses.Value);
                        }
                        else if (!typedNode.ParamClauses.HasValue && !ParamClausesPropMatcher.Specified)
                        {
                            ParamClauseResult = new MatchResult(true);
                        }
                        else
                        {
                            ParamClauseResult = MatchResult.Fail;
                        }

                        // A mismatch in presence is a failure here as well and returns before
                        // FunDefConstrClause is tried.
                        if (!ParamClauseResult.Success)
                            return ParamClauseResult;
                        result = result.Combine(ParamClauseResult);

                        // FunDefConstrClause is checked only after both earlier steps succeed, so
                        // its bindings are always combined last.
                        ParamClauseResult = this.FunDefConstrClausePropMatcher.MatchCompound(typedNode.FunDefConstrClause);
                        if (!ParamClauseResult.Success)
                            return ParamClauseResult;
                        result = result.Combine(ParamClauseResult);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }

                    return result;
                }

                /// <summary>
                /// Match a pattern expression in a concrete AST type asociated with this matcher
                /// </summary>
                /// <param name="compound">compound which should be macthed</param>
                /// <param name="currBs">The current Bindings at the moment of the match</param>
                /// <param name="ctxt">matching context</param>
                /// <returns>Returns a seq with all possible matches with this compound</returns>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult current = currBs;
                    if (compound is SclFunDefConstr match)
                    {
                        // The outer loop goes over the alternatives for the required ParamClause.
                        foreach (var ParamClauseResult in ParamClausePropMatcher.MultiMatchCompound(match.ParamClause, current, ctxt))
                        {
                            current = ParamClauseResult;

                            IEnumerable<IMatchResult> ParamClausesResult;
                            // Both present: the optional matcher runs from the bindings of the
                            // current ParamClause alternative.
                            if (match.ParamClauses.HasValue && ParamClausesPropMatcher.Specified)
                            {
                                ParamClausesResult = ParamClausesPropMatcher.Matcher.MultiMatchCompound(match.ParamClauses.Value, current, ctxt);
                            }
                            else if (!match.ParamClauses.HasValue && !ParamClausesPropMatcher.Specified)
                            {
                                // Both absent: the bindings from ParamClause pass through
                                // unchanged as one alternative.
                                ParamClausesResult = MatchResult.SingleElementSequence(current);
                            }
                            else
                            {
                                // A presence mismatch would fail for every ParamClause
                                // alternative, so the search stops with no results.
                                break;
                            }

                            // Nested loops take the cross product: each ParamClause alternative,
                            // then each ParamClauses alternative, then each FunDefConstrClause
                            // alternative. For example, 2, 1 and 3 alternatives give 6 results.
                            foreach (var FunDefConstrClauseResult in ParamClausesResult)
                            {
                                current = FunDefConstrClauseResult;

                                // FunDefConstrClause is matched against bindings that already hold
                                // the ParamClause and ParamClauses choices, so names bound earlier
                                // constrain it.
                                foreach ( var specBindings in FunDefConstrClausePropMatcher.MultiMatchCompound(match.FunDefConstrClause, current, ctxt))
                                {
                                    current = specBindings;
                                    yield return current;
                                }
                            }

                        }
                    }
                }

                /// <summary>
                /// Generates the machine readable body pattern of the reference
                /// </summary>
                /// <param name="builder">Receives the code that represent the pattern</param>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");

                        builder.Append("SclFunDefConstr _");

                        builder.Append(": (");
                            // Properties are written in the same order in which they are matched:
                            // ParamClause, ParamClauses, then FunDefConstrClause.
                            builder.Append("("); builder.Append("@`_.ParamClause` :"); ParamClausePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                            builder.Append("&");
                            builder.Append("("); builder.Append("@`_.ParamClauses` :"); ParamClausesPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                            builder.Append("&");
                            builder.Append("("); builder.Append("@`_.FunDefConstrClause` :"); FunDefConstrClausePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                        builder.Append(")");

                    builder.Append(")");
                }
            }
            #endregion

            #region SclFunDefExprMatcher

            /// <summary>
            /// Specialized matcher for type [Snowflake.SnowConvert.Scala.AST.SclFunDefExpr], providing property matching logic
            /// </summary>
            public partial class SclFunDefExprMatcher : BaseTypeMatcher
            {
                private IMatcher FunSigPropMatcher;
                // Option<Snowflake.SnowConvert.Scala.AST.ISclColonType>
                private OptionMatcher ColonTypePropMatcher;
                // Option<SclTypeId>
                private OptionMatcher MacroPropMatcher;
                private IMatcher ExprPropMatcher;

                /// <summary>
                /// Creates a new instance based of this matcher
                /// </summary>
                public SclFunDefExprMatcher(IMatcher FunSigPropMatcher, OptionMatcher ColonTypePropMatcher, OptionMatcher MacroPropMatcher, IMatcher ExprPropMatcher)
                {
                    this.FunSigPropMatcher = FunSigPropMatcher;
                    this.ColonTypePropMatcher = ColonTypePropMatcher;
                    this.MacroPropMatcher = MacroPropMatcher;
                    this.ExprPropMatcher = ExprPropMatcher;
                }
            }
            #endregion
        #endregion
    }
}
