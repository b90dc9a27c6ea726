/*
 * Models a CURRENT TEMPORAL BUSINESS_TIME expression as an atomic SQL expression node with three
 * keyword children. The internal constructors reject null children before storing them. The
 * protected and error constructors store whatever they are given. GetSlot and SlotCount expose the
 * children by index, and Copy and Replace rebuild the node through Db2Emit. The nested Serializer
 * writes and reads the children in slot order, NodeFactory makes error nodes and builders, and
 * Builder either copies an origin node or asks the emitter for a fresh one.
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

    public class Db2CurrentTemporalBusinessTime : SqlExpr, IDb2Ast
    {
        public readonly SqlKeyword Current;
        public readonly Db2Keyword TEMPORAL;
        public readonly Db2Keyword BUSINESS_TIME;
        public const string NodeName = "CurrentTemporalBusinessTime";

        /// <summary>
        /// Set once by the static constructor from Language.InitToken, then read by every instance
        /// constructor.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key, which ties the stored form to this node type.
        /// </summary>
        private const long uniqueKey = 639276723740634727L;

        /// <summary>
        /// Atomic precedence ranks the node as an indivisible operand when precedences are
        /// compared.
        /// </summary>
        protected override Precedence Precedence
        {
            get { return Precedence.Atomic; }
        }

        /// <summary>
        /// Reading Language.InitToken makes the runtime initialize Db2LanguageServices before this
        /// field is set, and so before any instance of this node exists.
        /// </summary>
        static Db2CurrentTemporalBusinessTime()
        {
            InitToken = Language.InitToken;
        }

        /// <summary>
        /// Validating entry point: MemberValidation throws before any field is set if a child is
        /// null, and otherwise returns true, so the ternary always passes current on. For example,
        /// a non-null current with a null temporal throws ArgumentNullException with parameter name
        /// "TEMPORAL".
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentTemporalBusinessTime(SqlKeyword current, Db2Keyword temporal, Db2Keyword businessTime)
            : this(MemberValidation(current, temporal, businessTime) ? current : null, temporal, businessTime, 0)
        {
        }

        /// <summary>
        /// The unused filler argument gives this constructor a signature distinct from the internal
        /// three-argument one. It stores the children unchecked, and the Serializer calls it
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentTemporalBusinessTime(SqlKeyword current, Db2Keyword temporal, Db2Keyword businessTime, int filler)
            : base(0)
        {
            _ = InitToken;
            Current = current;
            TEMPORAL = temporal;
            BUSINESS_TIME = businessTime;
        }

        /// <summary>
        /// Runs the same null checks, then hands the location to the base with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentTemporalBusinessTime(SqlKeyword current, Db2Keyword temporal, Db2Keyword businessTime, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(current, temporal, businessTime) ? current : null, temporal, businessTime)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2CurrentTemporalBusinessTime(ref LocationInfo locationInfo, SqlKeyword current, Db2Keyword temporal, Db2Keyword businessTime)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Current = current;
            TEMPORAL = temporal;
            BUSINESS_TIME = businessTime;
        }

        /// <summary>
        /// The error-path constructors here and below leave every child null. This one alone lets
        /// the caller choose isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentTemporalBusinessTime(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentTemporalBusinessTime(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only error node with isError fixed at true; NodeFactory.CreateErrorNode uses
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentTemporalBusinessTime(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2CurrentTemporalBusinessTime(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Checks children in slot order and names only the first null one. The bool result lets
        /// the check run inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword current, Db2Keyword temporal, Db2Keyword businessTime)
        {
            string missing = current is null ? "Current"
                : temporal is null ? "TEMPORAL"
                : businessTime is null ? "BUSINESS_TIME"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "Db2CurrentTemporalBusinessTime must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.CurrentTemporalBusinessTime; }
        }

        /// <summary>
        /// Indexes 0 to 2 map to Current, TEMPORAL and BUSINESS_TIME, the same order the Serializer
        /// writes. Any other index, such as 3, throws ArgumentException.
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
                    return slot.Fill(BUSINESS_TIME);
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
        /// Created on first read and cached in the static field, so later reads return that
        /// instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2CurrentTemporalBusinessTime, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Rebuilds through Db2Emit from this node's children, then records the copy through
        /// TrackCopy with the given token source, which may be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2CurrentTemporalBusinessTime Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2CurrentTemporalBusinessTime copy = Db2Emit.Instance.CreateCurrentTemporalBusinessTime(Current, TEMPORAL, BUSINESS_TIME);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer to each child in slot order and builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateCurrentTemporalBusinessTime(
                ctx.Apply<SqlKeyword>(Current),
                ctx.Apply<Db2Keyword>(TEMPORAL),
                ctx.Apply<Db2Keyword>(BUSINESS_TIME));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return Language.Instance; }
        }

        /// <summary>
        /// Error nodes come from the location-only and text constructors; CreateBuilder wraps an
        /// existing node as the builder's origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2CurrentTemporalBusinessTime, Builder>
        {
            protected override Db2CurrentTemporalBusinessTime CreateErrorNode(ref LocationInfo location)
            {
                return new Db2CurrentTemporalBusinessTime(ref location);
            }

            protected override Db2CurrentTemporalBusinessTime CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2CurrentTemporalBusinessTime(text);
            }

            public override Builder CreateBuilder(Db2CurrentTemporalBusinessTime node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so MEF composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Db2CurrentTemporalBusinessTime>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// This write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(Db2CurrentTemporalBusinessTime node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Current);
                ctx.Write<Db2Keyword>(node.TEMPORAL);
                ctx.Write<Db2Keyword>(node.BUSINESS_TIME);
            }

            protected override Db2CurrentTemporalBusinessTime CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads return children in the
                // order they were written. The filler constructor skips MemberValidation, so null
                // children read back are stored as they are.
                return new Db2CurrentTemporalBusinessTime((SqlKeyword)ctx.Read(), (Db2Keyword)ctx.Read(), (Db2Keyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2CurrentTemporalBusinessTime>
        {
            public Builder(Db2CurrentTemporalBusinessTime origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return Db2Constants.CurrentTemporalBusinessTime; }
            }

            /// <summary>
            /// With an origin, building returns a tracked copy of it. Otherwise the emitter builds
            /// from Comments, and any ArgumentNullException it throws becomes the builder's
            /// missing-member exception.
            /// </summary>
            protected override Db2CurrentTemporalBusinessTime BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    return Db2Emit.Instance.CurrentTemporalBusinessTime(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
