/*
 * Represents an "as copy into" clause in the SQL syntax tree. It holds the keywords As, Copy, Into
 * and From, a target name, a stage identifier, an optional dot operator and an optional qualifier
 * name. The internal constructors run MemberValidation before any field is set, while the
 * protected constructors assign without checks and serve deserialization and error nodes. GetSlot,
 * WriteChildren, CreateObject and the constructor parameters all use the same member order. New
 * nodes come from SfEmit.Instance through Copy, Replace and the nested Builder, which edits only
 * the target, stage, dot and qualifier.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
 

    /// <summary>
    /// This class maps the SQL: as copy into
    /// </summary>
    public class SfDcmAsCopy : SfDcmClause
    {
        /// As
        public readonly SqlKeyword Aas;

        /// Copy
        public readonly SqlKeyword Copy_;

        /// Into
        public readonly SqlKeyword Into;

        /// Target
        public readonly SqlName Target;

        /// From
        public readonly SqlKeyword From;

        /// Stage
        public readonly SqlIdent Stage;

        /// Dot
        public readonly Option<SqlOperator> Dot;

        /// Qualifier
        public readonly Option<SqlName> Qualifier;

        public const string NodeName = "DcmAsCopy";

        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key, which tags serialized data written for this node type.
        /// </summary>
        private const long uniqueKey = 639300328274171012L;

        /// <summary>
        /// Validation runs inside the constructor-initializer argument list, so it happens before
        /// any field is assigned. The conditional always yields aas because MemberValidation either
        /// returns true or throws. The trailing 0 selects the protected unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmAsCopy(SqlKeyword aas, SqlKeyword copy_, SqlKeyword into, SqlName target, SqlKeyword from, SqlIdent stage, Option<SqlOperator> dot, Option<SqlName> qualifier)
            : this(MemberValidation(aas, copy_, into, target, from, stage) ? aas : null, copy_, into, target, from, stage, dot, qualifier, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword aas, SqlKeyword copy_, SqlKeyword into, SqlName target, SqlKeyword from, SqlIdent stage)
        {
            // Checks the members in declaration order and reports only the first null one. For
            // example, if both into and stage are null, the exception names "Into". The casts to
            // object force reference comparison, bypassing any overloaded == on these types. Dot
            // and Qualifier are not checked.
            string n = (object)aas == null ? "Aas"
                : (object)copy_ == null ? "Copy_"
                : (object)into == null ? "Into"
                : (object)target == null ? "Target"
                : (object)from == null ? "From"
                : (object)stage == null ? "Stage"
                : null;
            if (n != null)
            {
                throw new ArgumentNullException(n, "SfDcmAsCopy must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The __filler parameter only separates this unchecked overload from the validating
        /// internal one with the same members. The Serializer reaches it directly, so deserialized
        /// nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmAsCopy(SqlKeyword aas, SqlKeyword copy_, SqlKeyword into, SqlName target, SqlKeyword from, SqlIdent stage, Option<SqlOperator> dot, Option<SqlName> qualifier, int __filler)
            : base(0)
        {
            Aas = aas;
            Copy_ = copy_;
            Into = into;
            Target = target;
            From = from;
            Stage = stage;
            Dot = dot;
            Qualifier = qualifier;
        }

        /// <summary>
        /// Same validation as the location-free constructor, but the checked values flow into the
        /// location-aware protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmAsCopy(SqlKeyword aas, SqlKeyword copy_, SqlKeyword into, SqlName target, SqlKeyword from, SqlIdent stage, Option<SqlOperator> dot, Option<SqlName> qualifier, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(aas, copy_, into, target, from, stage) ? aas : null, copy_, into, target, from, stage, dot, qualifier)
        {
        }

        /// <summary>
        /// Passes false as isError, marking a well-formed node at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmAsCopy(ref LocationInfo locationInfo, SqlKeyword aas, SqlKeyword copy_, SqlKeyword into, SqlName target, SqlKeyword from, SqlIdent stage, Option<SqlOperator> dot, Option<SqlName> qualifier)
            : base(ref locationInfo, false)
        {
            Aas = aas;
            Copy_ = copy_;
            Into = into;
            Target = target;
            From = from;
            Stage = stage;
            Dot = dot;
            Qualifier = qualifier;
        }

        [ExcludeFromCodeCoverage]
        protected SfDcmAsCopy(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, with none of the readonly members assigned, so they stay
        /// null or default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDcmAsCopy(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, with true as isError and all members left unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDcmAsCopy(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfDcmAsCopy(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SfConstants.DcmAsCopy; }
        }

        /// <summary>
        /// Exposes the children by index in declaration order. Target is filled as an ICompound
        /// while the keywords and Stage are filled as atoms. The two optional members fill the slot
        /// through their own Fill method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Aas);
                case 1:
                    return slot.Fill((Atom)Copy_);
                case 2:
                    return slot.Fill((Atom)Into);
                case 3:
                    return slot.Fill((ICompound)Target);
                case 4:
                    return slot.Fill((Atom)From);
                case 5:
                    return slot.Fill((Atom)Stage);
                case 6:
                    return Dot.Fill(ref slot);
                case 7:
                    return Qualifier.Fill(ref slot);
                // Any index outside 0 to 7 throws, so SlotCount must stay in step with the cases
                // above.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 8; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SfDcmAsCopy, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument keeps the current value, and the four keywords are always reused. For
        /// dot, null keeps the existing Dot, true puts in a new Dot operator, and false clears it
        /// to Option.Empty. For qualifier, null keeps Qualifier, while passing an empty Option
        /// clears it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDcmAsCopy Copy(SqlName target = null, SqlIdent stage = null, bool? dot = null, Option<SqlName>? qualifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SfDcmAsCopy n = SfEmit.Instance.CreateDcmAsCopy(
                Aas,
                Copy_,
                Into,
                target ?? Target,
                From,
                stage ?? Stage,
                dot.HasValue ? (dot.Value ? (Option<SqlOperator>)(SqlOperator)global::Miberia.AnsiSql.AST.Operator.Dot : Option.Empty) : Dot,
                qualifier ?? Qualifier);
            TrackCopy(n, trackerTokenSource);
            return n;
        }

        /// <summary>
        /// Unlike Copy, this passes every child through the replacer context, keywords included,
        /// before emitting the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateDcmAsCopy(
                ctx.Apply<SqlKeyword>(Aas),
                ctx.Apply<SqlKeyword>(Copy_),
                ctx.Apply<SqlKeyword>(Into),
                ctx.Apply<SqlName>(Target),
                ctx.Apply<SqlKeyword>(From),
                ctx.Apply<SqlIdent>(Stage),
                ctx.Apply<SqlOperator>(Dot),
                ctx.Apply<SqlName>(Qualifier));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfDcmAsCopy, Builder>
        {
            /// <summary>
            /// Error nodes made by the factory use the constructors that leave all members
            /// unassigned.
            /// </summary>
            protected override SfDcmAsCopy CreateErrorNode(ref LocationInfo location)
            {
                return new SfDcmAsCopy(ref location);
            }

            protected override SfDcmAsCopy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDcmAsCopy(text);
            }

            public override Builder CreateBuilder(SfDcmAsCopy node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfDcmAsCopy>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject, or a round trip would put
            /// values into the wrong members.
            /// </summary>
            protected override void WriteChildren(SfDcmAsCopy node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Aas);
                ctx.Write<SqlKeyword>(node.Copy_);
                ctx.Write<SqlKeyword>(node.Into);
                ctx.Write<SqlName>(node.Target);
                ctx.Write<SqlKeyword>(node.From);
                ctx.Write<SqlIdent>(node.Stage);
                node.Dot.Serialize(ctx);
                node.Qualifier.Serialize(ctx);
            }

            /// <summary>
            /// Each Read is cast to the type written at the same position. The final 0 selects the
            /// unchecked constructor.
            /// </summary>
            protected override SfDcmAsCopy CreateObject(SerializerContext ctx)
            {
                return new SfDcmAsCopy(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlIdent)ctx.Read(),
                    Option<SqlOperator>.Read(ctx),
                    Option<SqlName>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// Only Target, Stage, Dot and Qualifier can be edited. The keywords come from the origin
        /// when copying, or from SfEmit when building a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDcmAsCopy>
        {
            /// <summary>
            /// The Member wrappers can hold either a value or a child builder, while stage is
            /// stored directly. A null dot means the dot is unset.
            /// </summary>
            private BaseBuilder.Member<SqlName> target;
            private SqlIdent stage;
            private bool? dot;
            private BaseBuilder.Member<SqlName> qualifier;

            public Builder(SfDcmAsCopy origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    target.Value = origin.Target;
                    stage = origin.Stage;
                    // dot is set only when the origin has a Dot, and then it is always true.
                    // Otherwise it stays null, which Copy reads as keeping the existing value.
                    if (origin.Dot.HasValue)
                    {
                        dot = origin.Dot.HasValue;
                    }
                    if (origin.Qualifier.HasValue)
                    {
                        qualifier.Value = origin.Qualifier.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return SfConstants.DcmAsCopy; }
            }

            public SqlName Target
            {
                get { return target.Value; }
                // Target is required, so null is rejected here instead of at build time.
                set { target.SetValue(value ?? throw new ArgumentNullException("value", "Target value can't be null."), this); }
            }

            public TBuilder GetTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref target);
            }

            public void SetTargetBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                target.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetTargetSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, new BaseBuilder.MemberAccessor<SqlName, Builder>(builder => ref builder.target));
            }

            public SqlIdent Stage
            {
                get { return stage; }
                set
                {
                    // A null stage is rejected only when there is no origin. With an origin, null
                    // is allowed because Copy then falls back to the origin's Stage.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Stage value can't be null.");
                    }
                    stage = value;
                    SetModified();
                }
            }

            public bool? Dot
            {
                get { return dot; }
                set
                {
                    // Any value is accepted here. See Copy for how null, true and false are read
                    // when building from an origin.
                    dot = value;
                    SetModified();
                }
            }

            public SqlName Qualifier
            {
                get { return qualifier.Value; }
                // Null is allowed here, since the qualifier is optional.
                set { qualifier.SetValue(value, this); }
            }

            public TBuilder GetQualifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref qualifier);
            }

            public void SetQualifierBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                qualifier.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetQualifierSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, new BaseBuilder.MemberAccessor<SqlName, Builder>(builder => ref builder.qualifier));
            }

            /// <summary>
            /// When there is an origin, the node is built through Copy. A pending qualifier builder
            /// is built first, otherwise the stored value is used. The qualifier is always wrapped
            /// in an Option, so Copy takes it instead of falling back to the origin's Qualifier.
            /// </summary>
            protected override SfDcmAsCopy BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(target.GetValue(), stage, dot, Option.New<SqlName>(((IBuilder<SqlName>)qualifier.Builder)?.Build() ?? qualifier.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a new node is emitted along with the builder's Comments.
                    // Any ArgumentNullException is rethrown through GetMissingMemberException.
                    return SfEmit.Instance.DcmAsCopy(target.GetValue(), stage, dot, ((IBuilder<SqlName>)qualifier.Builder)?.Build() ?? qualifier.Value, Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
