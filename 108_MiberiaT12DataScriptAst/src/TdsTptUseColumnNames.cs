/*
 * Models a TPT clause made of a Use keyword followed by column names, held in a Choice as either a
 * single access or a parenthesized name sequence. The validating constructors reject a null
 * keyword or a choice with no value. The filler constructor, used by deserialization, skips that
 * check. Copy and Replace go through TdsEmit; Copy can swap only the column names and keeps the
 * keyword. The nested Builder tracks the column names either directly or through a lazily created
 * choice builder, and writes the built value back when it builds.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Teradata TPT Use Column Names Clause (<see cref="NodeName"/>).
    /// </summary>
    public class TdsTptUseColumnNames : TdsCompound, ITptAst
    {
        public readonly TdsKeyword Use;

        /// <summary>
        /// Holds one of the two forms; validation looks at its Value, so a Choice without a value
        /// counts as missing.
        /// </summary>
        public readonly Choice<TdsSingleAccess, TdsParenthesizedNameSequence> ColumnNames;

        [ExcludeFromCodeCoverage]
        internal TdsTptUseColumnNames(TdsKeyword use, Choice<TdsSingleAccess, TdsParenthesizedNameSequence> columnNames)
            : this(MemberValidation(use, columnNames) ? use : null, columnNames, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword use, Choice<TdsSingleAccess, TdsParenthesizedNameSequence> columnNames)
        {
            // Checks Use first, then whether the choice carries a value; when both are missing,
            // the exception names Use.
            var identifier =
                use == null ? "Use" :
                columnNames.Value == null ? "ColumnNames" :
                default;
            if (identifier != null) throw new ArgumentNullException(identifier, "TdsTptUseColumnNames must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores both members without checks; the int only selects this overload for the
        /// serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptUseColumnNames(TdsKeyword use, Choice<TdsSingleAccess, TdsParenthesizedNameSequence> columnNames, int __filler)
            : base(0)
        {
            this.Use = use;
            this.ColumnNames = columnNames;
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptUseColumnNames(TdsKeyword use, Choice<TdsSingleAccess, TdsParenthesizedNameSequence> columnNames, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(use, columnNames) ? use : null, columnNames)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptUseColumnNames(ref LocationInfo locationInfo, TdsKeyword use, Choice<TdsSingleAccess, TdsParenthesizedNameSequence> columnNames)
            : base(ref locationInfo, false)
        {
            this.Use = use;
            this.ColumnNames = columnNames;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptUseColumnNames(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptUseColumnNames(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptUseColumnNames(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptUseColumnNames(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TptUseColumnNames;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Use);
            }

            if (index == 1)
            {
                // The choice fills the slot itself, according to whichever form it holds.
                return ColumnNames.Fill(ref slot);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        public const string NodeName = "TptUseColumnNames";

        private const long uniqueKey = 639276723739302434L;

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public new static Factory<TdsTptUseColumnNames, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Copies the current node instance with changes to its direct children nodes.
        /// </summary>
        /// <param name="columnNames">Node to replace field <see cref="ColumnNames"/>.</param>
        /// <param name="trackerTokenSource">Optional copy tracker token source.</param>
        [ExcludeFromCodeCoverage]
        public TdsTptUseColumnNames Copy(Choice<TdsSingleAccess, TdsParenthesizedNameSequence> columnNames = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A default Choice, whose Kind is 0, means no replacement, so Copy() keeps the current
            // ColumnNames, while any chosen form replaces it. Use is carried over unchanged in
            // every case.
            var newNode = TdsEmit.Instance.CreateTptUseColumnNames(Use, columnNames.Kind == 0 ? ColumnNames : columnNames);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both members are passed through the replacer, so unlike Copy, Replace can also
            // change the Use keyword.
            return TdsEmit.Instance.CreateTptUseColumnNames
                (ctx.Apply(Use)
                , ctx.Apply(ColumnNames));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptUseColumnNames, Builder>
        {
            protected override TdsTptUseColumnNames CreateErrorNode(ref LocationInfo location) { return new TdsTptUseColumnNames(ref location); }

            protected override TdsTptUseColumnNames CreateErrorNode(Sequence<PlainAtom> text) { return new TdsTptUseColumnNames(text); }

            public override Builder CreateBuilder(TdsTptUseColumnNames node) { return new Builder(node); }
        }

        /// <summary>
        /// <see cref="TdsTptUseColumnNames"/> Serializer (<see cref="TdsTptUseColumnNames"/>).
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTptUseColumnNames>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdsTptUseColumnNames node, SerializerContext ctx)
            {
                ctx.Write(node.Use);
                // Use is written first and the choice second; CreateObject reads them back in that
                // order.
                node.ColumnNames.Serialize(ctx);
            }

            protected override TdsTptUseColumnNames CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation makes the first Read the keyword and the
                // choice read second, matching WriteChildren.
                return new TdsTptUseColumnNames((TdsKeyword)ctx.Read(), Choice<TdsSingleAccess, TdsParenthesizedNameSequence>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// <see cref="TdsTptUseColumnNames"/> Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptUseColumnNames>
        {
            /// <summary>
            /// Seeded from the origin; when columnNamesBuilder exists, its result replaces this
            /// value at build time.
            /// </summary>
            private Choice<TdsSingleAccess, TdsParenthesizedNameSequence> columnNames;

            private ChoiceBuilder<TdsSingleAccess, TdsParenthesizedNameSequence> columnNamesBuilder;

            public Builder(TdsTptUseColumnNames origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.columnNames = origin.ColumnNames;
                }
            }

            public override int TypeId => TdsConstants.TptUseColumnNames;

            /// <summary>
            /// Created on first use from the current columnNames; edits made through it take effect
            /// at build time, when its result overwrites the columnNames field.
            /// </summary>
            public ChoiceBuilder<TdsSingleAccess, TdsParenthesizedNameSequence> ColumnNamesBuilder => columnNamesBuilder ?? (columnNamesBuilder = CreateChoiceBuilder(columnNames));

            /// <summary>
            /// Specifies the columns names which will be filtered from the TPT Columns Reference.
            /// It can be a single column named or a sequence built with parenthesis.
            /// </summary>
            public Choice<TdsSingleAccess, TdsParenthesizedNameSequence> ColumnNames
            {
                get
                {
                    return columnNames;
                }
                set
                {
                    // Without an origin, a choice with no value is rejected at once. With an
                    // origin it is accepted, and a default Choice then makes Copy keep the
                    // origin's column names.
                    if (this.Origin == null && value.Value == null)
                        throw new ArgumentNullException("value", $"{nameof(ColumnNames)} value can't be null.");
                    columnNames = value;
                    SetModified();
                    // Discards the choice builder so an older builder's result does not overwrite
                    // the value just assigned.
                    columnNamesBuilder = null;
                }
            }

            protected override TdsTptUseColumnNames BuildImpl()
            {
                // The assignment inside the conditional stores the built choice in columnNames, so
                // the ColumnNames getter reflects it afterwards; Copy keeps the origin's Use
                // keyword.
                if (this.Origin != null) return this.Origin.Copy(columnNamesBuilder != null ? columnNames = columnNamesBuilder.Build() : this.columnNames, this.CopyTrackerToken);

                try
                {
                    // Without an origin, only the column names and Comments are passed to the
                    // emitter; a null-argument failure there becomes the builder's missing-member
                    // exception.
                    return TdsEmit.Instance.TptUseColumnNames(columnNamesBuilder != null ? columnNames = columnNamesBuilder.Build() : this.columnNames, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
