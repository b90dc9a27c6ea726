// Added: the first commit uses this node class (PgEmit, the delegate provider, the parser and the
// matchers take it) but does not hold it; written from its callers, in the form of the other
// node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// The role of GRANTED BY.
    /// </summary>
    public class PgGrantedByBody : SqlGrantedByBody, IPgAst
    {
        /// <summary>
        /// The single child. Any ISqlDataControlRole can stand here, and GetSlot, the serializer,
        /// Copy and Replace all treat it as slot 0.
        /// </summary>
        public readonly ISqlDataControlRole RoleSpecification;

        public const string NodeName = "GrantedByBody";

        private static readonly Nil InitToken;
        /// <summary>
        /// The nested Serializer reports this key, which pairs this type with its entries in a
        /// serialized stream.
        /// </summary>
        private const long uniqueKey = 639276723753545544L;
        private static NodeFactory factory;

        /// <summary>
        /// Reading PgLanguageServices.InitToken makes that class run its static initialization
        /// before the first node of this type exists.
        /// </summary>
        static PgGrantedByBody()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs inside the constructor argument, so a null role throws
        /// ArgumentNullException before the base constructor runs. The 0 then selects the
        /// non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgGrantedByBody(ISqlDataControlRole roleSpecification)
            : this(MemberValidation(roleSpecification) ? roleSpecification : default, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(ISqlDataControlRole roleSpecification)
        {
            string fieldName =
                roleSpecification == null ? "RoleSpecification" :
                null;
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "PgGrantedByBody must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The validating path and deserialization both use this constructor. Its int parameter
        /// only keeps its signature apart from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgGrantedByBody(ISqlDataControlRole roleSpecification, int __filler)
            : base(0)
        {
            _ = InitToken;
            RoleSpecification = roleSpecification;
        }

        /// <summary>
        /// Validates like the constructor above and also passes the source location to the base
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgGrantedByBody(ISqlDataControlRole roleSpecification, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(roleSpecification) ? roleSpecification : default)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgGrantedByBody(ref LocationInfo locationInfo, ISqlDataControlRole roleSpecification)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            RoleSpecification = roleSpecification;
        }

        /// <summary>
        /// The constructors from here down build error nodes or text-backed nodes. None of them
        /// assigns RoleSpecification, so the role is null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgGrantedByBody(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgGrantedByBody(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgGrantedByBody(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgGrantedByBody(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.GrantedByBody;

        /// <summary>
        /// Only index 0 exists, matching the SlotCount of 1. Index 1 or higher throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(RoleSpecification);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<PgGrantedByBody, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null roleSpecification keeps the current role. So Copy() reproduces the node, while
        /// Copy(otherRole) swaps only the role. In both cases TrackCopy ties the result to this
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgGrantedByBody Copy(ISqlDataControlRole roleSpecification = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateGrantedByBody(roleSpecification ?? RoleSpecification);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The role passes through the replacer context, so a rewritten role ends up in the new
            // node.
            return PgEmit.Instance.CreateGrantedByBody(ctx.Apply(RoleSpecification));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgGrantedByBody, Builder>
        {
            protected override PgGrantedByBody CreateErrorNode(ref LocationInfo location) => new PgGrantedByBody(ref location);

            protected override PgGrantedByBody CreateErrorNode(Sequence<PlainAtom> text) => new PgGrantedByBody(text);

            public override Builder CreateBuilder(PgGrantedByBody node) => new Builder(node);
        }

        /// <summary>
        /// Exported as ISerializerDelegate so that composition finds it. It writes the one role,
        /// then reads it back through the non-validating constructor, so a null read from the
        /// stream is not rejected.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgGrantedByBody>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PgGrantedByBody node, SerializerContext ctx)
            {
                ctx.Write(node.RoleSpecification);
            }

            protected override PgGrantedByBody CreateObject(SerializerContext ctx)
            {
                return new PgGrantedByBody((ISqlDataControlRole)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgGrantedByBody>
        {
            /// <summary>
            /// Holds either a finished role or a nested builder for one. The accessors below expose
            /// both forms.
            /// </summary>
            private Member<ISqlDataControlRole> roleSpecification;

            public Builder(PgGrantedByBody origin = null)
                : base(origin)
            {
                // When built from an origin, the builder is preloaded with that origin's role, so
                // an untouched builder copies the node unchanged.
                if (origin != null)
                {
                    roleSpecification.Value = origin.RoleSpecification;
                }
            }

            public override int TypeId => PgConstants.GrantedByBody;

            public ISqlDataControlRole RoleSpecification
            {
                get => this.roleSpecification.Value;
                // A null role is rejected as soon as it is set, not later at build time.
                set => this.roleSpecification.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RoleSpecification value can't be null."), this);
            }

            public TBuilder GetRoleSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : ISqlDataControlRole
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder from the given factory for the role slot, so the role
                // can be edited in place before this builder builds.
                return GetBuilder(factory, ref this.roleSpecification);
            }

            public void SetRoleSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : ISqlDataControlRole
            {
                this.roleSpecification.SetBuilder(builder, this);
            }

            public MemberProxy<ISqlDataControlRole> GetRoleSpecificationSlot()
            {
                // The proxy reaches the field through a static lambda that returns it by
                // reference, so edits made through the slot change this builder's own member.
                return CreateMemberProxy(this, static builder => ref builder.roleSpecification);
            }

            protected override PgGrantedByBody BuildImpl()
            {
                // With an origin, the build calls Copy with the builder's current role value, so a
                // role changed after construction replaces the origin's role.
                if (Origin != null)
                {
                    return Origin.Copy(roleSpecification.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the emitter builds a fresh node from the role value.
                    return PgEmit.Instance.GrantedByBody(roleSpecification.GetValue());
                }
                catch (ArgumentNullException exception)
                {
                    // A missing role surfaces as ArgumentNullException and is rethrown as the
                    // builder's missing-member error.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
