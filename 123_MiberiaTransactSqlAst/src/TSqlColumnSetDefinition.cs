/*
 * Builds and holds an immutable T-SQL syntax-tree node for a column set definition, with five
 * required children: a name followed by four keyword tokens. Internal constructors check that no
 * child is null and then hand off to protected constructors that only assign fields. Other
 * protected constructors build error nodes from a location or from raw text. Children are exposed
 * by slot index 0–4 in field order, and Serializer writes and reads them in that same order, so
 * these three orders must stay aligned. Changes go through the nested Builder, which tracks only
 * the name and takes the keywords from its origin through Copy, or leaves them to
 * TSqlEmit.ColumnSetDefinition when there is no origin.
 */
using static Miberia.Transact.Sql.Ast.TSqlLanguageServices;
using static Miberia.Transact.Sql.Ast.TSqlEmit;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast {
/// <summary>
/// A TSQL Column Set Definition 
/// </summary>
public class TSqlColumnSetDefinition : SqlTableElement, ITSqlAst {

    /// <summary>
    /// Children in slot order 0–4. Constructors that run MemberValidation guarantee that none is
    /// null, but the error-node constructors leave all five unset (null).
    /// </summary>
    public readonly SqlName ColumnSetName;
    public readonly SqlKeyword Xml;
    public readonly TSqlKeyword Column_Set;
    public readonly SqlKeyword For;
    public readonly TSqlKeyword All_Sparse_Columns;

    public const string NodeName = "ColumnSetDefinition";
    /// <summary>
    /// The static constructor fills this from TSqlLanguageServices.InitToken, which makes that
    /// class initialize before this type is used. Each instance constructor reads it through a
    /// discard.
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken;
    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized output.
    /// </summary>
    private const long uniqueKey = 639276723842201072L;

    static TSqlColumnSetDefinition() {
        InitToken = TSqlLanguageServices.InitToken;
    }

    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional only lets the check run
    /// inside the constructor initializer. The trailing 0 does nothing except select the
    /// unvalidated overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlColumnSetDefinition(SqlName columnSetName, SqlKeyword xml, TSqlKeyword column_Set, SqlKeyword @for, TSqlKeyword all_Sparse_Columns)
            : this(MemberValidation(columnSetName, xml, column_Set, @for, all_Sparse_Columns) ? columnSetName : null, xml, column_Set, @for, all_Sparse_Columns, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlName columnSetName, SqlKeyword xml, TSqlKeyword column_Set, SqlKeyword @for, TSqlKeyword all_Sparse_Columns) {
        // Reports the first null in field order. For example, if both xml and @for are null, the
        // exception names "Xml".
        string e = columnSetName is null ? "ColumnSetName"
            : xml is null ? "Xml"
            : column_Set is null ? "Column_Set"
            : @for is null ? "For"
            : all_Sparse_Columns is null ? "All_Sparse_Columns"
            : null;
        if (e != null) {
            throw new System.ArgumentNullException(e, "TSqlColumnSetDefinition must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Assigns the fields with no checks. Serializer.CreateObject also reaches this constructor, so
    /// deserialized values are never null-checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlColumnSetDefinition(SqlName columnSetName, SqlKeyword xml, TSqlKeyword column_Set, SqlKeyword @for, TSqlKeyword all_Sparse_Columns, int __filler)
            : base(0) {
        _ = InitToken;
        ColumnSetName = columnSetName;
        Xml = xml;
        Column_Set = column_Set;
        For = @for;
        All_Sparse_Columns = all_Sparse_Columns;
    }

    [ExcludeFromCodeCoverage]
    internal TSqlColumnSetDefinition(SqlName columnSetName, SqlKeyword xml, TSqlKeyword column_Set, SqlKeyword @for, TSqlKeyword all_Sparse_Columns, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(columnSetName, xml, column_Set, @for, all_Sparse_Columns) ? columnSetName : null, xml, column_Set, @for, all_Sparse_Columns) {
    }

    /// <summary>
    /// Does the same assignment as the unlocated overload, but records the source location and
    /// passes isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlColumnSetDefinition(ref LocationInfo locationInfo, SqlName columnSetName, SqlKeyword xml, TSqlKeyword column_Set, SqlKeyword @for, TSqlKeyword all_Sparse_Columns)
            : base(ref locationInfo, false) {
        _ = InitToken;
        ColumnSetName = columnSetName;
        Xml = xml;
        Column_Set = column_Set;
        For = @for;
        All_Sparse_Columns = all_Sparse_Columns;
    }

    /// <summary>
    /// Error-node constructors from here on set no children, so code that reads the fields of such
    /// a node must expect null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlColumnSetDefinition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlColumnSetDefinition(Sequence<PlainAtom> text)
            : base(text) {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlColumnSetDefinition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlColumnSetDefinition(PlainAtom node)
            : base(node) {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TSqlConstants.ColumnSetDefinition; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        // Each case must match field order, WriteChildren and CreateObject. An index outside 0–4
        // throws, and SlotCount must equal the number of cases.
        switch (index) {
        case 0: return slot.Fill(ColumnSetName);
        case 1: return slot.Fill(Xml);
        case 2: return slot.Fill(Column_Set);
        case 3: return slot.Fill(For);
        case 4: return slot.Fill(All_Sparse_Columns);
        default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 5; } }

    /// <summary>
    /// A node factory for TSqlColumnSetDefinition.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlColumnSetDefinition, Builder> Factory {
        get {
            return factory ?? (factory = new NodeFactory());
        }
    }

    /// <summary>
    /// Creates a copy of this TSqlColumnSetDefinition instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlColumnSetDefinition Copy(
            SqlName columnSetName = null, // defaults to this.ColumnSetName
            ICopyTrackerTokenSource trackerTokenSource = null) {
        // Only the name can be replaced, and the four keyword nodes are reused from this instance.
        // TrackCopy then links the copy to this node using the optional token source.
        var copy = TSqlEmit.Instance.CreateColumnSetDefinition( 
            columnSetName ?? ColumnSetName,
            Xml,
            Column_Set,
            For,
            All_Sparse_Columns
            );
        TrackCopy(copy, trackerTokenSource); 
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        // Always builds a new node from ctx.Apply on each child in slot order.
        return TSqlEmit.Instance.CreateColumnSetDefinition( 
            ctx.Apply(ColumnSetName),
            ctx.Apply(Xml),
            ctx.Apply(Column_Set),
            ctx.Apply(For),
            ctx.Apply(All_Sparse_Columns)
            ); 
    }


    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

    /// <summary>
    /// Gives error nodes for a location or raw text, and builders seeded from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlColumnSetDefinition, Builder> {
        protected override TSqlColumnSetDefinition CreateErrorNode(ref LocationInfo location)  { return new TSqlColumnSetDefinition(ref location); }
        protected override TSqlColumnSetDefinition CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlColumnSetDefinition(text); }
        public override Builder CreateBuilder(TSqlColumnSetDefinition node)  { return new Builder(node); }
    }

    /// <summary>
    /// A serializer for TSqlColumnSetDefinition objects.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlColumnSetDefinition> {
        public override long Key {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(TSqlColumnSetDefinition node, SerializerContext ctx) {
            ctx.Write(node.ColumnSetName);
            ctx.Write(node.Xml);
            ctx.Write(node.Column_Set);
            ctx.Write(node.For);
            ctx.Write(node.All_Sparse_Columns);
        }
        protected override TSqlColumnSetDefinition CreateObject(SerializerContext ctx) {
            // Reads children in the exact order WriteChildren wrote them, and uses the filler
            // constructor so that no validation runs.
            return new TSqlColumnSetDefinition(
                (SqlName)ctx.Read(), 
                (SqlKeyword)ctx.Read(), 
                (TSqlKeyword)ctx.Read(), 
                (SqlKeyword)ctx.Read(), 
                (TSqlKeyword)ctx.Read(),
                0);
        }
    }

    /// <summary>
    /// The builder class for TSqlColumnSetDefinition.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlColumnSetDefinition> {
        /// <summary>
        /// Shared by all builders and created on the first GetColumnSetNameSlot call. Its lambda
        /// returns a ref to each instance's columnSetName member.
        /// </summary>
        private static MemberAccessor<SqlName, Builder> columnSetNameAccessor;

        private BaseBuilder.Member<SqlName> columnSetName;

        public Builder(TSqlColumnSetDefinition origin = null) 
                : base(origin) {
            if (origin != null) {
                columnSetName.Value = origin.ColumnSetName;
            }
        }

        public override int TypeId { get { return TSqlConstants.ColumnSetDefinition; } }

        public SqlName ColumnSetName { 
            get {
                return columnSetName.Value;
            } 
            set {  
                // Null is rejected here, so on a builder with no origin the name can only be
                // missing if it was never set.
                columnSetName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ColumnSetName value can't be null."), this);
            }
        }

        public TBuilder GetColumnSetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> {
            return this.GetBuilder(factory, ref columnSetName);
        }
        public void SetColumnSetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
            columnSetName.SetBuilder(builder, this);
        }
        public Zenletia.Common.AST.MemberProxy<SqlName> GetColumnSetNameSlot() => CreateMemberProxy<Builder, SqlName>(this, columnSetNameAccessor ?? (columnSetNameAccessor = new MemberAccessor<SqlName, Builder>(builder => ref builder.columnSetName)));

        /// <summary>
        /// With an origin, this copies it with only the name replaced and passes CopyTrackerToken.
        /// Without one, the node is built from the name and Comments alone, and
        /// GetMissingMemberException converts the ArgumentNullException raised for a missing name.
        /// </summary>
        protected override TSqlColumnSetDefinition BuildImpl() {
            if (Origin != null)
                return Origin.Copy(
                    columnSetName: columnSetName.GetValue(),
                    trackerTokenSource: CopyTrackerToken);
            try {
                return TSqlEmit.Instance.ColumnSetDefinition(
                    columnSetName.GetValue(),
                    comments: Comments);
            } catch (System.ArgumentNullException e) {
                throw GetMissingMemberException(e);
            }
        }
    }
}
}
