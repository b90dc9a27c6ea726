namespace Miberia.Ora.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Collections.Generic;
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.AST.AMG;
    
    /// <summary>
    /// Encapsulates the matching primitives defined
    /// for supporting AST matching and manipulation.
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Encapsulates the matching primitives defined
        /// for supporting AST matching and manipulation.
        /// </summary>
        public partial class OraCellFlashCacheMatcher: BaseTypeMatcher
        {
            #region BaseClasses
            /// <summary>
            /// Matches a OraCellFlashCache node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // This is an iterator, so nothing runs until the caller enumerates it. A node of
                // another type produces an empty sequence rather than a failure value.
                IMatchResult match = currBs;
                if (compound is OraCellFlashCache)
                {
                    OraCellFlashCache node = (OraCellFlashCache)compound;
                    // The child sequence is created once, from the incoming bindings, so
                    // reassigning match inside the loop does not feed later alternatives. Each
                    // yielded result is one independent way the Default property can match. If the
                    // child yields nothing, this node has no match.
                    foreach (IMatchResult result in DefaultPropMatcher.MultiMatchAtom(node.Default, match, ctxt))
                    {
                        match = result;
                        yield return match;
                    }
                }
            }
            #endregion
            
            
            #region Pattern Generation
            /// <summary>
            /// Generates an AMG pattern for this OraCellFlashCacheMatcher.
            /// </summary>
            /// <param name="builder">The builder that receives the AMG pattern.</param>
            public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
                // The pattern is built from three opening and three closing parentheses around the
                // child pattern, and the child's text is written in between. For a child that
                // emits X, the whole output is "(OraCellFlashCache _: ((@`_.Default` :X)))". Keep
                // the counts balanced if parts are added or removed.
                builder.Append("(");
                builder.Append("OraCellFlashCache _");
                builder.Append(": (");
                builder.Append("(");
                // The backquoted path names the property of the bound node "_" that the nested
                // pattern applies to. It must match the property that MultiMatchCompound actually
                // reads.
                builder.Append("@`_.Default` :");
                DefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        
        /// <summary>
        /// Encapsulates the matching primitives defined
        /// for supporting AST matching and manipulation.
        /// </summary>
        public class OraEncryptMatcher: BaseTypeMatcher
        {
            
            public OraEncryptMatcher()
            {
            }
            
            #region BaseClasses
            /// <summary>
            /// Matches a OraEncrypt node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                // Any OraEncrypt succeeds with an empty successful result. Every other compound
                // gets Fail.
                IMatchResult result;
                if (compound is OraEncrypt)
                {
                    OraEncrypt node = (OraEncrypt)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches a OraEncrypt node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Yields the incoming bindings exactly once for an OraEncrypt node, and nothing
                // for any other node, so one type test decides the whole match.
                IMatchResult match = currBs;
                if (compound is OraEncrypt)
                {
                    OraEncrypt node = (OraEncrypt)compound;
                    yield return match;
                }
            }
            #endregion
            
            
            #region Pattern Generation
            /// <summary>
            /// Generates an AMG pattern for this OraEncryptMatcher.
            /// </summary>
            /// <param name="builder">The builder that receives the AMG pattern.</param>
            public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
                // With no properties, the pattern is just the type and its binder: "(OraEncrypt
                // _)".
                builder.Append("(");
                builder.Append("OraEncrypt _");
                builder.Append(")");
            }
            #endregion
        }
        
        /// <summary>
        /// Encapsulates the matching primitives defined
        /// for supporting AST matching and manipulation.
        /// </summary>
        public class OraFlashCacheMatcher: BaseTypeMatcher
        {
            private IMatcher KeywordPropMatcher;

            /// <summary>
            /// The property matcher is supplied by the caller and kept for the life of this
            /// matcher. Both matching and pattern generation rely on it.
            /// </summary>
            public OraFlashCacheMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            #region BaseClasses
            /// <summary>
            /// Matches a OraFlashCache node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraFlashCache)
                {
                    OraFlashCache node = (OraFlashCache)compound;
                    // Starts from an empty success so that the child's bindings can be merged in
                    // through Combine.
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    // Keyword is an atom, so it goes through MatchAtom and not MatchCompound.
                    IMatchResult KeywordPropResult = KeywordPropMatcher.MatchAtom(node.Keyword);
                    if (!KeywordPropResult.Success) {
                        return KeywordPropResult;
                    }
                    // Reached only when the child succeeded. The combined result carries the
                    // child's bindings.
                    result = result.Combine(KeywordPropResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches a OraFlashCache node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult match = currBs;
                if (compound is OraFlashCache)
                {
                    OraFlashCache node = (OraFlashCache)compound;
                    // Every result the keyword matcher yields is passed on in its order. An empty
                    // child sequence leaves this node unmatched.
                    foreach (IMatchResult result in KeywordPropMatcher.MultiMatchAtom(node.Keyword, match, ctxt))
                    {
                        match = result;
                        yield return match;
                    }
                }
            }
            #endregion
            
            
            #region Pattern Generation
            /// <summary>
            /// Generates an AMG pattern for this OraFlashCacheMatcher.
            /// </summary>
            /// <param name="builder">The builder that receives the AMG pattern.</param>
            public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
                // Produces "(OraFlashCache _: ((@`_.Keyword` :K)))", where K is the keyword
                // matcher's own pattern.
                builder.Append("(");
                builder.Append("OraFlashCache _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        
        /// <summary>
        /// Encapsulates the matching primitives defined
        /// for supporting AST matching and manipulation.
        /// </summary>
        public class OraFreeListMatcher: BaseTypeMatcher
        {
            private IMatcher IntegerPropMatcher;

            public OraFreeListMatcher(IMatcher IntegerPropMatcher)
            {
                this.IntegerPropMatcher = IntegerPropMatcher;
            }

            #region BaseClasses
            /// <summary>
            /// Matches a OraFreeList node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraFreeList)
                {
                    OraFreeList node = (OraFreeList)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    // If the integer matcher fails, that failure is returned directly, and the
                    // empty success built above is discarded.
                    IMatchResult IntegerPropResult = IntegerPropMatcher.MatchAtom(node.Integer);
                    if (!IntegerPropResult.Success) {
                        return IntegerPropResult;
                    }
                    result = result.Combine(IntegerPropResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches a OraFreeList node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult match = currBs;
                if (compound is OraFreeList)
                {
                    OraFreeList node = (OraFreeList)compound;
                    // The child enumerator is created once from the bindings passed in, so the
                    // reassignment below affects only the value yielded.
                    foreach (IMatchResult result in IntegerPropMatcher.MultiMatchAtom(node.Integer, match, ctxt))
                    {
                        match = result;
                        yield return match;
                    }
                }
            }
            #endregion
            
            
            #region Pattern Generation
            /// <summary>
            /// Generates an AMG pattern for this OraFreeListMatcher.
            /// </summary>
            /// <param name="builder">The builder that receives the AMG pattern.</param>
            public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraFreeList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Integer` :");
                IntegerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        
        /// <summary>
        /// Encapsulates the matching primitives defined
        /// for supporting AST matching and manipulation.
        /// </summary>
        public class OraFreeListsMatcher: BaseTypeMatcher
        {
            private IMatcher IntegerPropMatcher;

            public OraFreeListsMatcher(IMatcher IntegerPropMatcher)
            {
                this.IntegerPropMatcher = IntegerPropMatcher;
            }

            #region BaseClasses
            /// <summary>
            /// Matches a OraFreeLists node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraFreeLists)
                {
                    OraFreeLists node = (OraFreeLists)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    // A failing integer match ends the match here, and the child's result is
                    // returned as it is.
                    IMatchResult IntegerPropResult = IntegerPropMatcher.MatchAtom(node.Integer);
                    if (!IntegerPropResult.Success) {
                        return IntegerPropResult;
                    }
                    result = result.Combine(IntegerPropResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches a OraFreeLists node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult match = currBs;
                if (compound is OraFreeLists)
                {
                    OraFreeLists node = (OraFreeLists)compound;
                    // Yields one result per way the integer matcher accepts the value, and none
                    // for other node types.
                    foreach (IMatchResult result in IntegerPropMatcher.MultiMatchAtom(node.Integer, match, ctxt))
                    {
                        match = result;
                        yield return match;
                    }
                }
            }
            #endregion
            
            
            #region Pattern Generation
            /// <summary>
            /// Generates an AMG pattern for this OraFreeListsMatcher.
            /// </summary>
            /// <param name="builder">The builder that receives the AMG pattern.</param>
            public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
                // The type name written here must be OraFreeLists, not OraFreeList, or the pattern
                // would describe the other node type.
                builder.Append("(");
                builder.Append("OraFreeLists _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Integer` :");
                IntegerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        
        /// <summary>
        /// Encapsulates the matching primitives defined
        /// for supporting AST matching and manipulation.
        /// </summary>
        public class OraInitialMatcher: BaseTypeMatcher
        {
            private IMatcher SizePropMatcher;

            public OraInitialMatcher(IMatcher SizePropMatcher)
            {
                this.SizePropMatcher = SizePropMatcher;
            }

            #region BaseClasses
            /// <summary>
            /// Matches a OraInitial node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraInitial)
                {
                    OraInitial node = (OraInitial)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    // Size is a compound, so MatchCompound is used. The OraFreeList matchers use
                    // MatchAtom for their integer atoms instead.
                    IMatchResult SizePropResult = SizePropMatcher.MatchCompound(node.Size);
                    if (!SizePropResult.Success) {
                        return SizePropResult;
                    }
                    result = result.Combine(SizePropResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches a OraInitial node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult match = currBs;
                if (compound is OraInitial)
                {
                    OraInitial node = (OraInitial)compound;
                    // Delegates to the compound overload for the same reason: Size is itself a
                    // subtree that the size matcher walks.
                    foreach (IMatchResult result in SizePropMatcher.MultiMatchCompound(node.Size, match, ctxt))
                    {
                        match = result;
                        yield return match;
                    }
                }
            }
            #endregion
            
            
            #region Pattern Generation
            /// <summary>
            /// Generates an AMG pattern for this OraInitialMatcher.
            /// </summary>
            /// <param name="builder">The builder that receives the AMG pattern.</param>
            public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
                // Produces "(OraInitial _: ((@`_.Size` :S)))", where S is the size matcher's
                // pattern.
                builder.Append("(");
                builder.Append("OraInitial _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Size` :");
                SizePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        
        /// <summary>
        /// Encapsulates the matching primitives defined
        /// for supporting AST matching and manipulation.
        /// </summary>
        public class OraMaxextentsMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// A ChoiceMatcher rather than a plain IMatcher, because this matcher needs its Kind to
            /// select the alternative.
            /// </summary>
            private ChoiceMatcher IntegerOrKeywordPropMatcher;

            public OraMaxextentsMatcher(ChoiceMatcher IntegerOrKeywordPropMatcher)
            {
                this.IntegerOrKeywordPropMatcher = IntegerOrKeywordPropMatcher;
            }

            #region BaseClasses
            /// <summary>
            /// Matches a OraMaxextents node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraMaxextents)
                {
                    OraMaxextents node = (OraMaxextents)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    IMatchResult IntegerOrKeywordPropResult;
                    // The choice matcher is bound to one alternative through its Kind, so a node
                    // whose IntegerOrKeyword holds the other alternative fails here before any
                    // value is inspected. For example, a matcher built for Kind 1 rejects a node
                    // of Kind 2 outright.
                    if (node.IntegerOrKeyword.Kind == IntegerOrKeywordPropMatcher.Kind)
                    {
                        // Kind 1 reads Value1 and Kind 2 reads Value2. These numbers must stay in
                        // step with the Kind values the node type assigns to its alternatives.
                        if (node.IntegerOrKeyword.Kind == 1)
                        {
                        IntegerOrKeywordPropResult = IntegerOrKeywordPropMatcher.Matcher.MatchAtom(node.IntegerOrKeyword.Value1);
                        }
                        else if (node.IntegerOrKeyword.Kind == 2)
                        {
                        IntegerOrKeywordPropResult = IntegerOrKeywordPropMatcher.Matcher.MatchAtom(node.IntegerOrKeyword.Value2);
                        }
                    else
                    {
                        IntegerOrKeywordPropResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    }
                    else
                    {
                        IntegerOrKeywordPropResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // On failure the child's own result is returned, not the generic Fail, so
                    // whatever the child reported reaches the caller unchanged.
                    if (!IntegerOrKeywordPropResult.Success) {
                        return IntegerOrKeywordPropResult;
                    }
                    result = result.Combine(IntegerOrKeywordPropResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches a OraMaxextents node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult match = currBs;
                if (compound is OraMaxextents)
                {
                    OraMaxextents node = (OraMaxextents)compound;
                    // Unlike Match, this method has no fallback branch. A kind mismatch, or a kind
                    // other than 1 or 2, simply yields nothing, and an empty sequence means no
                    // match.
                    if (node.IntegerOrKeyword.Kind == IntegerOrKeywordPropMatcher.Kind)
                    {
                        if (node.IntegerOrKeyword.Kind == 1)
                        {
                        // Both alternatives are atoms here, so MultiMatchAtom is used for each.
                        // Compare OraOptimal, where the first alternative is a compound.
                        foreach (IMatchResult result in IntegerOrKeywordPropMatcher.Matcher.MultiMatchAtom(node.IntegerOrKeyword.Value1, match, ctxt))
                        {
                            match = result;
                            yield return match;
                        }
                        }
                        else if (node.IntegerOrKeyword.Kind == 2)
                        {
                        foreach (IMatchResult result in IntegerOrKeywordPropMatcher.Matcher.MultiMatchAtom(node.IntegerOrKeyword.Value2, match, ctxt))
                        {
                            match = result;
                            yield return match;
                        }
                        }
                    }
                }
            }
            #endregion
            
            
            #region Pattern Generation
            /// <summary>
            /// Generates an AMG pattern for this OraMaxextentsMatcher.
            /// </summary>
            /// <param name="builder">The builder that receives the AMG pattern.</param>
            public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
                // The choice matcher writes its own pattern, so this method does not branch on
                // Kind.
                builder.Append("(");
                builder.Append("OraMaxextents _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IntegerOrKeyword` :");
                IntegerOrKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        
        /// <summary>
        /// Encapsulates the matching primitives defined
        /// for supporting AST matching and manipulation.
        /// </summary>
        public class OraMinextentsMatcher: BaseTypeMatcher
        {
            private IMatcher IntegerPropMatcher;

            public OraMinextentsMatcher(IMatcher IntegerPropMatcher)
            {
                this.IntegerPropMatcher = IntegerPropMatcher;
            }

            #region BaseClasses
            /// <summary>
            /// Matches a OraMinextents node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraMinextents)
                {
                    OraMinextents node = (OraMinextents)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    // Failure is passed up at once, and the child's bindings are merged only on
                    // success.
                    IMatchResult IntegerPropResult = IntegerPropMatcher.MatchAtom(node.Integer);
                    if (!IntegerPropResult.Success) {
                        return IntegerPropResult;
                    }
                    result = result.Combine(IntegerPropResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches a OraMinextents node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult match = currBs;
                if (compound is OraMinextents)
                {
                    OraMinextents node = (OraMinextents)compound;
                    // An empty child sequence means no match for this node.
                    foreach (IMatchResult result in IntegerPropMatcher.MultiMatchAtom(node.Integer, match, ctxt))
                    {
                        match = result;
                        yield return match;
                    }
                }
            }
            #endregion
            
            
            #region Pattern Generation
            /// <summary>
            /// Generates an AMG pattern for this OraMinextentsMatcher.
            /// </summary>
            /// <param name="builder">The builder that receives the AMG pattern.</param>
            public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
                // Produces "(OraMinextents _: ((@`_.Integer` :I)))".
                builder.Append("(");
                builder.Append("OraMinextents _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Integer` :");
                IntegerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        
        /// <summary>
        /// Encapsulates the matching primitives defined
        /// for supporting AST matching and manipulation.
        /// </summary>
        public class OraNextMatcher: BaseTypeMatcher
        {
            private IMatcher SizePropMatcher;

            public OraNextMatcher(IMatcher SizePropMatcher)
            {
                this.SizePropMatcher = SizePropMatcher;
            }

            #region BaseClasses
            /// <summary>
            /// Matches a OraNext node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraNext)
                {
                    OraNext node = (OraNext)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    // Size is a compound, so MatchCompound is used.
                    IMatchResult SizePropResult = SizePropMatcher.MatchCompound(node.Size);
                    if (!SizePropResult.Success) {
                        return SizePropResult;
                    }
                    result = result.Combine(SizePropResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches a OraNext node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult match = currBs;
                if (compound is OraNext)
                {
                    OraNext node = (OraNext)compound;
                    // Each way the size subtree matches becomes one result of this node.
                    foreach (IMatchResult result in SizePropMatcher.MultiMatchCompound(node.Size, match, ctxt))
                    {
                        match = result;
                        yield return match;
                    }
                }
            }
            #endregion
            
            
            #region Pattern Generation
            /// <summary>
            /// Generates an AMG pattern for this OraNextMatcher.
            /// </summary>
            /// <param name="builder">The builder that receives the AMG pattern.</param>
            public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
                // Produces "(OraNext _: ((@`_.Size` :S)))".
                builder.Append("(");
                builder.Append("OraNext _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Size` :");
                SizePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        
        /// <summary>
        /// Encapsulates the matching primitives defined
        /// for supporting AST matching and manipulation.
        /// </summary>
        public class OraOptimalMatcher: BaseTypeMatcher
        {
            private ChoiceMatcher SizeOrNullPropMatcher;

            public OraOptimalMatcher(ChoiceMatcher SizeOrNullPropMatcher)
            {
                this.SizeOrNullPropMatcher = SizeOrNullPropMatcher;
            }

            #region BaseClasses
            /// <summary>
            /// Matches a OraOptimal node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraOptimal)
                {
                    OraOptimal node = (OraOptimal)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    IMatchResult SizeOrNullPropResult;
                    // As with OraMaxextents, only the alternative that the choice matcher was
                    // built for can match. A Kind that differs from the matcher's Kind fails at
                    // once.
                    if (node.SizeOrNull.Kind == SizeOrNullPropMatcher.Kind)
                    {
                        if (node.SizeOrNull.Kind == 1)
                        {
                        // Value1 is a compound, so it goes through MatchCompound. Value2 is an
                        // atom and goes through MatchAtom. Swapping the two calls would route a
                        // node to the wrong entry point of the inner matcher.
                        SizeOrNullPropResult = SizeOrNullPropMatcher.Matcher.MatchCompound(node.SizeOrNull.Value1);
                        }
                        else if (node.SizeOrNull.Kind == 2)
                        {
                        SizeOrNullPropResult = SizeOrNullPropMatcher.Matcher.MatchAtom(node.SizeOrNull.Value2);
                        }
                    else
                    {
                        SizeOrNullPropResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    }
                    else
                    {
                        SizeOrNullPropResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!SizeOrNullPropResult.Success) {
                        return SizeOrNullPropResult;
                    }
                    result = result.Combine(SizeOrNullPropResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches a OraOptimal node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult match = currBs;
                if (compound is OraOptimal)
                {
                    OraOptimal node = (OraOptimal)compound;
                    // Returns an empty sequence, meaning no match, when the kinds differ or the
                    // Kind is not 1 or 2.
                    if (node.SizeOrNull.Kind == SizeOrNullPropMatcher.Kind)
                    {
                        if (node.SizeOrNull.Kind == 1)
                        {
                        // The compound alternative uses MultiMatchCompound and the atom
                        // alternative uses MultiMatchAtom, mirroring Match above.
                        foreach (IMatchResult result in SizeOrNullPropMatcher.Matcher.MultiMatchCompound(node.SizeOrNull.Value1, match, ctxt))
                        {
                            match = result;
                            yield return match;
                        }
                        }
                        else if (node.SizeOrNull.Kind == 2)
                        {
                        foreach (IMatchResult result in SizeOrNullPropMatcher.Matcher.MultiMatchAtom(node.SizeOrNull.Value2, match, ctxt))
                        {
                            match = result;
                            yield return match;
                        }
                        }
                    }
                }
            }
            #endregion
            
            
            #region Pattern Generation
            /// <summary>
            /// Generates an AMG pattern for this OraOptimalMatcher.
            /// </summary>
            /// <param name="builder">The builder that receives the AMG pattern.</param>
            public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
                // The choice matcher writes the pattern for whichever alternative it was built
                // with.
                builder.Append("(");
                builder.Append("OraOptimal _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SizeOrNull` :");
                SizeOrNullPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        
        /// <summary>
        /// Encapsulates the matching primitives defined
        /// for supporting AST matching and manipulation.
        /// </summary>
        public class OraPctIncreaseMatcher: BaseTypeMatcher
        {
            private IMatcher IntegerPropMatcher;

            public OraPctIncreaseMatcher(IMatcher IntegerPropMatcher)
            {
                this.IntegerPropMatcher = IntegerPropMatcher;
            }

            #region BaseClasses
            /// <summary>
            /// Matches a OraPctIncrease node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraPctIncrease)
                {
                    OraPctIncrease node = (OraPctIncrease)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    // A failing integer match is returned unchanged as the failure of the whole
                    // node.
                    IMatchResult IntegerPropResult = IntegerPropMatcher.MatchAtom(node.Integer);
                    if (!IntegerPropResult.Success) {
                        return IntegerPropResult;
                    }
                    result = result.Combine(IntegerPropResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches a OraPctIncrease node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult match = currBs;
                if (compound is OraPctIncrease)
                {
                    OraPctIncrease node = (OraPctIncrease)compound;
                    // Results are passed through in the order the integer matcher produces them.
                    foreach (IMatchResult result in IntegerPropMatcher.MultiMatchAtom(node.Integer, match, ctxt))
                    {
                        match = result;
                        yield return match;
                    }
                }
            }
            #endregion
            
            
            #region Pattern Generation
            /// <summary>
            /// Generates an AMG pattern for this OraPctIncreaseMatcher.
            /// </summary>
            /// <param name="builder">The builder that receives the AMG pattern.</param>
            public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
                // Produces "(OraPctIncrease _: ((@`_.Integer` :I)))".
                builder.Append("(");
                builder.Append("OraPctIncrease _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Integer` :");
                IntegerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        
        /// <summary>
        /// Encapsulates the matching primitives defined
        /// for supporting AST matching and manipulation.
        /// </summary>
        public class OraStorageClauseMatcher: BaseTypeMatcher
        {
            private ISeqMatcher<OraStorageClauseItem> ItemsPropMatcher;

            public OraStorageClauseMatcher(ISeqMatcher<OraStorageClauseItem> ItemsPropMatcher)
            {
                this.ItemsPropMatcher = ItemsPropMatcher;
            }

            #region BaseClasses
            /// <summary>
            /// Matches a OraStorageClause node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraStorageClause)
                {
                    OraStorageClause node = (OraStorageClause)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    // Matching starts at index 0, so the sequence pattern applies from the first
                    // item of the list. What it requires of an empty list or of trailing items is
                    // decided by the sequence matcher.
                    IMatchResult ItemsPropResult = ItemsPropMatcher.Match(0, node.Items);
                    if (!ItemsPropResult.Success) {
                        return ItemsPropResult;
                    }
                    result = result.Combine(ItemsPropResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches a OraStorageClause node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult match = currBs;
                if (compound is OraStorageClause)
                {
                    OraStorageClause node = (OraStorageClause)compound;
                    // Also starts at index 0. A sequence matcher can match a list in several ways,
                    // and each way is yielded as a separate result.
                    foreach (IMatchResult result in ItemsPropMatcher.MultiMatch(0, node.Items, match, ctxt))
                    {
                        match = result;
                        yield return match;
                    }
                }
            }
            #endregion
            
            
            #region Pattern Generation
            /// <summary>
            /// Generates an AMG pattern for this OraStorageClauseMatcher.
            /// </summary>
            /// <param name="builder">The builder that receives the AMG pattern.</param>
            public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
                // Produces "(OraStorageClause _: ((@`_.Items` :L)))", where L is the sequence
                // matcher's pattern.
                builder.Append("(");
                builder.Append("OraStorageClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Items` :");
                ItemsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        
        /// <summary>
        /// Encapsulates the matching primitives defined
        /// for supporting AST matching and manipulation.
        /// </summary>
        public class OraStorageMaxSizeMatcher: BaseTypeMatcher
        {
            private IMatcher SizeClausePropMatcher;

            public OraStorageMaxSizeMatcher(IMatcher SizeClausePropMatcher)
            {
                this.SizeClausePropMatcher = SizeClausePropMatcher;
            }

            #region BaseClasses
            /// <summary>
            /// Matches a OraStorageMaxSize node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraStorageMaxSize)
                {
                    OraStorageMaxSize node = (OraStorageMaxSize)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    // SizeClause is a compound, so MatchCompound is used, and a failure is
                    // returned directly.
                    IMatchResult SizeClausePropResult = SizeClausePropMatcher.MatchCompound(node.SizeClause);
                    if (!SizeClausePropResult.Success) {
                        return SizeClausePropResult;
                    }
                    result = result.Combine(SizeClausePropResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Matches a OraStorageMaxSize node in the input AST.
            /// </summary>
            /// <param name="compound">The AST to match.</param>
            /// <returns>A value of type MatchResult.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult match = currBs;
                if (compound is OraStorageMaxSize)
                {
                    OraStorageMaxSize node = (OraStorageMaxSize)compound;
                    // Yields nothing for other node types, or when the size clause matcher yields
                    // nothing.
                    foreach (IMatchResult result in SizeClausePropMatcher.MultiMatchCompound(node.SizeClause, match, ctxt))
                    {
                        match = result;
                        yield return match;
                    }
                }
            }
            #endregion
            
            
            #region Pattern Generation
            /// <summary>
            /// Generates an AMG pattern for this OraStorageMaxSizeMatcher.
            /// </summary>
            /// <param name="builder">The builder that receives the AMG pattern.</param>
            public override void GenerateMatchinePattern (System.Text.StringBuilder builder) {
                // Produces "(OraStorageMaxSize _: ((@`_.SizeClause` :S)))".
                builder.Append("(");
                builder.Append("OraStorageMaxSize _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SizeClause` :");
                SizeClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        
        /// <summary>
        /// Encapsulates the matching primitives defined
        /// for supporting AST matching and manipulation.
        /// </summary>
        public partial class OraJsonStorageClauseMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// JsonColumns is a list, so it takes a sequence matcher typed to SqlName.
            /// </summary>
            private ISeqMatcher<SqlName> JsonColumnsPropMatcher;

            /// <summary>
            /// LobSegname and JsonParameters use OptionMatcher, so each property is matched as an
            /// option.
            /// </summary>
            private OptionMatcher LobSegnamePropMatcher;

            private OptionMatcher JsonParametersPropMatcher;
        }
    }
}
