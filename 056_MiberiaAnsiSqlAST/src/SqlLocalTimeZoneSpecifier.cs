/*
 * Defines the syntax-tree node for a local time zone specifier, which holds a single keyword
 * child, Local. Validating constructors check that child for null before storing it, while the
 * serializer, the error-node factory and the text constructor use overloads that skip the check.
 * The child is exposed as the node's only slot for generic traversal and is written and read alone
 * when serialized. Copy, Replace and the Builder all obtain new nodes from SqlEmit.Instance. A
 * lazily created NodeFactory hands out error nodes and builders.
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
    ///   LocalTimeZoneSpecifier
    /// </summary>
    public class SqlLocalTimeZoneSpecifier : SqlTimeZoneSpecifier
    {
        #region Members

        /// <summary><para><b>CS Type:</b> SqlKeyword</para></summary>
        public readonly SqlKeyword Local;

        /// <summary><para><b>CS Type:</b> constant string</para></summary>
        public new const string NodeName = "LocalTimeZoneSpecifier";

        #endregion
        #region Constructor and related methods

        /// <summary>
        /// Validating constructor. MemberValidation runs inside the initializer expression because
        /// a constructor initializer cannot hold statements, so a null keyword throws
        /// ArgumentNullException before the storing overload runs. The null branch of the
        /// conditional is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlLocalTimeZoneSpecifier(
            SqlKeyword local)
            : this((MemberValidation(local) ? local : null), 0)
        {
            // empty
        }

        /// <summary>
        /// Returns true when local is set, which lets it sit inside a conditional expression;
        /// otherwise it throws with the parameter name "Local".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword local)
        {
            // Throw an exception if the assertion fails.
            string msg = (local == null ? "Local" : null);
            if (msg != null)
            {
                throw new ArgumentNullException(msg, "SqlLocalTimeZoneSpecifier must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the keyword with no validation. The serializer reaches this overload by passing
        /// 0, so a deserialized node is not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLocalTimeZoneSpecifier(
            SqlKeyword local,
            Int32 __filler) // This parameter is needed to distinguish this constructor from the public constructor
            : base(0) // Must disambiguate (only one custom constructor)
        {
            this.Local = local;
        }

        /// <summary>
        /// Location-carrying form of the validating constructor. It forwards to the overload that
        /// takes the same values with the location first, which keeps the two signatures distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlLocalTimeZoneSpecifier(
            SqlKeyword local,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(local) ? local : null))
        {
            // empty
        }

        /// <summary>
        /// Stores the keyword with its location and passes false to the base, the same argument
        /// that the error constructors set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLocalTimeZoneSpecifier(
            ref LocationInfo locationInfo,
            SqlKeyword local)
            : base(ref locationInfo, false)
        {
            this.Local = local;
        }

        /// <summary>
        /// Leaves Local unassigned and forwards isError unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLocalTimeZoneSpecifier(
            ref LocationInfo locationInfo,
            Boolean isError)
            : base(ref locationInfo, isError)
        {
            // empty
        }

        /// <summary>
        /// NodeFactory uses this to build an error node from a run of raw text atoms; Local stays
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlLocalTimeZoneSpecifier(
            Sequence<PlainAtom> text)
            : base(text)
        {
            // empty
        }

        /// <summary>
        /// Error node at a location: passes true to the base and leaves Local null. NodeFactory's
        /// location overload creates nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlLocalTimeZoneSpecifier(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            // empty
        }

        [ExcludeFromCodeCoverage]
        protected SqlLocalTimeZoneSpecifier(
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
            get { return SqlConstants.LocalTimeZoneSpecifier ; }
        }

        /// <summary>
        /// Maps index 0 to Local, matching SlotCount of 1; any other index, negatives included,
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.Local);

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { return 1; } }

        #endregion
        #region Factory

        /// <summary>
        /// Cached factory instance; the Factory property creates it on first access and returns the
        /// same instance afterwards.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlLocalTimeZoneSpecifier, Builder> Factory
        {
            get { return (factory ?? (factory = new NodeFactory())); }
        }

        #endregion
        #region Internal Factory Class

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlLocalTimeZoneSpecifier, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads return nodes whose Local keyword is null.
            /// </summary>
            protected override SqlLocalTimeZoneSpecifier CreateErrorNode(ref LocationInfo location)
            {
                return new SqlLocalTimeZoneSpecifier(ref location);
            }

            protected override SqlLocalTimeZoneSpecifier CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlLocalTimeZoneSpecifier(text);
            }

            public override Builder CreateBuilder(SqlLocalTimeZoneSpecifier node)
            {
                return new Builder(node);
            }
        }

        #endregion
        #region Internal Serializer Class

        /// <summary>
        /// ISerializerDelegate for SqlLocalTimeZoneSpecifier
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlLocalTimeZoneSpecifier>
        {
            /// <summary>
            /// Reports the uniqueKey constant as this serializer's key; each of the three node
            /// serializers here uses a different value.
            /// </summary>
            public override Int64 Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the single child; CreateObject reads it back at the same position, so the two
            /// must stay in step.
            /// </summary>
            protected override void WriteChildren(SqlLocalTimeZoneSpecifier node, SerializerContext ctx)
            {
                ctx.Write(node.Local);
            }

            /// <summary>
            /// Builds through the non-validating overload, so the value read is not null-checked.
            /// </summary>
            protected override SqlLocalTimeZoneSpecifier CreateObject(SerializerContext ctx)
            {
                return new SqlLocalTimeZoneSpecifier(
                    (SqlKeyword)ctx.Read(),
                    0);
            }
        }
        private const Int64 uniqueKey = 639276723486543007L;

        #endregion
        #region Copy method

        /// <summary>
        /// Carries the same keyword into a node created by SqlEmit.Instance, then registers the
        /// copy through TrackCopy with the optional token source. No member can be overridden here,
        /// so the keyword always comes from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlLocalTimeZoneSpecifier Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlLocalTimeZoneSpecifier node =
                SqlEmit.Instance.CreateLocalTimeZoneSpecifier(
                    this.Local);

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
            // Applies the replacer context to the keyword child and rebuilds a node from the
            // result.
            return SqlEmit.Instance.CreateLocalTimeZoneSpecifier(ctx.Apply<SqlKeyword>(this.Local));
        }

        #endregion
        #region Builder class

        /// <summary>
        /// Builder with no settable members: with an origin it returns a copy, otherwise it asks
        /// SqlEmit for a node made from the collected comments alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        #region Builder class

        public class Builder : CompoundBuilder<SqlLocalTimeZoneSpecifier>
        {
            public Builder(
                SqlLocalTimeZoneSpecifier origin = null)
                : base(origin)
            {
            }

            public override Int32 TypeId { get { return SqlConstants.LocalTimeZoneSpecifier; } }

            protected override SqlLocalTimeZoneSpecifier BuildImpl()
            {
                // With an origin, the copy keeps the origin's keyword, and the builder's Comments
                // are not used.
                if (Origin != null)
                {
                    return Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.LocalTimeZoneSpecifier(this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from SqlEmit is passed to the base class's
                    // GetMissingMemberException, and the exception it returns is thrown instead.
                    throw base.GetMissingMemberException(e);
                }
            }
        }

        #endregion

        #endregion
    }
}
