/*
 * Defines an immutable syntax-tree node that holds an authorization keyword followed by a name,
 * together with the factory, serializer and builder that create it. Internal constructors first
 * reject null members and then delegate to protected constructors, which only assign fields. The
 * serializer and the error-node paths call the protected constructors directly. GetSlot exposes
 * the children in a fixed order, and the serializer writes and reads them in that same order. Copy
 * and Replace build new nodes through TdEmit. The Builder edits only the name and builds either a
 * copy of its origin or a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdLogAccessAuthorization : TdLogAccessObject
    {
        public readonly SqlKeyword Authorization;
        public readonly SqlName Name;
        public new const string NodeName = "LogAccessAuthorization";
        private static NodeFactory factory;
        /// <summary>
        /// MemberValidation is evaluated inside the argument list of the chained call, so a null
        /// member throws before the base constructor runs. Because it either returns true or
        /// throws, the ternary always forwards the original authorization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLogAccessAuthorization(SqlKeyword authorization, SqlName name) : this(MemberValidation(authorization, name) ? authorization : null, name, 0)
        {
        }
        /// <summary>
        /// Checks Authorization before Name, so when both are null the exception names
        /// Authorization; otherwise returns true so it can sit inside the ternary.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword authorization, SqlName name)
        {
            if (authorization is null)
            {
                throw new ArgumentNullException("Authorization", "TdLogAccessAuthorization must not contain null members.");
            }
            else if (name is null)
            {
                throw new ArgumentNullException("Name", "TdLogAccessAuthorization must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The unused int parameter only gives this field-assigning constructor a signature
        /// distinct from the validating internal one, so callers such as the serializer can build a
        /// node without the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLogAccessAuthorization(SqlKeyword authorization, SqlName name
            , int __filler) : base(0)
        {
            Authorization = authorization;
            Name = name;
        }


        /// <summary>
        /// Validates like the other internal constructor, then records the source location through
        /// the located protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLogAccessAuthorization(
            SqlKeyword authorization,
            SqlName name,
            ref LocationInfo locationInfo) : this(
                ref locationInfo,
                MemberValidation(authorization, name) ? authorization : null,
                name)
        {
        }
        /// <summary>
        /// Assigns both members and passes false to the base, so a node created with a location is
        /// not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]

        protected TdLogAccessAuthorization(
            ref LocationInfo locationInfo,
            SqlKeyword authorization,
            SqlName name) : base(
                ref locationInfo,
            false)
        {
            Authorization = authorization;
            Name = name;
        }

        /// <summary>
        /// Forwards isError unchanged; Authorization and Name stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLogAccessAuthorization(
            ref LocationInfo locationInfo,
            bool isError) : base(
                ref locationInfo,
                isError)
        {
        }
        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses it for text-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]

        protected internal TdLogAccessAuthorization(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Location-only error constructor used by NodeFactory: it passes true to the base and
        /// leaves both members null.
        /// </summary>
        [ExcludeFromCodeCoverage]

        protected internal TdLogAccessAuthorization(
            ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]

        protected TdLogAccessAuthorization(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.LogAccessAuthorization;
            }
        }

        /// <summary>
        /// Slot 0 is Authorization and slot 1 is Name, which matches SlotCount of 2; any other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Authorization);
                case 1:
                    return slot.Fill(this.Name);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// The NodeFactory is created on first access and cached in the static field for later
        /// calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<TdLogAccessAuthorization, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Always reuses the current Authorization. A null name keeps Name, while any other name
        /// replaces it. TrackCopy then links the result to this node using the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdLogAccessAuthorization Copy(SqlName name = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var retVal = TdEmit.Instance.CreateLogAccessAuthorization(Authorization, name ?? Name);
            this.TrackCopy(retVal, trackerTokenSource);
            return retVal;
        }
        /// <summary>
        /// Runs each child through the replacer context and builds a new node from the results,
        /// leaving this node unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateLogAccessAuthorization(ctx.Apply(Authorization), ctx.Apply(Name));
        }


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdLogAccessAuthorization, Builder>
        {
            protected override TdLogAccessAuthorization CreateErrorNode(ref LocationInfo location)
            {
                return new TdLogAccessAuthorization(ref location);
            }

            protected override TdLogAccessAuthorization CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdLogAccessAuthorization(text);
            }

            public override Builder CreateBuilder(TdLogAccessAuthorization node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. WriteChildren and CreateObject must
        /// agree on the order Authorization then Name, or the casts on reading would receive the
        /// wrong child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdLogAccessAuthorization>
        {
            public override Int64 Key => uniqueKey;

            protected override void WriteChildren(TdLogAccessAuthorization node, SerializerContext ctx)
            {
                ctx.Write(node.Authorization);
                ctx.Write(node.Name);
            }

            /// <summary>
            /// Reads the two children in write order and uses the field-assigning constructor
            /// rather than the validating one.
            /// </summary>
            protected override TdLogAccessAuthorization CreateObject(SerializerContext ctx)
            {
                return new TdLogAccessAuthorization(
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read()
                , 0);
            }
        }
        private const Int64 uniqueKey = 639276723623754250L;

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdLogAccessAuthorization>
        {
            /// <summary>
            /// Only the origin's name is loaded. The authorization keyword comes back through
            /// Origin.Copy at build time.
            /// </summary>
            public Builder(TdLogAccessAuthorization origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.LogAccessAuthorization; }
            }
            Member<SqlName> name;
            public SqlName Name
            {
                get
                {
                    return name.Value;
                }
                set
                {
                    // A null name throws at once, when it is set, rather than at build time.
                    name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
                }
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref name);
            }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name);
            }
            /// <summary>
            /// With an origin, returns a copy of it carrying the builder's name and copy-tracker
            /// token. Without one, TdEmit creates the node from the name and comments, and an
            /// ArgumentNullException is turned into the builder's missing-member exception.
            /// </summary>
            protected override TdLogAccessAuthorization BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        name: this.name.GetValue(),
                        trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.LogAccessAuthorization(
                        name: name.GetValue(),
                        comments: Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
