// Added: the first commit uses this node class (PgEmit, the delegate provider, the parser and the
// matchers take it) but does not hold it; written from its callers, in the form of the other
// node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// FOREIGN DATA WRAPPER as the object type of GRANT/REVOKE.
    /// </summary>
    public class PgForeignDataWrapperPrivileges : PgCompound, ISqlPrivilegedObjectType
    {
        /// <summary>
        /// The three keyword tokens of FOREIGN DATA WRAPPER, kept in source order; GetSlot, the
        /// serializer and Replace all handle them as Foreign, Data, Wrapper.
        /// </summary>
        public readonly SqlKeyword Foreign;
        public readonly SqlKeyword Data;
        public readonly SqlKeyword Wrapper;

        public const string NodeName = "ForeignDataWrapperPrivileges";

        private static readonly Nil InitToken;
        /// <summary>
        /// Serialization key that identifies this node type in a stream; changing it leaves
        /// previously serialized trees unreadable as this type.
        /// </summary>
        private const long uniqueKey = 639276723799836410L;
        private static NodeFactory factory;

        /// <summary>
        /// Reading PgLanguageServices.InitToken here makes that class's type initializer run before
        /// any instance of this node is built.
        /// </summary>
        static PgForeignDataWrapperPrivileges()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs as the condition in the initializer, so a null keyword throws
        /// before the base constructor runs; the trailing 0 selects the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgForeignDataWrapperPrivileges(SqlKeyword foreign, SqlKeyword data, SqlKeyword wrapper)
            : this(MemberValidation(foreign, data, wrapper) ? foreign : default, data, wrapper, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword foreign, SqlKeyword data, SqlKeyword wrapper)
        {
            // Checks in member order, so only the first null is named; for example, with Foreign
            // set and both Data and Wrapper null, the exception names "Data".
            string fieldName =
                foreign == null ? "Foreign" :
                data == null ? "Data" :
                wrapper == null ? "Wrapper" :
                null;
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "PgForeignDataWrapperPrivileges must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Non-validating path shared by the validating constructor and by deserialization, so
        /// keywords reach the fields without a second check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgForeignDataWrapperPrivileges(SqlKeyword foreign, SqlKeyword data, SqlKeyword wrapper, int __filler)
            : base(0)
        {
            _ = InitToken;
            Foreign = foreign;
            Data = data;
            Wrapper = wrapper;
        }

        /// <summary>
        /// Same validation as the plain constructor, but the node also carries the given source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgForeignDataWrapperPrivileges(SqlKeyword foreign, SqlKeyword data, SqlKeyword wrapper, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(foreign, data, wrapper) ? foreign : default, data, wrapper)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgForeignDataWrapperPrivileges(ref LocationInfo locationInfo, SqlKeyword foreign, SqlKeyword data, SqlKeyword wrapper)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Foreign = foreign;
            Data = data;
            Wrapper = wrapper;
        }

        /// <summary>
        /// Error-node constructors leave Foreign, Data and Wrapper null; only the location or text
        /// is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgForeignDataWrapperPrivileges(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgForeignDataWrapperPrivileges(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgForeignDataWrapperPrivileges(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgForeignDataWrapperPrivileges(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.ForeignDataWrapperPrivileges;

        /// <summary>
        /// Slot indices 0, 1 and 2 must agree with SlotCount and with the serializer's write order;
        /// any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Foreign);
                case 1: return slot.Fill(Data);
                case 2: return slot.Fill(Wrapper);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Created on first use; a race can build two factories, which is harmless because
        /// NodeFactory holds no state.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgForeignDataWrapperPrivileges, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Keeps all three keywords; the new node comes from the emitter and is then registered
        /// with the given copy tracker.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgForeignDataWrapperPrivileges Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateForeignDataWrapperPrivileges(Foreign, Data, Wrapper);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each keyword passes through the replacer, so a replacement may swap any of them before
        /// the emitter builds the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateForeignDataWrapperPrivileges(ctx.Apply(Foreign), ctx.Apply(Data), ctx.Apply(Wrapper));
        }

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgForeignDataWrapperPrivileges, Builder>
        {
            protected override PgForeignDataWrapperPrivileges CreateErrorNode(ref LocationInfo location) => new PgForeignDataWrapperPrivileges(ref location);

            protected override PgForeignDataWrapperPrivileges CreateErrorNode(Sequence<PlainAtom> text) => new PgForeignDataWrapperPrivileges(text);

            public override Builder CreateBuilder(PgForeignDataWrapperPrivileges node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgForeignDataWrapperPrivileges>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order must match the Read order in CreateObject: Foreign, Data, Wrapper.
            /// </summary>
            protected override void WriteChildren(PgForeignDataWrapperPrivileges node, SerializerContext ctx)
            {
                ctx.Write(node.Foreign);
                ctx.Write(node.Data);
                ctx.Write(node.Wrapper);
            }

            /// <summary>
            /// Reads back in write order and uses the non-validating constructor, so keywords are
            /// taken as read from the stream.
            /// </summary>
            protected override PgForeignDataWrapperPrivileges CreateObject(SerializerContext ctx)
            {
                return new PgForeignDataWrapperPrivileges((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgForeignDataWrapperPrivileges>
        {

            /// <summary>
            /// The builder has no settable members of its own; an origin only decides whether
            /// BuildImpl copies or emits.
            /// </summary>
            public Builder(PgForeignDataWrapperPrivileges origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                }
            }

            public override int TypeId => PgConstants.ForeignDataWrapperPrivileges;

            /// <summary>
            /// With an origin, the node is copied under this builder's copy-tracker token;
            /// otherwise the emitter builds it with the collected comments, and an
            /// ArgumentNullException from it is rethrown as the builder's missing-member error.
            /// </summary>
            protected override PgForeignDataWrapperPrivileges BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.ForeignDataWrapperPrivileges(Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
