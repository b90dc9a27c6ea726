/*
 * Defines an immutable syntax-tree node made of a required Duplicate keyword and an optional
 * insert/update keyword, together with its factory, serializer and builder. Instances come from
 * the validating internal constructors or from the Builder, and both routes end in protected
 * constructors that only store the two fields. GetSlot exposes the children in the fixed order
 * Duplicate then InsertUpdate, and the Serializer writes and reads them in that same order. Copy,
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
    /// The fields are readonly, so a changed node is obtained through Copy, Replace or the Builder,
    /// not by assignment.
    /// </summary>
    public class TdsTPumpDmlLabelDuplicate : TdsStat, ITPump
    {
        //(@constant typeName = "TPumpDmlLabelDuplicate")
        public readonly TdsKeyword Duplicate;
        //(@option)
        public readonly Option<TdsInsertUpdateKeyword> InsertUpdate;

        #region Basic Node

        public const string NodeName = "TPumpDmlLabelDuplicate";

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards
        /// duplicate unchanged. Placing the check in the initializer makes it run before the
        /// chained storing constructor. A null duplicate raises ArgumentNullException named
        /// "Duplicate"; InsertUpdate is an Option and is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpDmlLabelDuplicate(TdsKeyword duplicate, Option<TdsInsertUpdateKeyword> insertUpdate)
            : this(MemberValidation(duplicate)
                ? duplicate
                : null, insertUpdate, 0)
        {
        }
        
        /// <summary>
        /// Never returns false: a null keyword throws instead, so the result is only ever true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword duplicate)
        {
            string memberName = null;
            memberName = (duplicate == null ? "Duplicate" : null);
            if (memberName != null)
                throw new ArgumentNullException(memberName, "TdsTPumpDmlLabelDuplicate must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores without checks; the unused int only gives this overload a signature distinct from
        /// the validating one. The Serializer calls it directly, so nodes read back from a stream
        /// do not pass through MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpDmlLabelDuplicate(TdsKeyword duplicate, Option<TdsInsertUpdateKeyword> insertUpdate, int __filler)
            : base(0)
        {
            this.Duplicate = duplicate;
            this.InsertUpdate = insertUpdate;
        }

        /// <summary>
        /// Same check as the first constructor, but it also records a source location through the
        /// location-aware storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpDmlLabelDuplicate(TdsKeyword duplicate, Option<TdsInsertUpdateKeyword> insertUpdate, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(duplicate)
                ? duplicate
                : null, insertUpdate)
        {
        }

        /// <summary>
        /// Passes false as the base error flag, so nodes built here count as regular nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpDmlLabelDuplicate(
 ref LocationInfo locationInfo, TdsKeyword duplicate, Option<TdsInsertUpdateKeyword> insertUpdate)
            : base(ref locationInfo, false)
        {
            this.Duplicate = duplicate;
            this.InsertUpdate = insertUpdate;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpDmlLabelDuplicate(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// This constructor and the next build error nodes for NodeFactory, one from raw text and
        /// one from a location with the error flag set to true. Neither assigns Duplicate or
        /// InsertUpdate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpDmlLabelDuplicate(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpDmlLabelDuplicate(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpDmlLabelDuplicate(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.TPumpDmlLabelDuplicate; }
        }

        /// <summary>
        /// Index 0 yields Duplicate and 1 yields InsertUpdate, matching SlotCount of 2; the Option
        /// fills the slot itself, which covers the absent case. Any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.Duplicate);
            if (index == 1)
                return this.InsertUpdate.Fill(ref slot);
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
        public static Factory<TdsTPumpDmlLabelDuplicate, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument, the default, keeps the current InsertUpdate, while any supplied Option,
        /// even an empty one, replaces it; Duplicate is always carried over. The new node is then
        /// passed to TrackCopy with the given tracker.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpDmlLabelDuplicate Copy(Option<TdsInsertUpdateKeyword>? insertUpdate = null, ICopyTracker trackerTokenSource = null)
        {
            var new_node = TdsEmit.Instance.CreateTPumpDmlLabelDuplicate(this.Duplicate, insertUpdate.HasValue ? insertUpdate.Value : this.InsertUpdate);
            TrackCopy(new_node, trackerTokenSource);
            return new_node;
        }

        /// <summary>
        /// Builds a new node from each child after the replacer context has been applied to it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateTPumpDmlLabelDuplicate(ctx.Apply<TdsKeyword>(this.Duplicate), ctx.Apply<TdsInsertUpdateKeyword>(this.InsertUpdate));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTPumpDmlLabelDuplicate, Builder>
        {
            protected override TdsTPumpDmlLabelDuplicate CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTPumpDmlLabelDuplicate(ref location);
            }

            protected override TdsTPumpDmlLabelDuplicate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTPumpDmlLabelDuplicate(text);
            }

            public override Builder CreateBuilder(TdsTPumpDmlLabelDuplicate node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsTPumpDmlLabelDuplicate>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdsTPumpDmlLabelDuplicate node, SerializerContext ctx)
            {
                // Order matters: CreateObject reads Duplicate first and then the Option.
                ctx.Write(node.Duplicate);
                node.InsertUpdate.Serialize(ctx);
            }

            protected override TdsTPumpDmlLabelDuplicate CreateObject(SerializerContext ctx)
            {
                return new TdsTPumpDmlLabelDuplicate((TdsKeyword)ctx.Read(), Option<TdsInsertUpdateKeyword>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key to identify this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723739345452L;

        #endregion

        #region Node Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTPumpDmlLabelDuplicate>
        {
            /// <summary>
            /// The builder holds only the optional keyword; it has no Duplicate field.
            /// </summary>
            private TdsInsertUpdateKeyword insertUpdate;

            /// <summary>
            /// Copies InsertUpdate from the origin only when it has a value; otherwise the field
            /// stays null.
            /// </summary>
            public Builder(TdsTPumpDmlLabelDuplicate origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.InsertUpdate.HasValue)
                        this.insertUpdate = origin.InsertUpdate.Value;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.TPumpDmlLabelDuplicate; }
            }

            public TdsInsertUpdateKeyword InsertUpdate
            {
                get { return this.insertUpdate; }
                set { this.insertUpdate = value; SetModified();}
            }

            /// <summary>
            /// With an origin, the node is built through Copy, so Duplicate is reused from the
            /// origin and the current field is wrapped in a new Option. Without an origin, only the
            /// optional keyword and Comments reach TdsEmit. An ArgumentNullException from TdsEmit
            /// is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override TdsTPumpDmlLabelDuplicate BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        new Option<TdsInsertUpdateKeyword>(this.insertUpdate),
 CopyTrackerToken);
                }
                try
                {
                    return TdsEmit.Instance.TPumpDmlLabelDuplicate(
 insertUpdate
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
