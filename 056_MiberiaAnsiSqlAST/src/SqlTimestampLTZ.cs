/*
 * Models a SQL TIMESTAMP_LTZ data type as an immutable tree node that holds a keyword and an
 * optional precision, under the shared timestamp base. Nodes come from validating constructors,
 * from an unvalidated constructor used by the serializer, or from error constructors used by the
 * nested factory. The nested Builder gathers a precision value or sub-builder, then either copies
 * an origin node through Copy or asks SqlEmit for a new one. GetSlot lists both children by index
 * for generic traversal, and the Serializer writes and reads them in one fixed order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST {
  /// <summary>
  /// GENERATED TREE NODE. DO NOT MODIFY! Grammar file: src/Libraries/ansisql.ebnf Template: tree_node.cs.erb
  /// </summary>
  public class SqlTimestampLTZ : SqlTimestampTime {
    /// <summary>
    /// Required child: the validating constructors throw on null before it is set, while the
    /// error-node constructors never assign it.
    /// </summary>
    public readonly SqlKeyword Timestamp_LTZ;
    public readonly Option<SqlDataTypeSize> Precision;
    public const string NodeName = "TimestampLTZ";
    private static SqlTimestampLTZ.NodeFactory factory;
    /// <summary>
    /// GENERATED TREE NODE. DO NOT MODIFY! Grammar file: src/Libraries/ansisql.ebnf Template: tree_node.cs.erb
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlTimestampLTZ(SqlKeyword timestamp_LTZ, Option<SqlDataTypeSize> precision) : this(MemberValidation(timestamp_LTZ) ? timestamp_LTZ : null, precision, 0) {}
    /// <summary>
    /// Called inside the constructor-chain argument, so a null keyword throws ArgumentNullException
    /// naming Timestamp_LTZ before any field is set; the true result only fits the conditional
    /// expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword timestamp_LTZ) {
      string paramName = timestamp_LTZ == null ? "Timestamp_LTZ" : null;
      if (paramName != null) {
        throw new ArgumentNullException(paramName, "SqlTimestampLTZ must not contain null members.");
      }
      return true;
    }
    /// <summary>
    /// Skips validation; the unused int only tells this overload apart from the internal
    /// two-argument one, and the serializer's CreateObject relies on it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlTimestampLTZ(SqlKeyword timestamp_LTZ, Option<SqlDataTypeSize> precision, int __filler) : base(0) {
      Timestamp_LTZ = timestamp_LTZ;
      Precision = precision;
    }
    [ExcludeFromCodeCoverage]
    internal SqlTimestampLTZ(SqlKeyword timestamp_LTZ, Option<SqlDataTypeSize> precision, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(timestamp_LTZ) ? timestamp_LTZ : null, precision) {}
    [ExcludeFromCodeCoverage]
    protected SqlTimestampLTZ(ref LocationInfo locationInfo, SqlKeyword timestamp_LTZ, Option<SqlDataTypeSize> precision) : base(ref locationInfo, false) {
      Timestamp_LTZ = timestamp_LTZ;
      Precision = precision;
    }
    [ExcludeFromCodeCoverage]
    protected SqlTimestampLTZ(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
    [ExcludeFromCodeCoverage]
    protected internal SqlTimestampLTZ(Sequence<PlainAtom> text) : base(text) {}
    /// <summary>
    /// Passes isError true and leaves both children unassigned; NodeFactory builds error nodes with
    /// it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlTimestampLTZ(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    [ExcludeFromCodeCoverage]
    protected SqlTimestampLTZ(PlainAtom node) : base(node) {}
    [ExcludeFromCodeCoverage]
    protected override int AstType {
    get {
          return SqlConstants.TimestampLTZ;
        }
}
    /// <summary>
    /// Fixed type tag that sets this node apart from the TIMESTAMP_NTZ sibling, which shares the
    /// same base.
    /// </summary>
    public override SqlType Value {
      get { return SqlType.Timestamp_LTZ; }
    }
    public override SqlDataTypeSize GetSize() {
      return Precision.Value;
    }
    /// <summary>
    /// GENERATED TREE NODE. DO NOT MODIFY! Grammar file: src/Libraries/ansisql.ebnf Template: tree_node.cs.erb
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // The order must agree with SlotCount of 2: index 0 is the keyword and index 1 the
      // precision, which fills the slot through Option so the empty case is left to it; any other
      // index throws.
      if (index == 0) {
        return slot.Fill(Timestamp_LTZ); 
      }
      else if (index == 1) {
        return Precision.Fill(ref slot); 
      }
      throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { 
      get { return 2; }
    }
    /// <summary>
    /// The NodeFactory is made on first access and reused after that; it builds error nodes from a
    /// location or from raw text, and Builders seeded from a node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<SqlTimestampLTZ, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    private class NodeFactory : Factory<SqlTimestampLTZ, Builder> {
      [ExcludeFromCodeCoverage]
      protected override SqlTimestampLTZ CreateErrorNode(ref LocationInfo location) {
        return new SqlTimestampLTZ(ref location);
      }
      [ExcludeFromCodeCoverage]
      protected override SqlTimestampLTZ CreateErrorNode(Sequence<PlainAtom> text) {
        return new SqlTimestampLTZ(text);
      }
      [ExcludeFromCodeCoverage]
      public override Builder CreateBuilder(SqlTimestampLTZ node) {
        return new Builder(node);
      }
    }
    /// <summary>
    /// A null argument keeps the current Precision, while any supplied Option, empty included,
    /// replaces it; for example, Copy() repeats the node and Copy(Option.New(size)) changes only
    /// the size. The keyword is always reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlTimestampLTZ Copy(Option<SqlDataTypeSize>? precision = default(Option<SqlDataTypeSize>?), ICopyTrackerTokenSource trackerTokenSource = null) {
      var copy = SqlEmit.Instance.CreateTimestampLTZ(Timestamp_LTZ
      , precision.HasValue ? precision.Value : Precision
      );
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return SqlEmit.Instance.CreateTimestampLTZ(
        ctx.Apply(Timestamp_LTZ), 
        ctx.Apply(Precision)
      );
    }
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlTimestampLTZ> {
      public override long Key {
        get { return uniqueKey; }
      }
      /// <summary>
      /// The keyword is written before the precision, and CreateObject reads them back in that
      /// order, so the two methods must change together.
      /// </summary>
      protected override void WriteChildren(SqlTimestampLTZ node, SerializerContext ctx) {
        ctx.Write(node.Timestamp_LTZ);
        node.Precision.Serialize(ctx);
      }
      protected override SqlTimestampLTZ CreateObject(SerializerContext ctx) {
        return new SqlTimestampLTZ((SqlKeyword)ctx.Read(),Option<SqlDataTypeSize>.Read(ctx), 0);
      }
    }
    private const long uniqueKey = 639276723486560831L;
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlTimestampLTZ> {
      /// <summary>
      /// GENERATED TREE NODE. DO NOT MODIFY! Grammar file: src/Libraries/ansisql.ebnf Template: tree_node.builder.cs.erb
      /// </summary>
      public Builder(SqlTimestampLTZ origin = null) : base(origin) {
        // Only the precision is taken from the origin; the keyword stays on the origin and comes
        // back through Copy in BuildImpl.
        if (origin != null) {
          if (origin.Precision.HasValue) {
            precision.Value = origin.Precision.Value;
          }
        }
      }
      /// <summary>
      /// Holds a plain value or a sub-builder, and BuildImpl prefers the sub-builder's built
      /// result.
      /// </summary>
      private Member<SqlDataTypeSize> precision;
      public override int TypeId { 
        get {
          return SqlConstants.TimestampLTZ; 
        }
      }
      public SqlDataTypeSize Precision { 
        get {
          return precision.Value;
        }
        set {
          precision.SetValue(value, this);
        }
      }
      /// <summary>
      /// TreeBuilder methods
      /// </summary>
      public TBuilder GetPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlDataTypeSize where TBuilder: BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref precision);
      }
      /// <summary>
      /// TreeBuilder methods
      /// </summary>
      public void SetPrecisionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSize {
        precision.SetBuilder(builder, this);
      }
      /// <summary>
      /// TreeBuilder methods
      /// </summary>
      public MemberProxy<SqlDataTypeSize> GetPrecisionSlot() {
        return CreateMemberProxy(this, new MemberAccessor<SqlDataTypeSize, Builder>(((b) => ref b.precision)));
      }

      protected override SqlTimestampLTZ BuildImpl() {
        // With an origin, the result is a copy that keeps the origin's keyword and is linked
        // through CopyTrackerToken.
        if (Origin != null) {
          return Origin.Copy(
            precision: Option.New(precision.Builder?.Build() ?? precision.Value)
            , trackerTokenSource: CopyTrackerToken
          );
        }
        try {
          // Without an origin, SqlEmit makes a fresh node from the precision and Comments; an
          // ArgumentNullException it throws becomes the builder's missing-member exception.
          return SqlEmit.Instance.TimestampLTZ(
            precision.Builder?.Build() ?? precision.Value,
            Comments
          );
        }
        catch (ArgumentNullException ex) {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
