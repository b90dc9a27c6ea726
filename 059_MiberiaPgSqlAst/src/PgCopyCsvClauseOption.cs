/*
 * Defines the syntax tree node for a CSV clause inside COPY: a SqlKeyword named Csv followed by a
 * sequence of IPgCopyCsvOption children. Public constructors reject a null keyword or a null
 * sequence, while the error constructors leave both unset. GetSlot exposes the keyword as slot 0
 * and lets the sequence fill slot 1. Copy and Replace rebuild the node through PgEmit.Instance.
 * The Serializer stores the keyword and then the sequence. The Builder tracks the options either
 * as a whole Sequence or as a lazily made SequenceBuilder, and the SequenceBuilder wins when both
 * exist at build time.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Abstract Syntax Tree definition for: PgCopyCsvClauseOption.
    /// </summary>
    public class PgCopyCsvClauseOption : PgCompound, IPgCopyOption
    {
        public const string NodeName = "CopyCsvClauseOption";

        public readonly SqlKeyword Csv;

        /// <summary>
        /// Ordered option children; the constructors require a non-null Sequence, while an empty
        /// one passes validation.
        /// </summary>
        public readonly Sequence<IPgCopyCsvOption> Options;

        #region Constructors

        [ExcludeFromCodeCoverage]
        internal PgCopyCsvClauseOption(
            SqlKeyword csv,
            Sequence<IPgCopyCsvOption> options)
            : this(
                MemberValidation(csv: csv, options: options) ? csv : null,
                options,
                0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword csv,
            Sequence<IPgCopyCsvOption> options)
        {
            // Csv is checked before Options, so when both are null the exception names "Csv".
            string argument =
                null == csv ? "Csv" :
                null == options ? "Options" : null;
            if (argument != null)
            {
                throw new System.ArgumentNullException(argument, "PgCopyCsvClauseOption must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter only separates this signature from the validating internal
        /// constructor; nothing here checks for null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCopyCsvClauseOption(
            SqlKeyword csv,
            Sequence<IPgCopyCsvOption> options,
            int __filler)
            : base(0)
        {
            Csv = csv;
            Options = options;
        }

        /// <summary>
        /// Validates both members and then chains to the location-based protected constructor,
        /// which marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyCsvClauseOption(
            SqlKeyword csv,
            Sequence<IPgCopyCsvOption> options,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(
                    csv: csv,
                    options: options) ? csv : null,
                options)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgCopyCsvClauseOption(
            ref LocationInfo locationInfo,
            SqlKeyword csv,
            Sequence<IPgCopyCsvOption> options)
            : base(
                ref locationInfo,
                false)
        {
            Csv = csv;
            Options = options;
        }

        [ExcludeFromCodeCoverage]
        protected PgCopyCsvClauseOption(
            ref LocationInfo locationInfo,
            bool isError)
            : base(
                ref locationInfo,
                isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgCopyCsvClauseOption(
            Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgCopyCsvClauseOption(
            ref LocationInfo locationInfo)
            : base(
                ref locationInfo,
                true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgCopyCsvClauseOption(
            PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.CopyCsvClauseOption;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Slot slot)
        {
            // Slot 0 is the keyword. Slot 1 is filled by the sequence itself through Options.Fill
            // rather than by slot.Fill, and any index past 1 throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(Csv);
                case 1:
                    return Options.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PgCopyCsvClauseOption, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #endregion

        #region Visitor Support

        [ExcludeFromCodeCoverage]
        public PgCopyCsvClauseOption Copy(
            Zenletia.Common.AST.Sequence<Miberia.Pg.Sql.Ast.IPgCopyCsvOption> options = default(Zenletia.Common.AST.Sequence<Miberia.Pg.Sql.Ast.IPgCopyCsvOption>),
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource))
        {
            // A null options argument keeps the current sequence, so Copy() with no arguments
            // reproduces the node. Csv is always taken from this node.
            var clone = PgEmit.Instance.CreateCopyCsvClauseOption(
            this.Csv,
                options ?? this.Options);
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(
            ReplacerContext ctx)
        {
            // Each child goes through the replacer context: the keyword as a SqlKeyword and the
            // sequence element by element as IPgCopyCsvOption.
            return PgEmit.Instance.CreateCopyCsvClauseOption(ctx.Apply<SqlKeyword>(this.Csv),
                    ctx.Apply<IPgCopyCsvOption>(this.Options));
        }

        #endregion

        #region Auxiliary Types

        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer
            : CompoundSerializer<PgCopyCsvClauseOption>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(
                PgCopyCsvClauseOption node,
                SerializerContext ctx)
            {
                ctx.Write(node.Csv);
                // The sequence is written after the keyword; CreateObject reads the two in this
                // same order, so the order in both methods must change together.
                SequenceExt.Serialize(node.Options, ctx);
            }

            protected override PgCopyCsvClauseOption CreateObject(
                SerializerContext ctx)
            {
                // Uses the filler constructor, which skips MemberValidation, to rebuild the node
                // from the serialized keyword and sequence.
                return new PgCopyCsvClauseOption(
                    csv: (SqlKeyword)ctx.Read(),
                    options: Sequence<IPgCopyCsvOption>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<PgCopyCsvClauseOption, Builder>
        {
            protected override PgCopyCsvClauseOption CreateErrorNode(ref LocationInfo location)
            {
                return new PgCopyCsvClauseOption(ref location);
            }

            protected override PgCopyCsvClauseOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgCopyCsvClauseOption(text);
            }

            public override Builder CreateBuilder(PgCopyCsvClauseOption node)
            {
                return new Builder(node);
            }
        }

        private const long uniqueKey = 0x08df2acb0f330d2c;

        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<PgCopyCsvClauseOption>
        {
            public Builder(PgCopyCsvClauseOption origin = null)
                : base(origin)
            {
                // Starting from an existing node, the builder begins with that node's options so
                // that an untouched build reproduces them.
                if (origin != null)
                {
                    this.options = origin.Options;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PgConstants.CopyCsvClauseOption;
                }
            }

            // -- Options --
            private SequenceBuilder<IPgCopyCsvOption> optionsBuilder;

            private Zenletia.Common.AST.Sequence<Miberia.Pg.Sql.Ast.IPgCopyCsvOption> options;

            public SequenceBuilder<IPgCopyCsvOption> OptionsBuilder
            {
                get
                {
                    // The sequence builder is made on first access and seeded from the current
                    // options sequence, so edits start from the existing elements.
                    return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(this.options));
                }
            }

            public Zenletia.Common.AST.Sequence<Miberia.Pg.Sql.Ast.IPgCopyCsvOption> Options
            {
                get
                {
                    return this.options;
                }
                set
                {
                    // Assigning a whole sequence marks the builder modified and drops any sequence
                    // builder. Later reads of OptionsBuilder then start over from this value
                    // instead of from edits made earlier.
                    this.options = value;
                    this.SetModified();
                    this.optionsBuilder = null;
                }
            }

            protected override PgCopyCsvClauseOption BuildImpl()
            {
                if (this.Origin != null)
                {
                    // A sequence builder, when one was created, takes precedence over the plain
                    // options field. For example, after OptionsBuilder is read and one element is
                    // added, the built node gets the original elements plus that one.
                    return this.Origin.Copy(
                        options: this.optionsBuilder?.Build() ?? this.options,
                        trackerTokenSource: this.CopyTrackerToken
                        );
                }
                try
                {
                    return PgEmit.Instance.CopyCsvClauseOption(
                        options: this.optionsBuilder?.Build() ?? this.options,
                        comments: this.Comments
                        );
                }
                catch (ArgumentNullException ex)
                {
                    // ArgumentNullException from PgEmit, such as for absent options, is turned
                    // into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion
    }
}
