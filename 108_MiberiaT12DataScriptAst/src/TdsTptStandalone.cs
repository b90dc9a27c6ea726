/*
 * Defines a syntax tree node that is one kind of TdsTptOperatorTypeOption and holds a single
 * TdsKeyword child. Its internal constructors reject a null keyword, while protected and error
 * constructors store the keyword unchecked or leave it unset. Serialization writes and reads that
 * one keyword under a fixed key. Replace and Copy recreate the node through TdsEmit.Instance. The
 * nested Builder exposes nothing to edit; it either copies its origin or emits a node from its
 * Comments alone.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    /// <summary>
    /// Being a TdsTptOperatorTypeOption, an instance can fill the OperatorType member of
    /// TdsTptStandardOperatorSpecification.
    /// </summary>
    public class TdsTptStandalone : TdsTptOperatorTypeOption
    {
        /// <summary>
        /// Null on nodes built by the error constructors.
        /// </summary>
        public readonly TdsKeyword Standalone;

        /// <summary>
        /// Throws ArgumentNullException for a null keyword during the constructor initializer,
        /// before the object is initialized.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptStandalone(TdsKeyword standalone)
            : this(
                  MemberValidation(standalone) ? standalone : null,
                  0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword standalone)
        {
            string paramName = null;
            if (standalone == null) paramName = "Standalone";
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "TdsTptStandalone must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int only picks this overload and bypasses validation; Serializer.CreateObject uses
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptStandalone(TdsKeyword standalone, int __filler)
            : base(0)
        {
            this.Standalone = standalone;
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptStandalone(TdsKeyword standalone, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(standalone) ? standalone : null)
        {
        }

        /// <summary>
        /// The parameter order is reversed from the internal overload so the signatures differ;
        /// false marks a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptStandalone(ref Zenletia.Common.AST.LocationInfo locationInfo, TdsKeyword standalone)
            : base(ref locationInfo, false)
        {
            this.Standalone = standalone;
        }

        /// <summary>
        /// Standalone is not assigned by this or any later constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptStandalone(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory to make an error node from raw text atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptStandalone(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptStandalone(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptStandalone(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        public const string NodeName = "TptStandalone";

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Matches Builder.TypeId, so the node and its builder share one type id.
            get { return TdsConstants.TptStandalone; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Index 0 is the only valid slot because SlotCount is 1.
            switch (index)
            {
                case 0: return slot.Fill(this.Standalone);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdsTptStandalone, Builder>
        {
            protected override TdsTptStandalone CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdsTptStandalone(ref location);
            }

            protected override TdsTptStandalone CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdsTptStandalone(text);
            }

            public override Builder CreateBuilder(TdsTptStandalone node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdsTptStandalone, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Serves as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723739276773L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdsTptStandalone>
        {
            public override long Key
            {
                get { return TdsTptStandalone.uniqueKey; }
            }

            protected override void WriteChildren(TdsTptStandalone node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes the single keyword; CreateObject reads one node back and casts it, which
                // throws InvalidCastException if that node is not a TdsKeyword.
                ctx.Write(node.Standalone);
            }

            protected override TdsTptStandalone CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdsTptStandalone(
                    (TdsKeyword)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// The replacer context is applied to the keyword, and the result is wrapped in a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateTptStandalone(
                ctx.Apply(this.Standalone));
        }

        /// <summary>
        /// No parameter can change the keyword, so every copy carries the same Standalone instance;
        /// only tracking goes through the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTptStandalone Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var x = TdsEmit.Instance.CreateTptStandalone(
                this.Standalone);
            this.TrackCopy(x, trackerTokenSource);
            return x;
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsTptStandalone>
        {
            /// <summary>
            /// Nothing is captured from the origin because the builder has no editable members.
            /// </summary>
            public Builder(TdsTptStandalone origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return TdsConstants.TptStandalone; }
            }

            /// <summary>
            /// With an origin, the result is a tracked copy of it. Without one, the node is emitted
            /// from Comments alone and no keyword is passed. An ArgumentNullException from that
            /// call is rethrown through GetMissingMemberException.
            /// </summary>
            protected override TdsTptStandalone BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.CopyTrackerToken);
                }

                try
                {
                    return TdsEmit.Instance.TptStandalone(Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
