/*
 * Models a CURRENT TEMPORAL SYSTEM_TIME expression as an atomic SQL expression node holding two
 * SqlKeyword children and one Db2Keyword child. Callers going through the internal constructors
 * get null checks. Serialization and error paths go through constructors that store values as
 * given. Slot access, copying and replacement all use the order Current, TEMPORAL, SystemTime.
 * Copy and Replace create new nodes through Db2Emit, and the nested Builder, NodeFactory and
 * Serializer wrap the same constructors and emitter.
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

    public class Db2CurrentTemporalSystemTime : SqlExpr, IDb2Ast
    {
        public readonly SqlKeyword Current;
        public readonly Db2Keyword TEMPORAL;
        /// <summary>
        /// Unlike TEMPORAL, this child is typed SqlKeyword, and every cast, Apply and Write call
        /// below uses that type.
        /// </summary>
        public readonly SqlKeyword SystemTime;
        public const string NodeName = "CurrentTemporalSystemTime";

        /// <summary>
        /// Filled by the static constructor and read, then discarded, in every instance
        /// constructor.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// The key the Serializer reports for this node type's stored form.
        /// </summary>
        private const long uniqueKey = 639276723740636980L;

        protected override Precedence Precedence
        {
            get { return Precedence.Atomic; }
        }

        /// <summary>
        /// Touching Language.InitToken forces Db2LanguageServices to be initialized before this
        /// type finishes its own static setup.
        /// </summary>
        static Db2CurrentTemporalSystemTime()
        {
            InitToken = Language.InitToken;
        }

        /// <summary>
        /// MemberValidation either throws or returns true, so this constructor reaches the storing
        /// one only with all three children non-null. For example, a null systemTime alone throws
        /// with parameter name "SystemTime".
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentTemporalSystemTime(SqlKeyword current, Db2Keyword temporal, SqlKeyword systemTime)
            : this(MemberValidation(current, temporal, systemTime) ? current : null, temporal, systemTime, 0)
        {
        }

        /// <summary>
        /// The filler parameter exists only to separate this overload from the validating one. No
        /// null check runs here, which is why CreateObject can call it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentTemporalSystemTime(SqlKeyword current, Db2Keyword temporal, SqlKeyword systemTime, int filler)
            : base(0)
        {
            _ = InitToken;
            Current = current;
            TEMPORAL = temporal;
            SystemTime = systemTime;
        }

        /// <summary>
        /// Validates like the plain constructor, then records the source location with isError
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentTemporalSystemTime(SqlKeyword current, Db2Keyword temporal, SqlKeyword systemTime, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(current, temporal, systemTime) ? current : null, temporal, systemTime)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2CurrentTemporalSystemTime(ref LocationInfo locationInfo, SqlKeyword current, Db2Keyword temporal, SqlKeyword systemTime)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Current = current;
            TEMPORAL = temporal;
            SystemTime = systemTime;
        }

        /// <summary>
        /// This constructor and the error constructors after it set no children. Only this one
        /// takes isError from the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentTemporalSystemTime(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentTemporalSystemTime(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error (isError true). NodeFactory builds location-based
        /// error nodes with it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentTemporalSystemTime(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2CurrentTemporalSystemTime(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Reports only the first null child in slot order. Returning bool lets the call sit inside
        /// a constructor initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword current, Db2Keyword temporal, SqlKeyword systemTime)
        {
            string missing = current is null ? "Current"
                : temporal is null ? "TEMPORAL"
                : systemTime is null ? "SystemTime"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "Db2CurrentTemporalSystemTime must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.CurrentTemporalSystemTime; }
        }

        /// <summary>
        /// Slots 0, 1 and 2 are Current, TEMPORAL and SystemTime. Any index outside that range,
        /// including negatives, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Current);
                case 1:
                    return slot.Fill(TEMPORAL);
                case 2:
                    return slot.Fill(SystemTime);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// Lazily creates the NodeFactory on first access and reuses the cached instance
        /// afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2CurrentTemporalSystemTime, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Passes this node's children to Db2Emit and records the result through TrackCopy. The
        /// token source defaults to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2CurrentTemporalSystemTime Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2CurrentTemporalSystemTime copy = Db2Emit.Instance.CreateCurrentTemporalSystemTime(Current, TEMPORAL, SystemTime);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child is passed through ctx.Apply in slot order before Db2Emit builds the
        /// replacement node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateCurrentTemporalSystemTime(
                ctx.Apply<SqlKeyword>(Current),
                ctx.Apply<Db2Keyword>(TEMPORAL),
                ctx.Apply<SqlKeyword>(SystemTime));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return Language.Instance; }
        }

        /// <summary>
        /// Supplies Factory: both error overloads map to the matching error constructors, and
        /// builders start from an origin node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2CurrentTemporalSystemTime, Builder>
        {
            protected override Db2CurrentTemporalSystemTime CreateErrorNode(ref LocationInfo location)
            {
                return new Db2CurrentTemporalSystemTime(ref location);
            }

            protected override Db2CurrentTemporalSystemTime CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2CurrentTemporalSystemTime(text);
            }

            public override Builder CreateBuilder(Db2CurrentTemporalSystemTime node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF composition find this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Db2CurrentTemporalSystemTime>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes children in slot order; CreateObject has to read them back in this same
            /// order.
            /// </summary>
            protected override void WriteChildren(Db2CurrentTemporalSystemTime node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Current);
                ctx.Write<Db2Keyword>(node.TEMPORAL);
                ctx.Write<SqlKeyword>(node.SystemTime);
            }

            protected override Db2CurrentTemporalSystemTime CreateObject(SerializerContext ctx)
            {
                // The reads run left to right in argument order, matching the write order. Using
                // the filler constructor means no null check runs on deserialized children.
                return new Db2CurrentTemporalSystemTime((SqlKeyword)ctx.Read(), (Db2Keyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2CurrentTemporalSystemTime>
        {
            public Builder(Db2CurrentTemporalSystemTime origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return Db2Constants.CurrentTemporalSystemTime; }
            }

            /// <summary>
            /// Copying the origin with CopyTrackerToken takes priority. Without an origin, the
            /// emitter builds from Comments, and an ArgumentNullException is turned into the
            /// missing-member exception.
            /// </summary>
            protected override Db2CurrentTemporalSystemTime BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    return Db2Emit.Instance.CurrentTemporalSystemTime(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
