/*
 * Immutable syntax tree node for a segment reject limit option. It holds an optional log-errors
 * clause, an optional Persistently keyword, the Segment, Reject and Limit keywords, a Count
 * literal and optional log options. Builder edits the optional members and Count, then either
 * copies its origin node or emits a fresh one through GPEmit.Instance. Copy and Replace rebuild
 * the node through GPEmit.Instance.CreateExternalTableSegmentReject. GetSlot and the nested
 * Serializer expose and persist the seven children in one fixed order. Constructors that take a
 * location run MemberValidation first, so a null required child throws ArgumentNullException
 * before the base constructor runs.
 */
namespace Miberia.GP.Sql.Ast
{
    using System;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using AstBaseBuilder = global::Zenletia.Common.AST.BaseBuilder;
    using AstNil = global::Zenletia.Common.Nil;
    using AnsiSqlSqlKeyword = global::Miberia.AnsiSql.AST.SqlKeyword;
    using AnsiSqlSqlLiteral = global::Miberia.AnsiSql.AST.SqlLiteral;

    /// <content>
    /// Syntax tree node definition for: ExternalTableSegmentReject.
    /// </content>
    public class GPExternalTableSegmentReject : Miberia.AnsiSql.AST.SqlCompound, Miberia.AnsiSql.AST.ISqlCreateTableOption, Miberia.AnsiSql.AST.ISqlCreateTableProperty, Miberia.AnsiSql.AST.ISqlDdlOption, IGPExternalTableOption, IGPCompound, Miberia.Pg.Sql.Ast.IPgCopyWithOption, Miberia.Pg.Sql.Ast.IPgCopyOption, Miberia.Pg.Sql.Ast.IPgCompound
    {
        /// <summary>Unique type name for this node type</summary>
        public const string NodeName = "ExternalTableSegmentReject";

        /// <summary>
        /// Each constructor reads this static field and discards the value. That forces the class's
        /// static initializers to run, so GPLanguageServices.InitToken has been evaluated before
        /// any node of this type is built.
        /// </summary>
        private static readonly AstNil InitToken = GPLanguageServices.InitToken;

        /// <summary>
        /// Returned by the nested Serializer as Key to identify this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723827954746L;

        #region NodeMembers
        /// <summary>
        /// Direct children in this node.
        /// </summary>
        public readonly Option<GPLogErrorsClause> LogErrors;
        /// <summary>
        /// Empty when the keyword is absent. Copy and Builder handle it as a bool rather than as a
        /// keyword.
        /// </summary>
        public readonly Option<GPKeyword> Persistently;
        public readonly GPKeyword Segment;
        public readonly GPKeyword Reject;
        /// <summary>
        /// Limit and Count are required: MemberValidation rejects null for both. Count is the only
        /// required child that Builder can change.
        /// </summary>
        public readonly AnsiSqlSqlKeyword Limit;
        public readonly AnsiSqlSqlLiteral Count;
        /// <summary>
        /// Optional. Copy distinguishes an omitted value from a supplied empty Option.
        /// </summary>
        public readonly Option<GPLogOptionsKeyword> KeywordOptions;
        #endregion

        #region FactoryAndBuilder
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPExternalTableSegmentReject, GPExternalTableSegmentReject.Builder>
        {
            /// <inheritdoc />
            protected override GPExternalTableSegmentReject CreateErrorNode(ref LocationInfo location)
            {
                // Error node built from a location only. The base receives isError: true and no
                // child is assigned.
                return new GPExternalTableSegmentReject(ref location);
            }

            /// <inheritdoc />
            protected override GPExternalTableSegmentReject CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Error node that keeps the raw atoms of unparsed text instead of typed children.
                return new GPExternalTableSegmentReject(text);
            }

            /// <inheritdoc />
            public override Builder CreateBuilder(GPExternalTableSegmentReject node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Gets the node factory instance.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<GPExternalTableSegmentReject, GPExternalTableSegmentReject.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Node class builder.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPExternalTableSegmentReject>
        {
            /// <summary>
            /// Holds either a finished clause in Value or a nested builder in Builder. BuildImpl
            /// prefers the nested builder's result when one exists.
            /// </summary>
            private AstBaseBuilder.Member<GPLogErrorsClause> logErrors;
            /// <summary>
            /// Null means unspecified: Copy then keeps the origin's keyword. True adds
            /// Keyword.Persistently and false removes it.
            /// </summary>
            private Nullable<bool> persistently;
            private AnsiSqlSqlLiteral count;
            private GPLogOptionsKeyword keywordOptions;

            /// <summary>
            /// Creates a new builder, optionally initialized with data from given node.
            /// </summary>
            public Builder(GPExternalTableSegmentReject origin = null)
                : base(origin)
            {
                // Only the editable members are taken from the origin. Segment, Reject and Limit
                // stay on the origin and return through Origin.Copy in BuildImpl.
                if (origin != null)
                {
                    if (origin.LogErrors.HasValue)
                        this.logErrors.Value = origin.LogErrors.Value;
                    // Becomes true only when the origin has the keyword; otherwise it stays null.
                    // An untouched builder therefore keeps the origin's state either way.
                    if (origin.Persistently.HasValue)
                        this.persistently = origin.Persistently.HasValue;
                    // Count is required, so it is copied unconditionally rather than behind a
                    // HasValue check.
                    this.count = origin.Count;
                    if (origin.KeywordOptions.HasValue)
                        this.keywordOptions = origin.KeywordOptions.Value;
                }
            }

            /// <inheritdoc />
            public override int TypeId
            {
                get { return GPConstants.ExternalTableSegmentReject; }
            }

            /// <summary>
            /// Direct children in this node.
            /// </summary>
            public GPLogErrorsClause LogErrors
            {
                get { return this.logErrors.Value; }
                set { this.logErrors.SetValue(value, this); }
            }

            /// <summary>Deep builder for optional member.</summary>
            public TBuilder GetLogErrorsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : GPLogErrorsClause
                where TBuilder : AstBaseBuilder, IAstBuilder<TNode>
            {
                // Creates or returns a nested builder through factory, stored by reference in
                // logErrors. BuildImpl builds it later, so edits made to it reach the result.
                return ((AstBaseBuilder.IBaseBuilder)this).GetBuilder<GPLogErrorsClause, TNode, TBuilder>(factory, ref this.logErrors);
            }

            /// <summary>
            /// Allows to set a deep structure copy of an optional member value. Node type is given by the builder type.
            /// </summary>
            public void SetLogErrorsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : GPLogErrorsClause
            {
                this.logErrors.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns an optional member proxy for reading and/or preparing to store new elements.
            /// </summary>
            public MemberProxy<GPLogErrorsClause> GetLogErrorsSlot()
            {
                // The static lambda returns logErrors by reference, so writes through the proxy
                // change this builder's field directly.
                return CreateMemberProxy<Builder, GPLogErrorsClause>(this, static builder => ref builder.logErrors);
            }

            public Nullable<bool> Persistently
            {
                get { return this.persistently; }
                set { this.persistently = value; SetModified(); }
            }

            public AnsiSqlSqlLiteral Count
            {
                get { return this.count; }
                set
                {
                    // Null is refused only for a fresh builder. With an origin, Copy treats a null
                    // count as keep the origin's Count, while a fresh build has no other Count to
                    // fall back on.
                    if ((this.Origin == null) && value == null)
                        throw new ArgumentNullException("value", "Count value can't be null.");

                    this.count = value;
                    SetModified();
                }
            }

            public GPLogOptionsKeyword KeywordOptions
            {
                get { return this.keywordOptions; }
                set { this.keywordOptions = value; SetModified(); }
            }

            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override GPExternalTableSegmentReject BuildImpl()
            {
                // With an origin the node is rebuilt by Copy, so untouched members and the fixed
                // keywords come from the origin.
                if (this.Origin != null)
                {
                    // A pending nested log-errors builder is built here, and its result replaces
                    // the stored value. CopyTrackerToken links the copy for tracking.
                    return Origin.Copy(logErrors: Option.New<GPLogErrorsClause>(logErrors.Builder?.Build() ?? logErrors.Value), persistently: persistently, count: count, keywordOptions: keywordOptions, trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    // A fresh node is emitted from the builder's values and comments. Segment,
                    // Reject and Limit are not supplied by the builder.
                    return GPEmit.Instance.ExternalTableSegmentReject(count: this.count, logErrors: logErrors.Builder?.Build() ?? logErrors.Value, persistently: this.persistently, keywordOptions: this.keywordOptions, comments: Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from the emitter, for example for a Count never
                    // set, is rethrown as the builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion

        /// <summary>
        /// Verifies no child is null, throw <see cref="ArgumentNullException"/> otherwise.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(GPKeyword segment, GPKeyword reject, AnsiSqlSqlKeyword limit, AnsiSqlSqlLiteral count)
        {
            // Checks run in declaration order and only the first null is reported. With Reject and
            // Count both null, the parameter name is Reject. Optional members are not checked.
            string nullName =
                segment == null ? "Segment" :
                reject == null ? "Reject" :
                limit == null ? "Limit" :
                count == null ? "Count" : null;

            if (nullName != null)
            {
                throw new ArgumentNullException(nullName, "GPExternalTableSegmentReject must not contain null members.");
            }
            // Returns true instead of being void so constructor initializers can call it inside a
            // conditional expression.
            return true;
        }

        /// <summary>
        /// Passes 0 only to select the overload with the trailing int, which skips MemberValidation
        /// and takes no location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal GPExternalTableSegmentReject(Option<GPLogErrorsClause> logErrors, Option<GPKeyword> persistently, GPKeyword segment, GPKeyword reject, AnsiSqlSqlKeyword limit, AnsiSqlSqlLiteral count, Option<GPLogOptionsKeyword> keywordOptions) : this(logErrors, persistently, segment, reject, limit, count, keywordOptions, 0) { }

        /// <summary>
        /// Assigns children as given with no null check. The Serializer's CreateObject reaches this
        /// overload.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPExternalTableSegmentReject(Option<GPLogErrorsClause> logErrors, Option<GPKeyword> persistently, GPKeyword segment, GPKeyword reject, AnsiSqlSqlKeyword limit, AnsiSqlSqlLiteral count, Option<GPLogOptionsKeyword> keywordOptions, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.LogErrors = logErrors;
            this.Persistently = persistently;
            this.Segment = segment;
            this.Reject = reject;
            this.Limit = limit;
            this.Count = count;
            this.KeywordOptions = keywordOptions;
        }

        /// <summary>
        /// MemberValidation runs inside the initializer, so a null Segment, Reject, Limit or Count
        /// throws before base(ref locationInfo) runs. The default branch is never taken, because
        /// validation throws instead of returning false.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal GPExternalTableSegmentReject(Option<GPLogErrorsClause> logErrors, Option<GPKeyword> persistently, GPKeyword segment, GPKeyword reject, AnsiSqlSqlKeyword limit, AnsiSqlSqlLiteral count, Option<GPLogOptionsKeyword> keywordOptions, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(segment, reject, limit, count) ? logErrors : default, persistently, segment, reject, limit, count, keywordOptions)
        {
        }

        /// <summary>
        /// Non-error node with location info. Stores every child exactly as passed.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPExternalTableSegmentReject(ref LocationInfo locationInfo, Option<GPLogErrorsClause> logErrors, Option<GPKeyword> persistently, GPKeyword segment, GPKeyword reject, AnsiSqlSqlKeyword limit, AnsiSqlSqlLiteral count, Option<GPLogOptionsKeyword> keywordOptions)
            : base(ref locationInfo, isError: false)
        {
            _ = InitToken;
            this.LogErrors = logErrors;
            this.Persistently = persistently;
            this.Segment = segment;
            this.Reject = reject;
            this.Limit = limit;
            this.Count = count;
            this.KeywordOptions = keywordOptions;
        }

        /// <summary>
        /// Location-only constructor whose error flag is chosen by the caller; no children are set.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPExternalTableSegmentReject(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal GPExternalTableSegmentReject(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always an error node: isError is fixed to true.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal GPExternalTableSegmentReject(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPExternalTableSegmentReject(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return GPConstants.ExternalTableSegmentReject; }
        }

        /// <summary>
        /// Index order must agree with SlotCount and the Serializer, for example index 5 yields
        /// Count. Optional members fill through their Option, and an index such as 7 throws
        /// ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return LogErrors.Fill(ref slot);
                case 1: return Persistently.Fill(ref slot);
                case 2: return slot.Fill(this.Segment);
                case 3: return slot.Fill(this.Reject);
                case 4: return slot.Fill(this.Limit);
                case 5: return slot.Fill(this.Count);
                case 6: return KeywordOptions.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases handled in GetSlot.
            get { return 7; }
        }

        #region Copy
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public GPExternalTableSegmentReject Copy(Option<Miberia.GP.Sql.Ast.GPLogErrorsClause>? logErrors = default(Option<Miberia.GP.Sql.Ast.GPLogErrorsClause>?), bool? persistently = default(bool?), Miberia.AnsiSql.AST.SqlLiteral count = default(Miberia.AnsiSql.AST.SqlLiteral), Option<Miberia.GP.Sql.Ast.GPLogOptionsKeyword>? keywordOptions = default(Option<Miberia.GP.Sql.Ast.GPLogOptionsKeyword>?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // An omitted argument keeps the current member. logErrors and keywordOptions are
            // nullable Options, so a supplied empty Option clears the member. For persistently,
            // true maps to Keyword.Persistently, false to empty and null keeps the current value.
            var res = GPEmit.Instance.CreateExternalTableSegmentReject(
                logErrors: (logErrors.HasValue ? logErrors.Value : this.LogErrors),
                persistently: (persistently.HasValue ? (persistently.Value ? (Option<GPKeyword>)Keyword.Persistently : Option.Empty) : this.Persistently),
                segment: this.Segment,
                reject: this.Reject,
                limit: this.Limit,
                count: count == null ? this.Count : count,
                keywordOptions: (keywordOptions.HasValue ? keywordOptions.Value : this.KeywordOptions)
            );

            // Tracking runs after creation because it needs the new node res.
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        #endregion

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, the fixed keywords included, passes through ctx.Apply, so a replacement
            // anywhere beneath this node appears in the rebuilt one.
            return GPEmit.Instance.CreateExternalTableSegmentReject(
                logErrors: ctx.Apply<GPLogErrorsClause>(this.LogErrors),
                persistently: ctx.Apply<GPKeyword>(this.Persistently),
                segment: ctx.Apply<GPKeyword>(this.Segment),
                reject: ctx.Apply<GPKeyword>(this.Reject),
                limit: ctx.Apply<AnsiSqlSqlKeyword>(this.Limit),
                count: ctx.Apply<AnsiSqlSqlLiteral>(this.Count),
                keywordOptions: ctx.Apply<GPLogOptionsKeyword>(this.KeywordOptions)
            );
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            // Ties this node type to the GP language services instance.
            get { return GPLanguageServices.Instance; }
        }

        #region Serialization
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<global::Miberia.GP.Sql.Ast.GPExternalTableSegmentReject>
        {
            public override long Key
            {
                // Same value for every node of this type, taken from uniqueKey.
                get { return uniqueKey; }
            }

            protected override void WriteChildren(global::Miberia.GP.Sql.Ast.GPExternalTableSegmentReject node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: log errors, persistently,
                // segment, reject, limit, count, keyword options.
                node.LogErrors.Serialize(ctx);
                node.Persistently.Serialize(ctx);
                ctx.Write(node.Segment);
                ctx.Write(node.Reject);
                ctx.Write(node.Limit);
                ctx.Write(node.Count);
                node.KeywordOptions.Serialize(ctx);
            }

            protected override global::Miberia.GP.Sql.Ast.GPExternalTableSegmentReject CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads in the order WriteChildren wrote. It uses the unvalidated constructor, so
                // a node is rebuilt exactly as stored.
                return new global::Miberia.GP.Sql.Ast.GPExternalTableSegmentReject(Option<global::Miberia.GP.Sql.Ast.GPLogErrorsClause>.Read(ctx), Option<GPKeyword>.Read(ctx), (global::Miberia.GP.Sql.Ast.GPKeyword)ctx.Read(), (global::Miberia.GP.Sql.Ast.GPKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlLiteral)ctx.Read(), Option<global::Miberia.GP.Sql.Ast.GPLogOptionsKeyword>.Read(ctx), 0);
            }
        }
        #endregion
    }
}
