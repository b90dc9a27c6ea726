/*
 * Represents the FORCE QUOTE option of a PostgreSQL COPY statement as an immutable syntax-tree
 * node. Its second child is a Choice that holds either an SqlOperator or an SqlColumnNameList,
 * matching the star and column-list forms in the summary. Construction, validation, slot access,
 * serialization and copying follow the same pattern as the FORCE NULL node. The difference is that
 * every step on the second child goes through the Choice's own Value, Fill, Serialize, Read and
 * Kind members. The Builder keeps the current Choice next to an optional ChoiceBuilder, and
 * whichever one is live decides what BuildImpl passes on.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;

using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    
    /// <summary>
    /// PostgreSQL node for FORCE QUOTE option in COPY statements
    /// Syntax: FORCE QUOTE * or FORCE QUOTE column1, column2, ...
    /// </summary>
    public class PgCopyWithForceQuote : PgCompound, IPgCopyWithOption
    {
        /// <summary>
        /// Slot 0; Copy keeps it unchanged.
        /// </summary>
        public readonly PgKeyword /*'Force_quote'*/ Force_quote;
        /// <summary>
        /// Slot 1; Copy treats a Choice whose Kind is 0 as empty and keeps the current value in
        /// that case.
        /// </summary>
        public readonly Choice< SqlOperator, SqlColumnNameList > /*'OperatorOrColumn'*/ OperatorOrColumn;

        #region Node Naming

        public const string NodeName = "CopyWithForceQuote";

        #endregion Node Naming

        #region Node Factory

        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:Elements should be documented", Justification = "Factory class.")]
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgCopyWithForceQuote, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads build childless error nodes, from a location or from
            /// raw text.
            /// </summary>
            protected override PgCopyWithForceQuote CreateErrorNode(ref LocationInfo location)
            {
                return new PgCopyWithForceQuote(ref location);
            }

            protected override PgCopyWithForceQuote CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgCopyWithForceQuote(text);
            }

            public override Builder CreateBuilder(PgCopyWithForceQuote node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Null until Factory is first read; after that it caches the single NodeFactory.
        /// </summary>
        private static NodeFactory factory = null;

        #endregion Node Factory

        #region Constructors

        /// <summary>
        /// Validation runs in the argument list before the base constructor; it returns true or
        /// throws, so force_null always passes through unchanged.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:Elements should be documented", Justification = "Constructor.")]
        [ExcludeFromCodeCoverage]
        internal PgCopyWithForceQuote(PgKeyword /*'Force_quote'*/ force_quote, Choice< SqlOperator, SqlColumnNameList > /*'OperatorOrColumn'*/ operatorOrColumn)
            : this(MemberValidation(force_quote, operatorOrColumn) ? force_quote : null, operatorOrColumn, 0)
        {
        }

        /// <summary>
        /// Checks the keyword first and then the Choice's Value, so a valid keyword with an empty
        /// Choice reports OperatorOrColumn.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword /*'Force_quote'*/ force_quote, Choice< SqlOperator, SqlColumnNameList > /*'OperatorOrColumn'*/ operatorOrColumn)
        {
            var argName = force_quote == null ? "Force_quote" : operatorOrColumn.Value == null ? "OperatorOrColumn" : null;
            if (argName != null) throw new ArgumentNullException(argName, "PgCopyWithForceQuote must not contain null members.");
            return true;
        }

        /// <summary>
        /// The filler parameter separates this unvalidated storing overload from the validating
        /// two-argument one; the Serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCopyWithForceQuote(PgKeyword /*'Force_quote'*/ force_quote, Choice< SqlOperator, SqlColumnNameList > /*'OperatorOrColumn'*/ operatorOrColumn, int __filler)
            : base(0)
        {
            Force_quote = force_quote;
            OperatorOrColumn = operatorOrColumn;
        }

        /// <summary>
        /// Validates like the two-argument constructor, then records the location and passes false
        /// as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyWithForceQuote(PgKeyword /*'Force_quote'*/ force_quote, Choice< SqlOperator, SqlColumnNameList > /*'OperatorOrColumn'*/ operatorOrColumn, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(force_quote, operatorOrColumn) ? force_quote : null, operatorOrColumn)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgCopyWithForceQuote(
            ref LocationInfo locationInfo,
            PgKeyword /*'Force_quote'*/ force_quote,
            Choice< SqlOperator, SqlColumnNameList > /*'OperatorOrColumn'*/ operatorOrColumn)
            : base(ref locationInfo, false)
        {
            Force_quote = force_quote;
            OperatorOrColumn = operatorOrColumn;
        }

        [ExcludeFromCodeCoverage]
        protected PgCopyWithForceQuote(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgCopyWithForceQuote(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node for a location, with the error flag set and both children left
        /// unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCopyWithForceQuote(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgCopyWithForceQuote(PlainAtom node)
            : base(node)
        {
        }

        #endregion Constructors

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.CopyWithForceQuote; } }

        /// <summary>
        /// For index 1 the Choice fills the slot itself, so the slot receives whichever alternative
        /// the Choice currently holds; indices outside 0 to 1 throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Force_quote);
                case 1: return OperatorOrColumn.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PgCopyWithForceQuote, Builder> Factory
        {
            get { return factory != null ? factory : (factory = new NodeFactory()); }
        }

        #endregion Properties

        #region Serialization

        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Serializer class.")]
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<PgCopyWithForceQuote>
        {
            /// <summary>
            /// Returns uniqueKey; the Export attribute registers this class with MEF as an
            /// ISerializerDelegate.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the keyword, then lets the Choice serialize itself; CreateObject reads them
            /// in the same order, using Choice.Read for the second child.
            /// </summary>
            protected override void WriteChildren(PgCopyWithForceQuote node, SerializerContext ctx)
            {
                ctx.Write<PgKeyword>(node.Force_quote);
                node.OperatorOrColumn.Serialize(ctx);
            }

            /// <summary>
            /// Builds through the filler overload, so a deserialized Choice is stored without the
            /// null check.
            /// </summary>
            protected override PgCopyWithForceQuote CreateObject(SerializerContext ctx)
            {
                return new PgCopyWithForceQuote(
                    (PgKeyword /*'Force_quote'*/)ctx.Read(),
                    Choice< SqlOperator, SqlColumnNameList >.Read(ctx),
                    0);
            }
        }

        private const long uniqueKey = 639276723731615456L;

        #endregion Serialization

        #region Copy and Replace
        
        /// <summary>
        /// A default Choice has Kind 0, which Copy reads as a request to keep the current
        /// alternative; any other Kind replaces it. For example, Copy() reuses OperatorOrColumn,
        /// while Copy(c) with a column-list Choice c swaps c in. The keyword is always reused, and
        /// the result is passed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyWithForceQuote Copy(Choice< SqlOperator, SqlColumnNameList > /*'OperatorOrColumn'*/ operatorOrColumn = default(Choice< SqlOperator, SqlColumnNameList > /*'OperatorOrColumn'*/), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateCopyWithForceQuote(Force_quote, operatorOrColumn.Kind == 0 ? OperatorOrColumn : operatorOrColumn);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to the keyword and to the Choice, using the two-type Apply
        /// overload, then emits a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateCopyWithForceQuote(ctx.Apply<PgKeyword>(Force_quote), ctx.Apply<SqlOperator , SqlColumnNameList >(OperatorOrColumn));
        }

        #endregion CopyAndReplace

        #region Builder

        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:Elements should be documented", Justification = "Builder class.")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgCopyWithForceQuote>
        {
            /// <summary>
            /// The current Choice; BuildImpl overwrites it with the ChoiceBuilder's result whenever
            /// operatorOrColumnBuilder is non-null.
            /// </summary>
            private Choice< SqlOperator, SqlColumnNameList > /*'OperatorOrColumn'*/ operatorOrColumn;
            /// <summary>
            /// Created on the first read of OperatorOrColumnBuilder from the current Choice, and
            /// cleared whenever OperatorOrColumn is assigned.
            /// </summary>
            private ChoiceBuilder< SqlOperator, SqlColumnNameList > /*'OperatorOrColumn'*/ operatorOrColumnBuilder;

            public Builder(PgCopyWithForceQuote origin = null)
                : base(origin)
            {
                if (origin == null) return;
                // Starts from the origin's Choice, so a builder that is never edited reproduces
                // the origin's alternative.
                this.operatorOrColumn = origin.OperatorOrColumn;
            }

            public override int TypeId { get { return PgConstants.CopyWithForceQuote; } }

            public ChoiceBuilder< SqlOperator, SqlColumnNameList > /*'OperatorOrColumn'*/ OperatorOrColumnBuilder
            {
                get { return operatorOrColumnBuilder ?? (operatorOrColumnBuilder = CreateChoiceBuilder<SqlOperator , SqlColumnNameList >(operatorOrColumn)); }
            }

            public Choice< SqlOperator, SqlColumnNameList > /*'OperatorOrColumn'*/ OperatorOrColumn
            {
                get { return operatorOrColumn; }
                set
                {
                    // Only a builder without an origin refuses a Choice with a null Value; with an
                    // origin, the value is stored and handed to Copy at build time.
                    if (this.Origin == null && value.Value == null)
                         throw new ArgumentNullException("value", "OperatorOrColumn value can't be null.");
                    this.operatorOrColumn = value;
                    this.SetModified();
                    // Dropping the choice builder makes BuildImpl use the value just set, instead
                    // of rebuilding from a builder that was made from the older Choice.
                    this.operatorOrColumnBuilder = null;
                }
            }

            /// <summary>
            /// When a choice builder exists, its result is first written back to operatorOrColumn,
            /// so the stored value matches what was built. With an origin, the value goes to Copy
            /// with the tracker token. Without an origin, PgEmit makes a new node with the
            /// comments, and an ArgumentNullException becomes the exception that
            /// GetMissingMemberException returns.
            /// </summary>
            protected override PgCopyWithForceQuote BuildImpl()
            {
                if (Origin != null) return Origin.Copy((operatorOrColumnBuilder != null) ? (operatorOrColumn = operatorOrColumnBuilder.Build()) : operatorOrColumn, CopyTrackerToken);
                try
                {
                    return PgEmit.Instance.CopyWithForceQuote(
                        (operatorOrColumnBuilder != null) ? (operatorOrColumn = operatorOrColumnBuilder.Build()) : operatorOrColumn,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion Builder
    }
}
