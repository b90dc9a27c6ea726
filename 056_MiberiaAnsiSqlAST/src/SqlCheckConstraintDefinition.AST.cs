/*
 * Defines the immutable syntax node for a CHECK table constraint, made of the CHECK keyword, a
 * left and a right parenthesis, and an optional search condition. Internal constructors check that
 * the keyword and both punctuators are non-null before handing off to protected constructors that
 * store the fields. Other constructors build error nodes from a location or from raw text. The
 * four members appear in the same order in GetSlot, in the serializer's writes and reads, and in
 * Replace. Copy and Replace both create new nodes through SqlEmit, and a lazily created
 * NodeFactory supplies error nodes and builders.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.AnsiSql.AST {
public partial class SqlCheckConstraintDefinition: SqlTableConstraint {
    #region Keywords
    public const string NodeName = "CheckConstraintDefinition";
    #endregion
    #region Operation Members
    /// <summary>
    /// A CHECK constraint names no columns, so the second item is always an empty sequence.
    /// </summary>
    public override (SqlConstraintType, IEnumerable<String>) GetConstraintInfo() {
        return (SqlConstraintType.Check, Enumerable.Empty<string>());
    }
    #endregion
    #region Formatting
    /// <summary>
    /// Returns null when the constraint has no search condition.
    /// </summary>
    public string? RenderPredicate() {
        if (SearchCondition.HasValue) {
            return SearchCondition.Value.RenderInline();
        }
        return null;
    }
    /// <summary>
    /// Exposes the condition's boolean value expression, or null when no search condition is
    /// present.
    /// </summary>
    public SqlExpr? GetCondition() {
        if (SearchCondition.HasValue) {
            return SearchCondition.Value.BooleanValueExpression;
        }
        return null;
    }
    #endregion
    #region Members
    public readonly SqlKeyword Check;
    public readonly SqlPunctuator Lpar;
    public readonly Option<SqlSearchCondition> SearchCondition;
    public readonly SqlPunctuator Rpar;
    #endregion
    #region Constructors
    /// <summary>
    /// MemberValidation runs inside the constructor-chain argument, so null members are rejected
    /// before the protected constructor stores anything. It throws rather than returning false, so
    /// the conditional's null branch is never taken. The trailing 0 only selects the storing
    /// overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlCheckConstraintDefinition(SqlKeyword check, SqlPunctuator lpar, Option<SqlSearchCondition> searchCondition, SqlPunctuator rpar): this(MemberValidation(check, lpar, rpar) ? check : null, lpar, searchCondition, rpar,0) {
    }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword check, SqlPunctuator lpar, SqlPunctuator rpar) {
        // Members are checked in the order Check, Lpar, Rpar, and only the first null one is
        // named. The search condition is not checked because it is an Option and may be absent.
        var name = check is null ? "Check" : lpar is null ? "Lpar" : rpar is null ? "Rpar" : null;
        if (name != null) {
            throw new ArgumentNullException(name, "SqlCheckConstraintDefinition must not contain null members.");
        }
        return true;
    }
    /// <summary>
    /// Stores the members without validation; the serializer's CreateObject calls this overload
    /// directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlCheckConstraintDefinition(SqlKeyword check, SqlPunctuator lpar, Option<SqlSearchCondition> searchCondition, SqlPunctuator rpar, int __filler): base(0) {
        this.Check = check;
        this.Lpar = lpar;
        this.SearchCondition = searchCondition;
        this.Rpar = rpar;
    }
    /// <summary>
    /// This is the located counterpart of the validating constructor; it passes isError false so
    /// the node is not marked as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlCheckConstraintDefinition(SqlKeyword check, SqlPunctuator lpar, Option<SqlSearchCondition> searchCondition, SqlPunctuator rpar, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(check, lpar, rpar) ? check : null, lpar, searchCondition, rpar) {
    }
    [ExcludeFromCodeCoverage]
    protected SqlCheckConstraintDefinition(ref LocationInfo locationInfo, SqlKeyword check, SqlPunctuator lpar, Option<SqlSearchCondition> searchCondition, SqlPunctuator rpar): base(ref locationInfo, false) {
        this.Check = check;
        this.Lpar = lpar;
        this.SearchCondition = searchCondition;
        this.Rpar = rpar;
    }
    [ExcludeFromCodeCoverage]
    protected SqlCheckConstraintDefinition(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
    }
    [ExcludeFromCodeCoverage]
    protected internal SqlCheckConstraintDefinition(Sequence<PlainAtom> text): base(text) {
    }
    /// <summary>
    /// Builds an error node from a location alone, with isError true and every member left
    /// unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlCheckConstraintDefinition(ref LocationInfo locationInfo): base(ref locationInfo, true) {
    }
    [ExcludeFromCodeCoverage]
    protected SqlCheckConstraintDefinition(PlainAtom node): base(node) {
    }
    #endregion
    #region Methods
    [ExcludeFromCodeCoverage]
    protected override int AstType {
        get {
            return SqlConstants.CheckConstraintDefinition;
        }
    }
    /// <summary>
    /// Slot indexes 0 to 3 follow the source order and must agree with SlotCount. Index 2 defers to
    /// the Option's own Fill because the condition may be absent, and any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        return index switch {
            0 => slot.Fill(this.Check),
            1 => slot.Fill(this.Lpar),
            2 => this.SearchCondition.Fill(ref slot),
            3 => slot.Fill(this.Rpar),
            _ => throw new ArgumentException("Index out of bounds"),
        };
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
        get {
            return 4;
        }
    }
    #endregion
    #region Node Factory
    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<SqlCheckConstraintDefinition, global::Miberia.AnsiSql.AST.SqlCheckConstraintDefinition.Builder> {
        protected override SqlCheckConstraintDefinition CreateErrorNode(ref LocationInfo location) {
            return new SqlCheckConstraintDefinition(ref location);
        }
        protected override SqlCheckConstraintDefinition CreateErrorNode(Sequence<PlainAtom> text) {
            return new SqlCheckConstraintDefinition(text);
        }
        public override Builder CreateBuilder(SqlCheckConstraintDefinition node) {
            return new Builder(node);
        }
    }
    #endregion
    #region Static Factory
    /// <summary>
    /// Holds the NodeFactory after the first read of Factory and is reused on every later read.
    /// </summary>
    private static global::Miberia.AnsiSql.AST.SqlCheckConstraintDefinition.NodeFactory? factory;
    [ExcludeFromCodeCoverage]
    public static Factory<SqlCheckConstraintDefinition, global::Miberia.AnsiSql.AST.SqlCheckConstraintDefinition.Builder> Factory {
        get {
            return factory ?? (factory = new global::Miberia.AnsiSql.AST.SqlCheckConstraintDefinition.NodeFactory());
        }
    }
    #endregion
    #region Copy Method
    [ExcludeFromCodeCoverage]
    public SqlCheckConstraintDefinition Copy(Option<SqlSearchCondition>? searchCondition = default, ICopyTrackerTokenSource? trackerTokenSource = null) {
        var __result = SqlEmit.Instance.CreateCheckConstraintDefinition(this.Check, this.Lpar, searchCondition.HasValue ? searchCondition.Value : this.SearchCondition, this.Rpar);
        this.TrackCopy(__result, trackerTokenSource);
        return __result;
    }
    #endregion
    #region Replace Method
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        return SqlEmit.Instance.CreateCheckConstraintDefinition(ctx.Apply<SqlKeyword>(this.Check), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlSearchCondition>(this.SearchCondition), ctx.Apply<SqlPunctuator>(this.Rpar));
    }
    #endregion
    #region Serialization Code
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<SqlCheckConstraintDefinition> {
        public override long Key {
            get { return uniqueKey; }
        }
        protected override void WriteChildren(SqlCheckConstraintDefinition node, SerializerContext ctx) {
            ctx.Write(node.Check);
            ctx.Write(node.Lpar);
            node.SearchCondition.Serialize(ctx);
            ctx.Write(node.Rpar);
        }
        /// <summary>
        /// Reads must follow WriteChildren's order: keyword, left parenthesis, the Option-encoded
        /// condition, then right parenthesis. The result goes through the unvalidated constructor.
        /// </summary>
        protected override SqlCheckConstraintDefinition CreateObject(SerializerContext ctx) {
            return new SqlCheckConstraintDefinition((SqlKeyword)ctx.Read(),(SqlPunctuator)ctx.Read(), Option<SqlSearchCondition>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
        }
    }
    private const long uniqueKey = 639276723486496428L;
    #endregion
}
}
