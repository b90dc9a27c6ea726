/*
 * Models a two-keyword node made of an SQL "not" keyword followed by a "null" keyword, built on
 * the same node pattern as the other Pg compounds. Validated constructors refuse either child
 * being null, and the unvalidated filler constructor is used for deserialization. Tree walkers
 * read the two children through numbered slots in a fixed order: Not first, then Null. The
 * serializer writes them in that same order and reads them back positionally, so both sides must
 * keep the order. Copies, replacements and builder output are all produced by PgEmit factory
 * methods, not by calling constructors directly.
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
    public class PgNotNullStatement : PgCompound
    {
        #region Fields

        /// <summary>
        /// First child, stored in slot 0.
        /// </summary>
        public readonly SqlKeyword Not;

        /// <summary>
        /// Second child, stored in slot 1.
        /// </summary>
        public readonly SqlKeyword Null;

        #endregion

        #region Constructors

        /// <summary>
        /// Validation happens in the constructor initializer, so an invalid pair throws before any
        /// field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgNotNullStatement(SqlKeyword @not, SqlKeyword @null) : this(MemberValidation(@not, @null) ? @not : default(SqlKeyword), @null, 0)
        {
        }

        /// <summary>
        /// Checks the children in order and reports only the first null one. For example, if both
        /// are null the exception names "Not"; if only the second is null it names "Null".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(SqlKeyword @not, SqlKeyword @null)
        {
            string message =
                @not == null ? "Not" :
                @null == null ? "Null" :
                null;
            if (message != null)
                throw new ArgumentNullException(message, "PgNotNullStatement must not contain null members.");
            return true;
        }

        /// <summary>
        /// The trailing Int32 only keeps this overload apart from the validated two-keyword
        /// constructor. It stores both children as given, with no null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgNotNullStatement(
            SqlKeyword @not,
            SqlKeyword @null,
            Int32 __filler
            ) : base(0)
        {
            this.Not = @not;
            this.Null = @null;
        }

        /// <summary>
        /// Validated variant that also carries the location and creates a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgNotNullStatement(
            SqlKeyword @not,
            SqlKeyword @null,
            ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@not, @null) ? @not : default(SqlKeyword), @null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgNotNullStatement(
            ref LocationInfo locationInfo,
            SqlKeyword @not,
            SqlKeyword @null) :
            base(
            ref locationInfo,
            false)
        {
            this.Not = @not;
            this.Null = @null;
        }

        /// <summary>
        /// Error-node constructor where the caller chooses the isError flag. Neither keyword is
        /// assigned, so both fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgNotNullStatement(
            ref LocationInfo locationInfo,
            Boolean isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw text; both keyword fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgNotNullStatement(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal PgNotNullStatement(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PgNotNullStatement(PlainAtom node)
            : base(node) { }

        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.NotNullStatement;

        #endregion

        #region Methods

        /// <summary>
        /// Slot 0 is Not and slot 1 is Null. Any index of 2 or above, or below 0, throws, matching
        /// SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Not);
                case 1: return slot.Fill(this.Null);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion

        #region Factory

        /// <summary>
        /// Lazily created and cached on first access; its CreateErrorNode overloads route to the
        /// error constructors above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgNotNullStatement, Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgNotNullStatement, PgNotNullStatement.Builder>
        {
            protected override PgNotNullStatement CreateErrorNode(ref LocationInfo location)
            {
                return new PgNotNullStatement(ref location);
            }

            protected override PgNotNullStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgNotNullStatement(text);
            }

            public override Builder CreateBuilder(PgNotNullStatement node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Reuses both existing child references in a new node made by PgEmit and records the copy
        /// with the optional tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgNotNullStatement Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateNotNullStatement(this.Not, this.Null);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child goes through the replacer context separately before PgEmit rebuilds the node
        /// from the two results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateNotNullStatement(ctx.Apply(this.Not), ctx.Apply(this.Null));
        }
        #endregion

        #region Export

        public const string NodeName = "NotNullStatement";
        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgNotNullStatement>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Not is written before Null; CreateObject depends on this order.
            /// </summary>
            protected override void WriteChildren(PgNotNullStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Not);
                ctx.Write(node.Null);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the first Read fills Not and the second
            /// fills Null. The filler constructor stores them without a null check.
            /// </summary>
            protected override PgNotNullStatement CreateObject(SerializerContext ctx)
            {
                return new PgNotNullStatement((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder

        /// <summary>
        /// Serializer key for this node type, distinct from the keys of the other types in these
        /// files.
        /// </summary>
        private const long uniqueKey = 639276723732086528L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgNotNullStatement>
        {
            public Builder(PgNotNullStatement origin = null) : base(origin)
            {
            }

            public override int TypeId => PgConstants.NotNullStatement;

            /// <summary>
            /// A builder made from an existing node returns a tracked copy of it. Without an
            /// origin, PgEmit builds the node from the builder's comments, and an
            /// ArgumentNullException becomes the builder's missing-member exception.
            /// </summary>
            protected override PgNotNullStatement BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return PgEmit.Instance.NotNullStatement(this.Comments);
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
