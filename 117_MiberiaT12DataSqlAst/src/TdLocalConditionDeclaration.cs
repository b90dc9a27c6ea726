/*
 * Models one local condition declaration in a syntax tree: a required condition name, an optional
 * FOR keyword and an optional exception condition value, all held in readonly fields. The internal
 * constructors check the condition name and then chain to protected ones that store the members.
 * The error and text constructors leave the members unset. The three members are exposed as
 * ordered slots 0 to 2, and the nested serializer writes and reads them in that same order. Copy,
 * Replace and the nested Builder all create new nodes through TdEmit rather than changing an
 * existing one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Fragment: ((<condition_name>) (FOR <foo>),...)
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "I don't care")]
    public class TdLocalConditionDeclaration : SqlCompound, IT12DataAst, ISqlTopLevelStatement, ISqlDeclarationItem
    {
        /// <summary>
        /// Required member: the checking constructors and the Builder setter reject null, while the
        /// error-node constructors leave it null.
        /// </summary>
        public readonly ISqlExceptionActionHandler ConditionName;
        /// <summary>
        /// Copy and the Builder treat this option only as present or absent, turning it into a
        /// yes/no flag.
        /// </summary>
        public readonly Option<SqlKeyword> For;
        public readonly Option<SqlExceptionCondition> ForValue;

        #region NodeName

        public const string NodeName = "LocalConditionDeclaration";

        #endregion

        #region Constructors

        /// <summary>
        /// The ternary yields conditionName either way; its only effect is to run MemberValidation
        /// inside the constructor initializer, before any base constructor runs. The trailing 0
        /// selects the protected overload that has no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLocalConditionDeclaration
        (ISqlExceptionActionHandler conditionName
        , Option<SqlKeyword> @for
        , Option<SqlExceptionCondition> forValue
        )
            : this(MemberValidation(conditionName) ? conditionName : conditionName, @for
            , forValue, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation
        (ISqlExceptionActionHandler conditionName
        ) {
            // Only ConditionName is checked here; the two Option members are passed on unchecked.
            string nullMember = conditionName == null?"ConditionName":null;
            if (nullMember != null)
                throw new System.ArgumentNullException(nullMember, "TdLocalConditionDeclaration must not contain null members.");
            return true;
        }

        /// <summary>
        /// Builds a node with no location info through base(0); the unused filler argument keeps
        /// this signature apart from the checking internal overload. The serializer calls it
        /// directly, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLocalConditionDeclaration
        (ISqlExceptionActionHandler conditionName
        , Option<SqlKeyword> @for
        , Option<SqlExceptionCondition> forValue
        , int __filler)
            : base (0)
        {
            // Reading the static InitToken makes sure its initializer, which reads
            // TdLanguageServices.InitToken, has run before the node is set up.
            _ = InitToken;
            this.ConditionName = conditionName;
            this.For = @for;
            this.ForValue = forValue;
        }

        /// <summary>
        /// Located variant: it checks the condition name, then chains to the protected location
        /// constructor, which passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLocalConditionDeclaration
        (ISqlExceptionActionHandler conditionName
        , Option<SqlKeyword> @for
        , Option<SqlExceptionCondition> forValue
        , ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(conditionName) ? conditionName : conditionName, @for, forValue)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdLocalConditionDeclaration
        (ref LocationInfo locationInfo, ISqlExceptionActionHandler conditionName, Option<SqlKeyword> @for, Option<SqlExceptionCondition> forValue)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.ConditionName = conditionName;
            this.For = @for;
            this.ForValue = forValue;
        }

        /// <summary>
        /// The caller chooses the error flag; the members stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLocalConditionDeclaration(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this to make an error node from raw text; the members remain unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdLocalConditionDeclaration(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as the error flag, so this always yields an error node at the given
        /// location; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdLocalConditionDeclaration(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdLocalConditionDeclaration(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        #endregion

        #region Properties

        /// <summary>
        /// The same id is returned by Builder.TypeId, so nodes and builders report one type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.LocalConditionDeclaration; } }

        /// <summary>
        /// Maps a slot index to a member in declaration order: 0 is the condition name, 1 the FOR
        /// keyword and 2 the condition value, with each option filling the slot through its own
        /// Fill. Any other index throws, which keeps it in step with SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return slot.Fill(ConditionName);
            case 1: return For.Fill(ref slot);
            case 2: return ForValue.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        #endregion

        #region Factory

        /// <summary>
        /// Lets the shared factory machinery create error nodes and builders for this type through
        /// its non-public constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdLocalConditionDeclaration, TdLocalConditionDeclaration.Builder>
        {
            protected override TdLocalConditionDeclaration CreateErrorNode(ref LocationInfo location)
            {
                return new TdLocalConditionDeclaration(ref location);
            }
          
            protected override TdLocalConditionDeclaration CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdLocalConditionDeclaration(text);
            }

            public override TdLocalConditionDeclaration.Builder CreateBuilder(TdLocalConditionDeclaration node)
            {
                return new TdLocalConditionDeclaration.Builder(node);
            }
        }

        /// <summary>
        /// Created on first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdLocalConditionDeclaration, TdLocalConditionDeclaration.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion

        #region Serialization

        /// <summary>
        /// Exported as an ISerializerDelegate so a composition container can find it; Key returns
        /// the fixed uniqueKey that tags this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdLocalConditionDeclaration>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The order here is name, FOR option, value option, and CreateObject must read the
            /// members back in exactly this order.
            /// </summary>
            protected override void WriteChildren(TdLocalConditionDeclaration node, SerializerContext ctx)
            {
                ctx.Write(node.ConditionName);
                node.For.Serialize(ctx);
                node.ForValue.Serialize(ctx);
            }

            protected override TdLocalConditionDeclaration CreateObject(SerializerContext ctx)
            {
                // Reads the members in the order WriteChildren wrote them and uses the filler
                // constructor, so no location is restored and the name goes unchecked.
                return new TdLocalConditionDeclaration((ISqlExceptionActionHandler)ctx.Read(), 
                Option<SqlKeyword>.Read(ctx), Option<SqlExceptionCondition>.Read(ctx), 0);
            }
        }

        #endregion

        #region Copy Constructors

        [ExcludeFromCodeCoverage]
        public TdLocalConditionDeclaration Copy(
            ISqlExceptionActionHandler conditionName = null, 
            bool? @for = null, 
            Option<SqlExceptionCondition>? forValue = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateLocalConditionDeclaration(
                conditionName ?? this.ConditionName, 
                @for == null
                    ? this.For
                    : (@for.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.For : Option.Empty), 
                forValue ?? this.ForValue);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with each member passed through the replacer context, keeping the slot
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateLocalConditionDeclaration(
                ctx.Apply(this.ConditionName),
                ctx.Apply(this.For),
                ctx.Apply(this.ForValue));
        }
        #endregion

        #region Overrides

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }
        #endregion

        #region Builder

        /// <summary>
        /// Mutable counterpart of the node: members can be set directly or through child builders,
        /// and BuildImpl turns them into a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdLocalConditionDeclaration>
        {
            Member<ISqlExceptionActionHandler> conditionName;
            bool? @for;
            Member<SqlExceptionCondition> forValue;

            /// <summary>
            /// When seeded from a node, copies the name and value into members. The FOR flag
            /// becomes true only when the origin has the keyword; otherwise it stays null, which
            /// Copy reads as keeping the origin's empty For.
            /// </summary>
            public Builder(TdLocalConditionDeclaration origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.conditionName.Value = origin.ConditionName;
                    if (origin.For.HasValue)
                    {
                        this.@for = origin.For.HasValue ;
                    }
                    if (origin.ForValue.HasValue)
                    {
                        this.forValue.Value = origin.ForValue.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.LocalConditionDeclaration;
                }
            }

            public ISqlExceptionActionHandler ConditionName
            {
                get { return this.conditionName.Value; }
                // A null name is rejected here, at assignment, instead of at build time.
                set { this.conditionName.SetValue(value ?? throw new System.ArgumentNullException("value", "ConditionName value can't be null."), this); }
            }

            public TBuilder GetConditionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlExceptionActionHandler
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the conditionName member by reference so the base GetBuilder acts on this
                // builder's own field.
                return GetBuilder<ISqlExceptionActionHandler, TNode, TBuilder>(factory, ref conditionName);
            }

            public void SetConditionNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlExceptionActionHandler
            {
                this.conditionName.SetBuilder(builder, this);
            }

            public MemberProxy<ISqlExceptionActionHandler> GetConditionNameSlot()
            {
                // The ref-returning accessor lets the proxy read and write the builder's own
                // conditionName field rather than a copy of it.
                return CreateMemberProxy<Builder, ISqlExceptionActionHandler>(
                    this, (b) => ref b.conditionName);
            }

        
            /// <summary>
            /// Tri-state flag: null keeps whatever the origin had, true adds FOR and false removes
            /// it. Setting it marks the builder modified.
            /// </summary>
            public bool? For
            {
                get { return this.@for; }
                set { this.@for = value; this.SetModified(); }
            }
        
            public SqlExceptionCondition ForValue
            {
                get { return this.forValue.Value; }
                set { this.forValue.SetValue(value, this); }
            }

            public TBuilder GetForValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExceptionCondition
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlExceptionCondition, TNode, TBuilder>(factory, ref forValue);
            }

            public void SetForValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExceptionCondition
            {
                this.forValue.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExceptionCondition> GetForValueSlot()
            {
                return CreateMemberProxy<Builder, SqlExceptionCondition>(
                    this, (b) => ref b.forValue);
            }
        

            /// <summary>
            /// With an origin, the node is built through Copy, and a child builder for the value,
            /// when present, wins over the stored value. Without an origin, a new node is created
            /// with the builder's comments. An ArgumentNullException from a missing required member
            /// is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override TdLocalConditionDeclaration BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(
                        this.conditionName.GetValue(),
                        this.@for,
                        Option.New(((IBuilder<SqlExceptionCondition>)this.forValue.Builder)?.Build() ?? this.forValue.Value),
                        this.CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.LocalConditionDeclaration(
                        this.conditionName.GetValue(),
                        this.@for, ((IBuilder<SqlExceptionCondition>)this.forValue.Builder)?.Build() ?? this.forValue.Value,
                        Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Every constructor reads this to trigger the static setup described above.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const System.Int64 uniqueKey = 639276723623746893L;
        #endregion
    }
}
