/*
 * Provides the node plumbing for a component connection: constructors, child slots, copying,
 * replacement, binary serialization and a mutable Builder. The four-argument constructors run
 * MemberValidation on RefId before chaining to the protected constructors that assign the fields.
 * The error-node constructors leave all four fields unassigned. GetSlot, the Serializer and
 * Replace all visit the children in the same order: RefId, Name, Description, ConnectionManagerID.
 * The Builder is either seeded from an existing node or started empty, and BuildImpl then either
 * copies the origin or creates a fresh node through DtsxEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public partial class DtsxComponentConnection
    {
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723910222785L;

        [ExcludeFromCodeCoverage]
        internal DtsxComponentConnection(DtsxLiteral refId, Option<DtsxLiteral> name, Option<DtsxLiteral> description, Option<DtsxLiteral> connectionManagerID)
            : this(MemberValidation(refId) ? refId : null, name, description, connectionManagerID, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DtsxLiteral refId)
        {
            // Only RefId is checked; the optional members may be empty Options.
            string missingMember = refId is null ? "RefId" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "DtsxComponentConnection must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this signature from the internal four-argument
        /// constructor. Callers reaching this constructor directly, such as
        /// Serializer.CreateObject, skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxComponentConnection(DtsxLiteral refId, Option<DtsxLiteral> name, Option<DtsxLiteral> description, Option<DtsxLiteral> connectionManagerID, int __filler)
            : base(0)
        {
            RefId = refId;
            Name = name;
            Description = description;
            ConnectionManagerID = connectionManagerID;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but it keeps the source location
        /// passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxComponentConnection(DtsxLiteral refId, Option<DtsxLiteral> name, Option<DtsxLiteral> description, Option<DtsxLiteral> connectionManagerID, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(refId) ? refId : null, name, description, connectionManagerID)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DtsxComponentConnection(ref LocationInfo locationInfo, DtsxLiteral refId, Option<DtsxLiteral> name, Option<DtsxLiteral> description, Option<DtsxLiteral> connectionManagerID)
            : base(ref locationInfo, false)
        {
            RefId = refId;
            Name = name;
            Description = description;
            ConnectionManagerID = connectionManagerID;
        }

        /// <summary>
        /// Leaves every field at its default, so RefId is null on nodes built this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxComponentConnection(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; the four fields stay unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxComponentConnection(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location; passes true to the base as the error flag and assigns no
        /// fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxComponentConnection(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DtsxComponentConnection(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return DtsxConstants.ComponentConnection; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Valid indexes are 0 to 3, matching SlotCount of 4; any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0:
                    // RefId is a plain reference and fills the slot directly. The optional members
                    // delegate to their own Fill, which handles the absent case.
                    return slot.Fill((ICompound)RefId);
                case 1:
                    return Name.Fill(ref slot);
                case 2:
                    return Description.Fill(ref slot);
                case 3:
                    return ConnectionManagerID.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<DtsxComponentConnection, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null refId or an unset nullable Option keeps the current value. Passing a set but
        /// empty Option clears that member; for example, Copy(name: an empty Option) yields a node
        /// with no Name. RefId cannot be cleared this way, because null means "keep".
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxComponentConnection Copy(DtsxLiteral refId = null, Option<DtsxLiteral>? name = default, Option<DtsxLiteral>? description = default, Option<DtsxLiteral>? connectionManagerID = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = DtsxEmit.Instance.CreateComponentConnection(
                refId ?? RefId,
                name.HasValue ? name.Value : Name,
                description.HasValue ? description.Value : Description,
                connectionManagerID.HasValue ? connectionManagerID.Value : ConnectionManagerID);
            // Records the copy against this node using the given tracker token source, which may
            // be null.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context in slot order, and a new node is
            // built from the results.
            return DtsxEmit.Instance.CreateComponentConnection(
                ctx.Apply<DtsxLiteral>(RefId),
                ctx.Apply<DtsxLiteral>(Name),
                ctx.Apply<DtsxLiteral>(Description),
                ctx.Apply<DtsxLiteral>(ConnectionManagerID));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxComponentConnection, Builder>
        {
            protected override DtsxComponentConnection CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxComponentConnection(ref location);
            }

            protected override DtsxComponentConnection CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxComponentConnection(text);
            }

            public override Builder CreateBuilder(DtsxComponentConnection node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<DtsxComponentConnection>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject; reordering either side
            /// misaligns every field after the change.
            /// </summary>
            protected override void WriteChildren(DtsxComponentConnection node, SerializerContext ctx)
            {
                ctx.Write<DtsxLiteral>(node.RefId);
                node.Name.Serialize(ctx);
                node.Description.Serialize(ctx);
                node.ConnectionManagerID.Serialize(ctx);
            }

            protected override DtsxComponentConnection CreateObject(SerializerContext ctx)
            {
                // Reads RefId and then the three Options in the order WriteChildren wrote them. It
                // uses the filler constructor, so no null check is made here.
                return new DtsxComponentConnection(
                    (DtsxLiteral)ctx.Read(),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxComponentConnection>
        {
            private BaseBuilder.Member<DtsxLiteral> refId;
            private BaseBuilder.Member<DtsxLiteral> name;
            private BaseBuilder.Member<DtsxLiteral> description;
            private BaseBuilder.Member<DtsxLiteral> connectionManagerID;

            /// <summary>
            /// When seeded from an origin, RefId is always copied, while an optional member is
            /// copied only if the origin holds it; absent ones stay unset.
            /// </summary>
            public Builder(DtsxComponentConnection origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    refId.Value = origin.RefId;
                    if (origin.Name.HasValue)
                    {
                        name.Value = origin.Name.Value;
                    }
                    if (origin.Description.HasValue)
                    {
                        description.Value = origin.Description.Value;
                    }
                    if (origin.ConnectionManagerID.HasValue)
                    {
                        connectionManagerID.Value = origin.ConnectionManagerID.Value;
                    }
                }
            }

            /// <summary>
            /// Reports the same type id as the node's AstType.
            /// </summary>
            public override int TypeId
            {
                get { return DtsxConstants.ComponentConnection; }
            }

            public DtsxLiteral RefId
            {
                get { return refId.Value; }
                // Only RefId rejects null; the setters of the optional members accept null to
                // leave them unset.
                set { refId.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RefId value can't be null."), this); }
            }

            public TBuilder GetRefIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets a nested builder for RefId from the given factory, working directly on the
                // refId member through the ref argument.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref refId);
            }

            public void SetRefIdBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                // Makes a nested builder the source of RefId; the cast narrows it to the member's
                // DtsxLiteral type.
                refId.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetRefIdSlot()
            {
                // The ref-returning lambda lets the proxy read and write the refId field itself
                // rather than a copy of it.
                return BaseBuilder.CreateMemberProxy<Builder, DtsxLiteral>(this, (Builder builder) => ref builder.refId);
            }

            public DtsxLiteral Name
            {
                get { return name.Value; }
                set { name.SetValue(value, this); }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same pattern as GetRefIdBuilder, acting on the name member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                name.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetNameSlot()
            {
                // Proxy over the name field, built the same way as GetRefIdSlot.
                return BaseBuilder.CreateMemberProxy<Builder, DtsxLiteral>(this, (Builder builder) => ref builder.name);
            }

            public DtsxLiteral Description
            {
                get { return description.Value; }
                set { description.SetValue(value, this); }
            }

            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same pattern as GetRefIdBuilder, acting on the description member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref description);
            }

            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                description.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetDescriptionSlot()
            {
                // Proxy over the description field.
                return BaseBuilder.CreateMemberProxy<Builder, DtsxLiteral>(this, (Builder builder) => ref builder.description);
            }

            public DtsxLiteral ConnectionManagerID
            {
                get { return connectionManagerID.Value; }
                set { connectionManagerID.SetValue(value, this); }
            }

            public TBuilder GetConnectionManagerIDBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same pattern as GetRefIdBuilder, acting on the connectionManagerID member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref connectionManagerID);
            }

            public void SetConnectionManagerIDBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                connectionManagerID.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetConnectionManagerIDSlot()
            {
                // Proxy over the connectionManagerID field.
                return BaseBuilder.CreateMemberProxy<Builder, DtsxLiteral>(this, (Builder builder) => ref builder.connectionManagerID);
            }

            protected override DtsxComponentConnection BuildImpl()
            {
                // With an origin, the result is a tracked Copy. Each optional member takes a
                // nested builder's result when one exists and otherwise the stored value. Wrapping
                // it in Option.New makes the nullable argument set, so Copy replaces the origin's
                // member instead of keeping it.
                if (Origin is not null)
                {
                    return Origin.Copy(
                        refId.GetValue(),
                        Option.New<DtsxLiteral>(((IBuilder<DtsxLiteral>)name.Builder)?.Build() ?? name.Value),
                        Option.New<DtsxLiteral>(((IBuilder<DtsxLiteral>)description.Builder)?.Build() ?? description.Value),
                        Option.New<DtsxLiteral>(((IBuilder<DtsxLiteral>)connectionManagerID.Builder)?.Build() ?? connectionManagerID.Value),
                        CopyTrackerToken);
                }

                // Without an origin, a fresh node is created, where the constructor's null check
                // on RefId applies.
                try
                {
                    return DtsxEmit.Instance.ComponentConnection(
                        refId.GetValue(),
                        ((IBuilder<DtsxLiteral>)name.Builder)?.Build() ?? name.Value,
                        ((IBuilder<DtsxLiteral>)description.Builder)?.Build() ?? description.Value,
                        ((IBuilder<DtsxLiteral>)connectionManagerID.Builder)?.Build() ?? connectionManagerID.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException, such as one raised for a missing RefId, is
                    // converted into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
