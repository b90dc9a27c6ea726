/*
 * Defines a Teradata-flavoured SQL REFERENCES column constraint node that extends the ANSI
 * references specification with four optional keywords: WITH, NO, CHECK and OPTION. Children are
 * exposed in one fixed order: the slot accessor, the replacer and the serializer all walk
 * References, the four keywords, the referenced table and columns, then the options. New nodes
 * come from TdEmit, either directly, through Copy, or through the nested Builder, whose nullable
 * flags map onto Copy's keep, add or drop semantics. A nested serializer writes and reads the
 * members in slot order, and a factory supplies builders and error nodes.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast
{
    public class TdBatchReferencesSpecification : SqlReferencesSpecification, IT12DataAst
    {
        /// <summary>
        /// Optional WITH keyword, placed after the inherited References keyword; an empty Option
        /// means the keyword is absent from the source.
        /// </summary>
        [AfterAttribute("References")]
        public readonly Option<SqlKeyword> With;
        public readonly Option<SqlKeyword> No;
        public readonly Option<SqlKeyword> Check;
        public readonly Option<SqlKeyword> Option_;
        public const string NodeName = "BatchReferencesSpecification";
        /// <summary>
        /// Each constructor reads this field so that its static initializer, which reads
        /// TdLanguageServices.InitToken, has run before the node is used.
        /// </summary>
        static readonly Nil InitToken = TdLanguageServices.InitToken;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 AstType { get { return TdConstants.BatchReferencesSpecification; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            // Slot order must match SlotCount (7) and the member order used by Replace and the
            // Serializer; index 7 or above throws.
            switch (index)
            {
            case 0: return slot.Fill((Atom)References);
            case 1: return this.With.Fill(ref slot);
            case 2: return this.No.Fill(ref slot);
            case 3: return this.Check.Fill(ref slot);
            case 4: return this.Option_.Fill(ref slot);
            case 5: return slot.Fill((ICompound)ReferencedTableAndColumns);
            case 6: return this.Options.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 7; } }
        static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdBatchReferencesSpecification, TdBatchReferencesSpecification.Builder> Factory
        {
            // The factory is created on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SqlReferencesSpecification CopyReferencesSpecification(SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Overrides the base copy hook by forwarding to Copy with the four keyword flags left
            // null, so the copy keeps this node's WITH, NO, CHECK and OPTION as they are.
            return Copy(referencedTableAndColumns: referencedTableAndColumns, options: options, trackerTokenSource: trackerTokenSource);
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdBatchReferencesSpecification Copy(Boolean? with = null, Boolean? no = null, Boolean? check = null, Boolean? option_ = null, SqlReferencedTableAndColumns referencedTableAndColumns = null, Sequence<ISqlColumnDefinitionOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // For each keyword flag, null keeps the current Option, true builds the fixed keyword
            // and false yields an empty Option. For example, Copy(check: false) keeps With, No and
            // Option_ but drops Check. References is always taken from this node, and null table
            // or options arguments fall back to the current members.
            var copy = TdEmit.Instance.CreateBatchReferencesSpecification(this.References, with == null ? this.With : (with.Value ? (Miberia.AnsiSql.AST.SqlKeyword)(Miberia.AnsiSql.AST.Keyword.With) : Option<SqlKeyword>.Empty), no == null ? this.No : (no.Value ? (Miberia.AnsiSql.AST.SqlKeyword)(Miberia.AnsiSql.AST.Keyword.No) : Option<SqlKeyword>.Empty), check == null ? this.Check : (check.Value ? (Miberia.AnsiSql.AST.SqlKeyword)(Miberia.AnsiSql.AST.Keyword.Check) : Option<SqlKeyword>.Empty), option_ == null ? this.Option_ : (option_.Value ? (Miberia.AnsiSql.AST.SqlKeyword)(Miberia.AnsiSql.AST.Keyword.Option_) : Option<SqlKeyword>.Empty), referencedTableAndColumns ?? ReferencedTableAndColumns, options ?? Options);
            // Registers the new node against this one with the given tracker token source, after
            // construction and before the copy is returned.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer context over every member in slot order and builds a new node from
            // the results, including the empty keyword Options.
            return TdEmit.Instance.CreateBatchReferencesSpecification(ctx.Apply<SqlKeyword>(this.References), ctx.Apply<SqlKeyword>(this.With), ctx.Apply<SqlKeyword>(this.No), ctx.Apply<SqlKeyword>(this.Check), ctx.Apply<SqlKeyword>(this.Option_), ctx.Apply<SqlReferencedTableAndColumns>(this.ReferencedTableAndColumns), ctx.Apply(this.Options));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdBatchReferencesSpecification(SqlKeyword references, Option<SqlKeyword> with, Option<SqlKeyword> no, Option<SqlKeyword> check, Option<SqlKeyword> option_, SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options) : this((MemberValidation(references, referencedTableAndColumns, options) ? references : null), with, no, check, option_, referencedTableAndColumns, options, 0) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword references, SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options)
        {
            // Reports only the first null member, checking in the order References,
            // ReferencedTableAndColumns, Options; the four keyword Options are not checked.
            var msg =
                (references == null ? "References" :
                (referencedTableAndColumns == null ? "ReferencedTableAndColumns" :
                (options == null ? "Options" :
                null)));

            if (msg != null)
            {
                throw new ArgumentNullException(msg, "TdBatchReferencesSpecification must not contain null members." );
            }
            return true;
        }
        /// <summary>
        /// The trailing int only separates this overload from the validating internal constructor
        /// with the same members; this path skips MemberValidation and is what the Serializer uses.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdBatchReferencesSpecification(SqlKeyword references, Option<SqlKeyword> with, Option<SqlKeyword> no, Option<SqlKeyword> check, Option<SqlKeyword> option_, SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options, int __filler) : base(references, referencedTableAndColumns, options, 0)
        {
            var x = InitToken;
            this.With = with;
            this.No = no;
            this.Check = check;
            this.Option_ = option_;
        }
        /// <summary>
        /// Same validation as the other internal constructor, but also carries source location
        /// information into the base node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdBatchReferencesSpecification(SqlKeyword references, Option<SqlKeyword> with, Option<SqlKeyword> no, Option<SqlKeyword> check, Option<SqlKeyword> option_, SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(references, referencedTableAndColumns, options) ? references : null), with, no, check, option_, referencedTableAndColumns, options) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdBatchReferencesSpecification(ref LocationInfo locationInfo, SqlKeyword references, Option<SqlKeyword> with, Option<SqlKeyword> no, Option<SqlKeyword> check, Option<SqlKeyword> option_, SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options) : base(ref locationInfo, references, referencedTableAndColumns, options)
        {
            var x = InitToken;
            this.With = with;
            this.No = no;
            this.Check = check;
            this.Option_ = option_;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdBatchReferencesSpecification(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var x = InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdBatchReferencesSpecification(Sequence<PlainAtom> text) : base(text)
        {
            var x = InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdBatchReferencesSpecification(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var x = InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdBatchReferencesSpecification(PlainAtom node) : base(node)
        {
            var x = InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdBatchReferencesSpecification>
        {
            /// <summary>
            /// Keyword flags use Copy's meaning: null keeps the origin's keyword (or none when
            /// there is no origin), true adds it and false removes it.
            /// </summary>
            Nullable<bool> with;
            Nullable<bool> no;
            Nullable<bool> check;
            Nullable<bool> option_;
            BaseBuilder.Member<SqlReferencedTableAndColumns> referencedTableAndColumns;
            Sequence<ISqlColumnDefinitionOption> options;
            SequenceBuilder<ISqlColumnDefinitionOption> optionsBuilder;
            public Builder(TdBatchReferencesSpecification origin = null) : base(origin) 
            {
                // Only keywords the origin actually has are recorded, as true; absent ones stay
                // null, which Copy treats as keeping the origin's empty Option.
                if (origin != null)
                {
                    if (origin.With.HasValue)
                    {
                        this.with = new Nullable<bool>(origin.With.HasValue);
                    }
                    if (origin.No.HasValue)
                    {
                        this.no = new Nullable<bool>(origin.No.HasValue);
                    }
                    if (origin.Check.HasValue)
                    {
                        this.check = new Nullable<bool>(origin.Check.HasValue);
                    }
                    if (origin.Option_.HasValue)
                    {
                        this.option_ = new Nullable<bool>(origin.Option_.HasValue);
                    }
                    // References is not copied into the builder; when an origin exists, BuildImpl
                    // copies the node, so the origin's References keyword carries over.
                    this.referencedTableAndColumns.Value = origin.ReferencedTableAndColumns;
                    this.options = origin.Options;
                }
            }
            public override Int32 TypeId { get { return TdConstants.BatchReferencesSpecification; } }
            public Nullable<bool> With
            {
                set { this.with = value; SetModified(); }
                get { return this.with; }
            }
            public Nullable<bool> No
            {
                set { this.no = value; SetModified(); }
                get { return this.no; }
            }
            public Nullable<bool> Check
            {
                set { this.check = value; SetModified(); }
                get { return this.check; }
            }
            public Nullable<bool> Option_
            {
                set { this.option_ = value; SetModified(); }
                get { return this.option_; }
            }
            public SqlReferencedTableAndColumns ReferencedTableAndColumns
            {
                // Null is rejected at once, so a missing table reference shows up when the
                // property is set rather than at build time.
                set { this.referencedTableAndColumns.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(ReferencedTableAndColumns)} value can't be null."), this); }
                get { return this.referencedTableAndColumns.Value; }
            }
            public TBuilder GetReferencedTableAndColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlReferencedTableAndColumns where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder<SqlReferencedTableAndColumns, TNode, TBuilder>(factory, ref referencedTableAndColumns); }
            public void SetReferencedTableAndColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlReferencedTableAndColumns { this.referencedTableAndColumns.SetBuilder(builder, this); }
            /// <summary>
            /// Exposes the referencedTableAndColumns member by reference, so a proxy can read or
            /// replace it in place.
            /// </summary>
            public MemberProxy<SqlReferencedTableAndColumns> GetReferencedTableAndColumnsSlot() { return CreateMemberProxy<Builder, SqlReferencedTableAndColumns>(this, static builder => ref builder.referencedTableAndColumns); }
            /// <summary>
            /// Created on first access from the current options sequence; once it exists, BuildImpl
            /// uses its result instead of the options field.
            /// </summary>
            public SequenceBuilder<ISqlColumnDefinitionOption> OptionsBuilder { get { return this.optionsBuilder ?? (this.optionsBuilder = this.CreateSequenceBuilder(this.options)); } }
            public Sequence<ISqlColumnDefinitionOption> Options
            {
                // Dropping the cached sequence builder keeps an earlier OptionsBuilder from
                // overriding the sequence assigned here when BuildImpl runs.
                set { this.options = value; SetModified(); this.optionsBuilder = null; }
                get { return this.options; }
            }
            protected override TdBatchReferencesSpecification BuildImpl()
            {
                // With an origin the builder is applied as a Copy, so every unset flag or member
                // keeps the origin's value and the copy is tracked with CopyTrackerToken.
                if (this.Origin != null) return this.Origin.Copy(with, no, check, option_, referencedTableAndColumns.GetValue(), this.optionsBuilder?.Build() ?? options, CopyTrackerToken);
                else
                {
                    // Without an origin no References keyword is passed to the emitter. A missing
                    // member, such as a ReferencedTableAndColumns that was never set, surfaces as
                    // ArgumentNullException and is rethrown through GetMissingMemberException.
                    try { return TdEmit.Instance.BatchReferencesSpecification(referencedTableAndColumns.GetValue(), with, no, check, option_, this.optionsBuilder?.Build() ?? options, this.Comments); }
                    catch (System.ArgumentNullException e) { throw GetMissingMemberException(e); }
                }
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdBatchReferencesSpecification, Builder>
        {
            /// <summary>
            /// Error nodes from a location go through the constructor that always flags the node as
            /// an error.
            /// </summary>
            protected override TdBatchReferencesSpecification CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdBatchReferencesSpecification(ref location);
            }
            protected override TdBatchReferencesSpecification CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdBatchReferencesSpecification(text);
            }
            /// <summary>
            /// The node becomes the builder's origin, so building it produces a Copy of that node.
            /// </summary>
            public override TdBatchReferencesSpecification.Builder CreateBuilder(TdBatchReferencesSpecification node)
			{
                return new TdBatchReferencesSpecification.Builder(node);
            }
        }
        /// <summary>
        /// Returned by the Serializer as its Key.
        /// </summary>
        const long uniqueKey = 639276723623913608L;
        /// <summary>
        /// Exported to composition as an ISerializerDelegate so the serializer can be found without
        /// a direct reference.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdBatchReferencesSpecification>
        {
			public override long Key
			{
                get {  return TdBatchReferencesSpecification.uniqueKey; }
            }

            protected override void WriteChildren(TdBatchReferencesSpecification node, SerializerContext ctx)
            {
                // Writes the members in slot order; CreateObject must read them back in exactly
                // this order.
                ctx.Write(node.References);
                node.With.Serialize(ctx);
                node.No.Serialize(ctx);
                node.Check.Serialize(ctx);
                node.Option_.Serialize(ctx);
                ctx.Write(node.ReferencedTableAndColumns);
                node.Options.Serialize(ctx);
            }

            protected override TdBatchReferencesSpecification CreateObject(SerializerContext ctx)
            {
                // Reads members in the order WriteChildren wrote them and uses the filler
                // constructor, so deserialized nodes are built without the null-member validation.
                return new TdBatchReferencesSpecification((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), (SqlReferencedTableAndColumns)ctx.Read(), Sequence<ISqlColumnDefinitionOption>.Read(ctx), 0);
            }
        }
    }
}
