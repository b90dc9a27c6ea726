/*
 * Wraps a single access modifier as a Scala modifier node with one child slot. The validating
 * constructors throw ArgumentNullException when the access modifier is null, while the serializer
 * rebuilds nodes through the unchecked filler constructor. Copy and Replace both create new nodes
 * through SclEmit.Instance. The nested Builder holds the child as a member that can carry either a
 * value or a nested builder, and builds its result by copying the origin node or through
 * SclEmit.Instance.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
    // Class implementation
    public class SclModifierAccess : SclModifier
    {
        /// <summary>
        /// The only child; it is null only on error nodes, whose constructors never set it.
        /// </summary>
        public readonly SclAccessModifier AccessModifier;
        public const string NodeName = "ModifierAccess";
        /// <summary>
        /// Cached on the first read of the Factory property.
        /// </summary>
        private static Factory14 factory;
        private const long uniqueKey = 637660082647719147L;

        /// <summary>
        /// MemberValidation runs in the chained argument list, so a null modifier throws before the
        /// base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        internal SclModifierAccess(SclAccessModifier accessModifier) : this(MemberValidation(accessModifier) ? accessModifier : null, 0)
        {
        }

        [ExcludeFromCodeCoverageAttribute]
        private static bool MemberValidation(SclAccessModifier accessModifier)
        {
            if (((SclAccessModifier)(accessModifier)) == null)
            {
                throw new ArgumentNullException("AccessModifier", "SclModifierAccess must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor used by the Serializer; the int argument only distinguishes the
        /// signature.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected SclModifierAccess(SclAccessModifier accessModifier, int __filler) : base(0)
        {
            this.AccessModifier = accessModifier;
        }

        [ExcludeFromCodeCoverageAttribute]
        internal SclModifierAccess(SclAccessModifier accessModifier, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(accessModifier) ? accessModifier : null)
        {
        }

        /// <summary>
        /// Stores the child and sets the error flag to false.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected SclModifierAccess(ref LocationInfo locationInfo, SclAccessModifier accessModifier) : base(ref locationInfo, false)
        {
            this.AccessModifier = accessModifier;
        }

        [ExcludeFromCodeCoverageAttribute]
        protected SclModifierAccess(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverageAttribute]
        protected internal SclModifierAccess(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverageAttribute]
        protected internal SclModifierAccess(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverageAttribute]
        protected SclModifierAccess(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverageAttribute]
        protected override int AstType
        {
            get
            {
                return (int)SclConstants.ModifierAccess;
            }
        }

        /// <summary>
        /// There is one slot only: index 0 returns the access modifier and every other index
        /// throws, matching SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.AccessModifier);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverageAttribute]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [ExcludeFromCodeCoverageAttribute]
        public static Factory<SclModifierAccess, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory14());
            }
        }

        /// <summary>
        /// Passing null keeps this node's modifier, so Copy() duplicates the node; the new node is
        /// then handed to TrackCopy with the token source.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        public SclModifierAccess Copy(SclAccessModifier accessModifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclModifierAccess copy = SclEmit.Instance.CreateModifierAccess(accessModifier ?? this.AccessModifier);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from whatever the replacer context yields for the child.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateModifierAccess(ctx.Apply(this.AccessModifier));
        }

        [ExcludeFromCodeCoverageAttribute]
        private class Factory14 : Factory<SclModifierAccess, Builder>
        {
            protected override SclModifierAccess CreateErrorNode(ref LocationInfo location)
            {
                return new SclModifierAccess(ref location);
            }

            protected override SclModifierAccess CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclModifierAccess(text);
            }

            public override Builder CreateBuilder(SclModifierAccess node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverageAttribute]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclModifierAccess>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes the single child; CreateObject reads it back at the same position and casts
            /// it to SclAccessModifier.
            /// </summary>
            protected override void WriteChildren(SclModifierAccess node, SerializerContext ctx)
            {
                ctx.Write(node.AccessModifier);
            }

            protected override SclModifierAccess CreateObject(SerializerContext ctx)
            {
                return new SclModifierAccess((SclAccessModifier)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverageAttribute]
        public class Builder : CompoundBuilder<SclModifierAccess>
        {
            /// <summary>
            /// Shared accessor that returns a reference to a builder's accessModifier field;
            /// GetAccessModifierSlot creates it on its first call and every builder reuses it
            /// afterwards.
            /// </summary>
            private static BaseBuilder.MemberAccessor<SclAccessModifier, Builder> accessorForAccessModifier;
            /// <summary>
            /// Holds either a concrete modifier or a nested builder for it; it is seeded with the
            /// origin's modifier when an origin is given.
            /// </summary>
            BaseBuilder.Member<SclAccessModifier> accessModifier;

            public Builder(SclModifierAccess origin = null) : base(origin)
            {
                if (((SclModifierAccess)(origin)) != null)
                {
                    this.accessModifier.Value = origin.AccessModifier;
                }
            }

            public override int TypeId
            {
                get
                {
                    return (int)SclConstants.ModifierAccess;
                }
            }

            public SclAccessModifier AccessModifier
            {
                get
                {
                    return this.accessModifier.Value;
                }

                // Rejects null in every case, even when an origin exists, by throwing
                // ArgumentNullException instead of storing the value.
                set
                {
                    this.accessModifier.SetValue(value ?? throw new ArgumentNullException("value", "AccessModifier value can't be null."), this);
                }
            }

            /// <summary>
            /// Obtains a builder for the child from the given factory through the base builder
            /// interface, passing the member field by reference rather than a copy of it.
            /// </summary>
            public TBuilder GetAccessModifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclAccessModifier where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclAccessModifier, TNode, TBuilder>(factory, ref this.accessModifier);
            }

            /// <summary>
            /// Stores a nested builder in the member in place of a concrete value, passing this
            /// builder along.
            /// </summary>
            public void SetAccessModifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclAccessModifier
            {
                this.accessModifier.SetBuilder(builder, this);
            }

            /// <summary>
            /// Wraps the member in a MemberProxy through the cached accessor, which returns the
            /// field by reference.
            /// </summary>
            public MemberProxy<SclAccessModifier> GetAccessModifierSlot()
            {
                return CreateMemberProxy<Builder, SclAccessModifier>(this, accessorForAccessModifier ?? (accessorForAccessModifier = new BaseBuilder.MemberAccessor<SclAccessModifier, Builder>(builder => ref builder.accessModifier)));
            }

            /// <summary>
            /// GetValue supplies the child on both paths. With an origin, the node is copied with
            /// the copy tracker token. Without one, a node is created through SclEmit.Instance, and
            /// any ArgumentNullException is replaced by the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override SclModifierAccess BuildImpl()
            {
                if (((SclModifierAccess)(Origin)) != null)
                {
                    return Origin.Copy(this.accessModifier.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return SclEmit.Instance.ModifierAccess(this.accessModifier.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
