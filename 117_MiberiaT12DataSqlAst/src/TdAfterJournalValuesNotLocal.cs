/*
 * Models AFTER JOURNAL NOT LOCAL as a tree node holding two readonly SqlKeyword children, Not in
 * slot 0 and Local in slot 1. The internal constructors check both children for null before
 * chaining, while the filler constructor used by deserialization assigns them directly. Copy and
 * Replace create new nodes through TdEmit, and the static Factory supplies error nodes and
 * builders. The nested Serializer writes Not and then Local, and reads them back in that order.
 */
using Miberia.T12Data.Sql;
using System.Diagnostics.CodeAnalysis;

using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Represents the SQL construct: <c>[AFTER JOURNAL] <see cref="Not"/> LOCAL</c>.
    /// </summary>
    public class TdAfterJournalValuesNotLocal : TdAfterJournalValues
    {
        /// <summary>
        /// The member constructors set both keywords together, and both remain null on error nodes.
        /// </summary>
        public readonly SqlKeyword Not;
        public readonly SqlKeyword Local;

        public const string NodeName = "AfterJournalValuesNotLocal";

        /// <summary>
        /// Gets the factory to create the node <see cref="TdAfterJournalValuesNotLocal"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdAfterJournalValuesNotLocal,Builder> Factory
        {
            // Created on the first read of Factory and reused afterwards.
            get { return (factory ?? (factory = new NodeFactory())); }
        }

        private static NodeFactory factory = null;

        #region Constructors

        /// <summary>
        /// Validation runs while the arguments of the chained call are evaluated, so a null keyword
        /// throws before any base constructor runs; when it passes, both arguments go through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAfterJournalValuesNotLocal(
            SqlKeyword notKeyword,
            SqlKeyword localKeyword)
            : this(
            MemberValidation(notKeyword, localKeyword) ? notKeyword : null,
            localKeyword,
            0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(
            SqlKeyword notKeyword,
            SqlKeyword localKeyword)
        {
            // Not is checked first, so if both keywords are null the exception names "Not";
            // "Local" is reported only when Not is present.
            String badMember =
                notKeyword == null ?
                "Not"
                : (localKeyword == null ?
                "Local"
                : null);

            if (badMember != null)
            {
                throw new ArgumentNullException(badMember, "TdAfterJournalValuesNotLocal must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter is a placeholder that selects this overload, which does no null
        /// checks; CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAfterJournalValuesNotLocal(
            SqlKeyword notKeyword,
            SqlKeyword localKeyword,
            int __filler)
            : base(0)
        {
            Not = notKeyword;
            Local = localKeyword;
        }

        /// <summary>
        /// Runs the same validation as the location-free overload, then forwards the location with
        /// isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAfterJournalValuesNotLocal(
            SqlKeyword notKeyword,
            SqlKeyword localKeyword,
            ref LocationInfo locationInfo)
            : this(
            ref locationInfo,
            MemberValidation(notKeyword, localKeyword) ? notKeyword : null,
            localKeyword)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAfterJournalValuesNotLocal(
            ref LocationInfo locationInfo,
            SqlKeyword notKeyword,
            SqlKeyword localKeyword)
            : base(
            ref locationInfo, false)
        {
            Not = notKeyword;
            Local = localKeyword;
        }

        [ExcludeFromCodeCoverage]
        protected TdAfterJournalValuesNotLocal(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdAfterJournalValuesNotLocal(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// isError is true and neither keyword is set; NodeFactory builds error nodes through this
        /// overload and the text overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdAfterJournalValuesNotLocal(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAfterJournalValuesNotLocal(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Protected methods

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType
        {
            get { return TdConstants.AfterJournalValuesNotLocal; }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            // Slots follow source order, Not before Local; any index other than 0 or 1 throws,
            // matching SlotCount 2.
            if (index == 0)
            {
                return slot.Fill(Not);
            }
            else if (index == 1)
            {
                return slot.Fill(Local);
            }
            else
            {
                throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount
        {
            get { return 2; }
        }

        #endregion

        #region Public methods

        [ExcludeFromCodeCoverage]
        public TdAfterJournalValuesNotLocal Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copy takes no member overrides: the new node reuses the same Not and Local keywords
            // through TdEmit, and TrackCopy then receives the new node and the optional token
            // source.
            TdAfterJournalValuesNotLocal newNode = TdEmit.Instance.CreateAfterJournalValuesNotLocal(Not, Local);
            base.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each keyword is mapped through ctx.Apply on its own, and the pair is rebuilt into a
            // new node.
            return TdEmit.Instance.CreateAfterJournalValuesNotLocal(
                ctx.Apply(Not), ctx.Apply(Local));
        }

        /// <summary>
        /// Provides a NodeFactory to create the node <see cref="TdAfterJournalValuesNotLocal"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdAfterJournalValuesNotLocal, Builder>
        {
            /// <summary>
            /// Error nodes made here carry no keywords, only a location or text.
            /// </summary>
            protected override TdAfterJournalValuesNotLocal CreateErrorNode(ref LocationInfo location)
            {
                return new TdAfterJournalValuesNotLocal(ref location);
            }

            protected override TdAfterJournalValuesNotLocal CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAfterJournalValuesNotLocal(text);
            }
            
            public override Builder CreateBuilder(TdAfterJournalValuesNotLocal node)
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
        internal class Serializer : Compound.CompoundSerializer<TdAfterJournalValuesNotLocal>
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
            protected override void WriteChildren(TdAfterJournalValuesNotLocal node, SerializerContext ctx)
            {
                // This order fixes the stream layout: CreateObject reads two values and casts them
                // to SqlKeyword in the same order, so swapping either side would exchange Not and
                // Local.
                ctx.Write(node.Not);
                ctx.Write(node.Local);
            }

            /// <summary>
            /// Create an instance of the node.
            /// </summary>
            protected override TdAfterJournalValuesNotLocal CreateObject(SerializerContext ctx)
            {
                return
                    new TdAfterJournalValuesNotLocal(
                        (SqlKeyword)ctx.Read(),
                        (SqlKeyword)ctx.Read(),
                        0);
            }
        }
        /// <summary>
        /// Exposed as Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723623518339L;

        #endregion
        #region Node Builder

        /// <summary>
        /// Represents a builder for the node <see cref="TdAfterJournalValuesNotLocal"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdAfterJournalValuesNotLocal>
        {
            /// <summary>
            /// The builder keeps no keyword fields of its own; only the origin and what the base
            /// builder tracks affect the result.
            /// </summary>
            public Builder(TdAfterJournalValuesNotLocal origin = null)
                : base(origin)
            {
            }

            /// <summary>
            /// Gets the type id for the node being built.
            /// </summary>
            public override Int32 TypeId
            {
                get { return TdConstants.AfterJournalValuesNotLocal; }
            }

            protected override TdAfterJournalValuesNotLocal BuildImpl()
            {
                if (Origin != null)
                {
                    // When editing an existing node, the builder copies it under its own tracker
                    // token, because it has no member that can change.
                    return Origin.Copy(CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.AfterJournalValuesNotLocal(
                            Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // An ArgumentNullException raised while TdEmit builds the node is replaced
                        // by the exception that GetMissingMemberException creates from it.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
        #endregion
    }
}
