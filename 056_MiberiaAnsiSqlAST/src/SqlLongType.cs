/*
 * Defines the syntax-tree node for a LONG data type made of two keyword children, Long and Alias,
 * and derives a SQL type and a display name from the alias. Validating constructors reject a null
 * child, while the serializer, error and text paths skip that check. The children are exposed as
 * slots 0 and 1, serialized in that order, and rebuilt through SqlEmit.Instance by Copy and
 * Replace. The Builder exposes only Alias. It copies an origin node with an optional new alias, or
 * otherwise asks SqlEmit for a fresh node built from the alias and comments.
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
    ///   LongType
    /// </summary>
    public class SqlLongType : SqlDataType
    {
        #region Members

        /// <summary><para><b>CS Type:</b> SqlKeyword</para></summary>
        public readonly SqlKeyword Long;

        /// <summary><para><b>CS Type:</b> SqlLongAliasKeyword</para></summary>
        public readonly SqlLongAliasKeyword Alias;

        /// <summary><para><b>CS Type:</b> constant string</para></summary>
        public new const string NodeName = "LongType";

        #endregion
        #region Constructor and related methods

        /// <summary>
        /// Validates both keywords inside the initializer, since no statement may come before a
        /// constructor initializer, then stores them through the non-validating overload. A null
        /// child throws ArgumentNullException before any field is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlLongType(
            SqlKeyword @long,
            SqlLongAliasKeyword alias)
            : this((MemberValidation(@long, alias) ? @long : null), alias, 0)
        {
            // empty
        }

        /// <summary>
        /// Checks Long before Alias, so when both are null the exception names "Long"; it returns
        /// true only when neither is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword @long,
            SqlLongAliasKeyword alias)
        {
            // Throw an exception if the assertion fails.
            string msg =
                (@long == null ? "Long" :
                (alias == null ? "Alias" : (string)null
                ));
            if (msg != null)
            {
                throw new ArgumentNullException(msg, "SqlLongType must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns both children without checks. The serializer reaches this overload by passing 0,
        /// so deserialized nodes skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLongType(
            SqlKeyword @long,
            SqlLongAliasKeyword alias,
            Int32 __filler) // This parameter is needed to distinguish this constructor from the public constructor
            : base(0) // Must disambiguate (only one custom constructor)
        {
            this.Long = @long;
            this.Alias = alias;
        }

        /// <summary>
        /// Location-carrying validating constructor. It forwards to the overload that takes the
        /// same values with the location first, which keeps the two signatures distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlLongType(
            SqlKeyword @long,
            SqlLongAliasKeyword alias,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(@long, alias) ? @long : null), alias)
        {
            // empty
        }

        /// <summary>
        /// Stores both children with the location and passes false to the base, the argument that
        /// the error constructors set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLongType(
            ref LocationInfo locationInfo,
            SqlKeyword @long,
            SqlLongAliasKeyword alias)
            : base(ref locationInfo, false)
        {
            this.Long = @long;
            this.Alias = alias;
        }

        [ExcludeFromCodeCoverage]
        protected SqlLongType(
            ref LocationInfo locationInfo,
            Boolean isError)
            : base(ref locationInfo, isError)
        {
            // empty
        }

        /// <summary>
        /// NodeFactory's error node built from raw text atoms; Long and Alias both stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlLongType(
            Sequence<PlainAtom> text)
            : base(text)
        {
            // empty
        }

        /// <summary>
        /// Error node at a location: passes true to the base and leaves both children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlLongType(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            // empty
        }

        [ExcludeFromCodeCoverage]
        protected SqlLongType(
            PlainAtom node)
            : base(node)
        {
            // empty
        }

        #endregion
        #region Public and overriden members/methods

        /// <summary>
        /// Maps the alias to a SQL type. An alias whose Kind is Keyword.Binary gives
        /// SqlType.Binary, and every other alias kind gives SqlType.Varchar. It reads Alias.Kind,
        /// so Alias must be set.
        /// </summary>
        public override SqlType Value => this.Alias.Kind == Keyword.Binary ? SqlType.Binary : SqlType.Varchar;

        /// <summary>
        /// Ignores format and builds the name from the alias text in upper case. For example, an
        /// alias written "binary" yields "LONG BINARY". The Long keyword's own text is not read.
        /// </summary>
        public override string GetName(NameFormat format) => $"LONG {this.Alias.Text.ToUpperInvariant()}";

        #endregion
        #region Compound overrides

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType
        {
            get { return SqlConstants.LongType ; }
        }

        /// <summary>
        /// Slot 0 is Long and slot 1 is Alias, matching SlotCount of 2 and the serializer order;
        /// any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.Long);
            if (index == 1)
                return slot.Fill(this.Alias);

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { return 2; } }

        #endregion
        #region Factory

        /// <summary>
        /// Cached factory, created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlLongType, Builder> Factory
        {
            get { return (factory ?? (factory = new NodeFactory())); }
        }

        #endregion
        #region Internal Factory Class

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlLongType, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads return nodes whose Long and Alias are null.
            /// </summary>
            protected override SqlLongType CreateErrorNode(ref LocationInfo location)
            {
                return new SqlLongType(ref location);
            }

            protected override SqlLongType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlLongType(text);
            }

            public override Builder CreateBuilder(SqlLongType node)
            {
                return new Builder(node);
            }
        }

        #endregion
        #region Internal Serializer Class

        /// <summary>
        /// ISerializerDelegate for SqlLongType
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlLongType>
        {
            /// <summary>
            /// Reports the uniqueKey constant as this serializer's key.
            /// </summary>
            public override Int64 Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes Long, then Alias. CreateObject reads them back in that order, so changing
            /// either side alone would pair each value with the wrong parameter.
            /// </summary>
            protected override void WriteChildren(SqlLongType node, SerializerContext ctx)
            {
                ctx.Write(node.Long);
                ctx.Write(node.Alias);
            }

            /// <summary>
            /// Builds through the non-validating overload, so the values read are not null-checked.
            /// </summary>
            protected override SqlLongType CreateObject(SerializerContext ctx)
            {
                return new SqlLongType(
                    (SqlKeyword)ctx.Read(),
                    (SqlLongAliasKeyword)ctx.Read(),
                    0);
            }
        }
        private const Int64 uniqueKey = 639276723486544087L;

        #endregion
        #region Copy method

        /// <summary>
        /// Copies with an optional replacement alias: null keeps this.Alias, and a non-null value
        /// is used instead. Long is always taken from this node. The new node comes from
        /// SqlEmit.Instance.CreateLongType and is then registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlLongType Copy(
            SqlLongAliasKeyword alias = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlLongType node =
                SqlEmit.Instance.CreateLongType(
                    this.Long,
                    (alias == null ? this.Alias : alias));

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
            // Applies the replacer context to each child in slot order and rebuilds the node from
            // both results.
            return SqlEmit.Instance.CreateLongType(ctx.Apply<SqlKeyword>(this.Long), ctx.Apply<SqlLongAliasKeyword>(this.Alias));
        }

        #endregion
        #region Builder class

        /// <summary>
        /// Builder that exposes only Alias. Long is never set here, so on the no-origin path
        /// BuildImpl passes only the alias and comments to SqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        #region Builder class

        public class Builder : CompoundBuilder<SqlLongType>
        {
            #region Members

            /// <summary>
            /// Pending alias. It is seeded from the origin's Alias when an origin is given and
            /// stays null until set otherwise.
            /// </summary>
            private SqlLongAliasKeyword alias;

            #endregion
            public Builder(
                SqlLongType origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    alias = origin.Alias;
                }
            }

            public override Int32 TypeId { get { return SqlConstants.LongType; } }

            public SqlLongAliasKeyword Alias
            {
                get { return alias; }
                // Null is rejected only when there is no origin. With an origin, null is accepted,
                // and BuildImpl then falls back to the origin's Alias because Copy treats null as
                // "keep". Every set marks the builder as modified.
                set
                {
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Alias value can't be null.");
                    }
                    this.alias = value;
                    this.SetModified();
                }
            }

            protected override SqlLongType BuildImpl()
            {
                // Copy receives the pending alias. If it was never changed, it equals the origin's
                // alias; a new value replaces it, and null keeps the origin's. Comments are not
                // passed on this path.
                if (Origin != null)
                {
                    return Origin.Copy(this.alias, this.CopyTrackerToken);
                }
                // Without an origin, an alias that was never set is passed as null. Any
                // ArgumentNullException from SqlEmit is rewrapped by GetMissingMemberException and
                // thrown.
                try
                {
                    return SqlEmit.Instance.LongType(
                        this.alias,
                        this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw base.GetMissingMemberException(e);
                }
            }
        }

        #endregion

        #endregion
    }
}
