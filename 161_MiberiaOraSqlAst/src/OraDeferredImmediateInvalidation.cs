/*
 * Represents a two-child syntax node that pairs an immediate-or-deferred keyword with an
 * invalidation keyword, and it can be used wherever an ISqlCreateIndexOption is expected. The
 * internal constructors null-check both children before storing them. GetSlot and SlotCount expose
 * the children by position, and the Serializer writes and reads them in that same order. The
 * nested Builder rebuilds a node either by copying an origin node or by asking OraEmit for a fresh
 * one. Several constructors produce error nodes for the NodeFactory.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// The AST for Compound AST&lt;DeferredImmediateInvalidation&gt;
    /// </summary>
    public class OraDeferredImmediateInvalidation : OraCompound, AnsiSql.AST.ISqlCreateIndexOption
    {
        /// <summary>
        /// This field is readonly
        /// </summary>
        public readonly OraImmediateOrDeferredKeyword ImmediateOrDeferred;

        /// <summary>
        /// This field is readonly
        /// </summary>
        public readonly OraKeyword Invalidation;

        /// <summary>
        /// Name of node
        /// </summary>
        public const string NodeName = "DeferredImmediateInvalidation";

        /// <summary>
        /// Returned as the Serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723779885908L;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer because C# allows no statements
        /// before a this(...) call. It either throws or returns true, so the conditional always
        /// forwards immediateOrDeferred unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDeferredImmediateInvalidation(OraImmediateOrDeferredKeyword immediateOrDeferred, OraKeyword invalidation)
          : this((OraDeferredImmediateInvalidation.MemberValidation(immediateOrDeferred, invalidation) ? immediateOrDeferred : null), invalidation, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraImmediateOrDeferredKeyword immediateOrDeferred, OraKeyword invalidation)
        {
            // The checks run in member order and only the first null is reported. With both
            // arguments null the exception names "ImmediateOrDeferred"; with only invalidation
            // null it names "Invalidation".
            string paramName = immediateOrDeferred == null ? "ImmediateOrDeferred" : (invalidation == null ? "Invalidation" : null);
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "OraDeferredImmediateInvalidation must not contain null members.");
            }
            // Returning true lets the call sit inside the conditional expressions of the
            // constructor initializers.
            return true;
        }

        /// <summary>
        /// Initialize DeferredImmediateInvalidation
        /// </summary>
        /// <param name="immediateOrDeferred">OraImmediateOrDeferredKeyword value</param>
        /// <param name="invalidation">OraKeyword value</param>
        [ExcludeFromCodeCoverage]
        protected OraDeferredImmediateInvalidation(OraImmediateOrDeferredKeyword immediateOrDeferred, OraKeyword invalidation, int __filler)
          : base(0)
        {
            // The __filler argument only separates this overload from the internal two-argument
            // one. This path stores the children without null checks, and the Serializer's
            // CreateObject calls it directly.
            ImmediateOrDeferred = immediateOrDeferred;
            Invalidation = invalidation;
        }

        /// <summary>
        /// Initialize DeferredImmediateInvalidation
        /// </summary>
        /// <param name="immediateOrDeferred">OraImmediateOrDeferredKeyword value</param>
        /// <param name="invalidation">OraKeyword value</param>
        [ExcludeFromCodeCoverage]
        internal OraDeferredImmediateInvalidation(OraImmediateOrDeferredKeyword immediateOrDeferred, OraKeyword invalidation, ref LocationInfo locationInfo)
          : this(ref locationInfo, OraDeferredImmediateInvalidation.MemberValidation(immediateOrDeferred, invalidation) ? immediateOrDeferred : null, invalidation)
        {
        }

        /// <summary>
        /// Initialize DeferredImmediateInvalidation
        /// </summary>
        /// <param name="locationInfo">Location information for node</param>
        /// <param name="immediateOrDeferred">OraImmediateOrDeferredKeyword value</param>
        /// <param name="invalidation">OraKeyword value</param>
        [ExcludeFromCodeCoverage]
        protected OraDeferredImmediateInvalidation(ref LocationInfo locationInfo, OraImmediateOrDeferredKeyword immediateOrDeferred, OraKeyword invalidation)
          : base(ref locationInfo, false)
        {
            // Passing false to the base marks this as a regular node that carries location info.
            // The location-only constructor below passes true instead, for an error node.
            this.ImmediateOrDeferred = immediateOrDeferred;
            this.Invalidation = invalidation;
        }

        /// <summary>
        /// Passes the caller's isError flag through and leaves both child fields null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDeferredImmediateInvalidation(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds a node from raw atom text; NodeFactory uses it for error nodes created from text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDeferredImmediateInvalidation(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// This location-only constructor passes isError as true and leaves both child fields null;
        /// NodeFactory.CreateErrorNode(ref LocationInfo) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDeferredImmediateInvalidation(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDeferredImmediateInvalidation(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Same constant as Builder.TypeId, so a node and its builder report the same type.
                return OraConstants.DeferredImmediateInvalidation;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is ImmediateOrDeferred and slot 1 is Invalidation, which matches a SlotCount
            // of 2 and the Serializer's write order. Any other index throws ArgumentException.
            if (index == 0)
                return slot.Fill(ImmediateOrDeferred);
            if (index == 1)
                return slot.Fill(Invalidation);
            throw new ArgumentException("Index out of bounds");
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
        /// Supplies error nodes and builders for this type through the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraDeferredImmediateInvalidation, Builder>
        {
            protected override OraDeferredImmediateInvalidation CreateErrorNode(ref LocationInfo location)
            {
                return new OraDeferredImmediateInvalidation(ref location);
            }

            protected override OraDeferredImmediateInvalidation CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraDeferredImmediateInvalidation(text);
            }

            public override Builder CreateBuilder(OraDeferredImmediateInvalidation node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Filled by the Factory getter on first access.
        /// </summary>
        private static NodeFactory factory = null;

        /// <summary>
        /// The Export attribute makes this serializer discoverable as an ISerializerDelegate
        /// through MEF composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraDeferredImmediateInvalidation>
        {
            public override long Key
            {
                get
                {
                    return OraDeferredImmediateInvalidation.uniqueKey;
                }
            }

            protected override void WriteChildren(OraDeferredImmediateInvalidation node, SerializerContext ctx)
            {
                // The write order here must match the Read order in CreateObject, because children
                // are read back by position and cast to fixed types.
                ctx.Write(node.ImmediateOrDeferred);
                ctx.Write(node.Invalidation);
            }

            protected override OraDeferredImmediateInvalidation CreateObject(SerializerContext ctx)
            {
                // Uses the __filler overload, so deserialized children are stored without the null
                // checks that the internal constructors apply.
                return new OraDeferredImmediateInvalidation((OraImmediateOrDeferredKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>Builder for OraDeferredImmediateInvalidation</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDeferredImmediateInvalidation>
        {
            /// <summary>
            /// Only ImmediateOrDeferred has builder state; on the origin path, Copy takes
            /// Invalidation from the origin node.
            /// </summary>
            private OraImmediateOrDeferredKeyword immediateOrDeferred;

            public Builder(OraDeferredImmediateInvalidation origin = null)
              : base(origin)
            {
                // Without an origin, the field stays null until the setter is called.
                if (origin == null)
                    return;
                this.immediateOrDeferred = origin.ImmediateOrDeferred;
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.DeferredImmediateInvalidation;
                }
            }

            public OraImmediateOrDeferredKeyword ImmediateOrDeferred
            {
                get
                {
                    return this.immediateOrDeferred;
                }
                set
                {
                    // Null is refused only for a builder without an origin. With an origin, a null
                    // value reaches Copy, which then keeps the origin's ImmediateOrDeferred.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "ImmediateOrDeferred value can't be null.");
                    immediateOrDeferred = value;
                    // Marks the builder as changed after every assignment, even when the value is
                    // the same.
                    SetModified();
                }
            }

            protected override OraDeferredImmediateInvalidation BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy, so the origin's Invalidation
                // is reused and the copy is tracked with CopyTrackerToken.
                if (Origin != null)
                    return Origin.Copy(this.immediateOrDeferred, CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.DeferredImmediateInvalidation(this.immediateOrDeferred, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Converts an ArgumentNullException from the emitter into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Gets the NodeFactory, used for deserialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraDeferredImmediateInvalidation, Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on first access and returns the cached instance
                // afterwards.
                return OraDeferredImmediateInvalidation.factory = OraDeferredImmediateInvalidation.factory ?? new OraDeferredImmediateInvalidation.NodeFactory();
            }
        }

        /// <summary>
        /// Constructs a new Node with the indicated children.
        /// </summary>
        /// <param name="immediateOrDeferred">((OraImmediateOrDeferredKeyword)) to assign to this.ImmediateOrDeferred or OraEmit.OraDeferredImmediateInvalidation() if not specified.</param>
        /// <returns>The new Node</returns>
        [ExcludeFromCodeCoverage]
        public OraDeferredImmediateInvalidation Copy(OraImmediateOrDeferredKeyword immediateOrDeferred = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current ImmediateOrDeferred, and Invalidation always comes
            // from this node. For example, Copy() with no arguments yields a new node whose two
            // children equal this one's.
            var replacement = OraEmit.Instance.CreateDeferredImmediateInvalidation( (immediateOrDeferred == null ? this.ImmediateOrDeferred : immediateOrDeferred), this.Invalidation);
            // Records the new node against this one through the optional tracker token source.
            TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }

        /// <summary>
        /// Replaces any children specified using the given bindings and returns the resulting node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through ctx.Apply and a new node is emitted from the results; this
            // node's readonly fields stay as they were.
            return OraEmit.Instance.CreateDeferredImmediateInvalidation(ctx.Apply(this.ImmediateOrDeferred), ctx.Apply(this.Invalidation));
        }
    }
}
