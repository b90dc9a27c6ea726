/*
 * Immutable syntax-tree node with three required children: a TdsMarkIgnoreKeyword, a three-way
 * choice among the duplicate, missing and extra label nodes, and a TdsKeyword for rows. GetSlot,
 * serialization and Replace all use that same order. The internal constructors check that no child
 * is null, then chain to protected constructors that only assign fields; the serializer and the
 * factory's error-node paths call the protected constructors directly. Copy, Replace and the
 * nested Builder create new nodes through TdsEmit.Instance instead of calling the constructors
 * here. A Builder that starts from an existing node rebuilds through Copy, so children it did not
 * change are reused.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsTPumpDmlLabelMarkIgnore : TdsTPumpDmlLabelAction
    {
        /// <summary>
        /// The field order here gives the slot order (0, 1, 2) that GetSlot, Replace and the
        /// serializer all follow.
        /// </summary>
        public readonly TdsMarkIgnoreKeyword MarkIgnoreKeyword;

        /// <summary>
        /// Holds one of the three label kinds; MemberValidation rejects a choice whose Value is
        /// null, so nodes built through the internal constructors always carry one.
        /// </summary>
        public readonly
            Choice<TdsTPumpDmlLabelDuplicate, TdsTPumpDmlLabelMissing, TdsTPumpDmlLabelExtra>
            DuplicateMissingExtra;

        public readonly TdsKeyword Rows;
        public const string NodeName = "TPumpDmlLabelMarkIgnore";
        static NodeFactory factory;
        /// <summary>
        /// Returned as this type's serializer Key.
        /// </summary>
        private const long uniqueKey = 639276723739448246L;

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list because C# allows no statements
        /// before a chained constructor call; it returns true or throws, so the conditional always
        /// passes markIgnoreKeyword through. The trailing 0 only selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpDmlLabelMarkIgnore(
            TdsMarkIgnoreKeyword markIgnoreKeyword,
            Choice<TdsTPumpDmlLabelDuplicate, TdsTPumpDmlLabelMissing, TdsTPumpDmlLabelExtra>
                duplicateMissingExtra,
            TdsKeyword rows)
            : this(
                MemberValidation(markIgnoreKeyword, duplicateMissingExtra, rows) ? markIgnoreKeyword : null,
                duplicateMissingExtra, rows, 0)
        {
        }

        /// <summary>
        /// Checks the members in declaration order and reports only the first null one: if
        /// markIgnoreKeyword is set, the choice's Value is null and rows is null, the exception
        /// names DuplicateMissingExtra, not Rows.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdsMarkIgnoreKeyword markIgnoreKeyword,
            Choice<TdsTPumpDmlLabelDuplicate, TdsTPumpDmlLabelMissing, TdsTPumpDmlLabelExtra> duplicateMissingExtra,
            TdsKeyword rows)
        {
            var paramName =
                markIgnoreKeyword == null
                    ? "MarkIgnoreKeyword"
                    : duplicateMissingExtra.Value == null
                        ? "DuplicateMissingExtra"
                        : rows == null
                            ? "Rows"
                            : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "TdsTPumpDmlLabelMarkIgnore must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns the fields without any null check. It is reached after validation, or directly
        /// from Serializer.CreateObject, which restores the children as stored. The unused int
        /// keeps this signature apart from the internal three-argument constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpDmlLabelMarkIgnore(
            TdsMarkIgnoreKeyword markIgnoreKeyword,
            Choice<TdsTPumpDmlLabelDuplicate, TdsTPumpDmlLabelMissing, TdsTPumpDmlLabelExtra> duplicateMissingExtra,
            TdsKeyword rows,
            int __filler) : base(0)
        {
            this.MarkIgnoreKeyword = markIgnoreKeyword;
            this.DuplicateMissingExtra = duplicateMissingExtra;
            this.Rows = rows;
        }

        /// <summary>
        /// Runs the same validation as the first constructor, but keeps the source location passed
        /// by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpDmlLabelMarkIgnore(
            TdsMarkIgnoreKeyword markIgnoreKeyword,
            Choice<TdsTPumpDmlLabelDuplicate, TdsTPumpDmlLabelMissing, TdsTPumpDmlLabelExtra> duplicateMissingExtra,
            TdsKeyword rows,
            ref LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(markIgnoreKeyword, duplicateMissingExtra, rows) ? markIgnoreKeyword : null,
                duplicateMissingExtra, rows)
        {
        }

        /// <summary>
        /// Passes isError false to the base, which marks a well-formed node that has a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpDmlLabelMarkIgnore(
            ref LocationInfo locationInfo,
            TdsMarkIgnoreKeyword markIgnoreKeyword,
            Choice<TdsTPumpDmlLabelDuplicate, TdsTPumpDmlLabelMissing, TdsTPumpDmlLabelExtra> duplicateMissingExtra,
            TdsKeyword rows) : base(ref locationInfo, false)
        {
            this.MarkIgnoreKeyword = markIgnoreKeyword;
            this.DuplicateMissingExtra = duplicateMissingExtra;
            this.Rows = rows;
        }

        /// <summary>
        /// Leaves all three fields at their defaults. The overloads below are what NodeFactory uses
        /// for error nodes, built either from raw text or from a location with isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpDmlLabelMarkIgnore(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo,
            isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpDmlLabelMarkIgnore(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpDmlLabelMarkIgnore(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpDmlLabelMarkIgnore(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.TPumpDmlLabelMarkIgnore; }
        }

        /// <summary>
        /// The slot index matches the field order; index 1 delegates to the choice, so the active
        /// alternative fills the slot. Any index outside 0–2 throws, which matches SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(MarkIgnoreKeyword);
                case 1: return DuplicateMissingExtra.Fill(ref slot);
                case 2: return slot.Fill(Rows);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// Creates the NodeFactory on first access and reuses it after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsTPumpDmlLabelMarkIgnore, TdsTPumpDmlLabelMarkIgnore.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null keyword, or a choice whose Kind is ChoiceKind.None, keeps the current value, so
        /// Copy() with no arguments duplicates the node. Rows is always taken from this node
        /// because there is no parameter for it. The result is recorded through TrackCopy with the
        /// given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpDmlLabelMarkIgnore Copy(
            TdsMarkIgnoreKeyword markIgnoreKeyword = null,
            Choice<TdsTPumpDmlLabelDuplicate, TdsTPumpDmlLabelMissing, TdsTPumpDmlLabelExtra> duplicateMissingExtra =
                default(
                    Choice<TdsTPumpDmlLabelDuplicate, TdsTPumpDmlLabelMissing, TdsTPumpDmlLabelExtra>),
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdsTPumpDmlLabelMarkIgnore result = TdsEmit.Instance.CreateTPumpDmlLabelMarkIgnore(
                markIgnoreKeyword ?? this.MarkIgnoreKeyword,
                duplicateMissingExtra.Kind == ChoiceKind.None
                    ? this.DuplicateMissingExtra
                    : duplicateMissingExtra, this.Rows);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node with each child passed through ctx.Apply, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateTPumpDmlLabelMarkIgnore(
                ctx.Apply(this.MarkIgnoreKeyword),
                ctx.Apply(this.DuplicateMissingExtra),
                ctx.Apply(this.Rows));
        }

        /// <summary>
        /// Supplies error nodes and builders for the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<TdsTPumpDmlLabelMarkIgnore, TdsTPumpDmlLabelMarkIgnore.Builder>
        {
            protected override TdsTPumpDmlLabelMarkIgnore CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTPumpDmlLabelMarkIgnore(ref location);
            }

            protected override TdsTPumpDmlLabelMarkIgnore CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTPumpDmlLabelMarkIgnore(text);
            }

            public override TdsTPumpDmlLabelMarkIgnore.Builder CreateBuilder(TdsTPumpDmlLabelMarkIgnore node)
            {
                return new TdsTPumpDmlLabelMarkIgnore.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. WriteChildren and CreateObject must use
        /// the same order: keyword, choice, rows.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTPumpDmlLabelMarkIgnore>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdsTPumpDmlLabelMarkIgnore node, SerializerContext ctx)
            {
                ctx.Write<TdsMarkIgnoreKeyword>(node.MarkIgnoreKeyword);
                node.DuplicateMissingExtra.Serialize(ctx);
                ctx.Write<TdsKeyword>(node.Rows);
            }

            /// <summary>
            /// Uses the protected, unvalidated constructor, so a stored node is restored without
            /// null checks.
            /// </summary>
            protected override TdsTPumpDmlLabelMarkIgnore CreateObject(SerializerContext ctx)
            {
                return new TdsTPumpDmlLabelMarkIgnore(
                    (TdsMarkIgnoreKeyword) ctx.Read(),
                    Choice<TdsTPumpDmlLabelDuplicate, TdsTPumpDmlLabelMissing, TdsTPumpDmlLabelExtra>.Read(ctx),
                    (TdsKeyword) ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node that holds only the first two children. When the builder
        /// starts from a node, Copy takes Rows from that origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTPumpDmlLabelMarkIgnore>
        {
            TdsMarkIgnoreKeyword markIgnoreKeyword;

            Choice<TdsTPumpDmlLabelDuplicate, TdsTPumpDmlLabelMissing, TdsTPumpDmlLabelExtra>
                duplicateMissingExtra;

            /// <summary>
            /// With an origin, the fields start from the origin's values; without one, they stay
            /// unset until assigned, and the setters then refuse null.
            /// </summary>
            public Builder(TdsTPumpDmlLabelMarkIgnore origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.markIgnoreKeyword = origin.MarkIgnoreKeyword;
                    this.duplicateMissingExtra = origin.DuplicateMissingExtra;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.TPumpDmlLabelMarkIgnore; }
            }

            public TdsMarkIgnoreKeyword MarkIgnoreKeyword
            {
                get { return this.markIgnoreKeyword; }
                // Null is accepted only when there is an origin, because Copy treats a null
                // keyword as "keep the origin's keyword".
                set
                {
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "MarkIgnoreKeyword value can't be null.");
                    }

                    this.markIgnoreKeyword = value;
                    this.SetModified();
                }
            }

            ChoiceBuilder<TdsTPumpDmlLabelDuplicate, TdsTPumpDmlLabelMissing, TdsTPumpDmlLabelExtra>
                duplicateMissingExtraBuilder;

            /// <summary>
            /// Created lazily from the current choice. Once it exists, BuildImpl builds it and
            /// writes the result back into duplicateMissingExtra, so edits made through it take
            /// precedence over the field.
            /// </summary>
            public ChoiceBuilder<TdsTPumpDmlLabelDuplicate, TdsTPumpDmlLabelMissing, TdsTPumpDmlLabelExtra>
                DuplicateMissingExtraBuilder =>
                this.duplicateMissingExtraBuilder ??
                (this.duplicateMissingExtraBuilder = this.CreateChoiceBuilder(this.duplicateMissingExtra));

            public Choice<TdsTPumpDmlLabelDuplicate, TdsTPumpDmlLabelMissing, TdsTPumpDmlLabelExtra>
                DuplicateMissingExtra
            {
                get { return this.duplicateMissingExtra; }
                set
                {
                    if (this.Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException("value", "DuplicateMissingExtra value can't be null.");
                    }

                    this.duplicateMissingExtra = value;
                    this.SetModified();
                    // Drops any sub-builder so that an older builder cannot overwrite the value
                    // just assigned when the node is built.
                    this.duplicateMissingExtraBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, builds through Copy so unchanged children are kept and the copy is
            /// tracked with CopyTrackerToken. Without one, emits a new node that carries the
            /// builder's comments; GetMissingMemberException converts any ArgumentNullException
            /// thrown during emission.
            /// </summary>
            protected override TdsTPumpDmlLabelMarkIgnore BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.markIgnoreKeyword,
                        (this.duplicateMissingExtraBuilder != null
                            ? this.duplicateMissingExtra = this.duplicateMissingExtraBuilder.Build()
                            :
                                duplicateMissingExtra), this.CopyTrackerToken);
                }

                try
                {
                    return TdsEmit.Instance.TPumpDmlLabelMarkIgnore(
                        this.markIgnoreKeyword,
                        (this.duplicateMissingExtraBuilder != null
                            ? this.duplicateMissingExtra = this.duplicateMissingExtraBuilder.Build()
                            :
                                duplicateMissingExtra), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
