/*
 * Defines two immutable syntax-tree nodes for Oracle PL/SQL fragments. One holds a row-table
 * keyword followed by a polymorphic keyword. The other holds an order/cluster keyword, an
 * expression, BY, and a parenthesized comma-separated column list. Each node checks its children
 * for null inside constructor chaining, exposes them through numbered slots, copies and rebuilds
 * itself through OraEmit.Instance, and has a serializer that writes and reads children in slot
 * order. A nested Builder keeps editable child values; its BuildImpl copies from the origin node
 * when there is one and otherwise asks OraEmit to create a fresh node.
 */
namespace Miberia.Ora.Sql.Ast {
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using AbsExpression = Miberia.AnsiSql.AST.SqlExpr;
/// <summary>
/// Syntax node with exactly two children, Keyword and Polymorphic, both fixed once constructed.
/// </summary>
public class OraPlRowTablePolymorphic : OraCompound {
    public const string NodeName = "PlRowTablePolymorphic";
    public readonly OraRowTableKeyword Keyword;
    public readonly OraKeyword Polymorphic;

    /// <summary>
    /// MemberValidation runs inside the this(...) initializer, so null children are rejected before
    /// any field is set; it only ever returns true, so the ternary always forwards keyword
    /// unchanged. The trailing 0 selects the protected overload that assigns without checking.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlRowTablePolymorphic(OraRowTableKeyword keyword, OraKeyword polymorphic) : this(MemberValidation(keyword, polymorphic) ? keyword : null, polymorphic, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(OraRowTableKeyword keyword, OraKeyword polymorphic) {
        // The first null child in declaration order decides the reported name: with both children
        // null, the exception names "Keyword".
        var memberError = keyword == null ? "Keyword" :
                          polymorphic == null ? "Polymorphic" :
                          null;
        if (memberError != null) throw new ArgumentNullException(memberError, "OraPlRowTablePolymorphic must not contain null members.");
        return true;
    }

    /// <summary>
    /// Assigns children without validation; the serializer's CreateObject reaches this overload
    /// through its int filler argument.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlRowTablePolymorphic(OraRowTableKeyword keyword, OraKeyword polymorphic, int __filler) : base(0) {
        this.Keyword = keyword;
        this.Polymorphic = polymorphic;
    }

    /// <summary>
    /// Same null check as the unlocated constructor, but the chained overload also passes the
    /// source location to the base node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlRowTablePolymorphic(OraRowTableKeyword keyword, OraKeyword polymorphic, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword, polymorphic) ? keyword : null, polymorphic)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraPlRowTablePolymorphic(ref LocationInfo locationInfo, OraRowTableKeyword keyword, OraKeyword polymorphic) : base(ref locationInfo) {
        this.Keyword = keyword;
        this.Polymorphic = polymorphic;
    }

    /// <summary>
    /// Error-node form: Keyword and Polymorphic stay null, so code reading an error node must not
    /// assume children are present.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlRowTablePolymorphic(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    /// <summary>
    /// Error node built from raw text atoms; used by NodeFactory when a parse yields text instead
    /// of a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPlRowTablePolymorphic(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Error node at a location; passes isError as true to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPlRowTablePolymorphic(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected OraPlRowTablePolymorphic(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.PlRowTablePolymorphic; } }

    /// <summary>
    /// Slot indices must agree with SlotCount and with the serializer's write order: 0 is Keyword,
    /// 1 is Polymorphic, and index 2 or higher throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch (index) {
            case 0: return slot.Fill(this.Keyword);
            case 1: return slot.Fill(this.Polymorphic);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    /// <summary>
    /// Cached factory, created on first read of Factory and reused afterwards.
    /// </summary>
    private static Factory<OraPlRowTablePolymorphic, Builder> factory;
    [ExcludeFromCodeCoverage]
    public static Factory<OraPlRowTablePolymorphic, Builder> Factory {
        get {
            return factory ?? (factory = new NodeFactory());
        }
    }

    /// <summary>
    /// Only Keyword can be replaced; a null argument keeps the current keyword, and Polymorphic is
    /// always carried over. TrackCopy then links the new node to this one, using the optional token
    /// source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlRowTablePolymorphic Copy(OraRowTableKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        var node = OraEmit.Instance.CreatePlRowTablePolymorphic(keyword == null ? this.Keyword : keyword, this.Polymorphic);
        base.TrackCopy(node, trackerTokenSource);
        return node;
    }

    /// <summary>
    /// Passes every child through the replacer context and emits a new node from the results, so
    /// any child can be swapped here, unlike Copy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        return OraEmit.Instance.CreatePlRowTablePolymorphic(ctx.Apply(this.Keyword), ctx.Apply(this.Polymorphic));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPlRowTablePolymorphic, Builder> {
        protected override OraPlRowTablePolymorphic CreateErrorNode(ref LocationInfo location) {
            return new OraPlRowTablePolymorphic(ref location);
        }

        protected override OraPlRowTablePolymorphic CreateErrorNode(Sequence<PlainAtom> text) {
            return new OraPlRowTablePolymorphic(text);
        }

        public override Builder CreateBuilder(OraPlRowTablePolymorphic node) {
            return new Builder(node);
        }
    }
    /// <summary>
    /// Identifies this node type in serialized data; Serializer.Key returns it, so it must stay
    /// distinct from the keys of other node types.
    /// </summary>
    const long uniqueKey = 639276723780556128L;
    #region Serializer
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraPlRowTablePolymorphic> {
        public override long Key { get { return OraPlRowTablePolymorphic.uniqueKey; } }
        /// <summary>
        /// The write order here must match the read order in CreateObject: Keyword, then
        /// Polymorphic.
        /// </summary>
        protected override void WriteChildren(OraPlRowTablePolymorphic node, SerializerContext ctx) {
            ctx.Write(node.Keyword);
            ctx.Write(node.Polymorphic);
        }

        protected override OraPlRowTablePolymorphic CreateObject(SerializerContext ctx) {
            // Uses the filler constructor, so deserialized children are cast but not null-checked.
            return new OraPlRowTablePolymorphic((OraRowTableKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
        }
    }

    #endregion Serializer
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraPlRowTablePolymorphic> {
        
        /// <summary>
        /// The builder tracks only the keyword; Polymorphic cannot be edited and comes from the
        /// origin when copying.
        /// </summary>
        OraRowTableKeyword keyword;

        #region Constructors
        public Builder(OraPlRowTablePolymorphic origin = null) : base(origin) {
            if (origin != null) {
                this.keyword = origin.Keyword;
            }
        }
        #endregion Constructors

        public override int TypeId {
            get {
                return OraConstants.PlRowTablePolymorphic;
            }
        }
        public OraRowTableKeyword Keyword {
            get {
                return this.keyword;
            }
            set {
                // Null is accepted when an origin exists because Copy treats a null keyword as
                // keep the origin's keyword; without an origin a null could only fail later at
                // build time.
                if (this.Origin == null && value == null) throw new ArgumentNullException("value", "Keyword value can't be null.");
                this.keyword = value;
                SetModified();
            }
        }

        /// <summary>
        /// With an origin, builds by copying and passing the copy tracker token; without one, emits
        /// from the keyword and the builder's Comments.
        /// </summary>
        protected override OraPlRowTablePolymorphic BuildImpl() {
            if (this.Origin != null) {
                return this.Origin.Copy(
                    keyword,
                    this.CopyTrackerToken
                );
            } else {
                try {
                    return OraEmit.Instance.PlRowTablePolymorphic(
                        keyword,
                        this.Comments
                    );
                } catch (ArgumentNullException e) {
                    // Converts the ArgumentNullException from node creation into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
/// <summary>
/// Syntax node with six children: Keyword, Expr, By, Lpar, a comma-separated Column sequence, and
/// Rpar.
/// </summary>
public class OraPlStreamingClause : OraCompound {
    public const string NodeName = "PlStreamingClause";
    public readonly OraOrderClusterKeyword Keyword;
    public readonly AbsExpression Expr;
    public readonly SqlKeyword By;
    public readonly SqlPunctuator Lpar;
    public readonly Sequence<AbsExpression, SqlComma> Column;
    public readonly SqlPunctuator Rpar;

    /// <summary>
    /// The null check runs in the initializer before fields are set; the 0 argument routes to the
    /// unchecked assigning overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlStreamingClause(OraOrderClusterKeyword keyword, AbsExpression expr, SqlKeyword by, SqlPunctuator lpar, Sequence<AbsExpression, SqlComma> column, SqlPunctuator rpar) : this(MemberValidation(keyword, expr, by, lpar, column, rpar) ? keyword : null, expr, by, lpar, column, rpar, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(OraOrderClusterKeyword keyword, AbsExpression expr, SqlKeyword by, SqlPunctuator lpar, Sequence<AbsExpression, SqlComma> column, SqlPunctuator rpar) {
        // The checks run in slot order and the first null wins: with Expr and Rpar both null, the
        // exception names "Expr".
        var memberError = keyword == null ? "Keyword" :
                          expr == null ? "Expr" :
                          by == null ? "By" :
                          lpar == null ? "Lpar" :
                          column == null ? "Column" :
                          rpar == null ? "Rpar" :
                          null;
        if (memberError != null) throw new ArgumentNullException(memberError, "OraPlStreamingClause must not contain null members.");
        return true;
    }

    /// <summary>
    /// Assigns all six children unchecked; reached by the serializer's CreateObject.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlStreamingClause(OraOrderClusterKeyword keyword, AbsExpression expr, SqlKeyword by, SqlPunctuator lpar, Sequence<AbsExpression, SqlComma> column, SqlPunctuator rpar, int __filler) : base(0) {
        this.Keyword = keyword;
        this.Expr = expr;
        this.By = by;
        this.Lpar = lpar;
        this.Column = column;
        this.Rpar = rpar;
    }

    /// <summary>
    /// Validating constructor that also records the source location through the chained overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlStreamingClause(OraOrderClusterKeyword keyword, AbsExpression expr, SqlKeyword by, SqlPunctuator lpar, Sequence<AbsExpression, SqlComma> column, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword, expr, by, lpar, column, rpar) ? keyword : null, expr, by, lpar, column, rpar)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraPlStreamingClause(ref LocationInfo locationInfo, OraOrderClusterKeyword keyword, AbsExpression expr, SqlKeyword by, SqlPunctuator lpar, Sequence<AbsExpression, SqlComma> column, SqlPunctuator rpar) : base(ref locationInfo) {
        this.Keyword = keyword;
        this.Expr = expr;
        this.By = by;
        this.Lpar = lpar;
        this.Column = column;
        this.Rpar = rpar;
    }

    /// <summary>
    /// Error-node form that leaves all six children null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlStreamingClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraPlStreamingClause(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal OraPlStreamingClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected OraPlStreamingClause(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.PlStreamingClause; } }

    /// <summary>
    /// Index 4 lets the Column sequence fill the slot itself instead of calling slot.Fill; indices
    /// 0 to 5 follow field order, and any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch (index) {
            case 0: return slot.Fill(this.Keyword);
            case 1: return slot.Fill(this.Expr);
            case 2: return slot.Fill(this.By);
            case 3: return slot.Fill(this.Lpar);
            case 4: return this.Column.Fill(ref slot);
            case 5: return slot.Fill(this.Rpar);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 6; } }

    /// <summary>
    /// Cached factory, created on first read and reused afterwards.
    /// </summary>
    private static Factory<OraPlStreamingClause, Builder> factory;
    [ExcludeFromCodeCoverage]
    public static Factory<OraPlStreamingClause, Builder> Factory {
        get {
            return factory ?? (factory = new NodeFactory());
        }
    }

    /// <summary>
    /// Keyword, Expr and Column can be replaced, and each null argument keeps the current child.
    /// By, Lpar and Rpar are always taken from this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlStreamingClause Copy(OraOrderClusterKeyword keyword = null, Miberia.AnsiSql.AST.SqlExpr expr = null, Sequence<AbsExpression, SqlComma> column = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        var node = OraEmit.Instance.CreatePlStreamingClause(keyword == null ? this.Keyword : keyword, expr ?? this.Expr, this.By, this.Lpar, column ?? this.Column, this.Rpar);
        base.TrackCopy(node, trackerTokenSource);
        return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        // Every child, including the Column sequence, goes through the replacer context before a
        // new node is emitted.
        return OraEmit.Instance.CreatePlStreamingClause(ctx.Apply(this.Keyword), ctx.Apply(this.Expr), ctx.Apply(this.By), ctx.Apply(this.Lpar), ctx.Apply(this.Column), ctx.Apply(this.Rpar));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPlStreamingClause, Builder> {
        protected override OraPlStreamingClause CreateErrorNode(ref LocationInfo location) {
            return new OraPlStreamingClause(ref location);
        }

        protected override OraPlStreamingClause CreateErrorNode(Sequence<PlainAtom> text) {
            return new OraPlStreamingClause(text);
        }

        public override Builder CreateBuilder(OraPlStreamingClause node) {
            return new Builder(node);
        }
    }
    /// <summary>
    /// Key that identifies this node type in serialized data; it must stay distinct from the keys
    /// of other node types.
    /// </summary>
    const long uniqueKey = 639276723780558948L;
    #region Serializer
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraPlStreamingClause> {
        public override long Key { get { return OraPlStreamingClause.uniqueKey; } }
        /// <summary>
        /// Column serializes itself at position five, and CreateObject reads it back with
        /// Sequence.Read at the same position; reordering either side breaks round-tripping.
        /// </summary>
        protected override void WriteChildren(OraPlStreamingClause node, SerializerContext ctx) {
            ctx.Write(node.Keyword);
            ctx.Write(node.Expr);
            ctx.Write(node.By);
            ctx.Write(node.Lpar);
            node.Column.Serialize(ctx);
            ctx.Write(node.Rpar);
        }

        protected override OraPlStreamingClause CreateObject(SerializerContext ctx) {
            // Reads children in written order and uses the unchecked filler constructor.
            return new OraPlStreamingClause((OraOrderClusterKeyword)ctx.Read(), (AbsExpression)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<AbsExpression, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
        }
    }

    #endregion Serializer
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraPlStreamingClause> {
        /// <summary>
        /// The builder edits only Keyword, Expr and Column; By, Lpar and Rpar come from the origin
        /// when copying.
        /// </summary>
        OraOrderClusterKeyword keyword;
        /// <summary>
        /// Member wrapper that can hold either a finished expression or a child builder set through
        /// SetExprBuilder.
        /// </summary>
        Member<AbsExpression> expr;
        Sequence<AbsExpression, SqlComma> column;
        /// <summary>
        /// Lazily created editor over column; once it exists, BuildImpl prefers its output to the
        /// stored sequence.
        /// </summary>
        SequenceBuilder<AbsExpression, SqlComma> columnBuilder;

        #region Constructors
        public Builder(OraPlStreamingClause origin = null) : base(origin) {
            if (origin != null) {
                this.keyword = origin.Keyword;
                // Seeds the member's value directly; with no origin, the expression starts unset
                // until assigned.
                this.expr.Value = origin.Expr;
                this.column = origin.Column;
            }
        }
        #endregion Constructors

        public override int TypeId {
            get {
                return OraConstants.PlStreamingClause;
            }
        }
        public OraOrderClusterKeyword Keyword {
            get {
                return this.keyword;
            }
            set {
                if (this.Origin == null && value == null) throw new ArgumentNullException("value", "Keyword value can't be null.");
                this.keyword = value;
                SetModified();
            }
        }
        public AbsExpression Expr {
            get {
                return this.expr.Value;
            }
            set {
                // The throw expression rejects null before SetValue runs, so Expr must be assigned
                // a real expression even when an origin exists.
                this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
            }
        }

        public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AbsExpression where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            // Returns a typed child builder for the expression through the base GetBuilder over
            // the expr member, passed by reference.
            return GetBuilder(factory, ref expr);
        }

        public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AbsExpression {
            this.expr.SetBuilder(builder, this);
        }

        public MemberProxy<AbsExpression> GetExprSlot() {
            // The proxy reaches the expr field by reference through the builder, so edits made
            // through it change this builder's member.
            return CreateMemberProxy(this, (builder) => ref builder.expr);
        }

        public SequenceBuilder<AbsExpression, SqlComma> ColumnBuilder {
            get {
                // Created from whatever column holds at first access.
                if (columnBuilder == null) columnBuilder = CreateSequenceBuilder(this.column);
                return columnBuilder;
            }
        }
        public Sequence<AbsExpression, SqlComma> Column {
            get {
                return this.column;
            }
            // Replacing Column discards any existing ColumnBuilder, so edits made through a
            // previously obtained builder no longer reach the result.
            set {
                this.column = value;
                SetModified();
                this.columnBuilder = null;
            }
        }

        /// <summary>
        /// Both paths take the column from the sequence builder's Build when one exists and
        /// otherwise use the stored sequence; expr.GetValue resolves the member's current
        /// expression.
        /// </summary>
        protected override OraPlStreamingClause BuildImpl() {
            if (this.Origin != null) {
                return this.Origin.Copy(
                    keyword,
                    this.expr.GetValue(),
                    this.columnBuilder?.Build() ?? this.column,
                    this.CopyTrackerToken
                );
            } else {
                try {
                    // The no-origin path passes the keyword, expression, column and Comments to
                    // OraEmit.
                    return OraEmit.Instance.PlStreamingClause(
                        keyword,
                        this.expr.GetValue(),
                        this.columnBuilder?.Build() ?? this.column,
                        this.Comments
                    );
                } catch (ArgumentNullException e) {
                    // A missing child during creation becomes the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
}
