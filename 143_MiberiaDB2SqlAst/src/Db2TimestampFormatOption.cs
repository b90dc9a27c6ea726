/*
 * An immutable syntax-tree node for an importing option made of a timestamp-format keyword and an
 * expression value. Regular constructors check both members for null before storing them, while
 * error constructors keep only a location or raw text and leave both members null. The nested
 * Builder edits a node: it holds only Value, and on build it either copies its origin with the new
 * value or asks Db2Emit for a fresh node. The Serializer writes the two children in slot order and
 * reads them back in that order through the constructor that does no checking.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.DB2.Sql.Ast {
  public class Db2TimestampFormatOption : Db2ImportingOption {
    ///<summary> Unescaped node name: "TimestampFormatOption" </summary>
    public const string NodeName = "TimestampFormatOption";

    /// <summary>
    /// Readonly; the validating constructors make both non-null, but the error-node constructors
    /// leave both null.
    /// </summary>
    public readonly Db2Keyword TIMESTAMPFORMAT;
    public readonly SqlExpr Value;

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned by the Serializer's Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723740497902;

    /// <summary>
    /// A constructor initializer cannot run statements first, so the check runs inside the argument
    /// list; MemberValidation either throws or returns true, so the conditional always passes
    /// tIMESTAMPFORMAT through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2TimestampFormatOption(Db2Keyword tIMESTAMPFORMAT, SqlExpr value) :
       this(
         MemberValidation(tIMESTAMPFORMAT, value) ? tIMESTAMPFORMAT : null, value,
         0) {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Db2Keyword tIMESTAMPFORMAT, SqlExpr value) {
      // Members are checked in declaration order, so when both are null the exception names only
      // "TIMESTAMPFORMAT".
      var missingMemberName =
        tIMESTAMPFORMAT == null ? "TIMESTAMPFORMAT" :
        value == null ? "Value" :
        null;
      if (missingMemberName != null) throw new ArgumentNullException(missingMemberName, "Db2TimestampFormatOption must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int only tells this overload apart from the validating one with the same member
    /// parameters; it stores the members without any null check, which is what the Serializer
    /// relies on.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2TimestampFormatOption(Db2Keyword tIMESTAMPFORMAT, SqlExpr value,
       int __filler) : base(0) {
      TIMESTAMPFORMAT = tIMESTAMPFORMAT;
      Value = value;
    }

    /// <summary>
    /// Runs the same null check, then also records the source location, passing false to mark the
    /// node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2TimestampFormatOption(Db2Keyword tIMESTAMPFORMAT, SqlExpr value,
       ref LocationInfo locationInfo) :
       this(ref locationInfo,
         MemberValidation(tIMESTAMPFORMAT, value) ? tIMESTAMPFORMAT : null, value) {}

    [ExcludeFromCodeCoverage]
    protected Db2TimestampFormatOption(ref LocationInfo locationInfo, Db2Keyword tIMESTAMPFORMAT,
      SqlExpr value) : base(ref locationInfo, false) {
      TIMESTAMPFORMAT = tIMESTAMPFORMAT;
      Value = value;
    }

    [ExcludeFromCodeCoverage]
    protected Db2TimestampFormatOption(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal Db2TimestampFormatOption(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Error node for a location: passing true marks it as an error, and both members stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2TimestampFormatOption(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected Db2TimestampFormatOption(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => Db2Constants.TimestampFormatOption;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Index 0 is the keyword and index 1 is Value, matching SlotCount and the serializer order;
      // any other index throws.
      switch (index) {
        case 0: return slot.Fill(TIMESTAMPFORMAT);
        case 1: return slot.Fill(Value);
      }
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<Db2TimestampFormatOption, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// Only Value can be replaced, and the keyword is always kept; a null argument (the default)
    /// keeps the current Value, so Copy cannot clear it. TrackCopy then links the result to this
    /// node through the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2TimestampFormatOption Copy(SqlExpr value = default(SqlExpr), ICopyTrackerTokenSource trackerTokenSource = null) {
      var result = Db2Emit.Instance.CreateTimestampFormatOption(TIMESTAMPFORMAT, value ?? Value);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Rebuilds the node from whatever ctx.Apply returns for each member, in slot order.
      return Db2Emit.Instance.CreateTimestampFormatOption(ctx.Apply(TIMESTAMPFORMAT), ctx.Apply(Value));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2TimestampFormatOption, Builder> {
      protected override Db2TimestampFormatOption CreateErrorNode(ref LocationInfo location) {
        return new Db2TimestampFormatOption(ref location);
      }
      protected override Db2TimestampFormatOption CreateErrorNode(Sequence<PlainAtom> text) {
        return new Db2TimestampFormatOption(text);
      }
      public override Builder CreateBuilder(Db2TimestampFormatOption node) {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2TimestampFormatOption> {
      public override long Key => uniqueKey;

      protected override void WriteChildren(Db2TimestampFormatOption node, SerializerContext ctx) {
        ctx.Write(node.TIMESTAMPFORMAT);
        ctx.Write(node.Value);
      }

      protected override Db2TimestampFormatOption CreateObject(SerializerContext ctx) {
        // Reads must follow WriteChildren's order: keyword first, then value.
        return new Db2TimestampFormatOption((Db2Keyword) ctx.Read(), (SqlExpr) ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2TimestampFormatOption> {
      /// <summary>
      /// Only Value is taken from the origin; the keyword is restored when BuildImpl goes through
      /// Origin.Copy.
      /// </summary>
      public Builder (Db2TimestampFormatOption origin = null) : base(origin) {
        if(origin != null) {
          value.Value = origin.Value;
        }
      }
      public override int TypeId => Db2Constants.TimestampFormatOption;
      public SqlExpr Value {
        get { return value.Value; }
        set {
          // Null is rejected whether or not there is an origin.
          if(value == null) throw new ArgumentNullException(nameof(value), "Value value can't be null.");
          this.value.SetValue(value, this);
        }
      }
      public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlExpr where TBuilder : BaseBuilder , IAstBuilder<TNode>
      => GetBuilder(factory, ref value);
      public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr
        => value.SetBuilder(builder, this);
      public MemberProxy<SqlExpr> GetValueSlot() =>
        CreateMemberProxy(this, static (Builder builder) => ref builder.value);
      private Member<SqlExpr> value;

      protected override Db2TimestampFormatOption BuildImpl () {
        // With an origin, Copy keeps the origin keyword and uses its Value if the member yields
        // null. Without an origin, Db2Emit builds the node from the value and Comments only, and a
        // null member's ArgumentNullException is rethrown as a missing-member error.
        if(Origin != null) return Origin.Copy(value.GetValue(), CopyTrackerToken);
        try {
          return Db2Emit.Instance.TimestampFormatOption(value.GetValue(),Comments);
        }
        catch(ArgumentNullException e) {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
