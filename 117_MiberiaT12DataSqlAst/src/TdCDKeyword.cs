/*
 * Models the CD keyword of a CREATE DATABASE statement as a tree node that wraps one TdKeyword
 * child, Cd, held in slot 0. The checked internal constructors reject a null child, and the filler
 * constructor used by deserialization stores it as given. Copy and Replace produce new nodes
 * through TdEmit. The static Factory creates error nodes and builders, and the nested Serializer
 * writes and reads back the single child.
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
    /// Represents the SQL construct: <c>[create database] CD</c>.
    /// </summary>
    public class TdCDKeyword : TdCreateDatabaseKeywordAbstract
    {
        /// <summary>
        /// The only child; it stays null on error nodes made from a location or from text.
        /// </summary>
        public readonly TdKeyword Cd;

        public const string NodeName = "CDKeyword";

        /// <summary>
        /// Gets the factory to create the node <see cref="TdCDKeyword"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdCDKeyword,Builder> Factory
        {
            // Created on first access, after which the same NodeFactory is returned.
            get { return (factory ?? (factory = new NodeFactory())); }
        }

        private static NodeFactory factory = null;

        #region Constructors

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards cd
        /// and the stored Cd is never null on this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCDKeyword(
            TdKeyword cd)
            : this(
            MemberValidation(cd) ? cd : null,
            0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(
            TdKeyword cd)
        {
            // Cd is the only member checked, so a null cd always reports the name "Cd".
            String badMember =
                cd == null ?
                "Cd"
                : null;

            if (badMember != null)
            {
                throw new ArgumentNullException(badMember, "TdCDKeyword must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int separates this constructor, which does no checks, from the validating
        /// one; deserialization calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCDKeyword(
            TdKeyword cd,
            int __filler)
            : base(0)
        {
            Cd = cd;
        }

        [ExcludeFromCodeCoverage]
        internal TdCDKeyword(
            TdKeyword cd,
            ref LocationInfo locationInfo)
            : this(
            ref locationInfo,
            MemberValidation(cd) ? cd : null)
        {
        }

        /// <summary>
        /// isError false marks a complete node, unlike the location-only overload, which passes
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCDKeyword(
            ref LocationInfo locationInfo,
            TdKeyword cd)
            : base(
            ref locationInfo, false)
        {
            Cd = cd;
        }

        [ExcludeFromCodeCoverage]
        protected TdCDKeyword(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCDKeyword(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCDKeyword(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a PlainAtom through the base constructor and sets no Cd.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCDKeyword(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Protected methods

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType
        {
            get { return TdConstants.CDKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            // Slot 0 is the only valid index, consistent with SlotCount 1; any other index throws
            // ArgumentException.
            if (index == 0)
            {
                return slot.Fill(Cd);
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
        public TdCDKeyword Copy(
             ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copy rebuilds from the current Cd through TdEmit and has no parameter to replace it;
            // TrackCopy then gets the new node and the optional token source.
            TdCDKeyword newNode = TdEmit.Instance.CreateCDKeyword(Cd);
            base.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Cd is passed through ctx.Apply and the result is wrapped in a new node.
            return TdEmit.Instance.CreateCDKeyword(
                ctx.Apply(Cd));
        }

        /// <summary>
        /// Provides a NodeFactory to create the node <see cref="TdCDKeyword"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCDKeyword, Builder>
        {
            /// <summary>
            /// Error nodes come from the constructors that set isError or take raw text, and they
            /// leave Cd unset.
            /// </summary>
            protected override TdCDKeyword CreateErrorNode(ref LocationInfo location)
            {
                return new TdCDKeyword(ref location);
            }

            protected override TdCDKeyword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCDKeyword(text);
            }
            
            public override Builder CreateBuilder(TdCDKeyword node)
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
        internal class Serializer : Compound.CompoundSerializer<TdCDKeyword>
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
            protected override void WriteChildren(TdCDKeyword node, SerializerContext ctx)
            {
                // This single write pairs with the single read in CreateObject, which casts the
                // value back to TdKeyword.
                ctx.Write(node.Cd);
            }

            /// <summary>
            /// Create an instance of the node.
            /// </summary>
            protected override TdCDKeyword CreateObject(SerializerContext ctx)
            {
                return
                    new TdCDKeyword(
                        (TdKeyword)ctx.Read(),
                        0);
            }
        }
        /// <summary>
        /// Returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723623519847L;

        #endregion
        #region Node Builder

        /// <summary>
        /// Represents a builder for the node <see cref="TdCDKeyword"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCDKeyword>
        {
            /// <summary>
            /// The builder has no field for Cd, so only the origin and the base builder's state
            /// shape the result.
            /// </summary>
            public Builder(TdCDKeyword origin = null)
                : base(origin)
            {
            }

            /// <summary>
            /// Gets the type id for the node being built.
            /// </summary>
            public override Int32 TypeId
            {
                get { return TdConstants.CDKeyword; }
            }

            protected override TdCDKeyword BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the builder returns a copy of it made under the builder's
                    // copy-tracker token.
                    return Origin.Copy(CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.CDKeyword(
                            Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // An ArgumentNullException raised while building is rethrown as the
                        // exception that GetMissingMemberException creates from it.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
        #endregion
    }
}
