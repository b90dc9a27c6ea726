/*
 * Defines an immutable syntax-tree node made of a keyword, an assignment operator, optional
 * opening and closing parentheses, and a choice between a named format and an inline format. The
 * node can serve as both a copy-into option and a create-table option. Internal constructors check
 * the required children, then chain to protected constructors that only store fields; the
 * error-node constructors store no children. GetSlot exposes the five children by position for
 * generic traversal, while Copy, Replace and the nested Builder produce new nodes through the
 * shared emitter instead of changing this one. The nested Serializer writes the children in slot
 * order and reads them back through the constructor that skips checks.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfFileFormatClause : SfCompound, ISfCopyIntoOption, ISqlCreateTableOption
    {
        /// <summary>
        /// Required keyword child in slot 0; it is non-null in any node built through a validating
        /// constructor, but error nodes leave it null.
        /// </summary>
        public readonly SfKeyword FileFormat;
        
        /// <summary>
        /// Required assignment operator in slot 1.
        /// </summary>
        public readonly SqlOperator Assign;

        /// <summary>
        /// Optional opening parenthesis in slot 2; it is empty when absent.
        /// </summary>
        public readonly Option<SqlPunctuator> Lpar;

        /// <summary>
        /// Slot 3 holds either a format name node or an inline format node; a validating
        /// constructor requires its Value to be non-null.
        /// </summary>
        public readonly Choice<SfFileFormatName, SfFileFormat> FormatOption;

        /// <summary>
        /// Optional closing parenthesis in slot 4, stored independently of Lpar.
        /// </summary>
        public readonly Option<SqlPunctuator> Rpar;

        public const string NodeName = "FileFormatClause";

        /// <summary>
        /// Cached factory instance, filled on the first read of Factory.
        /// </summary>
        static NodeFactory factory = null;

        /// <summary>
        /// MemberValidation runs inside the chained call, before any field is stored. Because it
        /// either returns true or throws, the default branch of the ternary is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]        internal SfFileFormatClause (SfKeyword fileFormat, SqlOperator assign, Option<SqlPunctuator> lpar, Choice<SfFileFormatName, SfFileFormat> formatOption, Option<SqlPunctuator> rpar)
            : this (MemberValidation(fileFormat, assign, formatOption) ? fileFormat : default, assign, lpar, formatOption, rpar, 0)
        {
        }

        /// <summary>
        /// Checks the required members in the order FileFormat, Assign, FormatOption and reports
        /// only the first one missing. For example, a non-null keyword with a null operator and a
        /// null choice throws naming Assign. Lpar and Rpar are optional and are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]        static bool MemberValidation(SfKeyword fileFormat, SqlOperator assign, Choice<SfFileFormatName, SfFileFormat> formatOption)
        {
            string parameterName =
                null == fileFormat ? "FileFormat" :
                null == assign ? "Assign" :
                null == formatOption.Value ? "FormatOption" :
                null
            ;
            
            if (parameterName != null)
                throw new ArgumentNullException(
                    parameterName,
                    $"{nameof(SfFileFormatClause)} must not contain null members."
                );
            return true;
        }

        /// <summary>
        /// Stores the fields without any check; the unused int parameter only gives this
        /// constructor a signature distinct from the validating one. The serializer uses it, so
        /// nodes read back skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected SfFileFormatClause(SfKeyword fileFormat, SqlOperator assign, Option<SqlPunctuator> lpar, Choice<SfFileFormatName, SfFileFormat> formatOption, Option<SqlPunctuator> rpar, int __filler)
            : base (0)
        {
            FileFormat = fileFormat;
            Assign = assign;
            Lpar = lpar;
            FormatOption = formatOption;
            Rpar = rpar;
        }

        /// <summary>
        /// Performs the same check as the other internal constructor, then records the source
        /// location through the location-aware storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]        internal SfFileFormatClause (SfKeyword fileFormat, SqlOperator assign, Option<SqlPunctuator> lpar, Choice<SfFileFormatName, SfFileFormat> formatOption, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(fileFormat, assign, formatOption) ? fileFormat : null, assign, lpar, formatOption, rpar  
            )
        {
        }

        [ExcludeFromCodeCoverage]        protected SfFileFormatClause(
            ref LocationInfo locationInfo,
            SfKeyword fileFormat, SqlOperator assign, Option<SqlPunctuator> lpar, Choice<SfFileFormatName, SfFileFormat> formatOption, Option<SqlPunctuator> rpar
        ) : base (ref locationInfo, false)
        {
            FileFormat = fileFormat;
            Assign = assign;
            Lpar = lpar;
            FormatOption = formatOption;
            Rpar = rpar;
        }

        /// <summary>
        /// Error-node base: passes the error flag to the base class and leaves every child field at
        /// its default.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected SfFileFormatClause(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]        protected internal SfFileFormatClause(Sequence<PlainAtom> text) : base (text)
        {
        }
        /// <summary>
        /// Location-only error node used by the factory; chains with isError set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected internal SfFileFormatClause(ref LocationInfo locationInfo) : this(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]        protected SfFileFormatClause(PlainAtom node) : base (node)
        {
        }

        [ExcludeFromCodeCoverage]        protected override int AstType { get { return SfConstants.FileFormatClause; } }

        /// <summary>
        /// Maps positions 0 to 4 onto the children in source order; the optional and choice
        /// children delegate filling to their own wrapper. Any other index throws, so this switch
        /// and SlotCount must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(FileFormat);

                case 1:
                    return slot.Fill(Assign);

                case 2:
                    return Lpar.Fill(ref slot);

                case 3:
                    return FormatOption.Fill(ref slot);

                case 4:
                    return Rpar.Fill(ref slot);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected override int SlotCount { get { return 5; } }

        [ExcludeFromCodeCoverage]        public static Factory<SfFileFormatClause, Builder> Factory
        {
            // Created on first access and kept in the static field afterwards.
            get { return SfFileFormatClause.factory ?? (SfFileFormatClause.factory = new NodeFactory()); }
        }

        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276724022649860;

        /// <summary>
        /// For each parenthesis, null keeps the current child, true inserts the standard punctuator
        /// and false removes it. A formatOption whose Kind is 0, as with the default argument,
        /// keeps the current choice. FileFormat and Assign are always reused. For example,
        /// Copy(lpar: false) drops the opening parenthesis and keeps Rpar as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]        public SfFileFormatClause Copy(
            bool? 
                lpar = null,
            Choice<SfFileFormatName, SfFileFormat>
                formatOption = default (Choice<SfFileFormatName, SfFileFormat>),
            bool? 
                rpar = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var copy = SfEmit.Instance.CreateFileFormatClause(
                FileFormat,
                Assign,
                lpar.HasValue ? lpar.Value ? (SqlPunctuator)global::Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty : this.Lpar,
                formatOption.Kind != 0 ? formatOption : this.FormatOption,
                rpar.HasValue ? rpar.Value ? (SqlPunctuator)global::Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty : this.Rpar
            );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new node from every child after it is passed through the replacer context,
        /// keeping the slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateFileFormatClause(
                ctx.Apply<SfKeyword>(FileFormat),
                ctx.Apply<SqlOperator>(Assign),
                ctx.Apply<SqlPunctuator>(Lpar),
                ctx.Apply<SfFileFormatName, SfFileFormat>(FormatOption),
                ctx.Apply<SqlPunctuator>(Rpar)
            );
        }

        /// <summary>
        /// Supplies error nodes, built either from a location or from raw text, and builders seeded
        /// from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]        class NodeFactory : Factory<SfFileFormatClause, Builder>
        {
            protected override SfFileFormatClause CreateErrorNode(ref LocationInfo location)
            {
                return new SfFileFormatClause(ref location);
            }
            
            protected override SfFileFormatClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfFileFormatClause(text);
            }

            public override Builder CreateBuilder(SfFileFormatClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// A serializer for the SfFileFormatClause class.
        /// </summary>
        [ExcludeFromCodeCoverage]        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfFileFormatClause>
        {
            public override long Key
            {
                get { return SfFileFormatClause.uniqueKey; }
            }

            protected override void WriteChildren(SfFileFormatClause node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: keyword, operator,
                // Lpar, choice, Rpar.
                ctx.Write(node.FileFormat);
                ctx.Write(node.Assign);
                node.Lpar.Serialize(ctx);
                node.FormatOption.Serialize(ctx);
                node.Rpar.Serialize(ctx);
            }

            protected override SfFileFormatClause CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized children are stored without the
                // null checks.
                return new SfFileFormatClause(
                    (SfKeyword)ctx.Read(),
                    (SqlOperator)ctx.Read(),
                    Option<SqlPunctuator>.Read(ctx),
                    Choice<SfFileFormatName, SfFileFormat>.Read(ctx),
                    Option<SqlPunctuator>.Read(ctx)
                    , 0
                );
            }
        }

        /// <summary>
        /// A builder for the <see cref="SfFileFormatClause"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]        public class Builder : CompoundBuilder<SfFileFormatClause>
        {
            /// <summary>
            /// Seeds the builder from origin. A parenthesis present in origin becomes true; an
            /// absent one leaves null, which Copy treats as keeping the origin's empty value, so
            /// the result is the same. The choice is copied directly.
            /// </summary>
            public Builder (SfFileFormatClause origin = null)
                : base (origin)
            {
                if (origin != null)
                {
                    if (origin.Lpar.HasValue)
                        lpar = origin.Lpar.HasValue;
                    formatOption = origin.FormatOption;
                    if (origin.Rpar.HasValue)
                        rpar = origin.Rpar.HasValue;
                }
            }

            public override int TypeId { get { return SfConstants.FileFormatClause; } }

            /// <summary>
            /// {Option}
            /// </summary>
            public bool? Lpar
            {
                get { return lpar; }
                set { lpar = value; SetModified(); }
            }

            /// <summary>
            /// Direct value of the choice; it is overwritten by the built result whenever
            /// formatOptionBuilder is in use.
            /// </summary>
            Choice<SfFileFormatName, SfFileFormat> formatOption;
            ChoiceBuilder<SfFileFormatName, SfFileFormat> formatOptionBuilder;

            /// <summary>
            /// {Not Option}
            /// </summary>
            public ChoiceBuilder<SfFileFormatName, SfFileFormat> FormatOptionBuilder
            {
                // Created lazily from the current choice; once it exists, BuildImpl takes the
                // choice from it rather than from formatOption.
                get { return formatOptionBuilder ?? (formatOptionBuilder = CreateChoiceBuilder(formatOption)); }
            }

            /// <summary>
            /// {Not Option}
            /// </summary>
            public Choice<SfFileFormatName, SfFileFormat> FormatOption
            {
                get { return this.formatOption; }
                set
                {
                    // A null choice is rejected only when building from scratch; with an origin
                    // set, the value is accepted.
                    if (Origin == null && value.Value == null)
                        throw new ArgumentNullException("value", "FormatOption value can't be null.");
                    // Clearing formatOptionBuilder ensures that a previously created choice
                    // builder does not overwrite this value at build time.
                    this.formatOption = value; SetModified(); formatOptionBuilder = null;
                }
            }

            /// <summary>
            /// {Option}
            /// </summary>
            public bool? Rpar
            {
                get { return rpar; }
                set { rpar = value; SetModified(); }
            }

            bool? lpar;
            bool? rpar;

            /// <summary>
            /// With an origin, the builder state becomes the Copy arguments, and the copy is
            /// tracked with CopyTrackerToken. Without an origin, the emitter receives only the
            /// choice, the parenthesis flags and the comments, since this builder holds no keyword
            /// or operator.
            /// </summary>
            protected override SfFileFormatClause BuildImpl()
            {
                if (Origin != null)
                {
                    var origin = Origin;
                    bool? 
                        lpar = this.lpar;
                    // Builds the nested choice builder if there is one and saves its result back
                    // into formatOption, so later reads of FormatOption see the built choice.
                    Choice<SfFileFormatName, SfFileFormat> 
                        formatOption = formatOptionBuilder == null ?
                            this.formatOption :
                            (this.formatOption = formatOptionBuilder.Build());
                    bool? 
                        rpar = this.rpar;
                    return origin.Copy(
                        lpar, 
                        formatOption, 
                        rpar, 
                        CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        var emitter = SfEmit.Instance;
                        Choice<SfFileFormatName, SfFileFormat> 
                            formatOption = formatOptionBuilder == null ?
                                this.formatOption :
                                (this.formatOption = formatOptionBuilder.Build());
                        
                        return emitter.FileFormatClause(
                            formatOption,
                            lpar,
                            rpar,
                            Comments
                        );
                    }
                    catch (ArgumentNullException e)
                    {
                        // Converts a null-argument failure from the emitter into the builder's
                        // missing-member exception.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
