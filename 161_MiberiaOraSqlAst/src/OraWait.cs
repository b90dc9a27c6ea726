/*
 * Models a WAIT option as an immutable node with two children: the WAIT keyword and a SqlLiteral.
 * The internal constructors null-check both children before storing them, while the filler
 * constructor used by deserialization skips that check. Slot order, serializer write and read
 * order, and Replace all take Wait first and Integer second. Only the literal can change through
 * Copy or the Builder; the keyword is carried over from the existing node.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    public partial class OraWait: OraCompound
    {
        public readonly OraKeyword Wait;
        public readonly SqlLiteral Integer;

        /// <summary>
        /// MemberValidation runs inside the chained call, so a null wait or integer throws before
        /// anything is stored. It returns true or throws, so wait is forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraWait(OraKeyword wait, SqlLiteral integer): this(MemberValidation(wait, integer) ? wait : null, integer, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword wait, SqlLiteral integer)
        {
            // Checks wait first, so when both are null the exception names Wait.
            if (wait == null)
                throw new ArgumentNullException("Wait", "OraWait must not contain null members.");
            if (integer == null)
                throw new ArgumentNullException("Integer", "OraWait must not contain null members.");
            return true;
        }

        /// <summary>
        /// The __filler argument only separates this unchecked constructor from the validating one;
        /// the serializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraWait(OraKeyword wait, SqlLiteral integer, int __filler) : base(0)
        {
            this.Wait = wait;
            this.Integer = integer;
        }

        [ExcludeFromCodeCoverage]
        internal OraWait(OraKeyword wait, SqlLiteral integer, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(wait, integer) ? wait : null, integer)
        {
        }

        /// <summary>
        /// Reached after validation with a location; passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraWait(ref LocationInfo locationInfo, OraKeyword wait, SqlLiteral integer) : base(ref locationInfo, false)
        {
            this.Wait = wait;
            this.Integer = integer;
        }

        [ExcludeFromCodeCoverage]
        protected OraWait(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraWait(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node for a location, used by NodeFactory; both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraWait(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraWait(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.Wait; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the keyword and 1 the literal. Any other index throws, so SlotCount must
            // stay 2.
            if (index == 0) return slot.Fill(this.Wait);
            if (index == 1) return slot.Fill(this.Integer);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        public const string NodeName = "Wait";
    }

    public partial class OraWait: OraCompound
    {
        [ExcludeFromCodeCoverage]
        public static Factory<OraWait, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        private const long uniqueKey = 639276723780857546L;

        [ExcludeFromCodeCoverage]
        public OraWait Copy(SqlLiteral integer = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = OraEmit.Instance.CreateWait(this.Wait, integer == null ? this.Integer : integer);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext context)
        {
            // Both children go through context.Apply, and the node is rebuilt through OraEmit.
            return OraEmit.Instance.CreateWait(context.Apply(this.Wait), context.Apply(this.Integer));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraWait, Builder>
        {
            protected override OraWait CreateErrorNode(ref LocationInfo location)
            {
                return new OraWait(ref location);
            }

            protected override OraWait CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraWait(text);
            }

            public override OraWait.Builder CreateBuilder(OraWait node)
            {
                return new OraWait.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<OraWait>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes Wait then Integer, and CreateObject reads them back in this order through the
            /// unchecked constructor.
            /// </summary>
            protected override void WriteChildren(OraWait node, SerializerContext ctx)
            {
                ctx.Write(node.Wait);
                ctx.Write(node.Integer);
            }

            protected override OraWait CreateObject(SerializerContext ctx)
            {
                return new OraWait((OraKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraWait>
        {
            public Builder(OraWait origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.integer = origin.Integer;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.Wait; }
            }

            public SqlLiteral Integer
            {
                get { return this.integer; }
                // Null is refused only when there is no origin. With an origin, a null integer
                // makes Copy keep the origin's literal.
                set { if (this.Origin == null && value == null) throw new ArgumentNullException("value", "Integer value can't be null."); this.integer = value; SetModified(); }
            }

            private SqlLiteral integer;
            /// <summary>
            /// With an origin, builds through Copy. Otherwise it passes the literal and Comments to
            /// OraEmit and turns any ArgumentNullException into the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override OraWait BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.integer, CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.Wait(this.integer, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
