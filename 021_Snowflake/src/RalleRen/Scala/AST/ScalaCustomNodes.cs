/*
 * Defines two Scala syntax-tree nodes: a single parenthesised parameter clause, and the full list
 * of such clauses with an optional implicit parameter list. Each node keeps its children in
 * readonly fields and shows them to the generic tree walker through numbered slots. A node can be
 * copied, rewritten through a replacer context, serialized, or rebuilt through a mutable Builder.
 * Public constructors check required members first and then pass to protected constructors that
 * only assign fields. SclParamClauses gathers parameter types from every clause plus the implicit
 * list, but its parameter count uses only the first clause and the implicit list.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclParamClause : SclCompound
    {
        /// <summary>
        /// Lpar and Rpar are required, and MemberValidation rejects null for either one. Params is
        /// an Option, so a clause with nothing between its parentheses holds no SclParams.
        /// </summary>
        public readonly SclPunctuator Lpar;
        public readonly Option<SclParams> Params;
        public readonly SclPunctuator Rpar;
        public const string NodeName = "ParamClause";
        /// <summary>
        /// Created on the first read of Factory and then shared by every instance.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key, which ties written data to this node type when it is read
        /// back.
        /// </summary>
        private const long uniqueKey = 637643010157688703L;

        /// <summary>
        /// Gets the param types.
        /// </summary>
        /// <returns>The list of parameters types.</returns>
        public string[] GetParamTypes()
        {
            // If Params.Value is null, the null-conditional falls through to an empty array, so
            // callers get an array and never null.
            return Params.Value?.GetParamTypes() ?? [];
        }

        /// <summary>
        /// Gets the count of parameters.
        /// </summary>
        /// <returns>The count of parameters.</returns>
        public int GetCount()
        {
            // HasValue is tested before Value is read, so a clause with no parameters counts as 0.
            return Params.HasValue ? Params.Value.GetCount() : 0;
        }

        /// <summary>
        /// Validation runs inside the this(...) argument list because no statement can run before
        /// constructor chaining. It either throws or returns true, so lpar passes through
        /// unchanged. The trailing 0 picks the overload that takes no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclParamClause(SclPunctuator lpar, Option<SclParams> @params, SclPunctuator rpar)
            : this(MemberValidation(lpar, rpar) ? lpar : null, @params, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclPunctuator lpar, SclPunctuator rpar)
        {
            // Only one missing member is reported. Lpar is tested before Rpar, so if both are null
            // the exception names Lpar. Params is not checked because it is optional.
            string missing = lpar is null ? "Lpar" : rpar is null ? "Rpar" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "SclParamClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// __filler only sets this signature apart from the internal three-member constructor, and
        /// its value is ignored. Fields are assigned without validation; Serializer.CreateObject
        /// uses this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclParamClause(SclPunctuator lpar, Option<SclParams> @params, SclPunctuator rpar, int __filler)
            : base(0)
        {
            Lpar = lpar;
            Params = @params;
            Rpar = rpar;
        }

        /// <summary>
        /// Applies the same null check as the other internal constructor but keeps the source
        /// location. LocationInfo is passed by ref.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclParamClause(SclPunctuator lpar, Option<SclParams> @params, SclPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, rpar) ? lpar : null, @params, rpar)
        {
        }

        /// <summary>
        /// Passing false to the base marks this node as a normal, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclParamClause(ref LocationInfo locationInfo, SclPunctuator lpar, Option<SclParams> @params, SclPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Lpar = lpar;
            Params = @params;
            Rpar = rpar;
        }

        /// <summary>
        /// Assigns no members, so Lpar, Params and Rpar keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclParamClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses this when parsing fails.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclParamClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passing true marks an error node whose members stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclParamClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclParamClause(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.ParamClause;

        /// <summary>
        /// Slot order is 0 Lpar, 1 Params, 2 Rpar. It matches SlotCount and the order used by the
        /// Serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Lpar);
                case 1:
                    // The Option fills the slot itself, so an empty Params can still occupy slot
                    // 1.
                    return Params.Fill(ref slot);
                case 2:
                    return slot.Fill(Rpar);
                default:
                    // Any index outside 0 to 2 throws.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<SclParamClause, Builder> Factory => factory ??= new NodeFactory();

        [ExcludeFromCodeCoverage]
        public SclParamClause Copy(Option<SclParams>? @params = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclParamClause copy = SclEmit.Instance.CreateParamClause(Lpar, @params.HasValue ? @params.Value : Params, Rpar);
            // Links the copy to this node, using the token source if one is given.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply, so a replacement anywhere under Lpar, Params or
            // Rpar produces a new clause from SclEmit.
            return SclEmit.Instance.CreateParamClause(ctx.Apply<SclPunctuator>(Lpar), ctx.Apply<SclParams>(Params), ctx.Apply<SclPunctuator>(Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SclParamClause, Builder>
        {
            protected override SclParamClause CreateErrorNode(ref LocationInfo location)
            {
                return new SclParamClause(ref location);
            }

            protected override SclParamClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclParamClause(text);
            }

            public override Builder CreateBuilder(SclParamClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets composition find this serializer as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclParamClause>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SclParamClause node, SerializerContext ctx)
            {
                // Children are written in slot order, and CreateObject must read them back in the
                // same order.
                ctx.Write<SclPunctuator>(node.Lpar);
                node.Params.Serialize(ctx);
                ctx.Write<SclPunctuator>(node.Rpar);
            }

            protected override SclParamClause CreateObject(SerializerContext ctx)
            {
                // Reads Lpar, Params and Rpar in write order and uses the non-validating
                // constructor with filler 0. A stream holding another node type makes the casts
                // throw.
                return new SclParamClause((SclPunctuator)ctx.Read(), Option<SclParams>.Read(ctx), (SclPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclParamClause>
        {
            /// <summary>
            /// Only Params is editable here. Lpar and Rpar come either from the origin through Copy
            /// or from SclEmit.ParamClause.
            /// </summary>
            private BaseBuilder.Member<SclParams> @params;

            public Builder(SclParamClause origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    // The member is seeded only when the origin has parameters; otherwise it stays
                    // empty.
                    if (origin.Params.HasValue)
                    {
                        @params.Value = origin.Params.Value;
                    }
                }
            }

            public override int TypeId => SclConstants.ParamClause;

            public SclParams Params
            {
                get => @params.Value;
                set => @params.SetValue(value, this);
            }

            public TBuilder GetParamsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclParams
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Creates or reuses a nested builder kept in the @params member, so later edits
                // through it are picked up by BuildImpl.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclParams, TNode, TBuilder>(factory, ref @params);
            }

            public SclParams.Builder GetParamsBuilder()
            {
                return GetParamsBuilder<SclParams, SclParams.Builder>(SclParams.Factory);
            }

            public void SetParamsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclParams
            {
                // The cast lets a builder for any SclParams subtype fill the member.
                @params.SetBuilder((IAstBuilder<SclParams>)builder, this);
            }

            public MemberProxy<SclParams> GetParamsSlot()
            {
                // The accessor returns a ref to the field, so the proxy reads and writes this
                // builder's member directly.
                return BaseBuilder.CreateMemberProxy<Builder, SclParams>(this, new BaseBuilder.MemberAccessor<SclParams, Builder>(builder => ref builder.@params));
            }

            protected override SclParamClause BuildImpl()
            {
                if (Origin is not null)
                {
                    // With an origin, Copy keeps the origin's punctuators and copy tracking. A
                    // pending nested builder takes precedence over the plain value, and the result
                    // is wrapped in an Option.
                    return Origin.Copy((Option<SclParams>)(@params.Builder?.Build() ?? @params.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, SclEmit.ParamClause builds the clause from the parameters
                    // and the collected Comments.
                    return SclEmit.Instance.ParamClause(@params.Builder?.Build() ?? @params.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null member during construction is rethrown in the form
                    // GetMissingMemberException produces.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    public class SclParamClauses : SclCompound
    {
        /// <summary>
        /// The sequence may be empty but must not be null.
        /// </summary>
        public readonly Sequence<SclParamClause> ParamClause;
        public readonly Option<SclImplicitParams> ImplicitParams;
        public const string NodeName = "ParamClauses";
        private static NodeFactory factory;
        private const long uniqueKey = 637643010157698701L;

        /// <summary>
        /// Gets the param types.
        /// </summary>
        /// <returns>The list of parameters types.</returns>
        public string[] GetParamTypes()
        {
            // Types come from each explicit clause in order, then from the implicit list. For (a:
            // Int)(b: String) with implicit (c: Ctx), the result holds three types in that order.
            return ParamClause
                .SelectMany(param => param.GetParamTypes())
                .Concat(ImplicitParams.Value?.GetParamTypes() ?? [])
                .ToArray();
        }

        /// <summary>
        /// Gets the param list count.
        /// </summary>
        /// <returns>The count of the parameters.</returns>
        public int GetParamListCount()
        {
            // Only the first clause is counted. For (a, b)(c) with implicit (d), the count is 2 +
            // 1 = 3, and c is left out.
            return (ParamClause.Count > 0
                ? ParamClause.ElementAt(0).GetCount()
                : 0) + (ImplicitParams.HasValue ? ImplicitParams.Value.GetCount() : 0);
        }

        [ExcludeFromCodeCoverage]
        internal SclParamClauses(Sequence<SclParamClause> paramClause, Option<SclImplicitParams> implicitParams)
            : this(MemberValidation(paramClause) ? paramClause : null, implicitParams, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SclParamClause> paramClause)
        {
            // Only ParamClause is checked; ImplicitParams is optional.
            string missing = paramClause is null ? "ParamClause" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "SclParamClauses must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SclParamClauses(Sequence<SclParamClause> paramClause, Option<SclImplicitParams> implicitParams, int __filler)
            : base(0)
        {
            ParamClause = paramClause;
            ImplicitParams = implicitParams;
        }

        [ExcludeFromCodeCoverage]
        internal SclParamClauses(Sequence<SclParamClause> paramClause, Option<SclImplicitParams> implicitParams, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(paramClause) ? paramClause : null, implicitParams)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclParamClauses(ref LocationInfo locationInfo, Sequence<SclParamClause> paramClause, Option<SclImplicitParams> implicitParams)
            : base(ref locationInfo, false)
        {
            ParamClause = paramClause;
            ImplicitParams = implicitParams;
        }

        [ExcludeFromCodeCoverage]
        protected SclParamClauses(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclParamClauses(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclParamClauses(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclParamClauses(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.ParamClauses;

        /// <summary>
        /// Slot 0 is ParamClause and slot 1 is ImplicitParams, matching SlotCount and the write
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return ParamClause.Fill(ref slot);
            }
            if (index == 1)
            {
                return ImplicitParams.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<SclParamClauses, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// Null paramClause keeps the current clauses. implicitParams follows the nullable-Option
        /// rule of SclParamClause.Copy: null keeps the current value, and any Option replaces it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclParamClauses Copy(Sequence<SclParamClause> paramClause = null, Option<SclImplicitParams>? implicitParams = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclParamClauses copy = SclEmit.Instance.CreateParamClauses(paramClause ?? ParamClause, implicitParams.HasValue ? implicitParams.Value : ImplicitParams);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both members go through the replacer, so a change inside any clause or the implicit
            // list produces a new node.
            return SclEmit.Instance.CreateParamClauses(ctx.Apply<SclParamClause>(ParamClause), ctx.Apply<SclImplicitParams>(ImplicitParams));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SclParamClauses, Builder>
        {
            protected override SclParamClauses CreateErrorNode(ref LocationInfo location)
            {
                return new SclParamClauses(ref location);
            }

            protected override SclParamClauses CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclParamClauses(text);
            }

            public override Builder CreateBuilder(SclParamClauses node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclParamClauses>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SclParamClauses node, SerializerContext ctx)
            {
                // Writes the sequence first, then the Option. CreateObject reads them in that
                // order.
                node.ParamClause.Serialize(ctx);
                node.ImplicitParams.Serialize(ctx);
            }

            protected override SclParamClauses CreateObject(SerializerContext ctx)
            {
                return new SclParamClauses(Sequence<SclParamClause>.Read(ctx), Option<SclImplicitParams>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclParamClauses>
        {
            /// <summary>
            /// The clause list is held two ways: a plain sequence and a sequence builder created on
            /// demand. BuildImpl prefers the builder when one exists.
            /// </summary>
            private Sequence<SclParamClause> paramClause;
            private SequenceBuilder<SclParamClause> paramClauseBuilder;
            private BaseBuilder.Member<SclImplicitParams> implicitParams;

            public Builder(SclParamClauses origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    paramClause = origin.ParamClause;
                    if (origin.ImplicitParams.HasValue)
                    {
                        implicitParams.Value = origin.ImplicitParams.Value;
                    }
                }
            }

            public override int TypeId => SclConstants.ParamClauses;

            /// <summary>
            /// Created from the current paramClause on first access, so edits through it start from
            /// the existing clauses.
            /// </summary>
            public SequenceBuilder<SclParamClause> ParamClauseBuilder =>
                paramClauseBuilder ??= CreateSequenceBuilder<SclParamClause>(paramClause);

            public Sequence<SclParamClause> ParamClause
            {
                get => paramClause;
                set
                {
                    // Clearing the builder stops earlier builder edits from overriding the newly
                    // assigned sequence. SetModified records the change.
                    paramClause = value;
                    SetModified();
                    paramClauseBuilder = null;
                }
            }

            public SclImplicitParams ImplicitParams
            {
                get => implicitParams.Value;
                set => implicitParams.SetValue(value, this);
            }

            public TBuilder GetImplicitParamsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclImplicitParams
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Creates or reuses the nested builder kept in implicitParams.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclImplicitParams, TNode, TBuilder>(factory, ref implicitParams);
            }

            public void SetImplicitParamsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclImplicitParams
            {
                implicitParams.SetBuilder((IAstBuilder<SclImplicitParams>)builder, this);
            }

            public MemberProxy<SclImplicitParams> GetImplicitParamsSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SclImplicitParams>(this, new BaseBuilder.MemberAccessor<SclImplicitParams, Builder>(builder => ref builder.implicitParams));
            }

            protected override SclParamClauses BuildImpl()
            {
                if (Origin is not null)
                {
                    // With an origin, the sequence builder wins over the stored sequence, and the
                    // implicit list is wrapped in an Option for Copy.
                    return Origin.Copy(paramClauseBuilder?.Build() ?? paramClause, (Option<SclImplicitParams>)(implicitParams.Builder?.Build() ?? implicitParams.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, SclEmit.ParamClauses builds from the chosen clause
                    // sequence and the implicit parameters.
                    return SclEmit.Instance.ParamClauses(paramClauseBuilder?.Build() ?? paramClause, implicitParams.Builder?.Build() ?? implicitParams.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // A null member during construction is rethrown in the form
                    // GetMissingMemberException produces.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
