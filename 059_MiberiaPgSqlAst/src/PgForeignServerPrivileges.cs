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
    /// FOREIGN SERVER as the object type of GRANT/REVOKE.
    /// </summary>
    public class PgForeignServerPrivileges : PgCompound, ISqlPrivilegedObjectType
    {
        /// <summary>
        /// Holds the FOREIGN keyword. Together with Server it makes up the two children, and
        /// GetSlot, the serializer, Copy and Replace all walk them in the same order: Foreign, then
        /// Server.
        /// </summary>
        public readonly SqlKeyword Foreign;
        public readonly PgKeyword Server;

        public const string NodeName = "ForeignServerPrivileges";

        private static readonly Nil InitToken;
        /// <summary>
        /// The nested Serializer returns this key, which pairs this node type with its entries in a
        /// serialized stream.
        /// </summary>
        private const long uniqueKey = 639276723706514136L;
        private static NodeFactory factory;

        /// <summary>
        /// Reading PgLanguageServices.InitToken here makes that class run its static initialization
        /// before the first node of this type is created.
        /// </summary>
        static PgForeignServerPrivileges()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// Validating path. MemberValidation sits inside the argument to the chained constructor,
        /// so a null member throws before the base constructor runs. The trailing 0 then picks the
        /// non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgForeignServerPrivileges(SqlKeyword foreign, PgKeyword server)
            : this(MemberValidation(foreign, server) ? foreign : default, server, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword foreign, PgKeyword server)
        {
            // Foreign is checked before Server, so when both are null the exception names only
            // "Foreign".
            string fieldName =
                foreign == null ? "Foreign" :
                server == null ? "Server" :
                null;
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "PgForeignServerPrivileges must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The validating path and the serializer both use this non-validating constructor. Its int
        /// parameter only keeps its signature apart from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgForeignServerPrivileges(SqlKeyword foreign, PgKeyword server, int __filler)
            : base(0)
        {
            _ = InitToken;
            Foreign = foreign;
            Server = server;
        }

        /// <summary>
        /// Validates the same way as the first constructor and also hands the source location to
        /// the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgForeignServerPrivileges(SqlKeyword foreign, PgKeyword server, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(foreign, server) ? foreign : default, server)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgForeignServerPrivileges(ref LocationInfo locationInfo, SqlKeyword foreign, PgKeyword server)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Foreign = foreign;
            Server = server;
        }

        /// <summary>
        /// The constructors from here down build error nodes or text-backed nodes. None of them
        /// assigns Foreign or Server, so both stay null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgForeignServerPrivileges(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgForeignServerPrivileges(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgForeignServerPrivileges(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgForeignServerPrivileges(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.ForeignServerPrivileges;

        /// <summary>
        /// Index 0 is Foreign and index 1 is Server. Any other index, including any at or above the
        /// SlotCount of 2, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Foreign);
                case 1: return slot.Fill(Server);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// The factory is built on first access and then cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgForeignServerPrivileges, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Copy takes no member overrides. The copy always carries this node's own Foreign and
        /// Server, and TrackCopy links it to this node through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgForeignServerPrivileges Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateForeignServerPrivileges(Foreign, Server);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each keyword goes through the replacer context, so the new node takes any
            // replacement of either child.
            return PgEmit.Instance.CreateForeignServerPrivileges(ctx.Apply(Foreign), ctx.Apply(Server));
        }

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgForeignServerPrivileges, Builder>
        {
            protected override PgForeignServerPrivileges CreateErrorNode(ref LocationInfo location) => new PgForeignServerPrivileges(ref location);

            protected override PgForeignServerPrivileges CreateErrorNode(Sequence<PlainAtom> text) => new PgForeignServerPrivileges(text);

            public override Builder CreateBuilder(PgForeignServerPrivileges node) => new Builder(node);
        }

        /// <summary>
        /// Exported as ISerializerDelegate so that composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgForeignServerPrivileges>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PgForeignServerPrivileges node, SerializerContext ctx)
            {
                ctx.Write(node.Foreign);
                ctx.Write(node.Server);
            }

            protected override PgForeignServerPrivileges CreateObject(SerializerContext ctx)
            {
                // Reads through the non-validating constructor, so whatever the stream holds is
                // stored without null checks.
                return new PgForeignServerPrivileges((SqlKeyword)ctx.Read(), (PgKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgForeignServerPrivileges>
        {

            public Builder(PgForeignServerPrivileges origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                }
            }

            public override int TypeId => PgConstants.ForeignServerPrivileges;

            /// <summary>
            /// With an origin, the build is a copy of that origin. Without one, the node is emitted
            /// from the builder's comments alone, because this builder holds no member values.
            /// </summary>
            protected override PgForeignServerPrivileges BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.ForeignServerPrivileges(Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // A null member during emission surfaces as ArgumentNullException and is
                    // rethrown as the builder's missing-member error.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
