/*
 * Represents a Scala postfix match expression as an AST node: a postfix expression, the match
 * keyword, a left brace, case clauses and a right brace. The inherited PostfixExpr is stored by
 * the SclExpr1PostfixExpr base; this class stores the other four children. The internal
 * constructors reject null children before handing off to protected constructors, which only store
 * them. The protected constructors also serve deserialization and error nodes. The slot accessor
 * and the serializer share one five-child order. The nested Builder edits only PostfixExpr and
 * CaseClauses; the keyword and braces come from an origin node or are left out of the emitter
 * call.
 */
using System.CodeDom.Compiler;
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclExpr1PostfixMatch : SclExpr1PostfixExpr
    {
        /// <summary>
        /// The attribute names PostfixExpr, the inherited member that slot 0 and the serializer
        /// place before Match.
        /// </summary>
        [Zenletia.Common.AST.Compound.AfterAttribute("PostfixExpr")]
        public readonly SclKeyword Match;
        public readonly SclPunctuator Lbrace;
        public readonly SclCaseClauses CaseClauses;
        public readonly SclPunctuator Rbrace;

        public const string NodeName = "Expr1PostfixMatch";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static SclExpr1PostfixMatch.Factory111 factory;

        /// <summary>
        /// Returned as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 637683479495266655L;

        /// <summary>
        /// Validation runs inside the constructor initializer; it either throws or returns true, so
        /// postfixExpr always passes through. The 0 picks the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclExpr1PostfixMatch(SclPostfixExpr postfixExpr, SclKeyword match, SclPunctuator lbrace, SclCaseClauses caseClauses, SclPunctuator rbrace)
            :
            this(MemberValidation(postfixExpr, match, lbrace, caseClauses, rbrace) ? postfixExpr : null, match, lbrace, caseClauses, rbrace, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclPostfixExpr postfixExpr, SclKeyword match, SclPunctuator lbrace, SclCaseClauses caseClauses, SclPunctuator rbrace)
        {
            // Only the first null in field order is named. With match and rbrace both null, the
            // exception names Match.
            var paramName = postfixExpr is null ? nameof(PostfixExpr)
                     : match is null ? nameof(Match)
                     : lbrace is null ? nameof(Lbrace)
                     : caseClauses is null ? nameof(CaseClauses)
                     : rbrace is null ? nameof(Rbrace)
                     : null;
            if (paramName is not null)
                throw new ArgumentNullException(paramName, $"{nameof(SclExpr1PostfixMatch)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// postfixExpr goes to the base constructor; only the four local fields are assigned here.
        /// No null check is done, so deserialized nodes are not re-validated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclExpr1PostfixMatch(SclPostfixExpr postfixExpr, SclKeyword match, SclPunctuator lbrace, SclCaseClauses caseClauses, SclPunctuator rbrace, int __filler)
            : base(postfixExpr, 0)
        {
            Match = match;
            Lbrace = lbrace;
            CaseClauses = caseClauses;
            Rbrace = rbrace;
        }

        [ExcludeFromCodeCoverage]
        internal SclExpr1PostfixMatch(SclPostfixExpr postfixExpr, SclKeyword match, SclPunctuator lbrace, SclCaseClauses caseClauses, SclPunctuator rbrace, ref Zenletia.Common.AST.LocationInfo locationInfo)
            :
            this(ref locationInfo, MemberValidation(postfixExpr, match, lbrace, caseClauses, rbrace) ? postfixExpr : null, match, lbrace, caseClauses, rbrace)
        {
        }

        /// <summary>
        /// PostfixExpr is handed to the base together with the location, and the base stores it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclExpr1PostfixMatch(ref Zenletia.Common.AST.LocationInfo locationInfo, SclPostfixExpr postfixExpr, SclKeyword match, SclPunctuator lbrace, SclCaseClauses caseClauses, SclPunctuator rbrace)
            : base(ref locationInfo, postfixExpr)
        {
            Match = match;
            Lbrace = lbrace;
            CaseClauses = caseClauses;
            Rbrace = rbrace;
        }

        [ExcludeFromCodeCoverage]
        protected SclExpr1PostfixMatch(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclExpr1PostfixMatch(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes isError = true; Factory111 uses it for error nodes that carry only a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclExpr1PostfixMatch(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclExpr1PostfixMatch(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SclConstants.Expr1PostfixMatch; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // The order must match WriteChildren and CreateObject. Indexes above 4 throw.
            switch (index)
            {
            case 0: return slot.Fill(PostfixExpr);
            case 1: return slot.Fill(Match);
            case 2: return slot.Fill(Lbrace);
            case 3: return slot.Fill(CaseClauses);
            case 4: return slot.Fill(Rbrace);
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases in GetSlot.
            get { return 5; }
        }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SclExpr1PostfixMatch, SclExpr1PostfixMatch.Builder> Factory
        {
            get { return factory ?? (factory = new SclExpr1PostfixMatch.Factory111()); }
        }

        [ExcludeFromCodeCoverage]
        protected override SclExpr1PostfixExpr CopyExpr1PostfixExpr(SclInfixExpr infixExpr, Option<SclIdent>? id, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Both infixExpr and id are ignored. Passing nulls to Copy keeps every current child,
            // so the result is an unchanged copy that is still tracked through trackerTokenSource.
            return Copy(null, null, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public SclExpr1PostfixMatch Copy(SclPostfixExpr postfixExpr = default(SclPostfixExpr), SclCaseClauses caseClauses = default(SclCaseClauses), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // Null arguments keep the current child. Match and both braces have no parameters and
            // are always reused, so only PostfixExpr and CaseClauses can change through Copy.
            SclExpr1PostfixMatch node = SclEmit.Instance.CreateExpr1PostfixMatch(postfixExpr ?? PostfixExpr, this.Match, this.Lbrace, caseClauses ?? CaseClauses, this.Rbrace);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // All five children pass through the replacer, including the keyword and braces that
            // Copy cannot change.
            return SclEmit.Instance.CreateExpr1PostfixMatch(ctx.Apply(PostfixExpr), ctx.Apply(Match), ctx.Apply(Lbrace), ctx.Apply(CaseClauses), ctx.Apply(Rbrace));
        }

        [ExcludeFromCodeCoverage]
        private class Factory111 : Zenletia.Common.AST.Factory<SclExpr1PostfixMatch, SclExpr1PostfixMatch.Builder>
        {
            /// <summary>
            /// Both error-node paths leave every child null.
            /// </summary>
            protected override SclExpr1PostfixMatch CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SclExpr1PostfixMatch(ref location);
            }

            protected override SclExpr1PostfixMatch CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SclExpr1PostfixMatch(text);
            }

            public override SclExpr1PostfixMatch.Builder CreateBuilder(SclExpr1PostfixMatch node)
            {
                return new SclExpr1PostfixMatch.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclExpr1PostfixMatch>
        {
            public override long Key
            {
                get { return SclExpr1PostfixMatch.uniqueKey; }
            }

            /// <summary>
            /// The order must match the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(SclExpr1PostfixMatch node, SerializerContext ctx)
            {
                ctx.Write(node.PostfixExpr);
                ctx.Write(node.Match);
                ctx.Write(node.Lbrace);
                ctx.Write(node.CaseClauses);
                ctx.Write(node.Rbrace);
            }

            protected override SclExpr1PostfixMatch CreateObject(SerializerContext ctx)
            {
                // The casts depend on the write order above. The filler overload skips the null
                // check.
                return new SclExpr1PostfixMatch((SclPostfixExpr)ctx.Read(), (SclKeyword)ctx.Read(), (SclPunctuator)ctx.Read(), (SclCaseClauses)ctx.Read(), (SclPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclExpr1PostfixMatch>
        {
            /// <summary>
            /// Shared by all builders and created on the first Get…Slot call.
            /// </summary>
            private static MemberAccessor<SclPostfixExpr, SclExpr1PostfixMatch.Builder> postfixExprAccessor;

            private static MemberAccessor<SclCaseClauses, SclExpr1PostfixMatch.Builder> caseClausesAccessor;

            private Zenletia.Common.AST.BaseBuilder.Member<SclPostfixExpr> postfixExpr;

            private Zenletia.Common.AST.BaseBuilder.Member<SclCaseClauses> caseClauses;

            /// <summary>
            /// Only PostfixExpr and CaseClauses are loaded from origin. Match and the braces stay
            /// on Origin and are reused by Copy in BuildImpl.
            /// </summary>
            public Builder(SclExpr1PostfixMatch origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    postfixExpr.Value = origin.PostfixExpr;
                    caseClauses.Value = origin.CaseClauses;
                }
            }

            public override int TypeId
            {
                get { return SclConstants.Expr1PostfixMatch; }
            }

            public SclPostfixExpr PostfixExpr
            {
                get { return postfixExpr.Value; }
                // Null is rejected, so a missing child surfaces only when BuildImpl runs with the
                // member never set.
                set { postfixExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PostfixExpr value can't be null."), this); }
            }

            public TBuilder GetPostfixExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclPostfixExpr where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SclPostfixExpr, TNode, TBuilder>(factory, ref postfixExpr);
            }

            public void SetPostfixExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclPostfixExpr
            {
                postfixExpr.SetBuilder(builder, this);
            }

            public MemberProxy<SclPostfixExpr> GetPostfixExprSlot()
            {
                return CreateMemberProxy(this, postfixExprAccessor ?? (postfixExprAccessor = new MemberAccessor<SclPostfixExpr, SclExpr1PostfixMatch.Builder>(static (SclExpr1PostfixMatch.Builder builder) => ref builder.postfixExpr)));
            }

            public SclCaseClauses CaseClauses
            {
                get { return caseClauses.Value; }
                set { caseClauses.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CaseClauses value can't be null."), this); }
            }

            public TBuilder GetCaseClausesBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclCaseClauses where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SclCaseClauses, TNode, TBuilder>(factory, ref caseClauses);
            }

            /// <summary>
            /// Shortcut for the generic overload, using SclCaseClauses.Factory to create the nested
            /// builder.
            /// </summary>
            public SclCaseClauses.Builder GetCaseClausesBuilder()
            {
                return GetCaseClausesBuilder<SclCaseClauses, SclCaseClauses.Builder>(SclCaseClauses.Factory);
            }

            public void SetCaseClausesBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclCaseClauses
            {
                caseClauses.SetBuilder(builder, this);
            }

            public MemberProxy<SclCaseClauses> GetCaseClausesSlot()
            {
                return CreateMemberProxy(this, caseClausesAccessor ?? (caseClausesAccessor = new MemberAccessor<SclCaseClauses, SclExpr1PostfixMatch.Builder>(static (SclExpr1PostfixMatch.Builder builder) => ref builder.caseClauses)));
            }

            protected override SclExpr1PostfixMatch BuildImpl()
            {
                // With an origin, the result is a copy. A pending CaseClauses child builder is
                // built first and takes precedence over the stored value.
                if (Origin is not null) return Origin.Copy(postfixExpr.GetValue(), (caseClauses.Builder?.Build() ?? this.caseClauses.Value), CopyTrackerToken);
                try
                {
                    // Without an origin, only PostfixExpr, CaseClauses and Comments go to the
                    // emitter; no keyword or brace tokens are passed.
                    return SclEmit.Instance.Expr1PostfixMatch(postfixExpr.GetValue(), (caseClauses.Builder?.Build() ?? this.caseClauses.Value), Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // A null child rejected during emission is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
