/*
 * Defines the immutable node that wraps one column name. Internal constructors check that the name
 * is non-null before handing off to protected constructors that store it. Other constructors
 * create error nodes from a location or from raw text. Copy routes through the virtual
 * CopyColumnNameElement, which derived classes may override. Replace, the serializer and the
 * single slot all handle the same one member, and a lazily created NodeFactory supplies error
 * nodes and builders.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.AnsiSql.AST {
public partial class SqlColumnNameElement: SqlCompound {
    #region Keywords
    public const string NodeName = "ColumnNameElement";
    #endregion

    #region Copy Method
    [ExcludeFromCodeCoverage]
    public SqlColumnNameElement Copy(SqlName? columnName = null, ICopyTrackerTokenSource? trackerTokenSource = null) {
        return CopyColumnNameElement(columnName, trackerTokenSource);
    }
    /// <summary>
    /// A null argument keeps the current name and any other name replaces it. The result is created
    /// through SqlEmit and registered with the tracker token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected virtual SqlColumnNameElement CopyColumnNameElement(SqlName? columnName, ICopyTrackerTokenSource? trackerTokenSource) {
        var __result = SqlEmit.Instance.CreateColumnNameElement(columnName is null ? this.ColumnName : columnName);
        this.TrackCopy(__result, trackerTokenSource);
        return __result;
    }
    #endregion
    #region Members
    public readonly SqlName ColumnName;
    #endregion
    #region Constructors
    /// <summary>
    /// Validation runs in the chained argument so a null name throws before anything is stored; the
    /// 0 only selects the storing overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlColumnNameElement(SqlName columnName): this(MemberValidation(columnName)? columnName : null, 0) {
    }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlName columnName) {
        // ColumnName is the only member, so it is the only name the exception can report.
        var name = columnName is null ? "ColumnName" : null;
        if (name != null) {
            throw new ArgumentNullException(name, "SqlColumnNameElement must not contain null members.");
        }
        return true;
    }
    [ExcludeFromCodeCoverage]
    protected SqlColumnNameElement(SqlName columnName, int __filler): base(0) {
        this.ColumnName = columnName;
    }
    [ExcludeFromCodeCoverage]
    internal SqlColumnNameElement(SqlName columnName, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(columnName)? columnName : null) {
    }
    /// <summary>
    /// Stores the name with a location and isError false. The located internal constructor
    /// validates the name before reaching here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlColumnNameElement(ref LocationInfo locationInfo, SqlName columnName): base(ref locationInfo, false) {
        this.ColumnName = columnName;
    }
    [ExcludeFromCodeCoverage]
    protected SqlColumnNameElement(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
    }
    [ExcludeFromCodeCoverage]
    protected internal SqlColumnNameElement(Sequence<PlainAtom> text): base(text) {
    }
    [ExcludeFromCodeCoverage]
    protected internal SqlColumnNameElement(ref LocationInfo locationInfo): base(ref locationInfo, true) {
    }
    [ExcludeFromCodeCoverage]
    protected SqlColumnNameElement(PlainAtom node): base(node) {
    }
    #endregion
    #region Methods
    [ExcludeFromCodeCoverage]
    protected override int AstType {
        get {
            return SqlConstants.ColumnNameElement;
        }
    }
    /// <summary>
    /// Index 0 is the only valid slot, matching SlotCount of 1, and any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        return index switch {
            0 => slot.Fill(this.ColumnName),
            _ => throw new ArgumentException("Index out of bounds"),
        };
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
        get {
            return 1;
        }
    }
    #endregion
    #region Node Factory
    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<SqlColumnNameElement, global::Miberia.AnsiSql.AST.SqlColumnNameElement.Builder> {
        protected override SqlColumnNameElement CreateErrorNode(ref LocationInfo location) {
            return new SqlColumnNameElement(ref location);
        }
        protected override SqlColumnNameElement CreateErrorNode(Sequence<PlainAtom> text) {
            return new SqlColumnNameElement(text);
        }
        public override Builder CreateBuilder(SqlColumnNameElement node) {
            return new Builder(node);
        }
    }
    #endregion
    #region Static Factory
    /// <summary>
    /// Created on the first read of Factory and then reused.
    /// </summary>
    private static global::Miberia.AnsiSql.AST.SqlColumnNameElement.NodeFactory? factory;
    [ExcludeFromCodeCoverage]
    public static Factory<SqlColumnNameElement, global::Miberia.AnsiSql.AST.SqlColumnNameElement.Builder> Factory {
        get {
            return factory ?? (factory = new global::Miberia.AnsiSql.AST.SqlColumnNameElement.NodeFactory());
        }
    }
    #endregion
    #region Replace Method
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        return SqlEmit.Instance.CreateColumnNameElement(ctx.Apply<SqlName>(this.ColumnName));
    }
    #endregion
    #region Serialization Code
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<SqlColumnNameElement> {
        public override long Key {
            get { return uniqueKey; }
        }
        protected override void WriteChildren(SqlColumnNameElement node, SerializerContext ctx) {
            ctx.Write(node.ColumnName);
        }
        /// <summary>
        /// Reads the single child written by WriteChildren and uses the unvalidated constructor, so
        /// no null check is made on read.
        /// </summary>
        protected override SqlColumnNameElement CreateObject(SerializerContext ctx) {
            return new SqlColumnNameElement((SqlName)ctx.Read(), 0);
        }
    }
    private const long uniqueKey = 639276723486497312L;
    #endregion
}
}
