/*
 * Represents a T-SQL OPENROWSET(BULK path [, options]) table factor as an immutable syntax node
 * whose children sit in a fixed order: keyword, parenthesis, BULK keyword, path, optional comma,
 * bulk options, closing parenthesis and the inherited table-factor options. The internal
 * constructors check that no required child is null and then hand off to protected constructors
 * that only store the fields. GetSlot, Replace, the serializer's write and read steps and the Copy
 * arguments all walk the children in that same order. Copy and Replace build new nodes through
 * TSqlEmit. The nested Builder edits only the path, the comma flag and the two sequences, then
 * either copies its origin node or emits a fresh one.
 */
namespace Miberia.Transact.Sql.Ast {
using System;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using LocationInfo = Zenletia.Common.AST.LocationInfo;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.AST.Compound;
using Miberia.Assessment.AssessmentMode.Attributes;
/// <summary>
/// <para>TSqlOpenRowsetBulkFunctionCall AST</para>
/// </summary>
[GrammarElement("OPENROWSET BULK", true, false)]
[Category("DML", true, false)]
public class TSqlOpenRowsetBulkFunctionCall : SqlTableFactor, ITSqlAst {
    /// <summary>
    /// <para><b>First</b> Openrowset [<see cref="TSqlKeyword"/>]</para>
    /// </summary>
    [First]
    public readonly TSqlKeyword Openrowset;

    /// <summary>
    /// <para><b>After Openrowset</b> Lpar [<see cref="SqlPunctuator"/>]</para>
    /// </summary>
    [After("Openrowset")]
    public readonly SqlPunctuator Lpar;

    /// <summary>
    /// <para><b>After Lpar</b> Bulk [<see cref="TSqlKeyword"/>]</para>
    /// </summary>
    [After("Lpar")]
    public readonly TSqlKeyword Bulk;

    /// <summary>
    /// <para><b>After Bulk</b> Path [<see cref="SqlLiteralExpr"/>]</para>
    /// </summary>
    [After("Bulk")]
    public readonly SqlLiteralExpr Path;

    /// <summary>
    /// <para><b>After Path</b> Comma [<see cref="SqlPunctuator"/>]<para>Case/when true: Comma is a <see cref="SqlPunctuator"/></para><para>Otherwise: Comma is <see cref="Option.Empty"/></para></para>
    /// </summary>
    [After("Path")]
    public readonly Option<SqlPunctuator> Comma;

    /// <summary>
    /// <para><b>After Comma</b> BulkOptions [<see cref="Sequence{SqlNameExprValue, SqlComma}"/>]</para>
    /// </summary>
    [After("Comma")]
    public readonly Sequence<SqlNameExprValue, SqlComma> BulkOptions;

    /// <summary>
    /// <para><b>After BulkOptions</b> Rpar [<see cref="SqlPunctuator"/>]</para>
    /// </summary>
    [After("BulkOptions")]
    public readonly SqlPunctuator Rpar;

    public const string NodeName = "OpenRowsetBulkFunctionCall";

    /// <summary>
    /// Every constructor reads this field, so this type's static initializer runs before any node
    /// is built. That initializer reads TSqlLanguageServices.InitToken.
    /// </summary>
    static readonly Nil InitToken = TSqlLanguageServices.InitToken;

    /// <summary>
    /// The nested Serializer exposes this value as its Key.
    /// </summary>
    private const long uniqueKey = 639276723842530291L;

    #region Constructors

    /// <summary>
    /// The validation call sits inside the argument list, so a null child throws before the base
    /// constructor runs. The conditional always yields openrowset, because MemberValidation either
    /// throws or returns true. The trailing 0 selects the storing constructor. Comma is not
    /// checked, because an absent comma is carried as an empty Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlOpenRowsetBulkFunctionCall(TSqlKeyword openrowset, SqlPunctuator lpar, TSqlKeyword bulk, SqlLiteralExpr path, Option<SqlPunctuator> comma, Sequence<SqlNameExprValue, SqlComma> bulkOptions, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options) :
        this(MemberValidation(openrowset, lpar, bulk, path, bulkOptions, rpar, options) ? openrowset : null, lpar, bulk, path, comma, bulkOptions, rpar, options, 0) {
    }

    /// <summary>
    /// Members are tested in declaration order and only the first null one is reported. For
    /// example, if both lpar and path are null, the ArgumentNullException names "Lpar".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TSqlKeyword openrowset, SqlPunctuator lpar, TSqlKeyword bulk, SqlLiteralExpr path, Sequence<SqlNameExprValue, SqlComma> bulkOptions, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options) {
        string parameterName = null;

        if (openrowset == null) parameterName = "Openrowset";
        else if (lpar == null) parameterName = "Lpar";
        else if (bulk == null) parameterName = "Bulk";
        else if (path == null) parameterName = "Path";
        else if (bulkOptions == null) parameterName = "BulkOptions";
        else if (rpar == null) parameterName = "Rpar";
        else if (options == null) parameterName = "Options";

        if (parameterName != null) {
            throw new ArgumentNullException(parameterName, "TSqlOpenRowsetBulkFunctionCall must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Stores the children without any null check. The int parameter exists only so this overload's
    /// signature differs from the validating internal one with the same leading parameters. The
    /// serializer builds nodes through this constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlOpenRowsetBulkFunctionCall(TSqlKeyword openrowset, SqlPunctuator lpar, TSqlKeyword bulk, SqlLiteralExpr path, Option<SqlPunctuator> comma, Sequence<SqlNameExprValue, SqlComma> bulkOptions, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options,
     int __filler) : base(options, 0) {
        _ = InitToken;
        this.Openrowset = openrowset;
        this.Lpar = lpar;
        this.Bulk = bulk;
        this.Path = path;
        this.Comma = comma;
        this.BulkOptions = bulkOptions;
        this.Rpar = rpar;
    }

    /// <summary>
    /// Same validation as the other internal constructor, but the node also receives source
    /// location data, which is passed on by reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlOpenRowsetBulkFunctionCall(TSqlKeyword openrowset, SqlPunctuator lpar, TSqlKeyword bulk, SqlLiteralExpr path, Option<SqlPunctuator> comma, Sequence<SqlNameExprValue, SqlComma> bulkOptions, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo) :
        this(ref locationInfo, MemberValidation(openrowset, lpar, bulk, path, bulkOptions, rpar, options) ? openrowset : null, lpar, bulk, path, comma, bulkOptions, rpar, options) {
    }

    /// <summary>
    /// Storing-only counterpart of the location-aware constructor. The location and options go to
    /// the base class, and the remaining children are assigned without checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlOpenRowsetBulkFunctionCall(ref LocationInfo locationInfo, TSqlKeyword openrowset, SqlPunctuator lpar, TSqlKeyword bulk, SqlLiteralExpr path, Option<SqlPunctuator> comma, Sequence<SqlNameExprValue, SqlComma> bulkOptions, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options) : base(ref locationInfo, options) {
        _ = InitToken;
        this.Openrowset = openrowset;
        this.Lpar = lpar;
        this.Bulk = bulk;
        this.Path = path;
        this.Comma = comma;
        this.BulkOptions = bulkOptions;
        this.Rpar = rpar;
    }

    /// <summary>
    /// Builds a node flagged by isError. None of this type's child fields are assigned, so they
    /// stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlOpenRowsetBulkFunctionCall(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        _ = InitToken;
    }

    /// <summary>
    /// Used by NodeFactory to create an error node from raw text. Child fields stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlOpenRowsetBulkFunctionCall(Sequence<PlainAtom> text) : base(text) {
        _ = InitToken;
    }

    /// <summary>
    /// Used by NodeFactory for an error node at a location. It always passes true as the error
    /// flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlOpenRowsetBulkFunctionCall(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlOpenRowsetBulkFunctionCall(PlainAtom node) : base(node) {
        _ = InitToken;
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// The same constant is returned by Builder.TypeId, so a builder and the nodes it produces
    /// report one type id.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType {
        [ExcludeFromCodeCoverage]
        get { return TSqlConstants.OpenRowsetBulkFunctionCall; }
    }

    /// <summary>
    /// Maps slot indexes 0 to 7 to the children in source order. The optional comma and the
    /// sequences fill the slot through their own Fill methods, and Options comes from the
    /// SqlTableFactor base. Any other index throws, so this switch and SlotCount must change
    /// together.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch (index) {
            case 0: return slot.Fill(Openrowset);
            case 1: return slot.Fill(Lpar);
            case 2: return slot.Fill(Bulk);
            case 3: return slot.Fill(Path);
            case 4: return Comma.Fill(ref slot);
            case 5: return BulkOptions.Fill(ref slot);
            case 6: return slot.Fill(Rpar);
            case 7: return Options.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must equal the number of cases handled by GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
        [ExcludeFromCodeCoverage]
        get { return 8; }
    }

    #endregion

    #region Factory

    /// <summary>
    /// The factory is created on first access and cached in the static field below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlOpenRowsetBulkFunctionCall, Builder> Factory => factory ?? (factory = new NodeFactory());
    static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlOpenRowsetBulkFunctionCall, Builder> {
        /// <summary>
        /// Error nodes created from a location go through the constructor that sets the error flag.
        /// </summary>
        protected override TSqlOpenRowsetBulkFunctionCall CreateErrorNode(ref LocationInfo location) {
            return new TSqlOpenRowsetBulkFunctionCall(ref location);
        }

        protected override TSqlOpenRowsetBulkFunctionCall CreateErrorNode(Sequence<PlainAtom> text) {
            return new TSqlOpenRowsetBulkFunctionCall(text);
        }

        /// <summary>
        /// Wraps an existing node in a Builder that starts from that node's editable members.
        /// </summary>
        public override Builder CreateBuilder(TSqlOpenRowsetBulkFunctionCall node) {
            return new Builder(node);
        }
    }

    #endregion Factory

    #region Copy methods

    /// <summary>
    /// Base-class hook for replacing only the table-factor options. Every other child is kept
    /// through Copy's null defaults.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource) {
        return this.Copy(
            options: options,
            trackerTokenSource: trackerTokenSource
        );
    }

    /// <summary>
    /// Copy current node and override some of his properties
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlOpenRowsetBulkFunctionCall Copy(SqlLiteralExpr path = null, bool? comma = null, Sequence<SqlNameExprValue, SqlComma> bulkOptions = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        // A null argument keeps the current child, so Copy cannot clear path, bulkOptions or
        // options. The comma flag has three states: null keeps this.Comma, true inserts a new
        // Comma punctuator, and false gives Option.Empty. Openrowset, Lpar, Bulk and Rpar are
        // always reused from this node.
        var result = TSqlEmit.Instance.CreateOpenRowsetBulkFunctionCall(
            openrowset: this.Openrowset,
            lpar: this.Lpar,
            bulk: this.Bulk,
            path: path ?? this.Path,
            comma: (comma != null) ? ((comma == true) ? (SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Comma : Option.Empty) : this.Comma,
            bulkOptions: bulkOptions ?? this.BulkOptions,
            rpar: this.Rpar,
            options: options ?? this.Options
        );
        // Records the new node as a copy of this one, using the given token source, before
        // returning it.
        TrackCopy(result, trackerTokenSource);
        return result;
    }
    #endregion Copy methods

    #region Replace methods

    /// <summary>
    /// Passes each child, in slot order, through the replacer context and rebuilds the node through
    /// the emitter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        return TSqlEmit.Instance.CreateOpenRowsetBulkFunctionCall(
            openrowset: ctx.Apply(Openrowset),
            lpar: ctx.Apply(Lpar),
            bulk: ctx.Apply(Bulk),
            path: ctx.Apply(Path),
            comma: ctx.Apply(Comma),
            bulkOptions: ctx.Apply(BulkOptions),
            rpar: ctx.Apply(Rpar),
            options: ctx.Apply(Options)
        );
    }
    #endregion Replace methods

    #region Services
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TSqlLanguageServices.Instance;
    #endregion

    #region Builder
    /// <summary>
    /// Holds only the editable members. The keywords and parentheses come from the origin when
    /// copying, or are supplied by the emitter when building from scratch.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlOpenRowsetBulkFunctionCall> {
        /// <summary>
        /// Member wrapper that can hold either a finished path node or a nested builder for it.
        /// BuildImpl reads the result with GetValue.
        /// </summary>
        private Member<SqlLiteralExpr> path;
        /// <summary>
        /// Null means "leave as is": when building from an origin, the origin's comma is kept. True
        /// and false force the comma to be present or absent.
        /// </summary>
        private bool? comma;
        private Sequence<SqlNameExprValue, SqlComma> bulkOptions;
        /// <summary>
        /// Created lazily by BulkOptionsBuilder. When present, its Build output takes priority over
        /// the bulkOptions field in BuildImpl.
        /// </summary>
        private SequenceBuilder<SqlNameExprValue, SqlComma> bulkOptionsBuilder;
        private Sequence<ISqlTableFactorOption> options;
        private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;

        /// <summary>
        /// The comma flag is set only when the origin has a comma, which makes it true. With no
        /// comma it stays null, and Copy then keeps the origin's empty comma.
        /// </summary>
        public Builder(TSqlOpenRowsetBulkFunctionCall origin = null) : base(origin) {
            if (origin != null) {
                path.Value = origin.Path;
                if (origin.Comma.HasValue) {
                    comma = origin.Comma.HasValue;
                }
                this.bulkOptions = origin.BulkOptions;
                this.options = origin.Options;
            }
        }

        public override int TypeId => TSqlConstants.OpenRowsetBulkFunctionCall;

        /// <summary>
        /// Gets or sts the builder attribute <see cref="TSqlOpenRowsetBulkFunctionCall.Path"/>
        /// </summary>
        public SqlLiteralExpr Path {
            get => path.Value;
            // A null path is rejected here, so the path can only be replaced, never cleared.
            set => path.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Path)} value can't be null."), this);
        }

        /// <summary>
        /// Gets the builder of the node <see cref="TSqlOpenRowsetBulkFunctionCall.Path"/> if exists or set the builder for the node.
        /// </summary>
        /// <returns> The Builder of the node <see cref="TSqlOpenRowsetBulkFunctionCall.Path"/></returns>
        public TBuilder GetPathBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlLiteralExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            // Returns the nested builder for the path, created through the given factory, and
            // stores it in the path member.
            return GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref path);
        }

        /// <summary>
        /// Sets a builder for the node <see cref="TSqlOpenRowsetBulkFunctionCall.Path"/>
        /// </summary>
        public void SetPathBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr {
            path.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets a <see cref="MemberProxy{TNode}"/> for the attribute <see cref="TSqlOpenRowsetBulkFunctionCall.Path"/>
        /// </summary>
        /// <returns>A <see cref="MemberProxy{TNode}"/> for the attribute <see cref="TSqlOpenRowsetBulkFunctionCall.Path"/></returns>
        public MemberProxy<SqlLiteralExpr> GetPathSlot() {
            // The lambda returns the path field by reference, so the proxy reads and writes this
            // builder's own member.
            return CreateMemberProxy<Builder, SqlLiteralExpr>(this, builder => ref builder.path);
        }

        /// <summary>
        /// Gets or sts the builder attribute <see cref="TSqlOpenRowsetBulkFunctionCall.Comma"/>
        /// </summary>
        public bool? Comma {
            get => comma;
            // Marks the builder as modified even when the flag is set to null.
            set {
                comma = value;
                SetModified();
            }
        }

        /// <summary>
        /// A builder for <see cref="BulkOptions"/>
        /// </summary>
        public SequenceBuilder<SqlNameExprValue, SqlComma> BulkOptionsBuilder => bulkOptionsBuilder ?? (bulkOptionsBuilder = CreateSequenceBuilder(bulkOptions));

        /// <summary>
        /// A <see cref="Sequence{TNode}"/> that hosts <see cref="SqlNameExprValue"/> separated by <see cref="SqlComma"/>
        /// </summary>
        public Sequence<SqlNameExprValue, SqlComma> BulkOptions {
            get => bulkOptions;
            // The sequence builder is dropped so that BuildImpl uses the newly assigned sequence
            // and not the output of a builder seeded from the old one.
            set {
                bulkOptions = value;
                SetModified();
                bulkOptionsBuilder = null;
            }
        }

        /// <summary>
        /// A builder for <see cref="Options"/>
        /// </summary>
        public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));

        /// <summary>
        /// A <see cref="Sequence{TNode}"/> that hosts <see cref="ISqlTableFactorOption"/>
        /// </summary>
        public Sequence<ISqlTableFactorOption> Options {
            get => options;
            // Drops any existing options builder for the same reason as BulkOptions.
            set {
                options = value;
                SetModified();
                optionsBuilder = null;
            }
        }

        /// <summary>
        /// With an origin, unedited members fall through Copy's null defaults. For example, an
        /// untouched comma flag of null keeps the origin's comma.
        /// </summary>
        protected override TSqlOpenRowsetBulkFunctionCall BuildImpl() {
            if (Origin != null) {
                return Origin.Copy(
                    path: path.GetValue(),
                    comma: comma,
                    bulkOptions: bulkOptionsBuilder?.Build() ?? bulkOptions,
                    options: optionsBuilder?.Build() ?? options,
                    trackerTokenSource: CopyTrackerToken
                );
            }

            // Without an origin, the emitter supplies the keywords and parentheses, and any
            // comments attached to the builder are passed along. A null required member makes the
            // emitter throw ArgumentNullException, which is turned into the builder's
            // missing-member exception.
            try {
                return TSqlEmit.Instance.OpenRowsetBulkFunctionCall(
                    path: path.GetValue(),
                    comma: comma,
                    bulkOptions: bulkOptionsBuilder?.Build() ?? bulkOptions,
                    options: optionsBuilder?.Build() ?? options,
                    comments: Comments
                );
            } catch (ArgumentNullException ex) {
                throw GetMissingMemberException(ex);
            }
        }
    }
    #endregion Builder

    #region Serializer

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate, under the key defined by uniqueKey.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlOpenRowsetBulkFunctionCall> {
        public override long Key => TSqlOpenRowsetBulkFunctionCall.uniqueKey;

        /// <summary>
        /// The write order must match the read order in CreateObject exactly. Optional and sequence
        /// children serialize themselves.
        /// </summary>
        protected override void WriteChildren(TSqlOpenRowsetBulkFunctionCall node, SerializerContext ctx) {
            ctx.Write(node.Openrowset);
            ctx.Write(node.Lpar);
            ctx.Write(node.Bulk);
            ctx.Write(node.Path);
            node.Comma.Serialize(ctx);
            node.BulkOptions.Serialize(ctx);
            ctx.Write(node.Rpar);
            node.Options.Serialize(ctx);
        }

        /// <summary>
        /// The reads are evaluated left to right, in the same order as WriteChildren. The storing
        /// constructor is used, so deserialized nodes skip MemberValidation.
        /// </summary>
        protected override TSqlOpenRowsetBulkFunctionCall CreateObject(SerializerContext ctx) {
            return new TSqlOpenRowsetBulkFunctionCall((TSqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (TSqlKeyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Sequence<SqlNameExprValue, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
        }
    }

    #endregion Serializer

}
}
