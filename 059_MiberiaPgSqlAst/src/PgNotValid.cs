/*
 * Stores the pair of an SQL "not" keyword and a Pg "valid" keyword as one compound node of the Pg
 * syntax tree. The two children have different keyword types, and that difference runs through
 * validation, slots, serialization and copying. Validated constructors throw on a null child,
 * error constructors keep only a location or raw text, and the filler constructor takes
 * deserialized children as they are. PgEmit creates every copy and replacement, and the builder
 * delegates to it as well. The nested serializer must keep the write and read order identical,
 * because it restores each child by position and cast.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.Pg.Sql.Ast
{
    public class PgNotValid : PgCompound
    {
        #region Fields

        /// <summary>
        /// SqlKeyword child, exposed as slot 0.
        /// </summary>
        public readonly SqlKeyword Not;

        /// <summary>
        /// PgKeyword child, exposed as slot 1; its type differs from Not.
        /// </summary>
        public readonly PgKeyword Valid;

        #endregion

        #region Constructors

        /// <summary>
        /// The null check runs in the constructor initializer, before the filler constructor stores
        /// anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgNotValid(SqlKeyword @not, PgKeyword valid) : this(MemberValidation(@not, valid) ? @not : default(SqlKeyword), valid, 0)
        {
        }

        /// <summary>
        /// Returns true when both children are present. Otherwise it throws, naming the first
        /// missing one: a null Not is reported even if Valid is null too.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(SqlKeyword @not, PgKeyword valid)
        {
            string message =
                @not == null ? "Not" :
                valid == null ? "Valid" :
                null;
            if (message != null)
                throw new ArgumentNullException(message, "PgNotValid must not contain null members.");
            return true;
        }

        /// <summary>
        /// The Int32 parameter exists only to give this constructor a distinct signature. It
        /// performs no validation, and the serializer calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgNotValid(
            SqlKeyword @not,
            PgKeyword valid,
            Int32 __filler
            ) : base(0)
        {
            this.Not = @not;
            this.Valid = valid;
        }

        /// <summary>
        /// Validated constructor that also attaches the location, passing isError false to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgNotValid(
            SqlKeyword @not,
            PgKeyword valid,
            ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@not, valid) ? @not : default(SqlKeyword), valid)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgNotValid(
            ref LocationInfo locationInfo,
            SqlKeyword @not,
            PgKeyword valid) :
            base(
            ref locationInfo,
            false)
        {
            this.Not = @not;
            this.Valid = valid;
        }

        /// <summary>
        /// Lets the caller set the isError flag; no children are assigned, so both fields stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgNotValid(
            ref LocationInfo locationInfo,
            Boolean isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node from raw text, with both children left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgNotValid(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node at a location with isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgNotValid(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PgNotValid(PlainAtom node)
            : base(node) { }

        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.NotValid;

        #endregion

        #region Methods

        /// <summary>
        /// Index 0 yields Not and index 1 yields Valid. Anything else throws, consistent with
        /// SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Not);
                case 1: return slot.Fill(this.Valid);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion

        #region Factory

        /// <summary>
        /// Lazily creates and caches the NodeFactory that supplies error nodes and builders for
        /// this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgNotValid, PgNotValid.Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgNotValid, PgNotValid.Builder>
        {
            protected override PgNotValid CreateErrorNode(ref LocationInfo location)
            {
                return new PgNotValid(ref location);
            }

            protected override PgNotValid CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgNotValid(text);
            }

            public override Builder CreateBuilder(PgNotValid node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Builds a new node from the current child references through PgEmit, then records it with
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgNotValid Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateNotValid(this.Not, this.Valid);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child goes through the replacer context, and the two results are combined into a
        /// new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateNotValid(ctx.Apply(this.Not), ctx.Apply(this.Valid));
        }
        #endregion

        #region Export

        public const string NodeName = "NotValid";
        #endregion

        #region Serialization

        /// <summary>
        /// Exported through MEF so the serialization framework can find this delegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgNotValid>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes Not first, then Valid.
            /// </summary>
            protected override void WriteChildren(PgNotValid node, SerializerContext ctx)
            {
                ctx.Write(node.Not);
                ctx.Write(node.Valid);
            }

            /// <summary>
            /// Reads in the same order as WriteChildren: the first value is cast to SqlKeyword and
            /// the second to PgKeyword. If the write order were swapped, these casts would no
            /// longer match the values read.
            /// </summary>
            protected override PgNotValid CreateObject(SerializerContext ctx)
            {
                return new PgNotValid((SqlKeyword)ctx.Read(), (PgKeyword)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder

        /// <summary>
        /// Type key reported by the serializer; each node type here has its own.
        /// </summary>
        private const long uniqueKey = 639276723732088533L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgNotValid>
        {
            public Builder(PgNotValid origin = null) : base(origin)
            {
            }

            public override int TypeId => PgConstants.NotValid;

            /// <summary>
            /// Copies the origin when there is one. Otherwise PgEmit builds from the comments, and
            /// a missing argument is turned into a missing-member exception.
            /// </summary>
            protected override PgNotValid BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return PgEmit.Instance.NotValid(this.Comments);
                }
                catch (ArgumentNullException a)
                {
                    throw this.GetMissingMemberException(a);
                }
            }

        }
        #endregion
    }
}
