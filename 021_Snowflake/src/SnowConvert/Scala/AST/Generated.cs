/*
 * Defines two read-only syntax-tree nodes for a Scala function declaration. SclFunDcl holds a
 * required SclFunSig and an optional SclColonType, and SclFunSig holds a required SclIdent plus
 * optional type-parameter and parameter clauses. Each node exposes its children through numbered
 * slots, can be copied or rebuilt through SclEmit, and has an error-node factory, a serializer and
 * a mutable Builder. The internal validating constructors run MemberValidation, so a null required
 * child throws. The filler-parameter constructor, which deserialization uses, assigns fields
 * directly. Builders either copy an origin node with changed members or create a fresh node
 * through SclEmit.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Scala.AST
{
    public partial class SclFunDcl : SclCompound, ISclFunDefDcl
    {
        /// <summary>
        /// Required child; MemberValidation rejects null in the validating constructors.
        /// </summary>
        public readonly SclFunSig FunSig;
        /// <summary>
        /// Optional declared type; an empty Option means the declaration has no ": Type" part.
        /// </summary>
        public readonly Option<SclColonType> ColonType;
        /// <summary>
        /// Validates first, then chains to the filler constructor; the ternary exists only so
        /// validation runs inside the constructor initializer.
        /// </summary>
        internal SclFunDcl(SclFunSig funSig, Option<SclColonType> colonType)
            : this(
                    MemberValidation(funSig) ? funSig : null
                  , colonType
                  , 0)
        { }

        /// <summary>
        /// Returns true or throws, never false. The thrown ArgumentNullException names the FunSig
        /// member, not the constructor parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclFunSig funSig)
        {
            string errorParameterName =
                  funSig == null ? nameof(FunSig)
                : null;

            if (errorParameterName != null)
            {
                throw new ArgumentNullException(errorParameterName, "SclFunDcl must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int only makes this signature distinct from the public-facing overload. It
        /// assigns fields without validation and passes 0 to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclFunDcl(SclFunSig funSig, Option<SclColonType> colonType, int __filler)
            : base(0)
        {
            FunSig = funSig;
            ColonType = colonType;
        }

        [ExcludeFromCodeCoverage]
        internal SclFunDcl(SclFunSig funSig, Option<SclColonType> colonType, ref LocationInfo locationInfo)
            : this(
                  ref locationInfo
                , MemberValidation(funSig) ? funSig : null
                , colonType)
        { }

        /// <summary>
        /// Location-aware variant; passes isError false to the base because the node has real
        /// members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclFunDcl(ref LocationInfo locationInfo, SclFunSig funSig, Option<SclColonType> colonType)
            : base(ref locationInfo, false)
        {
            FunSig = funSig;
            ColonType = colonType;
        }

        /// <summary>
        /// Lets subclasses choose the error flag while leaving FunSig and ColonType unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclFunDcl(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SclFunDcl(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Creates an error node at a source location; the base receives isError true and the
        /// members stay default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclFunDcl(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SclFunDcl(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.FunDcl;

        /// <summary>
        /// Slot 0 is FunSig and slot 1 is ColonType. An optional child fills the slot through its
        /// Option. Any other index throws, so cases and SlotCount must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(FunSig);
                case 1: return ColonType.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        public const string NodeName = "FunDcl";
        /// <summary>
        /// Created lazily by the Factory property on first access and then reused.
        /// </summary>
        static Factory53 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SclFunDcl, Builder> Factory => factory ?? (factory = new Factory53());

        /// <summary>
        /// A null funSig keeps the current FunSig, so Copy cannot clear it. Leaving colonType at
        /// its default keeps the current ColonType, while passing an Option replaces it. The new
        /// node goes through SclEmit and is then linked to this one with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclFunDcl Copy(SclFunSig funSig = null, Option<SclColonType>? colonType = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclFunDcl copy = SclEmit.Instance.CreateFunDcl(funSig ?? FunSig, colonType.HasValue ? colonType.Value : ColonType);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node after the context has applied its replacements to each child, keeping
        /// the same child order as the slots.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateFunDcl(ctx.Apply<SclFunSig>(FunSig), ctx.Apply<SclColonType>(ColonType));
        }

        /// <summary>
        /// Supplies error nodes, for a location or for raw text, and builders preloaded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory53 : Factory<SclFunDcl, Builder>
        {
            protected override SclFunDcl CreateErrorNode(ref LocationInfo location)
            {
                return new SclFunDcl(ref location);
            }

            protected override SclFunDcl CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclFunDcl(text);
            }

            public override Builder CreateBuilder(SclFunDcl node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serializer can be discovered
        /// without an explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclFunDcl>
        {
            /// <summary>
            /// Fixed identifier returned by Key for this node type's serializer.
            /// </summary>
            const long uniqueKey = 637648181591211214;
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes FunSig and then ColonType; CreateObject reads them back in the same order, so
            /// the two lists must stay aligned.
            /// </summary>
            protected override void WriteChildren(SclFunDcl node, SerializerContext ctx)
            {
                ctx.Write(node.FunSig);
                node.ColonType.Serialize(ctx);
            }

            protected override SclFunDcl CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized node skips MemberValidation.
                return new SclFunDcl((SclFunSig)ctx.Read()
                        , Option<SclColonType>.Read(ctx)
                        , 0);
            }
        }

        /// <summary>
        /// Mutable staging area for an SclFunDcl. Each child is held as either a finished node or a
        /// nested builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclFunDcl>
        {
            private BaseBuilder.Member<SclFunSig> funSig;
            private BaseBuilder.Member<SclColonType> colonType;

            /// <summary>
            /// Copies the origin's children; ColonType is set only when present, so an absent
            /// optional child leaves the member unset.
            /// </summary>
            public Builder(SclFunDcl origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    funSig.Value = origin.FunSig;
                    if (origin.ColonType.HasValue)
                    {
                        colonType.Value = origin.ColonType.Value;
                    }
                }
            }

            public override int TypeId => SclConstants.FunDcl;

            public SclFunSig FunSig
            {
                get => funSig.Value;
                // Rejects null immediately, since FunSig is required.
                set => funSig.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FunSig value can't be null."), this);
            }

            /// <summary>
            /// Returns a nested builder for FunSig from the given factory, tied to this builder's
            /// funSig member.
            /// </summary>
            public TBuilder GetFunSigBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclFunSig
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclFunSig, TNode, TBuilder>(factory, ref funSig);
            }

            public void SetFunSigBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclFunSig
            {
                funSig.SetBuilder((IAstBuilder<SclFunSig>)builder, this);
            }

            /// <summary>
            /// Exposes the funSig member by reference so outside code can read or replace it
            /// through a proxy.
            /// </summary>
            public MemberProxy<SclFunSig> GetFunSigSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SclFunSig>(this, builder => ref builder.funSig);
            }

            public SclColonType ColonType
            {
                get => colonType.Value;
                // Accepts null, since ColonType is optional.
                set => colonType.SetValue(value, this);
            }

            public TBuilder GetColonTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclColonType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclColonType, TNode, TBuilder>(factory, ref colonType);
            }

            public void SetColonTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclColonType
            {
                colonType.SetBuilder((IAstBuilder<SclColonType>)builder, this);
            }

            public MemberProxy<SclColonType> GetColonTypeSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SclColonType>(this, builder => ref builder.colonType);
            }

            /// <summary>
            /// With an origin, builds through Copy, so unchanged members fall back to the origin's
            /// values. Otherwise it creates a fresh node. For ColonType, a nested builder's result
            /// takes priority over a directly set value.
            /// </summary>
            protected override SclFunDcl BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(
                          funSig.GetValue()
                        , (Option<SclColonType>)(((IBuilder<SclColonType>)colonType.Builder)?.Build() ?? colonType.Value)
                        , CopyTrackerToken);
                }

                // Without an origin, a missing required member surfaces as ArgumentNullException.
                // It is rethrown as the exception GetMissingMemberException returns.
                try
                {
                    return SclEmit.Instance.FunDcl(
                          funSig.GetValue()
                        , ((IBuilder<SclColonType>)colonType.Builder)?.Build() ?? colonType.Value);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }

    public partial class SclFunSig : SclCompound
    {
        /// <summary>
        /// Required identifier; MemberValidation rejects null.
        /// </summary>
        public readonly SclIdent Id;
        /// <summary>
        /// Optional type-parameter clause; SclFunSig.GetName appends its name to Id.Text.
        /// </summary>
        public readonly Option<SclFunTypeParamClause> FunTypeParamClause;
        /// <summary>
        /// Optional parameter clauses; when empty, the helpers report no parameter types and zero
        /// lists.
        /// </summary>
        public readonly Option<SclParamClauses> ParamClauses;
        /// <summary>
        /// Validates Id, then chains to the filler constructor.
        /// </summary>
        internal SclFunSig(SclIdent id, Option<SclFunTypeParamClause> funTypeParamClause, Option<SclParamClauses> paramClauses)
            : this(
                    MemberValidation(id) ? id : null
                  , funTypeParamClause
                  , paramClauses
                  , 0)
        { }

        /// <summary>
        /// Returns true or throws with the member name Id; the optional clauses are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclIdent id)
        {
            string errorParameterName =
                  id == null ? nameof(Id)
                : null;

            if (errorParameterName != null)
            {
                throw new ArgumentNullException(errorParameterName, "SclFunSig must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns all three children without validation; the int parameter only distinguishes this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclFunSig(SclIdent id, Option<SclFunTypeParamClause> funTypeParamClause, Option<SclParamClauses> paramClauses, int __filler)
            : base(0)
        {
            Id = id;
            FunTypeParamClause = funTypeParamClause;
            ParamClauses = paramClauses;
        }

        [ExcludeFromCodeCoverage]
        internal SclFunSig(SclIdent id, Option<SclFunTypeParamClause> funTypeParamClause, Option<SclParamClauses> paramClauses, ref LocationInfo locationInfo)
            : this(
                  ref locationInfo
                , MemberValidation(id) ? id : null
                , funTypeParamClause
                , paramClauses)
        { }

        /// <summary>
        /// Location-aware variant that marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclFunSig(ref LocationInfo locationInfo, SclIdent id, Option<SclFunTypeParamClause> funTypeParamClause, Option<SclParamClauses> paramClauses)
            : base(ref locationInfo, false)
        {
            Id = id;
            FunTypeParamClause = funTypeParamClause;
            ParamClauses = paramClauses;
        }

        [ExcludeFromCodeCoverage]
        protected SclFunSig(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SclFunSig(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node at a location: the base gets isError true and all members stay default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclFunSig(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SclFunSig(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.FunSig;

        /// <summary>
        /// Slots 0, 1 and 2 are Id, FunTypeParamClause and ParamClauses, matching SlotCount 3.
        /// Other indexes throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Id);
                case 1: return FunTypeParamClause.Fill(ref slot);
                case 2: return ParamClauses.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        public const string NodeName = "FunSig";
        static Factory54 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SclFunSig, Builder> Factory => factory ?? (factory = new Factory54());

        /// <summary>
        /// A null id keeps the current Id. An optional clause left at its default keeps the current
        /// clause, and a passed Option replaces it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclFunSig Copy(SclIdent id = null, Option<SclFunTypeParamClause>? funTypeParamClause = default, Option<SclParamClauses>? paramClauses = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclFunSig copy = SclEmit.Instance.CreateFunSig(
                  id ?? Id
                , funTypeParamClause.HasValue ? funTypeParamClause.Value : FunTypeParamClause
                , paramClauses.HasValue ? paramClauses.Value : ParamClauses);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the signature from the replaced children, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateFunSig(
                  ctx.Apply<SclIdent>(Id)
                , ctx.Apply<SclFunTypeParamClause>(FunTypeParamClause)
                , ctx.Apply<SclParamClauses>(ParamClauses));
        }

        [ExcludeFromCodeCoverage]
        private class Factory54 : Factory<SclFunSig, Builder>
        {
            protected override SclFunSig CreateErrorNode(ref LocationInfo location)
            {
                return new SclFunSig(ref location);
            }

            protected override SclFunSig CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclFunSig(text);
            }

            public override Builder CreateBuilder(SclFunSig node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF like the SclFunDcl serializer, with its own Key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclFunSig>
        {
            const long uniqueKey = 637643589718402312;
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order is Id, type-parameter clause, parameter clauses; CreateObject reads in
            /// that order.
            /// </summary>
            protected override void WriteChildren(SclFunSig node, SerializerContext ctx)
            {
                ctx.Write(node.Id);
                node.FunTypeParamClause.Serialize(ctx);
                node.ParamClauses.Serialize(ctx);
            }

            protected override SclFunSig CreateObject(SerializerContext ctx)
            {
                // Deserialization uses the filler constructor, so MemberValidation is not run
                // here.
                return new SclFunSig(
                          (SclIdent)ctx.Read()
                        , Option<SclFunTypeParamClause>.Read(ctx)
                        , Option<SclParamClauses>.Read(ctx)
                        , 0);
            }
        }

        /// <summary>
        /// Mutable staging area for an SclFunSig. Id is a plain field, while the optional clauses
        /// may hold a node or a nested builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclFunSig>
        {
            private SclIdent id;
            private BaseBuilder.Member<SclFunTypeParamClause> funTypeParamClause;
            private BaseBuilder.Member<SclParamClauses> paramClauses;

            /// <summary>
            /// Loads the origin's children, copying the optional clauses only when present.
            /// </summary>
            public Builder(SclFunSig origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    id = origin.Id;
                    if (origin.FunTypeParamClause.HasValue)
                    {
                        funTypeParamClause.Value = origin.FunTypeParamClause.Value;
                    }
                    if (origin.ParamClauses.HasValue)
                    {
                        paramClauses.Value = origin.ParamClauses.Value;
                    }
                }
            }

            public override int TypeId => SclConstants.FunSig;

            /// <summary>
            /// Null is rejected only when there is no origin, because BuildImpl then calls Copy,
            /// where a null id falls back to the origin's Id. Every successful set marks the
            /// builder modified.
            /// </summary>
            public SclIdent Id
            {
                get => id;
                set
                {
                    if (Origin is null && value is null)
                    {
                        throw new ArgumentNullException(nameof(value), "Id value can't be null.");
                    }
                    id = value;
                    SetModified();
                }
            }

            public SclFunTypeParamClause FunTypeParamClause
            {
                get => funTypeParamClause.Value;
                set => funTypeParamClause.SetValue(value, this);
            }

            public TBuilder GetFunTypeParamClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclFunTypeParamClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclFunTypeParamClause, TNode, TBuilder>(factory, ref funTypeParamClause);
            }

            /// <summary>
            /// Convenience overload that uses the clause type's own factory and builder type.
            /// </summary>
            public SclFunTypeParamClause.Builder GetFunTypeParamClauseBuilder()
            {
                return GetFunTypeParamClauseBuilder<SclFunTypeParamClause, SclFunTypeParamClause.Builder>(
                    SclFunTypeParamClause.Factory);
            }

            public void SetFunTypeParamClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclFunTypeParamClause
            {
                funTypeParamClause.SetBuilder((IAstBuilder<SclFunTypeParamClause>)builder, this);
            }

            /// <summary>
            /// Reference proxy over the funTypeParamClause member for external reads and
            /// replacement.
            /// </summary>
            public MemberProxy<SclFunTypeParamClause> GetFunTypeParamClauseSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SclFunTypeParamClause>(this, builder => ref builder.funTypeParamClause);
            }

            public SclParamClauses ParamClauses
            {
                get => paramClauses.Value;
                set => paramClauses.SetValue(value, this);
            }

            public TBuilder GetParamClausesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclParamClauses
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclParamClauses, TNode, TBuilder>(factory, ref paramClauses);
            }

            /// <summary>
            /// Same convenience as the type-parameter clause builder, using
            /// SclParamClauses.Factory.
            /// </summary>
            public SclParamClauses.Builder GetParamClausesBuilder()
            {
                return GetParamClausesBuilder<SclParamClauses, SclParamClauses.Builder>(
                    SclParamClauses.Factory);
            }

            public void SetParamClausesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclParamClauses
            {
                paramClauses.SetBuilder((IAstBuilder<SclParamClauses>)builder, this);
            }

            public MemberProxy<SclParamClauses> GetParamClausesSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SclParamClauses>(this, builder => ref builder.paramClauses);
            }

            /// <summary>
            /// With an origin, builds through Copy, so a null id keeps the origin's Id. For each
            /// optional clause, a nested builder's result wins over a directly set value.
            /// </summary>
            protected override SclFunSig BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(
                          id
                        , (Option<SclFunTypeParamClause>)(((IBuilder<SclFunTypeParamClause>)funTypeParamClause.Builder)?.Build() ?? funTypeParamClause.Value)
                        , (Option<SclParamClauses>)(((IBuilder<SclParamClauses>)paramClauses.Builder)?.Build() ?? paramClauses.Value)
                        , CopyTrackerToken);
                }

                // Without an origin, a null id surfaces as ArgumentNullException. It is turned
                // into the exception GetMissingMemberException returns.
                try
                {
                    return SclEmit.Instance.FunSig(
                          id
                        , ((IBuilder<SclFunTypeParamClause>)funTypeParamClause.Builder)?.Build() ?? funTypeParamClause.Value
                        , ((IBuilder<SclParamClauses>)paramClauses.Builder)?.Build() ?? paramClauses.Value);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
