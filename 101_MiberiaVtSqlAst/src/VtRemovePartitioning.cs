/*
 * An immutable syntax-tree node for an alter-table action made of exactly two required keywords
 * and no other content. The validating constructors reject a null keyword and chain to
 * field-assigning ones, and the error-node constructors hold a location or raw text instead.
 * GetSlot exposes both keywords as atoms, Copy and Replace rebuild through VtEmit.Instance, and
 * the Serializer writes and reads the pair in a fixed order. The Builder has nothing to edit, so
 * it either copies its origin or emits a fresh node from comments alone.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
    public class VtRemovePartitioning : SqlAlterTableAction, IVtAst, IAst, IVisitable<IAst>, ILocatable
    {
        public readonly VtKeyword Remove;
        public readonly VtKeyword Partitioning;
        public const string NodeName = "RemovePartitioning";
        /// <summary>
        /// Assigned once in the static constructor from VtLanguageServices.InitToken, and read by
        /// every instance constructor.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723730531338L;

        /// <summary>
        /// Runs before the first instance or static member use, so VtLanguageServices.InitToken has
        /// been read before any node exists.
        /// </summary>
        static VtRemovePartitioning()
        {
            InitToken = VtLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal VtRemovePartitioning(VtKeyword @remove, VtKeyword partitioning)
            : this(MemberValidation(@remove, partitioning) ? @remove : null, partitioning, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(VtKeyword @remove, VtKeyword partitioning)
        {
            // The first missing member wins, with Remove checked before Partitioning; for example,
            // a non-null Remove and a null Partitioning give the parameter name "Partitioning".
            string missing = @remove == null ? "Remove" : partitioning == null ? "Partitioning" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "VtRemovePartitioning must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns without checks; the int parameter only separates this overload from the
        /// validating one, and Serializer.CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtRemovePartitioning(VtKeyword @remove, VtKeyword partitioning, int __filler)
            : base(0)
        {
            // The read value is discarded; only the access to the static field matters.
            _ = InitToken;
            Remove = @remove;
            Partitioning = partitioning;
        }

        [ExcludeFromCodeCoverage]
        internal VtRemovePartitioning(VtKeyword @remove, VtKeyword partitioning, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@remove, partitioning) ? @remove : null, partitioning)
        {
        }

        /// <summary>
        /// Location-carrying variant: the keywords are assigned as given, and isError false goes to
        /// the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtRemovePartitioning(ref LocationInfo locationInfo, VtKeyword @remove, VtKeyword partitioning)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Remove = @remove;
            Partitioning = partitioning;
        }

        /// <summary>
        /// Both keywords stay null, and isError decides how the base marks the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtRemovePartitioning(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node from raw text with both keywords null, reached through
        /// NodeFactory.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtRemovePartitioning(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location, always flagged by passing true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtRemovePartitioning(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtRemovePartitioning(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return VtConstants.RemovePartitioning; }
        }

        /// <summary>
        /// Both children are atoms: 0 is Remove and 1 is Partitioning, and any other index throws,
        /// matching SlotCount 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)Remove);
            }
            if (index == 1)
            {
                return slot.Fill((Atom)Partitioning);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<VtRemovePartitioning, Builder> Factory
        {
            // Built on first access, then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Nothing is replaceable, so the copy reuses both keywords and differs from this node only
        /// as a new instance linked through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtRemovePartitioning Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            VtRemovePartitioning copy = VtEmit.Instance.CreateRemovePartitioning(Remove, Partitioning);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each keyword passes through the replacer, in slot order, before a new node is
            // emitted.
            return VtEmit.Instance.CreateRemovePartitioning(ctx.Apply<VtKeyword>(Remove), ctx.Apply<VtKeyword>(Partitioning));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return VtLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtRemovePartitioning, Builder>
        {
            protected override VtRemovePartitioning CreateErrorNode(ref LocationInfo location)
            {
                return new VtRemovePartitioning(ref location);
            }

            protected override VtRemovePartitioning CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtRemovePartitioning(text);
            }

            public override Builder CreateBuilder(VtRemovePartitioning node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<VtRemovePartitioning>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(VtRemovePartitioning node, SerializerContext ctx)
            {
                // The order must match CreateObject, which reads Remove first.
                ctx.Write<VtKeyword>(node.Remove);
                ctx.Write<VtKeyword>(node.Partitioning);
            }

            protected override VtRemovePartitioning CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation gives the first Read to Remove and the second
                // to Partitioning. The filler constructor skips MemberValidation.
                return new VtRemovePartitioning((VtKeyword)ctx.Read(), (VtKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtRemovePartitioning>
        {
            /// <summary>
            /// Keeps no member state, since the node has nothing a caller can change.
            /// </summary>
            public Builder(VtRemovePartitioning origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return VtConstants.RemovePartitioning; }
            }

            /// <summary>
            /// With an origin, the result is a tracked copy of it. Otherwise only the comments
            /// reach VtEmit.Instance.RemovePartitioning, so the builder supplies no keywords, and
            /// an ArgumentNullException from that call becomes the missing-member exception.
            /// </summary>
            protected override VtRemovePartitioning BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return VtEmit.Instance.RemovePartitioning(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
