/*
 * Models a SQL time literal as an immutable tree node with two children, the keyword Time and the
 * Literal it inherits from SqlLiteralExpr. Around that node sit validating constructors, slot
 * access by index, copy and replace, error-node creation, serialization and a mutable builder.
 * Every part that walks the children keeps the order Time then Literal: the slot accessor, the
 * serializer's write and read, and the replace step. New nodes and changed copies come from
 * SqlEmit.Instance, while the serializer calls the unvalidated constructor directly. The builder
 * can change only Literal, so Time always comes from the origin node when one is given.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlTimeLiteral : SqlLiteralExpr
    {
        /// <summary>
        /// Child in slot 0. It is readonly, so a node with a different keyword has to be rebuilt,
        /// as Replace does.
        /// </summary>
        [First]
        public readonly SqlKeyword Time;
        
        public const string NodeName = "TimeLiteral";

        static NodeFactory factory;

        const long uniqueKey = 639276723486005816L;

        #region CONSTRUCTORS

        /// <summary>
        /// MemberValidation runs while the argument list is evaluated, so a null child throws
        /// ArgumentNullException before any base constructor executes. It only ever returns true,
        /// so time passes through unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlTimeLiteral(SqlKeyword time, SqlLiteral literal) : this(MemberValidation(time, literal) ? time : default, literal, 0)
        {
        }

        /// <summary>
        /// Time is checked before Literal, so when both are null the exception names Time.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword time, SqlLiteral literal)
        {
            var nullMember = (object)time == null ? nameof(Time) : (object)literal == null ? nameof(Literal) : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "SqlTimeLiteral must not contain null members.");

            return true;
        }
        
        /// <summary>
        /// The unused int only gives this overload a signature distinct from the validating one.
        /// The serializer calls it, so nodes read back never pass through MemberValidation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlTimeLiteral(SqlKeyword time, SqlLiteral literal, int __filler) : base(literal, 0)
        {
            this.Time = time;
        }

        /// <summary>
        /// Same check as the two-argument constructor, and the node also records the given source
        /// location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlTimeLiteral(SqlKeyword time, SqlLiteral literal, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(time, literal) ? time : default, literal)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlTimeLiteral(ref LocationInfo locationInfo, SqlKeyword time, SqlLiteral literal) : base(ref locationInfo, literal)
        {
            this.Time = time;
        }

        /// <summary>
        /// The error-node constructors below never assign Time, so it stays null. The location
        /// overload passes isError true, and NodeFactory uses it and the text overload.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlTimeLiteral(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlTimeLiteral(Sequence<PlainAtom> text) : base(text)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlTimeLiteral(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlTimeLiteral(PlainAtom node) : base(node)
        {
        }
        #endregion

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.TimeLiteral; }
        }

        /// <summary>
        /// Index 0 is Time and 1 is Literal, matching SlotCount of 2 and the serializer's order;
        /// any other index throws ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Time);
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
        /// The factory is created on first access and the same instance is returned afterwards.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlTimeLiteral, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #region COPY

        /// <summary>
        /// Base-class hook for swapping the literal; Time is carried over unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SqlLiteralExpr CopyLiteralExpr(SqlLiteral literal, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(literal, trackerTokenSource);
        }

        /// <summary>
        /// A null literal means keep the current one, so Copy() with no arguments clones the node.
        /// The copy is passed to TrackCopy with the given token source, which may be null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlTimeLiteral Copy(SqlLiteral literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateTimeLiteral(
                this.Time, 
                (object)literal == null ? this.Literal : literal);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child goes through the context first, so the rebuilt node may differ in either
        /// child.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            var replacement = SqlEmit.Instance.CreateTimeLiteral(
                ctx.Apply<SqlKeyword>(this.Time), 
                ctx.Apply<SqlLiteral>(this.Literal));
            return replacement;
        }
        #endregion

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlTimeLiteral, Builder>
        {
            protected override SqlTimeLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTimeLiteral(ref location);
            }

            protected override SqlTimeLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTimeLiteral(text);
            }
            
            public override Builder CreateBuilder(SqlTimeLiteral node)
            {
                return new Builder(node);
            }
        }

        #region SERIALIZER
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlTimeLiteral>
        {
            /// <summary>
            /// Tags this node type in serialized data, so it must not collide with any other
            /// serializer's key.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes Time then Literal. CreateObject reads in the same order, and C# evaluates its
            /// arguments left to right, so the first Read yields Time.
            /// </summary>
            protected override void WriteChildren(SqlTimeLiteral node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Time);
                ctx.Write<SqlLiteral>(node.Literal);
            }

            protected override SqlTimeLiteral CreateObject(SerializerContext ctx)
            {
                return new SqlTimeLiteral((SqlKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), 0);
            }
        }

        #endregion

        #region BUILDER
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlTimeLiteral>
        {
            /// <summary>
            /// Only the literal is editable; the builder has no member for Time.
            /// </summary>
            SqlLiteral literal;

            /// <summary>
            /// With an origin the builder starts from that node's literal, so building without
            /// changes yields a copy equal to the origin.
            /// </summary>
            public Builder(SqlTimeLiteral origin = null) : base(origin)
            {
                if ((object)origin != null)
                {
                    this.literal = origin.Literal;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.TimeLiteral; }
            }

            public SqlLiteral Literal
            {
                get { return this.literal; }
                // Null is refused only when there is no origin. With an origin, a null reaches
                // Copy, which treats it as keep the origin's literal.
                set
                {
                    if ((object)Origin == null && (object)value == null)
                        throw new ArgumentNullException("value", "Literal value can't be null.");
                    this.literal = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the result is a copy that keeps the origin's Time and takes the
            /// builder's literal. Without one, SqlEmit.Instance.TimeLiteral receives just the
            /// literal and comments. A null there, such as a Literal never set, surfaces as
            /// ArgumentNullException and is rethrown as the base class's missing-member exception.
            /// </summary>
            protected override SqlTimeLiteral BuildImpl()
            {
                if ((object)Origin != null)
                    return Origin.Copy(
                        literal, 
                        CopyTrackerToken);

                try
                {
                    return SqlEmit.Instance.TimeLiteral(literal, Comments);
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
