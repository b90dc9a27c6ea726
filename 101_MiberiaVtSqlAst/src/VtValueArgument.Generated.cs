/*
 * Models a named argument node made of a Name, a ColonAssign operator and a Value expression. It
 * derives from SqlArgumentBase and reports RelationalAndTypeTesting precedence. The internal
 * constructors reject null members and then delegate to protected constructors that store them;
 * the other constructors build error nodes from a location or from text. Slots, serialization and
 * Replace all use the order Name, ColonAssign, Value. The Builder exposes editable Name and Value
 * members but none for ColonAssign, which reaches a new node only when an origin is copied or when
 * VtEmit supplies it.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Vt.Sql.Ast
{
    public class VtValueArgument : Miberia.AnsiSql.AST.SqlArgumentBase
    {
        /// <summary>
        /// Validates the three members, then chains to the filler overload that stores them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtValueArgument(Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlOperator colonAssign, Miberia.AnsiSql.AST.SqlExpr value)
            : this(MemberValidation(name, colonAssign, value) ? name : null, colonAssign, value, 0)
        { }

        /// <summary>
        /// Reports the first null member in the order Name, ColonAssign, Value as the exception's
        /// parameter name. The local is called name_ because the parameter name is already taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlOperator colonAssign, Miberia.AnsiSql.AST.SqlExpr value)
        {
            string name_;
            name_ = name is null ? "Name"
                 : colonAssign is null ? "ColonAssign"
                 : value is null ? "Value"
                 : null;
            if (name_ is not null)
            {
                throw new ArgumentNullException(name_, "VtValueArgument must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The __filler argument only separates this overload from the validating one with the same
        /// node parameters. This overload stores its input without checks, and the Serializer
        /// relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtValueArgument(Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlOperator colonAssign, Miberia.AnsiSql.AST.SqlExpr value, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Name = name;
            this.ColonAssign = colonAssign;
            this.Value = value;
        }

        public const string NodeName = "ValueArgument";
        public readonly Miberia.AnsiSql.AST.SqlName Name;
        public readonly Miberia.AnsiSql.AST.SqlOperator ColonAssign;
        public readonly Miberia.AnsiSql.AST.SqlExpr Value;

        /// <summary>
        /// Every constructor reads this field, and the static constructor assigns it from
        /// VtLanguageServices.InitToken.
        /// </summary>
        private static readonly Nil InitToken;

        protected override Miberia.AnsiSql.AST.Precedence Precedence => Miberia.AnsiSql.AST.Precedence.RelationalAndTypeTesting;

        [ExcludeFromCodeCoverage]
        internal VtValueArgument(Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlOperator colonAssign, Miberia.AnsiSql.AST.SqlExpr value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name, colonAssign, value) ? name : null, colonAssign, value)
        { }

        /// <summary>
        /// Passes false as isError, so the base treats this as a real node that carries a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtValueArgument(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlOperator colonAssign, Miberia.AnsiSql.AST.SqlExpr value)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Name = name;
            this.ColonAssign = colonAssign;
            this.Value = value;
        }

        /// <summary>
        /// The isError flag is forwarded unchanged to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtValueArgument(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Creates an error node from raw text, so all three members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtValueArgument(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Creates an error node from a location alone by passing true as isError, so Name,
        /// ColonAssign and Value all stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtValueArgument(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtValueArgument(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return VtConstants.ValueArgument;
            }
        }

        /// <summary>
        /// Indexes 0, 1 and 2 map to Name, ColonAssign and Value, and any other index throws
        /// ArgumentException. This range must stay equal to SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Name);
                case 1:
                    return slot.Fill(ColonAssign);
                case 2:
                    return slot.Fill(Value);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// The NodeFactory is created on first access and then reused from the static factory
        /// field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<VtValueArgument, VtValueArgument.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument means "keep the current member", so Copy(value: e) keeps this node's
        /// Name and ColonAssign and replaces only Value. Because of the ?? operator, a member
        /// cannot be cleared this way. ColonAssign is always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtValueArgument Copy(Miberia.AnsiSql.AST.SqlName name = null, Miberia.AnsiSql.AST.SqlExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = VtEmit.Instance.CreateValueArgument(name ?? this.Name, this.ColonAssign, value ?? this.Value);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Passes each member through ctx.Apply so that the replacer can substitute any of them
        /// before VtEmit creates the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return VtEmit.Instance.CreateValueArgument(ctx.Apply(this.Name), ctx.Apply(this.ColonAssign), ctx.Apply(this.Value));
        }

        /// <summary>
        /// Ties this node to the Vt language services singleton rather than the base SQL services.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return VtLanguageServices.Instance;
            }
        }

        static VtValueArgument()
        {
            InitToken = VtLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtValueArgument, VtValueArgument.Builder>
        {
            protected override VtValueArgument CreateErrorNode(ref LocationInfo location)
            {
                return new VtValueArgument(ref location);
            }

            protected override VtValueArgument CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtValueArgument(text);
            }

            public override VtValueArgument.Builder CreateBuilder(VtValueArgument node)
            {
                return new VtValueArgument.Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF discover this class as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<VtValueArgument>
        {
            public override long Key
            {
                get
                {
                    return VtValueArgument.uniqueKey;
                }
            }

            /// <summary>
            /// The write order must match the read order and casts in CreateObject.
            /// </summary>
            protected override void WriteChildren(VtValueArgument node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.Write(node.ColonAssign);
                ctx.Write(node.Value);
            }

            /// <summary>
            /// Reads the three members in the order they were written and uses the filler
            /// constructor, so the null validation is skipped.
            /// </summary>
            protected override VtValueArgument CreateObject(SerializerContext ctx)
            {
                return new VtValueArgument((Miberia.AnsiSql.AST.SqlName)ctx.Read(), (Miberia.AnsiSql.AST.SqlOperator)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723730811763L;
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtValueArgument>
        {
            /// <summary>
            /// Each Member holds either a value set directly or a nested builder set via
            /// SetNameBuilder or SetValueBuilder. The builder has no member for ColonAssign.
            /// </summary>
            private Member<Miberia.AnsiSql.AST.SqlName> name;
            private Member<Miberia.AnsiSql.AST.SqlExpr> value;

            /// <summary>
            /// Seeds both members from the origin, so building without edits reproduces the
            /// origin's Name and Value.
            /// </summary>
            public Builder(VtValueArgument origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    this.name.Value = origin.Name;
                    this.value.Value = origin.Value;
                }
            }

            public override int TypeId
            {
                get
                {
                    return VtConstants.ValueArgument;
                }
            }

            public Miberia.AnsiSql.AST.SqlName Name
            {
                get
                {
                    return this.name.Value;
                }

                // Rejects null with ArgumentNullException, so a member cannot be cleared through
                // this setter.
                set
                {
                    this.name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this);
                }
            }

            /// <summary>
            /// Delegates to the shared GetBuilder helper with the name member passed by reference,
            /// so the helper updates the stored member itself.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns the name field by reference, so the proxy reads and writes this
            /// builder's stored member rather than a copy.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.name);
            }

            public Miberia.AnsiSql.AST.SqlExpr Value
            {
                get
                {
                    return this.value.Value;
                }

                set
                {
                    this.value.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Value value can't be null."), this);
                }
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                this.value.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetValueSlot()
            {
                // The lambda returns the value field by reference, so the proxy acts on this
                // builder's stored member.
                return CreateMemberProxy(this, (builder) => ref builder.value);
            }

            /// <summary>
            /// With an origin, it copies the origin and passes the current Name and Value; Copy
            /// falls back to the origin's own member for any null it receives. Without an origin,
            /// VtEmit builds the node from name, value and Comments, and an ArgumentNullException
            /// is turned into the base builder's missing-member exception.
            /// </summary>
            protected override VtValueArgument BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(name.GetValue(), value.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    return VtEmit.Instance.ValueArgument(name.GetValue(), value.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
