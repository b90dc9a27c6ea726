/*
 * Models the AFTER JOURNAL ENUMS clause as a tree node with one readonly child, a
 * TdAfterJournalValuesKeyword. Nodes are created through TdEmit, the static Factory or the nested
 * Builder. The internal constructors check the child for null, while the filler constructor stores
 * it as given. GetSlot and SlotCount expose the child to generic tree walks. Replace and Copy
 * build a new node through TdEmit instead of changing this one, and the nested Serializer writes
 * and reads the single child in the same order.
 */
using Miberia.T12Data.Sql;
using System.Diagnostics.CodeAnalysis;

using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Represents the SQL construct: <c>[AFTER JOURNAL] ENUMS</c>.
    /// </summary>
    public class TdAfterJournalValuesEnums : TdAfterJournalValues
    {
        /// <summary>
        /// The single child, held in slot 0; only constructors set it, and it stays null on error
        /// nodes built from a location or from text.
        /// </summary>
        public readonly TdAfterJournalValuesKeyword AfterJournalEnums;

        public const string NodeName = "AfterJournalValuesEnums";

        /// <summary>
        /// Gets the factory to create the node <see cref="TdAfterJournalValuesEnums"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdAfterJournalValuesEnums,Builder> Factory
        {
            // The factory instance is created on first access and reused for every later call.
            get { return (factory ?? (factory = new NodeFactory())); }
        }

        private static NodeFactory factory = null;

        #region Constructors

        /// <summary>
        /// MemberValidation runs as part of the chained call and either returns true or throws, so
        /// the conditional always passes afterJournalEnums through and null never reaches the
        /// stored field on this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAfterJournalValuesEnums(
            TdAfterJournalValuesKeyword afterJournalEnums)
            : this(
            MemberValidation(afterJournalEnums) ? afterJournalEnums : null,
            0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(
            TdAfterJournalValuesKeyword afterJournalEnums)
        {
            // The null check yields the member name that becomes the exception's parameter name,
            // here "AfterJournalEnums" when the argument is null.
            String badMember =
                afterJournalEnums == null ?
                "AfterJournalEnums"
                : null;

            if (badMember != null)
            {
                throw new ArgumentNullException(badMember, "TdAfterJournalValuesEnums must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int only tells this overload apart from the validating one; this path stores
        /// the argument without any null check, and the serializer's CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAfterJournalValuesEnums(
            TdAfterJournalValuesKeyword afterJournalEnums,
            int __filler)
            : base(0)
        {
            AfterJournalEnums = afterJournalEnums;
        }

        [ExcludeFromCodeCoverage]
        internal TdAfterJournalValuesEnums(
            TdAfterJournalValuesKeyword afterJournalEnums,
            ref LocationInfo locationInfo)
            : this(
            ref locationInfo,
            MemberValidation(afterJournalEnums) ? afterJournalEnums : null)
        {
        }

        /// <summary>
        /// Passes isError false, so a node built with a real member is not marked as an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAfterJournalValuesEnums(
            ref LocationInfo locationInfo,
            TdAfterJournalValuesKeyword afterJournalEnums)
            : base(
            ref locationInfo, false)
        {
            AfterJournalEnums = afterJournalEnums;
        }

        [ExcludeFromCodeCoverage]
        protected TdAfterJournalValuesEnums(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdAfterJournalValuesEnums(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory.CreateErrorNode: isError is true and
        /// AfterJournalEnums is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdAfterJournalValuesEnums(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAfterJournalValuesEnums(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Protected methods

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType
        {
            get { return TdConstants.AfterJournalValuesEnums; }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            // Index 0 is the only valid slot, matching SlotCount of 1; any other index throws
            // ArgumentException.
            if (index == 0)
            {
                return slot.Fill(AfterJournalEnums);
            }
            else
            {
                throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount
        {
            get { return 1; }
        }

        #endregion

        #region Public methods

        [ExcludeFromCodeCoverage]
        public TdAfterJournalValuesEnums Copy(
            TdAfterJournalValuesKeyword afterJournalEnums = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current child through ??, so Copy() with no arguments
            // gives a node with the same child; the new node and the optional token source are
            // then handed to TrackCopy before the node is returned.
            TdAfterJournalValuesEnums newNode = TdEmit.Instance.CreateAfterJournalValuesEnums(afterJournalEnums ?? AfterJournalEnums);
            base.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The child as mapped by ctx.Apply goes into a fresh node made by TdEmit, and this
            // instance is left unchanged.
            return TdEmit.Instance.CreateAfterJournalValuesEnums(
                ctx.Apply(AfterJournalEnums));
        }

        /// <summary>
        /// Provides a NodeFactory to create the node <see cref="TdAfterJournalValuesEnums"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdAfterJournalValuesEnums, Builder>
        {
            /// <summary>
            /// Both error-node methods go to the constructors that mark the node as an error and
            /// set no child.
            /// </summary>
            protected override TdAfterJournalValuesEnums CreateErrorNode(ref LocationInfo location)
            {
                return new TdAfterJournalValuesEnums(ref location);
            }

            protected override TdAfterJournalValuesEnums CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAfterJournalValuesEnums(text);
            }
            
            public override Builder CreateBuilder(TdAfterJournalValuesEnums node)
            {
                return new Builder(node);
            }
            
        }

        #region Serialization

        /// <summary>
        /// PreCompiled code served as the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdAfterJournalValuesEnums>
        {
            /// <summary>
            /// Get the unique key used for serialization.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// For each member we use the serializer context to write its value.
            /// </summary>
            protected override void WriteChildren(TdAfterJournalValuesEnums node, SerializerContext ctx)
            {
                // The write order must match the reads in CreateObject: one child, read back and
                // cast to TdAfterJournalValuesKeyword.
                ctx.Write(node.AfterJournalEnums);
            }

            /// <summary>
            /// Create an instance of the node.
            /// </summary>
            protected override TdAfterJournalValuesEnums CreateObject(SerializerContext ctx)
            {
                return
                    new TdAfterJournalValuesEnums(
                        (TdAfterJournalValuesKeyword)ctx.Read(),
                        0);
            }
        }
        /// <summary>
        /// Returned as Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723623516628L;

        #endregion
        #region Node Builder

        /// <summary>
        /// Represents a builder for the node <see cref="TdAfterJournalValuesEnums"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdAfterJournalValuesEnums>
        {
            /// <summary>
            /// Working copy of the child; it starts as the origin's value when the builder edits an
            /// existing node, and as null otherwise.
            /// </summary>
            private TdAfterJournalValuesKeyword afterJournalEnums;

            public Builder(TdAfterJournalValuesEnums origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    afterJournalEnums = origin.AfterJournalEnums;
                }
            }

            /// <summary>
            /// Gets the type id for the node being built.
            /// </summary>
            public override Int32 TypeId
            {
                get { return TdConstants.AfterJournalValuesEnums; }
            }

            public TdAfterJournalValuesKeyword AfterJournalEnums
            {
                get { return afterJournalEnums; }
                set
                {
                    // Null is refused only when building from scratch; with an origin, null is
                    // accepted and BuildImpl then keeps the origin's child. Example: new
                    // Builder(node) { AfterJournalEnums = null } builds a copy that holds
                    // node.AfterJournalEnums.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "AfterJournalEnums value can't be null.");
                    }

                    afterJournalEnums = value;
                    // Marks the builder as modified after every accepted assignment.
                    SetModified();
                }
            }

            protected override TdAfterJournalValuesEnums BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the ?? inside Copy falls back to the origin's child when the
                    // field is null, and the builder's copy-tracker token is passed along.
                    return Origin.Copy(afterJournalEnums, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.AfterJournalValuesEnums(
                            afterJournalEnums);
                    }
                    catch (ArgumentNullException e)
                    {
                        // If TdEmit rejects a null child with ArgumentNullException, the exception
                        // returned by GetMissingMemberException(e) is thrown in its place.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
        #endregion
    }
}
