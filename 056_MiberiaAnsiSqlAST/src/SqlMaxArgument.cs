/*
 * Defines the syntax-tree node for a MAX size argument, which holds one keyword child, Max, and
 * reports "MAX" as its precision value. Validating constructors reject a null keyword, while the
 * serializer, error and text paths store it without that check. The keyword is the node's single
 * slot, is serialized alone, and is re-created through SqlEmit.Instance in Copy and Replace. A
 * lazily created NodeFactory supplies error nodes and builders. The Builder either copies an
 * origin node or asks SqlEmit for a new one built from the collected comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// The AST root node for the following rule(s):
    ///   MaxArgument
    /// </summary>
    public class SqlMaxArgument : SqlDataTypeSizeArgument
    {
        #region Members

        /// <summary><para><b>CS Type:</b> SqlKeyword</para></summary>
        public readonly SqlKeyword Max;

        /// <summary><para><b>CS Type:</b> constant string</para></summary>
        public new const string NodeName = "MaxArgument";

        #endregion
        /// <summary>
        /// Returns the literal "MAX" without reading the Max keyword, so it gives the same result
        /// even for error nodes whose keyword is null.
        /// </summary>
        public override string GetPrecisionValue() => "MAX";
        #region Constructor and related methods

        /// <summary>
        /// Runs MemberValidation inside the initializer expression, since a constructor initializer
        /// cannot contain statements. A null keyword throws ArgumentNullException, and the null
        /// branch of the conditional is never reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlMaxArgument(
            SqlKeyword max)
            : this((MemberValidation(max) ? max : null), 0)
        {
            // empty
        }

        /// <summary>
        /// Returns true when max is set so it can sit inside the conditional; otherwise it throws,
        /// naming "Max".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword max)
        {
            // Throw an exception if the assertion fails.
            string msg = (max == null ? "Max" : null);
            if (msg != null)
            {
                throw new ArgumentNullException(msg, "SqlMaxArgument must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the keyword unchecked. The serializer calls this overload with 0, so a
        /// deserialized node is not validated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMaxArgument(
            SqlKeyword max,
            Int32 __filler) // This parameter is needed to distinguish this constructor from the public constructor
            : base(0) // Must disambiguate (only one custom constructor)
        {
            this.Max = max;
        }

        /// <summary>
        /// Location-carrying validating constructor. It forwards to the overload that takes the
        /// same values with the location first, which keeps the two signatures distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlMaxArgument(
            SqlKeyword max,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(max) ? max : null))
        {
            // empty
        }

        /// <summary>
        /// Stores the keyword with its location and passes false to the base, the argument that the
        /// error constructors set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMaxArgument(
            ref LocationInfo locationInfo,
            SqlKeyword max)
            : base(ref locationInfo, false)
        {
            this.Max = max;
        }

        [ExcludeFromCodeCoverage]
        protected SqlMaxArgument(
            ref LocationInfo locationInfo,
            Boolean isError)
            : base(ref locationInfo, isError)
        {
            // empty
        }

        /// <summary>
        /// Error node built from raw text atoms for NodeFactory; Max stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlMaxArgument(
            Sequence<PlainAtom> text)
            : base(text)
        {
            // empty
        }

        /// <summary>
        /// Error node at a location: passes true to the base and leaves Max null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlMaxArgument(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            // empty
        }

        [ExcludeFromCodeCoverage]
        protected SqlMaxArgument(
            PlainAtom node)
            : base(node)
        {
            // empty
        }

        #endregion
        #region Compound overrides

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType
        {
            get { return SqlConstants.MaxArgument ; }
        }

        /// <summary>
        /// Maps index 0 to Max, matching SlotCount of 1; every other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.Max);

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { return 1; } }

        #endregion
        #region Factory

        /// <summary>
        /// Cached factory, created on the first read of Factory and returned thereafter.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlMaxArgument, Builder> Factory
        {
            get { return (factory ?? (factory = new NodeFactory())); }
        }

        #endregion
        #region Internal Factory Class

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlMaxArgument, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads return nodes whose Max keyword is null.
            /// </summary>
            protected override SqlMaxArgument CreateErrorNode(ref LocationInfo location)
            {
                return new SqlMaxArgument(ref location);
            }

            protected override SqlMaxArgument CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlMaxArgument(text);
            }

            public override Builder CreateBuilder(SqlMaxArgument node)
            {
                return new Builder(node);
            }
        }

        #endregion
        #region Internal Serializer Class

        /// <summary>
        /// ISerializerDelegate for SqlMaxArgument
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlMaxArgument>
        {
            /// <summary>
            /// Reports the uniqueKey constant as this serializer's key.
            /// </summary>
            public override Int64 Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the single child; CreateObject reads it back at the same position, so the two
            /// must change together.
            /// </summary>
            protected override void WriteChildren(SqlMaxArgument node, SerializerContext ctx)
            {
                ctx.Write(node.Max);
            }

            /// <summary>
            /// Builds through the non-validating overload, so the value read is not null-checked.
            /// </summary>
            protected override SqlMaxArgument CreateObject(SerializerContext ctx)
            {
                return new SqlMaxArgument(
                    (SqlKeyword)ctx.Read(),
                    0);
            }
        }
        private const Int64 uniqueKey = 639276723486545068L;

        #endregion
        #region Copy method

        /// <summary>
        /// Creates a node with the same keyword through SqlEmit.Instance and registers it with
        /// TrackCopy. Nothing can be overridden, so Max always comes from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlMaxArgument Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlMaxArgument node =
                SqlEmit.Instance.CreateMaxArgument(
                    this.Max);

            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        #endregion
        #region Visitor support

        ///<inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(
            ReplacerContext ctx)
        {
            // Applies the replacer context to the Max keyword and rebuilds a node from the result.
            return SqlEmit.Instance.CreateMaxArgument(ctx.Apply<SqlKeyword>(this.Max));
        }

        #endregion
        #region Builder class

        /// <summary>
        /// Builder with no settable members: it copies an origin node if there is one, otherwise it
        /// requests a node from SqlEmit using only the collected comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        #region Builder class

        public class Builder : CompoundBuilder<SqlMaxArgument>
        {
            public Builder(
                SqlMaxArgument origin = null)
                : base(origin)
            {
            }

            public override Int32 TypeId { get { return SqlConstants.MaxArgument; } }

            protected override SqlMaxArgument BuildImpl()
            {
                if (Origin != null)
                {
                    // The origin path keeps the origin's keyword and ignores the builder's
                    // Comments.
                    return Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.MaxArgument(this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from SqlEmit is handed to
                    // GetMissingMemberException, and the exception it returns is thrown instead.
                    throw base.GetMissingMemberException(e);
                }
            }
        }

        #endregion

        #endregion
    }
}
