/*
 * Defines an immutable syntax-tree node made of a required Extra keyword and an optional
 * update/delete keyword, together with its factory, serializer and builder. Instances come from
 * the validating internal constructors or from the Builder, and both routes end in protected
 * constructors that only store the two fields. GetSlot exposes the children in the fixed order
 * Extra then UpdateDelete, and the Serializer writes and reads them in that same order. Copy,
 * Replace and the Builder never change an existing node; each produces a new one through
 * TdsEmit.Instance.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using ICopyTracker = Zenletia.Common.Tools.ICopyTrackerTokenSource;
using System.ComponentModel.Composition;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
    #pragma warning disable CS1591

    /// <summary>
    /// Derives from TdsTPumpDmlLabelAction, so its static Factory and nested Builder are declared
    /// with new to hide the base members of the same name.
    /// </summary>
    public class TdsTPumpDmlLabelExtra : TdsTPumpDmlLabelAction
    {
        //(@constant typeName = "TPumpDmlLabelExtra")
        public readonly TdsKeyword Extra;
        //(@option)
        public readonly Option<TdsUpdateDeleteKeyword> UpdateDelete;

        #region Basic Node

        public const string NodeName = "TPumpDmlLabelExtra";

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards extra
        /// unchanged. Placing the check in the initializer makes it run before the chained storing
        /// constructor. A null extra raises ArgumentNullException named "Extra"; UpdateDelete is an
        /// Option and is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpDmlLabelExtra(TdsKeyword extra, Option<TdsUpdateDeleteKeyword> updateDelete)
            : this(MemberValidation(extra)
                ? extra
                : null, updateDelete, 0)
        {
        }
        
        /// <summary>
        /// Never returns false: a null keyword throws instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword extra)
        {
            string memberName = null;
            memberName = (extra == null ? "Extra" : null);
            if (memberName != null)
                throw new ArgumentNullException(memberName, "TdsTPumpDmlLabelExtra must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores without checks; the unused int only separates this overload from the validating
        /// one. The Serializer calls it directly, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpDmlLabelExtra(TdsKeyword extra, Option<TdsUpdateDeleteKeyword> updateDelete, int __filler)
            : base(0)
        {
            this.Extra = extra;
            this.UpdateDelete = updateDelete;
        }

        /// <summary>
        /// Same check as the first constructor, plus a recorded source location through the
        /// location-aware storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpDmlLabelExtra(TdsKeyword extra, Option<TdsUpdateDeleteKeyword> updateDelete, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(extra)
                ? extra
                : null, updateDelete)
        {
        }

        /// <summary>
        /// Passes false as the base error flag, so nodes built here count as regular nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpDmlLabelExtra(
 ref LocationInfo locationInfo, TdsKeyword extra, Option<TdsUpdateDeleteKeyword> updateDelete)
            : base(ref locationInfo, false)
        {
            this.Extra = extra;
            this.UpdateDelete = updateDelete;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpDmlLabelExtra(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// This constructor and the next build error nodes for NodeFactory, from raw text or from a
        /// location with the error flag set to true. Neither assigns Extra or UpdateDelete.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpDmlLabelExtra(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpDmlLabelExtra(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpDmlLabelExtra(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.TPumpDmlLabelExtra; }
        }

        /// <summary>
        /// Index 0 yields Extra and 1 yields UpdateDelete, matching SlotCount of 2; the Option
        /// fills the slot itself, covering the absent case. Other indexes throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.Extra);
            if (index == 1)
                return this.UpdateDelete.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        #endregion

        #region Pluggable node factory
        
        // Singleton object containing the pluggable factory for the node
        private static NodeFactory factory;

        /// <summary>
        /// Created on first access and cached in the static field, so later reads return the same
        /// instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TdsTPumpDmlLabelExtra, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Leaving updateDelete null keeps the current value, while any supplied Option, even an
        /// empty one, replaces it; Extra is always carried over. The new node is registered through
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpDmlLabelExtra Copy(Option<TdsUpdateDeleteKeyword>? updateDelete = null, ICopyTracker trackerTokenSource = null)
        {
            var new_node = TdsEmit.Instance.CreateTPumpDmlLabelExtra(this.Extra, updateDelete.HasValue ? updateDelete.Value : this.UpdateDelete);
            TrackCopy(new_node, trackerTokenSource);
            return new_node;
        }

        /// <summary>
        /// Builds a new node from each child after the replacer context has been applied to it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateTPumpDmlLabelExtra(ctx.Apply<TdsKeyword>(this.Extra), ctx.Apply<TdsUpdateDeleteKeyword>(this.UpdateDelete));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTPumpDmlLabelExtra, Builder>
        {
            protected override TdsTPumpDmlLabelExtra CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTPumpDmlLabelExtra(ref location);
            }

            protected override TdsTPumpDmlLabelExtra CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTPumpDmlLabelExtra(text);
            }

            public override Builder CreateBuilder(TdsTPumpDmlLabelExtra node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsTPumpDmlLabelExtra>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdsTPumpDmlLabelExtra node, SerializerContext ctx)
            {
                // CreateObject depends on this order: Extra first, then the Option.
                ctx.Write(node.Extra);
                node.UpdateDelete.Serialize(ctx);
            }

            protected override TdsTPumpDmlLabelExtra CreateObject(SerializerContext ctx)
            {
                return new TdsTPumpDmlLabelExtra((TdsKeyword)ctx.Read(), Option<TdsUpdateDeleteKeyword>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key to identify this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723739347447L;

        #endregion

        #region Node Builder

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdsTPumpDmlLabelExtra>
        {
            /// <summary>
            /// Holds only the optional keyword; the builder has no Extra field.
            /// </summary>
            private TdsUpdateDeleteKeyword updateDelete;

            /// <summary>
            /// Copies UpdateDelete from the origin only when present; otherwise the field stays
            /// null.
            /// </summary>
            public Builder(TdsTPumpDmlLabelExtra origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.UpdateDelete.HasValue)
                        this.updateDelete = origin.UpdateDelete.Value;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.TPumpDmlLabelExtra; }
            }

            public TdsUpdateDeleteKeyword UpdateDelete
            {
                get { return this.updateDelete; }
                set { this.updateDelete = value; SetModified();}
            }

            /// <summary>
            /// With an origin, the node is built through Copy, keeping the origin's Extra and
            /// wrapping the current field in a new Option. Otherwise only the optional keyword and
            /// Comments go to TdsEmit, and an ArgumentNullException from TdsEmit becomes the
            /// builder's missing-member exception.
            /// </summary>
            protected override TdsTPumpDmlLabelExtra BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        new Option<TdsUpdateDeleteKeyword>(this.updateDelete),
 CopyTrackerToken);
                }
                try
                {
                    return TdsEmit.Instance.TPumpDmlLabelExtra(
 updateDelete
, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion

    }

    #pragma warning restore CS1591
}
