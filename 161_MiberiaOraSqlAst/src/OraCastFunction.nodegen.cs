// Auto-generated file
namespace Miberia.Ora.Sql.Ast
{
#pragma warning disable

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Miberia.Ora.Sql.Ast;
    using Zenletia.Common;

    /// <summary>
    /// Represents a <see cref="OraCastFunction"/>.
    /// </summary>
    ///<remarks>To create new instances of this type, use the <see cref="Factory"/>.</remarks>
    public class OraCastFunction : SqlCastSpecification, IOraAst
    {
        /// <summary>
        /// Indexes the DefaultClause child member.
        /// </summary>
        [Compound.After("Target")]
        public readonly Option<OraToFunctionDefault> DefaultClause;
        /// <summary>
        /// Indexes the FmtClause child member.
        /// </summary>
        public readonly Option<OraToFunctionFormatNLSParam> FmtClause;
        /// <summary>
        /// Name for CastFunction nodes.
        /// </summary>
        public new const String NodeName = "CastFunction";
        private static readonly Nil InitToken;

        // flyweight factory
        static NodeFactory factory;

        static OraCastFunction()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        #region Constructors

        /// <summary>
        /// Construction path without location info. It checks the six required tokens, then chains
        /// to the constructor marked by the extra int. MemberValidation either returns true or
        /// throws, so the ternary always forwards cast unchanged and its null branch is never
        /// taken. The two optional clauses are not checked, because an Option may legitimately be
        /// empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCastFunction(SqlKeyword cast, SqlPunctuator lpar, SqlCastOperand castOperand, SqlKeyword aas, SqlCastTarget target, Option<OraToFunctionDefault> defaultClause, Option<OraToFunctionFormatNLSParam> fmtClause, SqlPunctuator rpar)
            : this(MemberValidation(cast, lpar, castOperand, aas, target, rpar) ? cast : null, lpar, castOperand, aas, target, defaultClause, fmtClause, rpar, 0) { }

        /// <summary>
        /// Checks the required members in a fixed order and reports only the first null one.
        /// Example: with lpar and target both null, missing becomes "Lpar", so
        /// ArgumentNullException.ParamName is "Lpar" and target is never named.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword cast, SqlPunctuator lpar, SqlCastOperand castOperand, SqlKeyword aas, SqlCastTarget target, SqlPunctuator rpar)
        {
            var missing =
                cast == null ? "Cast" :
                lpar == null ? "Lpar" :
                castOperand == null ? "CastOperand" :
                aas == null ? "Aas" :
                target == null ? "Target" :
                rpar == null ? "Rpar" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "OraCastFunction must not contain null members.");
            }
            return true;
        }

        // factory
        [ExcludeFromCodeCoverage]
        protected OraCastFunction(SqlKeyword cast, SqlPunctuator lpar, SqlCastOperand castOperand, SqlKeyword aas, SqlCastTarget target, Option<OraToFunctionDefault> defaultClause, Option<OraToFunctionFormatNLSParam> fmtClause, SqlPunctuator rpar, int __filler)
            : base(cast, lpar, castOperand, aas, target, rpar, 0)
        {
            _ = InitToken;
            // Only the two Oracle-specific clauses are stored on this class; the six standard cast
            // members go to the SqlCastSpecification base through the constructor chain.
            DefaultClause = defaultClause;
            FmtClause = fmtClause;
        }

        /// <summary>
        /// Does the same null checks as the unlocated overload, but passes locationInfo by ref to
        /// the base so the node carries its source position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCastFunction(SqlKeyword cast, SqlPunctuator lpar, SqlCastOperand castOperand, SqlKeyword aas, SqlCastTarget target, Option<OraToFunctionDefault> defaultClause, Option<OraToFunctionFormatNLSParam> fmtClause, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(cast, lpar, castOperand, aas, target, rpar) ? cast : null, lpar, castOperand, aas, target, defaultClause, fmtClause, rpar) { }

        // factory
        [ExcludeFromCodeCoverage]
        protected OraCastFunction(ref LocationInfo locationInfo, 
            SqlKeyword cast, SqlPunctuator lpar, SqlCastOperand castOperand, SqlKeyword aas, SqlCastTarget target, Option<OraToFunctionDefault> defaultClause, Option<OraToFunctionFormatNLSParam> fmtClause, SqlPunctuator rpar)
            : base(ref locationInfo, cast, lpar, castOperand, aas, target, rpar)
        {
            _ = InitToken;
            DefaultClause = defaultClause;
            FmtClause = fmtClause;
        }

        // factory error constructors
        [ExcludeFromCodeCoverage]
        protected OraCastFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            // In error nodes no child is assigned, so DefaultClause and FmtClause keep their
            // default Option values.
            _ = InitToken;
        }
        /// <summary>
        /// Builds an error node from raw text atoms;
        /// NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;) reaches the node through this
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCastFunction(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Location-only error node: it always passes true as the error flag to the base.
        /// NodeFactory.CreateErrorNode(ref LocationInfo) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCastFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected OraCastFunction(PlainAtom node) : base(node) 
        {
            _ = InitToken;
        }
        #endregion

        /// <summary>
        /// Type tag for this node. Builder.TypeId returns the same OraConstants value, so the two
        /// must stay in step.
        /// </summary>
        protected override int AstType
        {
            [ExcludeFromCodeCoverage]
            get { return (int)OraConstants.CastFunction; }
        }

        /// <summary>
        /// Maps child positions to members in source order: 0 cast keyword, 1 left paren, 2
        /// operand, 3 as keyword, 4 target, 5 default clause, 6 format clause, 7 right paren.
        /// Indexes 5 and 6 are always handled, whether or not the clause is present, because the
        /// Option fills the slot itself. Any index outside 0 to 7 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
    		switch(index)
            {
                case 0: return slot.Fill(Cast);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(CastOperand);
                case 3: return slot.Fill(Aas);
                case 4: return slot.Fill(Target);
                case 5: return DefaultClause.Fill(ref slot);
                case 6: return FmtClause.Fill(ref slot);
                case 7: return slot.Fill(Rpar);
            }

            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot. Adding a child member means updating both,
        /// together with Copy, Replace, the serializer and the builder.
        /// </summary>
        protected override int SlotCount
        {
    		[ExcludeFromCodeCoverage]
    		get { return 8; }
    	}

        /// <summary>
        /// Gets a reusable flyweight non-terminal factory for <see cref="OraCastFunction"/> nodes.
        /// </summary>
        ///<remarks>Use this to create new instances of <see cref="OraCastFunction"/>.</remarks>
        public static new Factory<OraCastFunction, OraCastFunction.Builder> Factory 
        { 
            // Creates the NodeFactory on first access and returns the cached instance after that.
            [ExcludeFromCodeCoverage]
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Provides default factory behaviours for <see cref="OraCastFunction"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private new class NodeFactory : Factory<OraCastFunction, OraCastFunction.Builder>
        {
            protected override OraCastFunction CreateErrorNode(ref LocationInfo location)
            {
                return new OraCastFunction(ref location);
            }

            protected override OraCastFunction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCastFunction(text);
            }

            /// <summary>
            /// Builders made here start from the given node, copying its operand, its target and
            /// any clauses it has.
            /// </summary>
            public override OraCastFunction.Builder CreateBuilder(OraCastFunction node)
            {
                return new OraCastFunction.Builder(node);
            }
        }

        #region Polymorphic node support

        #region Clone member

        /// <summary>
        /// Copies this instance, with optional child subsitutions.
        /// </summary>
        ///<remarks>.ctor exposed for compatibility with Polymorphic rewrites -
        ///there are cases where polymorphic node reuse is not allowed.</remarks>
        [ExcludeFromCodeCoverage]
        public OraCastFunction Copy(
            SqlCastOperand castOperand = null, 
            SqlCastTarget target = null, 
            Option<OraToFunctionDefault>? defaultClause = null, 
            Option<OraToFunctionFormatNLSParam>? fmtClause = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps this node's current child. For the two Option? parameters,
            // null keeps the existing clause, while a non-null empty Option replaces it. Cast,
            // Lpar, Aas and Rpar always come from this node. Example: Copy(target: t) keeps the
            // operand and both clauses and swaps only the target.
            var result = OraEmit.Instance.CreateCastFunction(
                Cast, 
                Lpar, 
                castOperand ?? CastOperand, 
                Aas, 
                target ?? Target,
                defaultClause ?? DefaultClause,
                fmtClause ?? FmtClause,
                Rpar);
            // Links the new node to this one through the optional tracker token source before
            // returning it.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion

        /// <summary>
        /// Called on replacement iteration.
        /// </summary>
        ///<remarks>Return <c>null</c> to not do any replacements.</remarks>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateCastFunction(
            ctx.Apply(Cast), 
            ctx.Apply(Lpar), 
            ctx.Apply(CastOperand), 
            ctx.Apply(Aas), 
            ctx.Apply(Target),
            ctx.Apply(DefaultClause),
            ctx.Apply(FmtClause),
            ctx.Apply(Rpar));
        #endregion

        /// <summary>
        /// Overrides the base so this node reports OraLanguageServices.Instance as its language
        /// services.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        /// <summary>
        /// Serializer.Key returns this value. The new modifier hides the base class member of the
        /// same name, so this node type serializes under its own key.
        /// </summary>
        private new const long uniqueKey = 639276723779798861L;

        #region Serialization

        /// <summary>
        /// The Export attribute publishes this class as an ISerializerDelegate, so MEF composition
        /// can find it without a direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCastFunction>
        {
            public override long Key { [ExcludeFromCodeCoverage] get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject exactly: five required
            /// members, then the two Options, then Rpar. Reordering either side makes the reads
            /// pick up the wrong children.
            /// </summary>
            protected override void WriteChildren(OraCastFunction node, SerializerContext ctx)
            {
                ctx.Write(node.Cast);
                ctx.Write(node.Lpar);
                ctx.Write(node.CastOperand);
                ctx.Write(node.Aas);
                ctx.Write(node.Target);
                node.DefaultClause.Serialize(ctx);
                node.FmtClause.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Reads the children back in the order WriteChildren wrote them. It uses the
            /// constructor marked by the int 0, so MemberValidation does not run on deserialized
            /// children.
            /// </summary>
            protected override OraCastFunction CreateObject(SerializerContext ctx)
            {
                return new OraCastFunction(
                    (SqlKeyword)ctx.Read(), 
                    (SqlPunctuator)ctx.Read(), 
                    (SqlCastOperand)ctx.Read(), 
                    (SqlKeyword)ctx.Read(), 
                    (SqlCastTarget)ctx.Read(), 
                    Option<OraToFunctionDefault>.Read(ctx), 
                    Option<OraToFunctionFormatNLSParam>.Read(ctx), 
                    (SqlPunctuator)ctx.Read(), 
                    0 );
            }
        }

        #endregion

        /// <summary>
        /// A builder for <see cref="OraCastFunction"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCastFunction>
        {
            /// <summary>
            /// The builder holds only the operand, the target and the two clauses. The keyword and
            /// punctuation tokens are not builder members at all.
            /// </summary>
            private Member<SqlCastOperand> castOperand;
            private Member<SqlCastTarget> target;
            private Member<OraToFunctionDefault> defaultClause;
            private Member<OraToFunctionFormatNLSParam> fmtClause;
            public Builder(OraCastFunction origin = null)
                : base(origin)
            {
                // Copies the origin's children. An optional clause is copied only when HasValue is
                // true, so an absent clause leaves its member unset.
                if (origin != null) { castOperand.Value = origin.CastOperand; target.Value = origin.Target; if(origin.DefaultClause.HasValue) { defaultClause.Value = origin.DefaultClause.Value; } if(origin.FmtClause.HasValue) { fmtClause.Value = origin.FmtClause.Value; } }
            }

            public override int TypeId { get { return (int)OraConstants.CastFunction; } }

            public SqlCastOperand CastOperand
            {
                get { return castOperand.Value; }
                // The throw expression rejects null, so an unset operand can only come from never
                // assigning one.
                set { castOperand.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CastOperand value can't be null."), this); }
            }

            public TBuilder GetCastOperandBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCastOperand
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref castOperand);
            }

            /// <summary>
            /// Shortcut that uses SqlCastOperand.Factory as the builder factory; Target has no such
            /// parameterless shortcut.
            /// </summary>
            public SqlCastOperand.Builder GetCastOperandBuilder() => GetCastOperandBuilder(SqlCastOperand.Factory);

            public void SetCastOperandBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCastOperand => castOperand.SetBuilder(builder, this);

            /// <summary>
            /// Returns a proxy bound by ref to this builder's castOperand field through a static
            /// lambda, so reads and writes through the proxy act on that member directly.
            /// </summary>
            public MemberProxy<SqlCastOperand> GetCastOperandSlot() => CreateMemberProxy(this, static builder =>ref builder.castOperand);

            public SqlCastTarget Target
            {
                get { return target.Value; }
                set { target.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Target value can't be null."), this); }
            }

            public TBuilder GetTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCastTarget
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref target);
            }

            public void SetTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCastTarget => target.SetBuilder(builder, this);

            public MemberProxy<SqlCastTarget> GetTargetSlot() => CreateMemberProxy(this, static builder =>ref builder.target);

            public OraToFunctionDefault DefaultClause
            {
                get { return defaultClause.Value; }
                // Unlike CastOperand and Target, this setter passes null straight to SetValue
                // without a check.
                set { defaultClause.SetValue(value, this); }
            }

            public TBuilder GetDefaultClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraToFunctionDefault
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref defaultClause);
            }

            public void SetDefaultClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraToFunctionDefault => defaultClause.SetBuilder(builder, this);

            public MemberProxy<OraToFunctionDefault> GetDefaultClauseSlot() => CreateMemberProxy(this, static builder =>ref builder.defaultClause);

            public OraToFunctionFormatNLSParam FmtClause
            {
                get { return fmtClause.Value; }
                set { fmtClause.SetValue(value, this); }
            }

            public TBuilder GetFmtClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraToFunctionFormatNLSParam
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref fmtClause);
            }

            public void SetFmtClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraToFunctionFormatNLSParam => fmtClause.SetBuilder(builder, this);

            public MemberProxy<OraToFunctionFormatNLSParam> GetFmtClauseSlot() => CreateMemberProxy(this, static builder =>ref builder.fmtClause);

            protected override OraCastFunction BuildImpl()
            {
                // With an origin, the node is rebuilt by copying it. For each clause, the Build
                // result of an attached nested builder wins over the stored Value, and the winner
                // is wrapped with Option.New before it reaches Copy. The operand and target come
                // from GetValue.
                if (Origin != null) return Origin.Copy(castOperand.GetValue(), target.GetValue(), Option.New(((IBuilder<OraToFunctionDefault>)defaultClause.Builder)?.Build() ?? defaultClause.Value), Option.New(((IBuilder<OraToFunctionFormatNLSParam>)fmtClause.Builder)?.Build() ?? fmtClause.Value), CopyTrackerToken);

				try
				{
					// Without an origin, OraEmit creates a fresh node from the builder values plus
					// the collected Comments. An ArgumentNullException caused by a missing
					// required member is rethrown as the builder's missing-member exception.
					return OraEmit.Instance.CastFunction(castOperand.GetValue(), target.GetValue(), ((IBuilder<OraToFunctionDefault>)defaultClause.Builder)?.Build() ?? defaultClause.Value, ((IBuilder<OraToFunctionFormatNLSParam>)fmtClause.Builder)?.Build() ?? fmtClause.Value, Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
            }
        }
    }
}
