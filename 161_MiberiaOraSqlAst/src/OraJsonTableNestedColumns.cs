/*
 * Represents an Oracle JSON_TABLE nested-columns clause as an immutable AST node: the ANSI node's
 * members plus an optional array step after the path. Constructors either check the required
 * members (Nested, PathSpecification, ColumnsClause) or skip the check, as the serializer's and
 * the filler overloads do. The mutable Builder gathers members or child builders and, in
 * BuildImpl, either copies its origin node or emits a new one through OraEmit. Serialization,
 * GetSlot, Copy and Replace all walk the same six children in the same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast {
    // JSON_TABLE nested-path drills into a deeper array.
    // Grammar:
    //    jsonTableNestedColumns
    //      : K_NESTED K_PATH? jsonSimpleExpr arrayStep? ( K_AS? toNestedPathName )?
    //        K_COLUMNS LPAREN jsonTableColumns RPAREN
    //      ;
    public class OraJsonTableNestedColumns : SqlJsonTableNestedColumns, IOraAst {

        /// <summary>
        /// Returned as the serializer's Key, so it names this node type in serialized data and is
        /// tied to what was already written with it.
        /// </summary>
        const long uniqueKey = 639276723780771453L;

        /// <summary>
        /// Places ArrayStep right after PathSpecification, the same position it holds in GetSlot
        /// and in the serializer's write order.
        /// </summary>
        [AfterAttribute("PathSpecification")]
        public readonly Option<OraArrayStep> ArrayStep;

        public const string NodeName = "JsonTableNestedColumns";

        static readonly Nil InitToken;

        static NodeFactory factory;

        /// <summary>
        /// Copies the language-services token. Each instance constructor reads InitToken, which
        /// forces this static constructor, and so OraLanguageServices, to initialize before any
        /// node exists.
        /// </summary>
        static OraJsonTableNestedColumns() {
            InitToken = OraLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraJsonTableNestedColumns> {
            /// <summary>
            /// The key that pairs this serializer with the uniqueKey written for the node.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Required children go through ctx.Write and optional ones through their Option.
            /// CreateObject must read them back in this exact order, or every later child is read
            /// into the wrong member.
            /// </summary>
            protected override void WriteChildren(OraJsonTableNestedColumns node,
                SerializerContext ctx) {
                ctx.Write(node.Nested);
                node.Path.Serialize(ctx);
                ctx.Write(node.PathSpecification);
                node.ArrayStep.Serialize(ctx);
                node.NestedPathName.Serialize(ctx);
                ctx.Write(node.ColumnsClause);
            }
            protected override OraJsonTableNestedColumns CreateObject(
                SerializerContext ctx) {
                // Passes 0 so the filler constructor is chosen. That constructor skips
                // MemberValidation, so deserialized members are not null-checked here.
                return new OraJsonTableNestedColumns(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    (SqlExpr)ctx.Read(),
                    Option<OraArrayStep>.Read(ctx),
                    Option<SqlAsClause>.Read(ctx),
                    (SqlJsonTableColumnsClause)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Supplies error nodes built from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        /// NodeFactory class contains all the methods to create new AST nodes.
        private class NodeFactory : Factory<OraJsonTableNestedColumns, Builder> {
            protected override OraJsonTableNestedColumns CreateErrorNode(
                ref LocationInfo location) {
                return new OraJsonTableNestedColumns(ref location);
            }

            protected override OraJsonTableNestedColumns CreateErrorNode(
                Sequence<PlainAtom> text) {
                return new OraJsonTableNestedColumns(text);
            }

            public override Builder CreateBuilder(OraJsonTableNestedColumns node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraJsonTableNestedColumns> {
            /// <summary>
            /// Null means the PATH keyword was not set. The constructor only ever sets true, and
            /// Copy treats null as keeping the origin's keyword.
            /// </summary>
            private bool? path;
            private Member<SqlExpr> pathSpecification;
            private Member<OraArrayStep> arrayStep;
            private Member<SqlAsClause> nestedPathName;
            private Member<SqlJsonTableColumnsClause> columnsClause;

            public Builder(OraJsonTableNestedColumns origin = null)
                : base(origin) {
                if (origin != null) {
                    // Assigns HasValue, so a PATH keyword becomes true and its absence leaves null
                    // rather than false.
                    if (origin.Path.HasValue) path = origin.Path.HasValue;
                    pathSpecification.Value = origin.PathSpecification;
                    if (origin.ArrayStep.HasValue)
                        arrayStep.Value = origin.ArrayStep.Value;
                    if (origin.NestedPathName.HasValue)
                        nestedPathName.Value = origin.NestedPathName.Value;
                    columnsClause.Value = origin.ColumnsClause;
                }
            }

            public override int TypeId => OraConstants.JsonTableNestedColumns;

            public bool? Path {
                get { return path; }
                // Marks the builder modified after storing the value. Null is allowed and means no
                // preference.
                set { path = value; SetModified(); }
            }

            public SqlExpr PathSpecification {
                get { return pathSpecification.Value; }
                set {
                    // PathSpecification is required, so null is rejected at once instead of
                    // failing later in BuildImpl. To supply it from a child builder, use
                    // SetPathSpecificationBuilder.
                    pathSpecification.SetValue(value ??
                        throw new ArgumentNullException(nameof(value),
                            "PathSpecification value can't be null."), this);
                }
            }

            /// <summary>
            /// Passes the field by reference, so the builder obtained is stored in
            /// pathSpecification itself and BuildImpl sees it.
            /// </summary>
            public TBuilder GetPathSpecificationBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref pathSpecification);
            }

            public void SetPathSpecificationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr {
                pathSpecification.SetBuilder(builder, this);
            }

            /// <summary>
            /// The accessor returns a ref to the field, so the proxy reads and writes this
            /// builder's member directly.
            /// </summary>
            public MemberProxy<SqlExpr> GetPathSpecificationSlot() {
                return CreateMemberProxy(this,
                    new MemberAccessor<SqlExpr, Builder>(builder => ref builder.pathSpecification));
            }

            public OraArrayStep ArrayStep {
                get { return arrayStep.Value; }
                // Has no null check, because the array step is optional.
                set { arrayStep.SetValue(value, this); }
            }

            public TBuilder GetArrayStepBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraArrayStep where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref arrayStep);
            }

            public void SetArrayStepBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraArrayStep {
                arrayStep.SetBuilder(builder, this);
            }

            public MemberProxy<OraArrayStep> GetArrayStepSlot() {
                return CreateMemberProxy(this,
                    new MemberAccessor<OraArrayStep, Builder>(builder => ref builder.arrayStep));
            }

            public SqlAsClause NestedPathName {
                get { return nestedPathName.Value; }
                set { nestedPathName.SetValue(value, this); }
            }

            public TBuilder GetNestedPathNameBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsClause where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref nestedPathName);
            }

            public void SetNestedPathNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlAsClause {
                nestedPathName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlAsClause> GetNestedPathNameSlot() {
                return CreateMemberProxy(this,
                    new MemberAccessor<SqlAsClause, Builder>(builder => ref builder.nestedPathName));
            }

            public SqlJsonTableColumnsClause ColumnsClause {
                get { return columnsClause.Value; }
                set {
                    columnsClause.SetValue(value ??
                        throw new ArgumentNullException(nameof(value),
                            "ColumnsClause value can't be null."), this);
                }
            }

            public TBuilder GetColumnsClauseBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlJsonTableColumnsClause where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref columnsClause);
            }

            /// <summary>
            /// A shortcut that uses the ANSI columns-clause factory, so callers get a typed
            /// SqlJsonTableColumnsClause.Builder.
            /// </summary>
            public SqlJsonTableColumnsClause.Builder GetColumnsClauseBuilder() {
                return GetColumnsClauseBuilder(SqlJsonTableColumnsClause.Factory);
            }

            public void SetColumnsClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlJsonTableColumnsClause {
                columnsClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlJsonTableColumnsClause> GetColumnsClauseSlot() {
                return CreateMemberProxy(this,
                    new MemberAccessor<SqlJsonTableColumnsClause, Builder>(
                        builder => ref builder.columnsClause));
            }

            /// <summary>
            /// With an origin, the node is rebuilt through Copy. A child builder's result takes
            /// precedence over the stored value. The optionals are wrapped in non-null Options, so
            /// they always overwrite the origin's. They equal the origin's values unless they were
            /// changed, because the constructor loaded them. A null path keeps the origin's PATH
            /// keyword.
            /// </summary>
            protected override OraJsonTableNestedColumns BuildImpl() {
                if (Origin != null)
                    return Origin.Copy(path, pathSpecification.GetValue(),
                        Option.New(arrayStep.Builder?.Build() ?? arrayStep.Value),
                        Option.New(nestedPathName.Builder?.Build() ?? nestedPathName.Value),
                        columnsClause.Builder?.Build() ?? columnsClause.Value, CopyTrackerToken);
                // Without an origin the node is created from scratch, so a missing required member
                // surfaces as ArgumentNullException.
                try {
                    return OraEmit.Instance.JsonTableNestedColumns(
                        pathSpecification.GetValue(), path,
                        arrayStep.Builder?.Build() ?? arrayStep.Value,
                        nestedPathName.Builder?.Build() ?? nestedPathName.Value,
                        columnsClause.Builder?.Build() ?? columnsClause.Value,
                        comments: Comments);
                } catch (ArgumentNullException ex) {
                    // Turns the null-argument failure into the base builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #region Constructors

        /// <summary>
        /// MemberValidation either returns true or throws. The conditional therefore always passes
        /// nested, and exists only to run the check inside the constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraJsonTableNestedColumns(SqlKeyword nested,
            Option<SqlKeyword> path,
            SqlExpr pathSpecification,
            Option<OraArrayStep> arrayStep,
            Option<SqlAsClause> nestedPathName,
            SqlJsonTableColumnsClause columnsClause)
            : this(MemberValidation(nested, pathSpecification, columnsClause)
                ? nested : null, path, pathSpecification, arrayStep, nestedPathName, columnsClause, 0) {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword nested,
            SqlExpr pathSpecification, SqlJsonTableColumnsClause columnsClause) {
            // Checks in order and reports only the first null. For example, a valid Nested with a
            // null PathSpecification throws with the parameter name "PathSpecification", even if
            // ColumnsClause is also null.
            string memberName
                = nested == null ? nameof(Nested)
                : pathSpecification == null ? nameof(PathSpecification)
                : columnsClause == null ? nameof(ColumnsClause) : null;
            if (memberName != null) {
                throw new ArgumentNullException(memberName,
                    "OraJsonTableNestedColumns must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int tells this unvalidated overload apart from the validated one with the
        /// same member list. The base receives no array step, so this class assigns its own
        /// readonly field afterward.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonTableNestedColumns(SqlKeyword nested,
            Option<SqlKeyword> path,
            SqlExpr pathSpecification,
            Option<OraArrayStep> arrayStep,
            Option<SqlAsClause> nestedPathName,
            SqlJsonTableColumnsClause columnsClause,
            int __filler)
            : base(nested, path, pathSpecification, nestedPathName, columnsClause, 0) {
            _ = InitToken;
            ArrayStep = arrayStep;
        }

        /// <summary>
        /// The location-carrying counterpart of the validated constructor. It runs the same null
        /// checks before chaining.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraJsonTableNestedColumns(SqlKeyword nested,
            Option<SqlKeyword> path,
            SqlExpr pathSpecification,
            Option<OraArrayStep> arrayStep,
            Option<SqlAsClause> nestedPathName,
            SqlJsonTableColumnsClause columnsClause,
            ref LocationInfo locationInfo) : this(ref locationInfo,
                MemberValidation(nested, pathSpecification, columnsClause) ? nested : null,
                path, pathSpecification, arrayStep, nestedPathName, columnsClause) {
        }

        /// <summary>
        /// Unvalidated location overload. ArrayStep is set after the base call, just as in the
        /// filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonTableNestedColumns(ref LocationInfo locationInfo,
            SqlKeyword nested, Option<SqlKeyword> path, SqlExpr pathSpecification,
            Option<OraArrayStep> arrayStep, Option<SqlAsClause> nestedPathName,
            SqlJsonTableColumnsClause columnsClause)
            : base(ref locationInfo, nested, path, pathSpecification, nestedPathName, columnsClause) {
            _ = InitToken;
            ArrayStep = arrayStep;
        }

        /// <summary>
        /// The error flag is passed through unchanged, and ArrayStep keeps its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonTableNestedColumns(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from unparsed text, as NodeFactory does.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraJsonTableNestedColumns(Sequence<PlainAtom> text)
            : base(text) {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes true, so a node made from only a location is marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraJsonTableNestedColumns(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a single plain atom through the base constructor and leaves ArrayStep at its
        /// default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonTableNestedColumns(PlainAtom node)
            : base(node) {
            _ = InitToken;
        }

        #endregion Constructors

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.JsonTableNestedColumns; } }

        /// <summary>
        /// Indices 0 to 5 follow the grammar order. Optional children fill the slot through their
        /// Option. Any other index throws, in line with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Nested);
                case 1: return Path.Fill(ref slot);
                case 2: return slot.Fill(PathSpecification);
                case 3: return ArrayStep.Fill(ref slot);
                case 4: return NestedPathName.Fill(ref slot);
                case 5: return slot.Fill(ColumnsClause);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        /// <summary>
        /// Hides the ANSI factory so callers get this node type and its Builder. It is created on
        /// first access.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<OraJsonTableNestedColumns, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Each null argument keeps the current member. For path, true adds the PATH keyword, false
        /// removes it, and null keeps Path. For the Option? arguments, null keeps the current
        /// value, while any Option, even an empty one, replaces it. For example, Copy(path: false)
        /// yields the same node without PATH. Nested is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new OraJsonTableNestedColumns Copy(bool? path = null,
            SqlExpr pathSpecification = null,
            Option<OraArrayStep>? arrayStep = null,
            Option<SqlAsClause>? nestedPathName = null,
            SqlJsonTableColumnsClause columnsClause = null,
            ICopyTrackerTokenSource trackerTokenSource = null) {
            var node = OraEmit.Instance.CreateJsonTableNestedColumns(Nested,
                path.HasValue ? path.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Path : Option.Empty : Path,
                pathSpecification ?? PathSpecification,
                arrayStep.HasValue ? arrayStep.Value : ArrayStep,
                nestedPathName.HasValue ? nestedPathName.Value : NestedPathName,
                columnsClause ?? ColumnsClause);
            // Records the copy against the tracker token source, which may be null.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Applies the replacer to all six children in slot order, the array step included, and
        /// builds a fresh node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateJsonTableNestedColumns(
                ctx.Apply(Nested), ctx.Apply(Path), ctx.Apply(PathSpecification),
                ctx.Apply(ArrayStep), ctx.Apply(NestedPathName), ctx.Apply(ColumnsClause));
        }

        /// <summary>
        /// Returns the Oracle services instead of the ANSI ones inherited from the base node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
    }
}
