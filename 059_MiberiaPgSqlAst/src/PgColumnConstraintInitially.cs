/*
 * Represents an Initially keyword followed by a deferred-or-immediate keyword on a column
 * definition, with both members required. Internal constructors reject a null member, while the
 * serializer uses the unvalidated overload. After creation, only the deferred-or-immediate keyword
 * can change through Copy or the nested Builder, and both of them carry only that member. Copy
 * keeps the existing Initially keyword, while Replace applies the replacer context to both
 * children.
 */
namespace Miberia.Pg.Sql.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;

	using Miberia.AnsiSql.AST;

	public class PgColumnConstraintInitially : PgCompound, ISqlColumnDefinitionOption, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql, ISqlOrderSensitiveOption
	{
        public readonly SqlKeyword Initially;
        public readonly PgDeferredOrImmediateKeyword DeferrableOrImmediate;

        public const string NodeName = "ColumnConstraintInitially";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723731722103L;

        /// <summary>
        /// MemberValidation throws for the first null member before chaining, so when it returns
        /// the ternary always forwards initially. The trailing 0 picks the unvalidated overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgColumnConstraintInitially(
            SqlKeyword initially,
            PgDeferredOrImmediateKeyword deferrableOrImmediate)
            : this(
                  MemberValidation(initially, deferrableOrImmediate) ?
                  initially : null,
                  deferrableOrImmediate,
                  0)
        {
        }

        /// <summary>
        /// Checks Initially before DeferrableOrImmediate, so when both are null the exception names
        /// Initially. Returns true only so the check fits inside constructor initializers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword initially,
            PgDeferredOrImmediateKeyword deferrableOrImmediate)
        {
            string paramName
                = initially == null ? "Initially" :
                deferrableOrImmediate == null ? "DeferrableOrImmediate" :
                null;

            if (paramName != null)
            {
                throw new System.ArgumentNullException(
                    paramName,
                    "PgColumnConstraintInitially must not contain" +
                    " null members.");
            }

            return true;
        }

        /// <summary>
        /// Unvalidated overload, picked out only by the unused int argument. The serializer creates
        /// nodes through it, so keywords read back are stored without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgColumnConstraintInitially(
            SqlKeyword initially,
            PgDeferredOrImmediateKeyword deferrableOrImmediate,
            int __filler)
            : base(0)
        {
            this.Initially = initially;
            this.DeferrableOrImmediate = deferrableOrImmediate;
        }

        [ExcludeFromCodeCoverage]
        internal PgColumnConstraintInitially(
            SqlKeyword initially,
            PgDeferredOrImmediateKeyword deferrableOrImmediate,
            ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(initially, deferrableOrImmediate) ?
                  initially : null,
                  deferrableOrImmediate)
        {
        }

        /// <summary>
        /// Passes false as the error flag, unlike the single-argument location constructor below,
        /// which passes true and is the one NodeFactory uses for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgColumnConstraintInitially(
            ref LocationInfo locationInfo,
            SqlKeyword initially,
            PgDeferredOrImmediateKeyword deferrableOrImmediate)
            : base(ref locationInfo, false)
        {
            this.Initially = initially;
            this.DeferrableOrImmediate = deferrableOrImmediate;
        }

        [ExcludeFromCodeCoverage]
        protected PgColumnConstraintInitially(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgColumnConstraintInitially(
            Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgColumnConstraintInitially(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgColumnConstraintInitially(PlainAtom node)
            : base(node)
        {
		}

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.ColumnConstraintInitially;
            }
        }

        /// <summary>
        /// Slot 0 is Initially and slot 1 is DeferrableOrImmediate. Any other index throws, and
        /// SlotCount must stay 2 to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
			if (index == 0)
            {
                return slot.Fill(this.Initially);
            }

            if (index == 1)
            {
                return slot.Fill(this.DeferrableOrImmediate);
            }

            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgColumnConstraintInitially, PgColumnConstraintInitially.Builder>
        {
            protected override PgColumnConstraintInitially CreateErrorNode(
                ref LocationInfo location)
            {
                return new PgColumnConstraintInitially(ref location);
            }

            protected override PgColumnConstraintInitially CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new PgColumnConstraintInitially(text);
            }

            public override PgColumnConstraintInitially.Builder CreateBuilder(
                PgColumnConstraintInitially node)
            {
                return new PgColumnConstraintInitially.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PgColumnConstraintInitially, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps the current keyword, so Copy can swap DeferrableOrImmediate but
        /// never clear it, and Initially is always taken from this node. For example, copying with
        /// null yields a new node holding the same two keywords, registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgColumnConstraintInitially Copy(
            PgDeferredOrImmediateKeyword deferrableOrImmediate = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgColumnConstraintInitially copy =
                PgEmit.Instance.CreateColumnConstraintInitially(
                    this.Initially,
                    deferrableOrImmediate ??
                    this.DeferrableOrImmediate);

            TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateColumnConstraintInitially(
                ctx.Apply(this.Initially),
                ctx.Apply(this.DeferrableOrImmediate));
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. The two keywords are written and read
        /// back in the same order, Initially first; changing one side breaks the other.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(
            typeof(ISerializerDelegate))]
        internal class Serializer :
            Compound.CompoundSerializer<PgColumnConstraintInitially>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(
                PgColumnConstraintInitially node,
                SerializerContext ctx)
            {
                ctx.Write(node.Initially);
                ctx.Write(node.DeferrableOrImmediate);
            }

            protected override PgColumnConstraintInitially CreateObject(
                SerializerContext ctx)
            {
                return new PgColumnConstraintInitially(
                    (SqlKeyword)ctx.Read(),
                    (PgDeferredOrImmediateKeyword)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Holds only the deferred-or-immediate keyword and no Initially keyword; with an origin,
        /// Initially comes from the origin through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgColumnConstraintInitially>
        {
            private PgDeferredOrImmediateKeyword deferrableOrImmediate;

            public Builder(
                PgColumnConstraintInitially origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.deferrableOrImmediate =
                        origin.DeferrableOrImmediate;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PgConstants.ColumnConstraintInitially;
                }
            }

            public PgDeferredOrImmediateKeyword DeferrableOrImmediate
            {
                get
                {
                    return this.deferrableOrImmediate;
                }
                // Null is rejected only when there is no origin. With an origin, null is allowed
                // and means keep the origin's keyword, because BuildImpl passes it to Copy, which
                // falls back to the current value. SetModified then marks the builder as changed.
                set
                {
                    if (this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException(
                            "value",
                            "DeferrableOrImmediate value can't be null.");
                    }

                    this.deferrableOrImmediate = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, this delegates to Copy with the held keyword and the copy tracker
            /// token. Without one, PgEmit receives only the keyword and the builder's comments. Any
            /// ArgumentNullException it raises is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override PgColumnConstraintInitially BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.deferrableOrImmediate,
                        this.CopyTrackerToken);
                }

                try
                {
                    return PgEmit.Instance.ColumnConstraintInitially(
                        deferrableOrImmediate: this.deferrableOrImmediate,
                        comments: this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
	}
}
