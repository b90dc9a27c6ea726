/*
 * Models an ALTER TABLE option as an immutable syntax-tree node made of a DROP keyword, a name and
 * an optional IDENTITY keyword. The validating constructors reject null required children before
 * chaining to the constructors that assign fields. The error constructors assign no children. The
 * node exposes its children to generic tree walkers through three indexed slots, rebuilds itself
 * through TdEmit for Copy and Replace, and round-trips through a nested serializer with a fixed
 * key. A nested Builder collects an editable name and a three-state identity flag, then builds
 * either by copying an origin or through TdEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// <see cref="TdAlterOptionsDropIdentity"/> represents the  production.
    /// </summary>
    public class TdAlterOptionsDropIdentity : TdAlterTableAlterOptions
    {
        /// <summary>
        /// <see cref="Drop"/> represents the  production member.
        /// </summary>
        public readonly SqlKeyword Drop;
        /// <summary>
        /// <see cref="Name"/> represents the  production member.
        /// </summary>
        public readonly SqlName Name;
        /// <summary>
        /// <see cref="Identity"/> represents the  production member.
        /// </summary>
        public readonly Option<SqlKeyword> Identity;
        /// <summary>
        /// Name of the element representing this class
        /// </summary>
        public new const string NodeName = "AlterOptionsDropIdentity";

        /// <summary>
        /// A constructor initializer cannot run statements, so MemberValidation is called inside
        /// the conditional expression. It either throws or returns true, so drop is always what
        /// reaches the assigning constructor. Identity is not validated, so an empty Option is
        /// accepted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAlterOptionsDropIdentity(SqlKeyword drop, SqlName name, Option<SqlKeyword> identity)
            : this(MemberValidation(drop, name) ? drop : default,name, identity, 0)
        {
        }

        /// <summary>
        /// Checks drop before name and names the field (Drop or Name) in the exception, not the
        /// parameter. If both are null, the exception reports Drop.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop,SqlName name)
        {
            if (drop == null) throw new ArgumentNullException(nameof(Drop), "TdAlterOptionsDropIdentity must not contain null members.");
            if (name == null) throw new ArgumentNullException(nameof(Name), "TdAlterOptionsDropIdentity must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only separates this unvalidated overload without a location from the
        /// internal one with the same member types. The serializer calls it directly, so
        /// deserialized children skip the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAlterOptionsDropIdentity(SqlKeyword drop, SqlName name, Option<SqlKeyword> identity, int _filler)
            : base(0)
        {
            Drop = drop;
            Name = name;
            Identity = identity;
        }

        /// <summary>
        /// Follows the same validation path as the first constructor, but also records the source
        /// location passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAlterOptionsDropIdentity(SqlKeyword drop, SqlName name, Option<SqlKeyword> identity, ref LocationInfo locationInfo)
                : this(ref locationInfo, MemberValidation(drop,name) ? drop : default, name, identity)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAlterOptionsDropIdentity(ref LocationInfo locationInfo, SqlKeyword drop, SqlName name, Option<SqlKeyword> identity)
            : base(ref locationInfo)
        {
            Drop = drop;
            Name = name;
            Identity = identity;
        }

        /// <summary>
        /// Forwards the caller's isError flag to the base and assigns no children, so Drop and Name
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAlterOptionsDropIdentity(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds a node from raw text atoms and leaves all three children unassigned. NodeFactory
        /// uses it for error nodes created from text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdAlterOptionsDropIdentity(Sequence<PlainAtom> text)
            : base (text)
        {
        }

        /// <summary>
        /// Always marks the node as an error at the given location. NodeFactory's location-based
        /// CreateErrorNode calls this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdAlterOptionsDropIdentity(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single atom through the base constructor and sets no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAlterOptionsDropIdentity(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Returns the same identifier as Builder.TypeId, so node and builder report the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.AlterOptionsDropIdentity;
            }
        }

        /// <summary>
        /// Slot order is Drop, Name, Identity, and it must agree with SlotCount. Index 2 hands the
        /// slot to the Option, so it decides how an absent IDENTITY keyword is filled. Index 3 or
        /// higher throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Drop);
                case 1:
                    return slot.Fill(Name);
                case 2:
                    return Identity.Fill(ref slot);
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
        /// Gives generic code error nodes and builders for this type through the Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<TdAlterOptionsDropIdentity, TdAlterOptionsDropIdentity.Builder>
        {
            protected override TdAlterOptionsDropIdentity CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdAlterOptionsDropIdentity(ref location);
            }
            
            protected override TdAlterOptionsDropIdentity CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAlterOptionsDropIdentity(text);
            }

            public override Builder CreateBuilder(TdAlterOptionsDropIdentity node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Creates the factory on first access and returns the same instance afterwards. The new
        /// modifier hides the base class property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TdAlterOptionsDropIdentity, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }


        /// <summary>
        /// Parameters left at default keep the current value: a null name keeps Name. Identity is
        /// three-state: null keeps Identity, true sets the standard IDENTITY keyword, and false
        /// makes it empty. Drop is always carried over, so Copy(identity: false) yields the same
        /// DROP and name with no IDENTITY keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new TdAlterOptionsDropIdentity Copy(
            SqlName name = default,
            bool? identity = default,
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            var newNode = TdEmit.Instance.CreateAlterOptionsDropIdentity(
                Drop,
                name ?? Name,
                identity != null ? 
                    identity.Value ? 
                        (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Identity :
                        Option.Empty :
                    Identity);
            // Registers the new node against this one through the optional token source so copies
            // can be traced.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Applies the replacer to each child in slot order and always returns a node rebuilt by
        /// TdEmit. The fields are readonly, so this node is left unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateAlterOptionsDropIdentity(
                ctx.Apply<SqlKeyword>(Drop),
                ctx.Apply<SqlName>(Name),
                ctx.Apply<SqlKeyword>(Identity));
        }

        /// <summary>
        /// Returned as the Serializer's Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723623398799;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdAlterOptionsDropIdentity>
        {													
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes Drop, then Name, then Identity through the Option's own Serialize.
            /// CreateObject reads them back in exactly this order, so the two methods must change
            /// together.
            /// </summary>
            protected override void WriteChildren(TdAlterOptionsDropIdentity node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Name);
                node.Identity.Serialize(ctx);
            }
            
            /// <summary>
            /// Uses the filler constructor, so the children read back are assigned without null
            /// validation.
            /// </summary>
            protected override TdAlterOptionsDropIdentity CreateObject(SerializerContext ctx)
            {
                return new TdAlterOptionsDropIdentity(
                    (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<SqlKeyword>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Only Name and Identity can be edited. BuildImpl never passes a DROP keyword, so Drop
        /// comes from the origin's copy or from TdEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder
            : CompoundBuilder<TdAlterOptionsDropIdentity>
        {
            private Member<SqlName> name;

            private bool? identity;

            public Builder(TdAlterOptionsDropIdentity origin = null)
                : base(origin)
            {
                // Seeds the editable state from an origin. Identity becomes true only when the
                // origin has an IDENTITY keyword; otherwise it stays null, which Copy treats as
                // keeping the origin's value.
                if (origin != null)
                {
                    name.Value = origin.Name;
                    if (origin.Identity.HasValue)
                    {
                        identity = origin.Identity.HasValue;
                    }
                }
            }

            public override int TypeId
            {
                get { return TdConstants.AlterOptionsDropIdentity; }
            }	

            public SqlName Name
            {
                get
                {
                    return name.Value;
                }
                set
                {
                    // Rejects null, so a null name can come only from never assigning it, not from
                    // clearing it.
                    name.SetValue(value ?? throw new ArgumentNullException("value","Name value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a builder for the name member, created through the given factory, so the
            /// name can be edited as a nested builder.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            /// <summary>
            /// Exposes the name member by reference through a proxy, so generic code can reach it
            /// without knowing this builder's type.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, b => ref b.name);
            }

            public bool? Identity
            {
                get
                {
                    return identity;
                }
                // Any assignment marks the builder modified, including null. Null means Copy keeps
                // the origin's Identity.
                set
                {
                    identity = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, builds by copying it, which keeps unchanged parts and tracks the
            /// copy with CopyTrackerToken. Without an origin, creates a fresh node through TdEmit
            /// together with the collected Comments.
            /// </summary>
            protected override TdAlterOptionsDropIdentity BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        name.GetValue(),identity,
                        CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.AlterOptionsDropIdentity(name.GetValue(),identity, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A missing required member surfaces from TdEmit as ArgumentNullException and
                    // is rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
