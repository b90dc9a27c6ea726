/*
 * Models a SQL timestamp literal as an immutable tree node whose children are the keyword
 * Timestamp followed by the inherited Literal. The class gives the node validated and unvalidated
 * constructors, indexed slot access, copy and replace operations, error nodes, a serializer and a
 * builder. Slot access, serialization and replacement all rely on the fixed child order Timestamp,
 * Literal. Creation of valid nodes, other than by deserializing, goes through SqlEmit.Instance.
 * The builder exposes only Literal, so a built copy keeps its origin's Timestamp keyword.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlTimestampLiteral : SqlLiteralExpr
    {
        /// <summary>
        /// Keyword child in slot 0. Being readonly, it is changed only by building a new node, for
        /// example through Replace.
        /// </summary>
        [First]
        public readonly SqlKeyword Timestamp;
        
        public const string NodeName = "TimestampLiteral";

        static NodeFactory factory;

        const long uniqueKey = 639276723486007140L;

        #region CONSTRUCTORS

        /// <summary>
        /// Validation happens inside the argument expression, so a null child throws before the
        /// chained constructor or the base runs. MemberValidation returns true whenever it returns,
        /// so the keyword is forwarded unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlTimestampLiteral(SqlKeyword timestamp, SqlLiteral literal) : this(MemberValidation(timestamp, literal) ? timestamp : default, literal, 0)
        {
        }

        /// <summary>
        /// Checks Timestamp first, so with both children null the exception's parameter name is
        /// Timestamp.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword timestamp, SqlLiteral literal)
        {
            var nullMember = (object)timestamp == null ? nameof(Timestamp) : (object)literal == null ? nameof(Literal) : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "SqlTimestampLiteral must not contain null members.");

            return true;
        }
        
        /// <summary>
        /// The int parameter exists only to separate this signature from the validating
        /// two-argument one. Serializer.CreateObject uses it, so deserialized nodes bypass
        /// MemberValidation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlTimestampLiteral(SqlKeyword timestamp, SqlLiteral literal, int __filler) : base(literal, 0)
        {
            this.Timestamp = timestamp;
        }

        /// <summary>
        /// Validates like the two-argument overload and additionally attaches the source location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlTimestampLiteral(SqlKeyword timestamp, SqlLiteral literal, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(timestamp, literal) ? timestamp : default, literal)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlTimestampLiteral(ref LocationInfo locationInfo, SqlKeyword timestamp, SqlLiteral literal) : base(ref locationInfo, literal)
        {
            this.Timestamp = timestamp;
        }

        /// <summary>
        /// None of the constructors from here to the end of the region set Timestamp, so error
        /// nodes leave it null. The single-location overload passes isError true; NodeFactory uses
        /// it and the text overload.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlTimestampLiteral(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlTimestampLiteral(Sequence<PlainAtom> text) : base(text)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlTimestampLiteral(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlTimestampLiteral(PlainAtom node) : base(node)
        {
        }
        #endregion

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.TimestampLiteral; }
        }

        /// <summary>
        /// Slot 0 is Timestamp and slot 1 is Literal, consistent with SlotCount and the serializer.
        /// An index of 2 or more, or a negative one, throws ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Timestamp);
            else if (index == 1)
                return slot.Fill(Literal);
            else
                throw new ArgumentException("Index out of bounds");

        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Lazily creates the factory on first read and returns the cached instance after that.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlTimestampLiteral, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #region COPY

        /// <summary>
        /// Override used by SqlLiteralExpr to swap the literal; it forwards to Copy and so keeps
        /// Timestamp.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SqlLiteralExpr CopyLiteralExpr(SqlLiteral literal, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(literal, trackerTokenSource);
        }

        /// <summary>
        /// Passing null for literal keeps this node's literal, so the result can be a plain clone.
        /// TrackCopy then records the copy against the token source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlTimestampLiteral Copy(SqlLiteral literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateTimestampLiteral(
                this.Timestamp, 
                (object)literal == null ? this.Literal : literal);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Both children are mapped through the context before the node is rebuilt, so replacements
        /// can reach into either child.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            var replacement = SqlEmit.Instance.CreateTimestampLiteral(
                ctx.Apply<SqlKeyword>(this.Timestamp), 
                ctx.Apply<SqlLiteral>(this.Literal));
            return replacement;
        }
        #endregion

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlTimestampLiteral, Builder>
        {
            protected override SqlTimestampLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTimestampLiteral(ref location);
            }

            protected override SqlTimestampLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTimestampLiteral(text);
            }
            
            public override Builder CreateBuilder(SqlTimestampLiteral node)
            {
                return new Builder(node);
            }
        }

        #region SERIALIZER
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlTimestampLiteral>
        {
            /// <summary>
            /// Selects this serializer for stored nodes of this type; it has to be distinct among
            /// all serializer keys.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order, Timestamp then Literal, must match CreateObject. There,
            /// left-to-right argument evaluation makes the first Read the keyword.
            /// </summary>
            protected override void WriteChildren(SqlTimestampLiteral node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Timestamp);
                ctx.Write<SqlLiteral>(node.Literal);
            }

            protected override SqlTimestampLiteral CreateObject(SerializerContext ctx)
            {
                return new SqlTimestampLiteral((SqlKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), 0);
            }
        }

        #endregion

        #region BUILDER
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlTimestampLiteral>
        {
            /// <summary>
            /// Holds only the literal; Timestamp cannot be set through the builder.
            /// </summary>
            SqlLiteral literal;

            /// <summary>
            /// An origin seeds the literal field, so an unmodified builder rebuilds a node equal to
            /// its origin.
            /// </summary>
            public Builder(SqlTimestampLiteral origin = null) : base(origin)
            {
                if ((object)origin != null)
                {
                    this.literal = origin.Literal;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.TimestampLiteral; }
            }

            public SqlLiteral Literal
            {
                get { return this.literal; }
                // Null is accepted only when an origin exists, because Copy then reads null as
                // keep the origin's literal. Without an origin, null is rejected at once.
                set
                {
                    if ((object)Origin == null && (object)value == null)
                        throw new ArgumentNullException("value", "Literal value can't be null.");
                    this.literal = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// The origin branch copies with the builder's literal and the origin's Timestamp.
            /// Otherwise SqlEmit.Instance.TimestampLiteral gets the literal and Comments. Any
            /// ArgumentNullException it throws, for instance when Literal was never assigned, is
            /// turned into the base builder's missing-member exception.
            /// </summary>
            protected override SqlTimestampLiteral BuildImpl()
            {
                if ((object)Origin != null)
                    return Origin.Copy(
                        literal, 
                        CopyTrackerToken);

                try
                {
                    return SqlEmit.Instance.TimestampLiteral(literal, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
