/*
 * Defines syntax-tree nodes for four PostgreSQL lock modes: EXCLUSIVE, ROW EXCLUSIVE, ROW SHARE
 * and SHARE. Each class follows the same pattern and holds one or two keyword children, exposed in
 * a fixed order through GetSlot and SlotCount. Internal constructors check that every child is
 * non-null before chaining to a protected constructor that stores them, while other constructors
 * build error nodes from a location or raw text. Copy and Replace create new nodes through
 * PgEmit.Instance. A MEF-exported serializer writes the children in slot order and reads them back
 * in the same order, and a nested Builder either copies an origin node or asks PgEmit to produce a
 * fresh one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    // EXCLUSIVE lock mode
    public class PgExclusive : PgCompound, IPgLockOptions, IPgCompound, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
    {
        /// <summary>
        /// The only child of this node, held in slot 0, and never reassigned after construction.
        /// </summary>
        public readonly PgKeyword Exclusive;
        public const string NodeName = "Exclusive";
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type to the serialization layer through Serializer.Key, so it must
        /// stay distinct from the keys of the other node classes.
        /// </summary>
        private const long uniqueKey = 639276723731866249L;

        /// <summary>
        /// Validating entry point: MemberValidation runs inside the constructor initializer, so a
        /// null keyword throws before any base constructor executes. Because it either throws or
        /// returns true, the conditional always forwards the original argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgExclusive(PgKeyword exclusive) : this(MemberValidation(exclusive) ? exclusive : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword exclusive)
        {
            // The member name becomes the ArgumentNullException parameter name, which Builder
            // later turns into a missing-member error through GetMissingMemberException.
            string missingMember = exclusive is null ? "Exclusive" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "PgExclusive must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the child without validation, and the serializer also uses it when rebuilding a
        /// node. The int argument is never read; it only gives this overload a signature distinct
        /// from the internal one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgExclusive(PgKeyword exclusive, int __filler) : base(0)
        {
            Exclusive = exclusive;
        }

        /// <summary>
        /// Same validation as the plain internal constructor, but the node also records a source
        /// location and is passed to the base as a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgExclusive(PgKeyword exclusive, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(exclusive) ? exclusive : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgExclusive(ref LocationInfo locationInfo, PgKeyword exclusive) : base(ref locationInfo, false)
        {
            Exclusive = exclusive;
        }

        /// <summary>
        /// Passes the caller's error flag to the base and leaves Exclusive null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgExclusive(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory when only the raw text is known; Exclusive
        /// stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgExclusive(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor for a known location: it passes true as the error flag and leaves
        /// Exclusive unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgExclusive(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgExclusive(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.Exclusive;

        /// <summary>
        /// Exposes the child by position for generic tree walking. Index 0 is Exclusive, and any
        /// other index throws, which matches SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Exclusive);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// The NodeFactory is created on first access and reused on later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgExclusive, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Builds a new node from the same Exclusive reference through PgEmit, then lets TrackCopy
        /// link the copy to the original using the optional token source, which may be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgExclusive Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgExclusive copy = PgEmit.Instance.CreateExclusive(Exclusive);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context maps the child first, and a new node is then built from the
            // result, so the original node is not modified.
            return PgEmit.Instance.CreateExclusive(ctx.Apply<PgKeyword>(Exclusive));
        }

        /// <summary>
        /// Connects the generic factory to this class's error constructors and to Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgExclusive, Builder>
        {
            protected override PgExclusive CreateErrorNode(ref LocationInfo location)
            {
                return new PgExclusive(ref location);
            }

            protected override PgExclusive CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgExclusive(text);
            }

            public override Builder CreateBuilder(PgExclusive node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so serialization can discover it without
        /// explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgExclusive>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(PgExclusive node, SerializerContext ctx)
            {
                ctx.Write<PgKeyword>(node.Exclusive);
            }

            protected override PgExclusive CreateObject(SerializerContext ctx)
            {
                // Reads the single child and uses the non-validating constructor, so the stored
                // keyword is not checked against null again.
                return new PgExclusive((PgKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgExclusive>
        {
            public Builder(PgExclusive origin = null) : base(origin)
            {
            }

            public override int TypeId => PgConstants.Exclusive;

            /// <summary>
            /// When an origin node is present the builder returns a tracked copy of it and ignores
            /// Comments. Otherwise PgEmit builds the node, and any ArgumentNullException about a
            /// missing member is rethrown in the form produced by GetMissingMemberException.
            /// </summary>
            protected override PgExclusive BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.Exclusive(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    // ROW EXCLUSIVE lock mode
    public class PgRowExclusive : PgCompound, IPgLockOptions, IPgCompound, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
    {
        /// <summary>
        /// Slot 0, the ANSI SQL keyword that comes before Exclusive.
        /// </summary>
        public readonly SqlKeyword Row;
        /// <summary>
        /// Slot 1, the PostgreSQL keyword that follows Row.
        /// </summary>
        public readonly PgKeyword Exclusive;
        public const string NodeName = "RowExclusive";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer key for this node type, distinct from the other lock-mode keys in this file.
        /// </summary>
        private const long uniqueKey = 639276723731867982L;

        /// <summary>
        /// Both children are validated before chaining, and the conditional always yields row
        /// because MemberValidation throws instead of returning false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgRowExclusive(SqlKeyword row, PgKeyword exclusive) : this(MemberValidation(row, exclusive) ? row : null, exclusive, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword row, PgKeyword exclusive)
        {
            // Row is checked first, so if both are null the exception names "Row".
            string missingMember = row is null ? "Row" : exclusive is null ? "Exclusive" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "PgRowExclusive must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns both children without checks, and the serializer calls it directly. The trailing
        /// int is never read and only separates this signature from the validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgRowExclusive(SqlKeyword row, PgKeyword exclusive, int __filler) : base(0)
        {
            Row = row;
            Exclusive = exclusive;
        }

        /// <summary>
        /// Validates both children, then stores them together with the location as a non-error
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgRowExclusive(SqlKeyword row, PgKeyword exclusive, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(row, exclusive) ? row : null, exclusive)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgRowExclusive(ref LocationInfo locationInfo, SqlKeyword row, PgKeyword exclusive) : base(ref locationInfo, false)
        {
            Row = row;
            Exclusive = exclusive;
        }

        /// <summary>
        /// Takes the error flag as given and leaves both children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgRowExclusive(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; Row and Exclusive remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgRowExclusive(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, always flagged as an error, with no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgRowExclusive(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgRowExclusive(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.RowExclusive;

        /// <summary>
        /// Slot order is Row then Exclusive, matching the serializer's order and SlotCount of 2;
        /// any index outside 0 and 1 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Row);
            }
            if (index == 1)
            {
                return slot.Fill(Exclusive);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// The factory is created lazily on first use and then shared through the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgRowExclusive, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Recreates the node through PgEmit from the same two children and records the copy
        /// through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgRowExclusive Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgRowExclusive copy = PgEmit.Instance.CreateRowExclusive(Row, Exclusive);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is mapped separately by the replacer context, Row first, and the results
            // are combined into a new node.
            return PgEmit.Instance.CreateRowExclusive(ctx.Apply<SqlKeyword>(Row), ctx.Apply<PgKeyword>(Exclusive));
        }

        /// <summary>
        /// Supplies error nodes and builders to the generic factory for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgRowExclusive, Builder>
        {
            protected override PgRowExclusive CreateErrorNode(ref LocationInfo location)
            {
                return new PgRowExclusive(ref location);
            }

            protected override PgRowExclusive CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgRowExclusive(text);
            }

            public override Builder CreateBuilder(PgRowExclusive node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgRowExclusive>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Row is written before Exclusive; CreateObject reads them back in exactly this order,
            /// so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(PgRowExclusive node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Row);
                ctx.Write<PgKeyword>(node.Exclusive);
            }

            protected override PgRowExclusive CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read yields Row and the
                // second yields Exclusive, matching WriteChildren.
                return new PgRowExclusive((SqlKeyword)ctx.Read(), (PgKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgRowExclusive>
        {
            public Builder(PgRowExclusive origin = null) : base(origin)
            {
            }

            public override int TypeId => PgConstants.RowExclusive;

            /// <summary>
            /// An origin node takes precedence and is copied with the builder's tracker token.
            /// Without one, PgEmit.RowExclusive builds from Comments, and a missing-member
            /// ArgumentNullException is rethrown through GetMissingMemberException.
            /// </summary>
            protected override PgRowExclusive BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.RowExclusive(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    // ROW SHARE lock mode
    public class PgRowShare : PgCompound, IPgLockOptions, IPgCompound, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
    {
        /// <summary>
        /// Slot 0, the ANSI SQL keyword placed before Share.
        /// </summary>
        public readonly SqlKeyword Row;
        /// <summary>
        /// Slot 1, the PostgreSQL keyword that follows Row.
        /// </summary>
        public readonly PgKeyword Share;
        public const string NodeName = "RowShare";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723731869863L;

        /// <summary>
        /// MemberValidation runs as part of the argument list, so it throws before the protected
        /// constructor stores anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgRowShare(SqlKeyword row, PgKeyword share) : this(MemberValidation(row, share) ? row : null, share, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword row, PgKeyword share)
        {
            // Checks Row before Share; with both null the reported member is "Row".
            string missingMember = row is null ? "Row" : share is null ? "Share" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "PgRowShare must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated storage used by the validating constructor and by the serializer; the int
        /// argument is ignored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgRowShare(SqlKeyword row, PgKeyword share, int __filler) : base(0)
        {
            Row = row;
            Share = share;
        }

        [ExcludeFromCodeCoverage]
        internal PgRowShare(SqlKeyword row, PgKeyword share, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(row, share) ? row : null, share)
        {
        }

        /// <summary>
        /// Called only after validation by the internal location-aware overload, and marks the node
        /// as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgRowShare(ref LocationInfo locationInfo, SqlKeyword row, PgKeyword share) : base(ref locationInfo, false)
        {
            Row = row;
            Share = share;
        }

        [ExcludeFromCodeCoverage]
        protected PgRowShare(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, with Row and Share unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgRowShare(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-only error node that passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgRowShare(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgRowShare(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.RowShare;

        /// <summary>
        /// Index 0 returns Row and index 1 returns Share; any other value throws ArgumentException,
        /// matching SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Row);
            }
            if (index == 1)
            {
                return slot.Fill(Share);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<PgRowShare, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The copy reuses the current Row and Share references through PgEmit, and TrackCopy
        /// associates it with this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgRowShare Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgRowShare copy = PgEmit.Instance.CreateRowShare(Row, Share);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to both children, then builds a new node from whatever the
            // context returns.
            return PgEmit.Instance.CreateRowShare(ctx.Apply<SqlKeyword>(Row), ctx.Apply<PgKeyword>(Share));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgRowShare, Builder>
        {
            protected override PgRowShare CreateErrorNode(ref LocationInfo location)
            {
                return new PgRowShare(ref location);
            }

            protected override PgRowShare CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgRowShare(text);
            }

            public override Builder CreateBuilder(PgRowShare node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgRowShare>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes Row and then Share, the same order that CreateObject reads.
            /// </summary>
            protected override void WriteChildren(PgRowShare node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Row);
                ctx.Write<PgKeyword>(node.Share);
            }

            protected override PgRowShare CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation makes the first Read Row and the second Share.
                return new PgRowShare((SqlKeyword)ctx.Read(), (PgKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgRowShare>
        {
            public Builder(PgRowShare origin = null) : base(origin)
            {
            }

            public override int TypeId => PgConstants.RowShare;

            /// <summary>
            /// Copies Origin when set. Otherwise PgEmit.RowShare builds from Comments, and a
            /// null-member failure is turned into a missing-member exception.
            /// </summary>
            protected override PgRowShare BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.RowShare(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    // SHARE lock mode
    public class PgShare : PgCompound, IPgLockOptions, IPgCompound, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
    {
        /// <summary>
        /// The only child, in slot 0, set once in the constructor.
        /// </summary>
        public readonly PgKeyword Share;
        public const string NodeName = "Share";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723731871620L;

        /// <summary>
        /// Validates the keyword before chaining, so a null Share throws ArgumentNullException
        /// naming "Share".
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgShare(PgKeyword share) : this(MemberValidation(share) ? share : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword share)
        {
            string missingMember = share is null ? "Share" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "PgShare must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores Share without a null check, and the serializer rebuilds nodes through it. The int
        /// parameter is unused apart from overload selection.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgShare(PgKeyword share, int __filler) : base(0)
        {
            Share = share;
        }

        [ExcludeFromCodeCoverage]
        internal PgShare(PgKeyword share, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(share) ? share : null)
        {
        }

        /// <summary>
        /// Reached after validation from the location-aware internal constructor and flags the node
        /// as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgShare(ref LocationInfo locationInfo, PgKeyword share) : base(ref locationInfo, false)
        {
            Share = share;
        }

        [ExcludeFromCodeCoverage]
        protected PgShare(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, with Share left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgShare(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, always flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgShare(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgShare(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.Share;

        /// <summary>
        /// Only index 0 is valid and returns Share; every other index throws, in line with
        /// SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Share);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<PgShare, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Rebuilds the node through PgEmit.CreateShare with the same child and registers the copy
        /// through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgShare Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgShare copy = PgEmit.Instance.CreateShare(Share);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The child is passed through the replacer context before a new node is created.
            return PgEmit.Instance.CreateShare(ctx.Apply<PgKeyword>(Share));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgShare, Builder>
        {
            protected override PgShare CreateErrorNode(ref LocationInfo location)
            {
                return new PgShare(ref location);
            }

            protected override PgShare CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgShare(text);
            }

            public override Builder CreateBuilder(PgShare node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgShare>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the single child that CreateObject reads back.
            /// </summary>
            protected override void WriteChildren(PgShare node, SerializerContext ctx)
            {
                ctx.Write<PgKeyword>(node.Share);
            }

            protected override PgShare CreateObject(SerializerContext ctx)
            {
                // Reads the child and bypasses MemberValidation by using the protected
                // constructor.
                return new PgShare((PgKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgShare>
        {
            public Builder(PgShare origin = null) : base(origin)
            {
            }

            public override int TypeId => PgConstants.Share;

            /// <summary>
            /// Returns a tracked copy of Origin when one exists. Otherwise it builds through
            /// PgEmit.Share with the collected Comments, converting an ArgumentNullException into
            /// the builder's missing-member exception.
            /// </summary>
            protected override PgShare BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.Share(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
