/*
 * Models an OPTIONS (...) clause as an immutable node made of a keyword, two parentheses and a
 * comma-separated list of ISqlDdlOption entries. Because it also implements the create-table
 * option and property interfaces, it can be used wherever those are expected. The validating
 * constructors reject any null member, while the error-node constructors leave the members unset.
 * Copy and Replace rebuild through SparkEmit, and GetSlot and the Serializer share the same
 * four-child order. The nested Builder edits only the list and leaves the rest to Copy or
 * SparkEmit.Options.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;

using Miberia.AnsiSql.AST;

using static System.FormattableString;

namespace Miberia.Spark.Sql.Ast
{
    /// <summary>
    /// Represents an <c>OPTIONS (...)</c> clause used in table creation and table properties.
    /// </summary>
    public class SparkOptions : SparkCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption
    {
        /// <summary>The XML tag representing this node type in the serialized object model.</summary>
        public const string NodeName = "Options";

        /// <summary>The OPTIONS keyword.</summary>
        public readonly SparkKeyword Options;
        /// <summary>The opening parenthesis.</summary>
        public readonly SqlPunctuator Lpar;
        /// <summary>The list of option key=value pairs.</summary>
        public readonly Sequence<ISqlDdlOption, SqlComma> OptionsList;
        /// <summary>The closing parenthesis.</summary>
        public readonly SqlPunctuator Rpar;
        #region Constructor
        /// <summary>
        /// Validation runs inside the constructor initializer, so a null member throws before any
        /// field is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkOptions(SparkKeyword options, SqlPunctuator lpar, Sequence<ISqlDdlOption, SqlComma> optionsList, SqlPunctuator rpar)
                : this(MemberValidation(options, lpar, optionsList, rpar) ? options : default(SparkKeyword), lpar, optionsList, rpar, 0)
        {
        }

        /// <summary>
        /// Checks the keyword, left parenthesis, list and right parenthesis in that order, and the
        /// first null wins. A null keyword is reported as NodeName ("Options"), the others by their
        /// field names. An empty but non-null list passes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SparkKeyword options, SqlPunctuator lpar, Sequence<ISqlDdlOption, SqlComma> optionsList, SqlPunctuator rpar)
        {
            string errorMember =
                options == null ? NodeName
                : lpar == null ? nameof(Lpar)
                : optionsList == null ? nameof(OptionsList)
                : rpar == null ? nameof(Rpar)
                : null;
            if (errorMember != null)
            {
                throw new ArgumentNullException(errorMember, "SparkOptions must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated constructor. The int only selects this overload, and the Serializer's
        /// CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkOptions(SparkKeyword options, SqlPunctuator lpar, Sequence<ISqlDdlOption, SqlComma> optionsList, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            Options = options;
            Lpar = lpar;
            OptionsList = optionsList;
            Rpar = rpar;
        }

        /// <summary>
        /// Validates like the first constructor, then forwards the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkOptions(SparkKeyword options, SqlPunctuator lpar, Sequence<ISqlDdlOption, SqlComma> optionsList, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(options, lpar, optionsList, rpar) ? options : default(SparkKeyword), lpar, optionsList, rpar)
        {
        }

        /// <summary>
        /// Unvalidated located constructor. It passes false as the base isError flag, so the result
        /// is a normal node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkOptions(ref LocationInfo locationInfo, SparkKeyword options, SqlPunctuator lpar, Sequence<ISqlDdlOption, SqlComma> optionsList, SqlPunctuator rpar)
                : base(ref locationInfo, false)
        {
            Options = options;
            Lpar = lpar;
            OptionsList = optionsList;
            Rpar = rpar;
        }

        /// <summary>
        /// Leaves the base isError flag to the caller; all members keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkOptions(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, used by NodeFactory.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkOptions(Sequence<PlainAtom> text)
                : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: passes true as the base isError flag, and NodeFactory uses it
        /// for located errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkOptions(ref LocationInfo locationInfo)
                : base(ref locationInfo, true)
        { }

        /// <summary>
        /// Wraps a single PlainAtom through the base constructor, leaving all members unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkOptions(PlainAtom node)
                : base(node)
        {
        }
        #endregion

        #region IAst Members

        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.Options;

        #endregion

        #region ICompound Slots

        /// <summary>
        /// Slots are 0 keyword, 1 left parenthesis, 2 the whole list (filled through the sequence's
        /// own Fill), 3 right parenthesis. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return slot.Fill(Options);
            case 1:
                return slot.Fill(Lpar);
            case 2:
                return OptionsList.Fill(ref slot);
            case 3:
                return slot.Fill(Rpar);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        #endregion

        #region Factory

        /// <summary>A factory object that can be used to create instances of this AST node type.</summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SparkOptions, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Cached factory, created on the first read of Factory.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<SparkOptions, Builder>
        {
            protected override SparkOptions CreateErrorNode(ref LocationInfo location)
            {
                return new SparkOptions(ref location);
            }

            protected override SparkOptions CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkOptions(text);
            }

            public override Builder CreateBuilder(SparkOptions node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Related Object Factory Function

        /// <summary>
        /// Returns a copy of this <c>OPTIONS (...)</c> instance that is updated with the supplied
        /// arguments.
        /// </summary>
        /// <param name="optionsList">Replacement value for <see cref="OptionsList"/>; or <c>null</c> to replicate the value in this instance.</param>
        /// <param name="trackerTokenSource">A source object from which a unique copy tracking token will be requested. When <c>null</c> is supplied a new local source object will be created.</param>
        /// <returns>An <c>OPTIONS (...)</c> clause.</returns>
        [ExcludeFromCodeCoverage]
        public SparkOptions Copy(Sequence<ISqlDdlOption, SqlComma> optionsList = default(Sequence<ISqlDdlOption, SqlComma>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword and both parentheses always come from this node; only the list can
            // change, and null keeps the current one. For example, Copy() with no arguments gives
            // a clause with the same four children, recorded as a new tracked copy.
            var copy = SparkEmit.Instance.CreateOptions(Options, Lpar, optionsList ?? OptionsList, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every child through the replacer context and rebuilds through CreateOptions.
            return SparkEmit.Instance.CreateOptions(ctx.Apply(Options), ctx.Apply(Lpar), ctx.Apply(OptionsList), ctx.Apply(Rpar));
        }

        #endregion

        #region Builder Class

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkOptions>
        {
            /// <summary>
            /// The list is held either as a plain sequence or, once requested, as a sequence
            /// builder; when a sequence builder exists, BuildImpl uses it first.
            /// </summary>
            Sequence<ISqlDdlOption, SqlComma> optionsList;
            SequenceBuilder<ISqlDdlOption, SqlComma> optionsListBuilder;

            public Builder(SparkOptions origin = null)
                    : base(origin)
            {
                if (origin != null)
                {
                    // Starts from the origin's list, so edits begin from its current entries.
                    this.optionsList = origin.OptionsList;
                }
            }

            public override int TypeId => SparkConstants.Options;

            /// <summary>
            /// Created lazily from the current list the first time it is read.
            /// </summary>
            public SequenceBuilder<ISqlDdlOption, SqlComma> OptionsListBuilder => optionsListBuilder ?? (optionsListBuilder = CreateSequenceBuilder(this.optionsList));
            public Sequence<ISqlDdlOption, SqlComma> OptionsList
            {
                get => this.optionsList;
                set
                {
                    // Assigning a list marks the builder as modified and discards any pending
                    // sequence builder. This way BuildImpl uses the assigned list rather than
                    // earlier builder edits.
                    this.optionsList = value;
                    SetModified();
                    this.optionsListBuilder = null;
                }
            }

            protected override SparkOptions BuildImpl()
            {
                // With an origin, Copy keeps the keyword and parentheses and swaps in the built or
                // stored list.
                if (Origin != null)
                {
                    return Origin.Copy(
                        optionsListBuilder?.Build() ?? this.optionsList,
                        CopyTrackerToken);
                }
                // Without an origin, SparkEmit.Options creates the clause from the list and the
                // collected Comments.
                try
                {
                    return SparkEmit.Instance.Options(
                        optionsListBuilder?.Build() ?? this.optionsList,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException raised while creating the clause is rethrown as the
                    // exception GetMissingMemberException returns for it.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion

        #region Serializer Class

        /// <summary>
        /// The MEF export lets composition discover this class as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkOptions>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Fixed identifying value that Key returns for this serializer.
            /// </summary>
            const long uniqueKey = 639276723765293124L;

            /// <summary>
            /// The write order (keyword, left parenthesis, list, right parenthesis) must match the
            /// order CreateObject reads in.
            /// </summary>
            protected override void WriteChildren(SparkOptions node, SerializerContext ctx)
            {
                ctx.Write(node.Options);
                ctx.Write(node.Lpar);
                node.OptionsList.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override SparkOptions CreateObject(SerializerContext ctx)
            {
                // Reads the children in write order and builds the node through the unvalidated
                // constructor.
                return new SparkOptions((SparkKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<ISqlDdlOption, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        #endregion
    }
}
