/*
 * Models CURRENT TIMEZONE as an atomic SQL expression node with two keyword children, Current and
 * TIMEZONE. It follows the same pattern as the three-child temporal nodes, but SlotCount is 2. The
 * internal constructors null-check the children, while serializer and error paths store values
 * unchecked. Copy, Replace and Builder produce new nodes through Db2Emit, and the Serializer
 * stores the children in slot order.
 */
namespace Miberia.DB2.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    using Miberia.AnsiSql.AST;

    using Language = Db2LanguageServices;

    public class Db2CurrentTimezone : SqlExpr, IDb2Ast
    {
        public readonly SqlKeyword Current;
        public readonly Db2Keyword TIMEZONE;
        public const string NodeName = "CurrentTimezone";

        /// <summary>
        /// Assigned in the static constructor and read by each instance constructor.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Reported as this node type's key by the nested Serializer.
        /// </summary>
        private const long uniqueKey = 639276723740639027L;

        protected override Precedence Precedence
        {
            get { return Precedence.Atomic; }
        }

        /// <summary>
        /// Reading Language.InitToken initializes Db2LanguageServices before the first instance of
        /// this node can be built.
        /// </summary>
        static Db2CurrentTimezone()
        {
            InitToken = Language.InitToken;
        }

        /// <summary>
        /// With both children present, MemberValidation returns true and current passes through. If
        /// current is null, the exception names "Current" even when timezone is also null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentTimezone(SqlKeyword current, Db2Keyword timezone)
            : this(MemberValidation(current, timezone) ? current : null, timezone, 0)
        {
        }

        /// <summary>
        /// The filler argument only distinguishes this signature from the validating two-argument
        /// constructor. Children are stored without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentTimezone(SqlKeyword current, Db2Keyword timezone, int filler)
            : base(0)
        {
            _ = InitToken;
            Current = current;
            TIMEZONE = timezone;
        }

        /// <summary>
        /// Same validation as above, then forwards the location to the base with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentTimezone(SqlKeyword current, Db2Keyword timezone, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(current, timezone) ? current : null, timezone)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2CurrentTimezone(ref LocationInfo locationInfo, SqlKeyword current, Db2Keyword timezone)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Current = current;
            TIMEZONE = timezone;
        }

        /// <summary>
        /// Error-style constructors from here on assign no children. This one passes the caller's
        /// isError through to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentTimezone(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentTimezone(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// The location-only overload always sets isError to true and backs NodeFactory's
        /// location-based error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentTimezone(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2CurrentTimezone(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Checks Current before TIMEZONE and throws for the first one that is null. The true
        /// result exists so the call can sit in a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword current, Db2Keyword timezone)
        {
            string missing = current is null ? "Current"
                : timezone is null ? "TIMEZONE"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "Db2CurrentTimezone must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.CurrentTimezone; }
        }

        /// <summary>
        /// Two slots: 0 is Current and 1 is TIMEZONE. Index 2 or any other value throws
        /// ArgumentException, matching SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Current);
                case 1:
                    return slot.Fill(TIMEZONE);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// The factory is built on first use and kept in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2CurrentTimezone, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates the copy through Db2Emit from the current children, then registers it through
        /// TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2CurrentTimezone Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2CurrentTimezone copy = Db2Emit.Instance.CreateCurrentTimezone(Current, TIMEZONE);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs each child through ctx.Apply, Current first, and emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateCurrentTimezone(
                ctx.Apply<SqlKeyword>(Current),
                ctx.Apply<Db2Keyword>(TIMEZONE));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return Language.Instance; }
        }

        /// <summary>
        /// Backs the Factory property, creating error nodes from a location or from text and
        /// builders from a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2CurrentTimezone, Builder>
        {
            protected override Db2CurrentTimezone CreateErrorNode(ref LocationInfo location)
            {
                return new Db2CurrentTimezone(ref location);
            }

            protected override Db2CurrentTimezone CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2CurrentTimezone(text);
            }

            public override Builder CreateBuilder(Db2CurrentTimezone node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate for MEF discovery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Db2CurrentTimezone>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Current is written before TIMEZONE, and CreateObject reads them back in that order.
            /// </summary>
            protected override void WriteChildren(Db2CurrentTimezone node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Current);
                ctx.Write<Db2Keyword>(node.TIMEZONE);
            }

            protected override Db2CurrentTimezone CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first read becomes Current. The
                // filler constructor accepts null children from the stream without throwing.
                return new Db2CurrentTimezone((SqlKeyword)ctx.Read(), (Db2Keyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2CurrentTimezone>
        {
            public Builder(Db2CurrentTimezone origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return Db2Constants.CurrentTimezone; }
            }

            /// <summary>
            /// A builder with an origin returns a tracked copy of it. Otherwise it emits from
            /// Comments, and an ArgumentNullException becomes the missing-member exception.
            /// </summary>
            protected override Db2CurrentTimezone BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    return Db2Emit.Instance.CurrentTimezone(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
