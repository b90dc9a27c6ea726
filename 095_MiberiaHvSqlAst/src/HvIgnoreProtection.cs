namespace Miberia.Hv.Sql.Ast
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.Assessment.AssessmentMode.Attributes;

    using Miberia.AnsiSql.AST;

    /// <summary>
    /// IgnoreProtection.
    /// </summary>
    public class HvIgnoreProtection : HvCompound
    {
        /// <summary>
        /// Name of this ast node. Useful for generating expression.
        /// </summary>
        public const string NodeName = "IgnoreProtection";

        
        /// <summary>
        /// Get the value for <see cref="Ignore"/>
        /// </summary>
        public readonly SqlKeyword Ignore;

        
        /// <summary>
        /// Get the value for <see cref="Protection"/>
        /// </summary>
        public readonly HvKeyword Protection;

        /// <summary>
        /// Created on first read of Factory; two threads may each build one, and the last
        /// assignment wins, which is harmless since a NodeFactory holds no state.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Serializer key that identifies this node type in serialized data; changing it means data
        /// written earlier can no longer be matched to this class.
        /// </summary>
        private const long uniqueKey = 639276723729346959L;

        // <summary>
        // Constructor used to create a node instance.
        // <summary>
        [ExcludeFromCodeCoverage]
        internal HvIgnoreProtection(SqlKeyword ignore, HvKeyword protection)
            : this(MemberValidation(ignore, protection) ? ignore : null, protection, 0)
        {
        }

        /// <summary>
        /// Throws instead of returning false, so the true result only lets the check run inside a
        /// constructor initializer; Ignore is reported first when both members are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword ignore, HvKeyword protection)
        {
            string paramName = (ignore == null) ? "Ignore" : (protection == null) ? "Protection" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "HvIgnoreProtection must not contain null members.");
            }

            return true;
        }

        // <summary>
        // Constructor used by the serializer.
        // </summary>
        [ExcludeFromCodeCoverage]
        protected HvIgnoreProtection(SqlKeyword ignore, HvKeyword protection, int __filler)
            : base(0)
        {
            this.Ignore = ignore;
            this.Protection = protection;
        }

        // <summary>
        // Constructor used to create a node instance.
        // <summary>
        [ExcludeFromCodeCoverage]
        internal HvIgnoreProtection(SqlKeyword ignore, HvKeyword protection, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(ignore, protection) ? ignore : null, protection)
        {
        }

        // <summary>
        // Constructor used by the serializer.
        // </summary>
        [ExcludeFromCodeCoverage]
        protected HvIgnoreProtection(ref LocationInfo locationInfo, SqlKeyword ignore, HvKeyword protection)
            : base(ref locationInfo, false)
        {
            this.Ignore = ignore;
            this.Protection = protection;
        }

        // <summary>
        // Constructor used by the serializer.
        // </summary>
        [ExcludeFromCodeCoverage]
        protected HvIgnoreProtection(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        // <summary>
        // Constructor used to wrap a text into a node.
        // <summary>
        [ExcludeFromCodeCoverage]
        protected internal HvIgnoreProtection(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        // <summary>
        // Constructor used to create a node instance.
        // <summary>
        [ExcludeFromCodeCoverage]
        protected internal HvIgnoreProtection(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        // <summary>
        // Constructor used to clone a node instance.
        // <summary>
        [ExcludeFromCodeCoverage]
        protected HvIgnoreProtection(PlainAtom node)
            : base(node)
        {
        }

        // <summary>
        // The type Id of the node.
        // </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => HvConstants.IgnoreProtection;

        // <summary>
        // Get a slot child node.
        // </summary>
        // <param name="index">The child index.</param>
        // <param name="slot">The slot to be filled with the child node.</param>
        // <returns>The slot.</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Ignore and slot 1 is Protection; this order must match SlotCount and the
            // serializer's write and read order.
            if (index == 0)
                return slot.Fill(this.Ignore);
            if (index == 1)
                return slot.Fill(this.Protection);
            // Any index other than 0 or 1 is rejected, including negative ones.
            throw new ArgumentException("Index out of bounds");
        }

        // <summary>
        // Returns the slot count for this tree node.
        // </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;


        /// <summary>
        /// The factory of this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<HvIgnoreProtection, Builder> Factory
        {
            get
            {
                // Lazy initialization: the first access creates the factory and later accesses
                // reuse it.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Supplies error nodes, built from a location or from raw text, for input that could not
        /// be parsed as this clause, and builders for editing existing nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvIgnoreProtection, Builder>
        {
            protected override HvIgnoreProtection CreateErrorNode(ref LocationInfo location)
            {
                return new HvIgnoreProtection(ref location);
            }

            protected override HvIgnoreProtection CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvIgnoreProtection(text);
            }

            public override Builder CreateBuilder(HvIgnoreProtection node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Copy this tree node using the given children nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvIgnoreProtection Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Always rebuilds from the current members, because this overload takes no replacement
            // children.
            var result = HvEmit.Instance.CreateIgnoreProtection(this.Ignore, this.Protection);
            // Records the link between this node and its copy so that copy tracking can follow
            // edits.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer, so a child substitution yields a new node
            // and this instance stays unchanged.
            return HvEmit.Instance.CreateIgnoreProtection(ctx.Apply(this.Ignore), ctx.Apply(this.Protection));
        }

        #region Serialization

        /// <summary>
        /// Serializer associated with this class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<HvIgnoreProtection>
        {
            /// <summary>
            /// See base class documentation.
            /// </summary>
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// See base class documentation.
            /// </summary>
            protected override void WriteChildren(HvIgnoreProtection node, SerializerContext ctx)
            {
                // Write order must equal read order in CreateObject: Ignore first, then
                // Protection.
                ctx.Write(node.Ignore);
                ctx.Write(node.Protection);
            }

            /// <summary>
            /// See base class documentation.
            /// </summary>
            protected override HvIgnoreProtection CreateObject(SerializerContext ctx)
            {
                // Arguments run left to right, so the first Read yields Ignore. The filler
                // constructor skips null validation, so deserialization trusts the stored data.
                return new HvIgnoreProtection((SqlKeyword)ctx.Read(), (HvKeyword)ctx.Read(), __filler: 0);
            }
        }
        #endregion
        #region Builder

        /// <summary>
        /// Builder class for <see cref="HvIgnoreProtection"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvIgnoreProtection>
        {
            /// <summary>
            /// A null origin starts a new node; a non-null origin edits a copy of that node.
            /// </summary>
            public Builder(HvIgnoreProtection origin = null)
                : base(origin)
            {
            }

            public override int TypeId => HvConstants.IgnoreProtection;

            protected override HvIgnoreProtection BuildImpl()
            {
                // This builder exposes no member setters, so an edit can only reproduce a copy of
                // the origin.
                if (this.Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // Without an origin the node comes from the emitter, which supplies both
                    // keywords; only collected comments are passed in.
                    return HvEmit.Instance.IgnoreProtection(Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns the emitter's null-argument failure into the builder's missing-member
                    // error.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
