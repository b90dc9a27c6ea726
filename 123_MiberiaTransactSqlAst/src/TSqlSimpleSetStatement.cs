/*
 * Defines the syntax-tree node for a simple SET statement that holds a keyword, a name and an
 * expression, and none of the three may be null. The internal constructors call MemberValidation
 * first and then chain to protected constructors that only assign fields. The serializer and the
 * error paths call those protected constructors directly. Children are exposed through numbered
 * slots, are rebuilt by Copy and Replace through TSqlEmit, and are written and read by the nested
 * serializer in one fixed order. The nested Builder gathers Value and Argument, starting empty or
 * seeded from an existing node, and BuildImpl turns them into a node either by copying the origin
 * or by emitting a new node.
 */
using System;
using System.CodeDom;
using System.Collections.Immutable;
using Grammar =Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Transact.Sql.Ast {
  /// <summary>
  /// Represents the <c>simple_set_statement</c> rule
  /// </summary>
  public class TSqlSimpleSetStatement: TSqlSetStatement {
    public readonly SqlName Value;
    public readonly SqlExpr Argument;
    public const string NodeName = "SimpleSetStatement";



    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlSimpleSetStatement(SqlKeyword @set, SqlName value, SqlExpr argument):
      this(MemberValidation(@set, value, argument) ? @set: null, value, argument, 0) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword @set, SqlName value, SqlExpr argument) {
      // Only the first null member is reported, checked in the order Set, Value, Argument. For
      // example, with a non-null set and both value and argument null, the exception names Value.
      var msg = (@set == null ? "Set":
                (value == null ? "Value":
                (argument == null ? "Argument":
                 null)));
      if (msg != null)
        throw new ArgumentNullException(msg, "TSqlSimpleSetStatement must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int parameter only separates this non-validating overload from the internal one
    /// with the same three members, and callers in this class pass 0.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlSimpleSetStatement(SqlKeyword @set, SqlName value, SqlExpr argument, int __filler): base(@set, 0) {

      Value = value;
      Argument = argument;
    }



    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlSimpleSetStatement(SqlKeyword @set, SqlName value, SqlExpr argument,
                          ref LocationInfo locationInfo):
      this(ref locationInfo, MemberValidation(@set, value, argument) ? @set: null, value, argument){
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlSimpleSetStatement(ref LocationInfo locationInfo, SqlKeyword @set, SqlName value, SqlExpr argument): 
            base(ref locationInfo, @set) {

      Value = value;
      Argument = argument;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification="don't need to dispose locationInfo here")]
    protected TSqlSimpleSetStatement(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {

    }

    /// <summary>
    /// Builds an error node from raw text. NodeFactory uses it for text that could not be parsed
    /// into the three members.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification="don't need to dispose locationInfo here")]
    protected internal TSqlSimpleSetStatement(Sequence<PlainAtom> text): base(text) {
    }

    /// <summary>
    /// Builds an error node for a location by passing true as isError to the base constructor.
    /// NodeFactory.CreateErrorNode relies on this overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification="don't need to dispose locationInfo here")]
    protected internal TSqlSimpleSetStatement(
                          ref LocationInfo locationInfo): base(ref locationInfo, true) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlSimpleSetStatement(PlainAtom node): base(node) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get {
        return TSqlConstants.SimpleSetStatement; } }

    /// <summary>
    /// Slot indexes 0, 1 and 2 map to Set, Value and Argument, and any other index throws.
    /// SlotCount must stay equal to the number of cases here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0: return slot.Fill(Set);
        case 1: return slot.Fill(Value);
        case 2: return slot.Fill(Argument);
      }
      throw new ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }



    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification="meets a specific intend")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1057:TypeConverterMustNotHaveANullInstance", Justification="In this case its ok")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2209:TypesMustSpecifyReadAccessToPublicProperties", Justification="Provides Write access only")]
    static NodeFactory factory;
    /// <summary>
    /// The factory is created on first access and the same instance is returned afterwards.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static new Factory<TSqlSimpleSetStatement, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    /// <summary>
    /// Lets code that holds the base type get a copy of this node with no member replaced.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override TSqlSetStatement CopySetStatement(ICopyTrackerTokenSource trackerTokenSource) {
      return Copy(trackerTokenSource: trackerTokenSource);
    }

    /// <summary>
    /// A null argument means keep the current member, so Copy can replace Value or Argument but can
    /// never clear them. Set is always taken from this node. The new node and the optional token
    /// source are then passed to TrackCopy.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlSimpleSetStatement /*Copy*/ Copy(SqlName value = null, SqlExpr argument = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var node = TSqlEmit.Instance.CreateSimpleSetStatement(Set, value ?? Value, argument ?? Argument);
      TrackCopy(node, trackerTokenSource);
      return node;
    }

    /// <summary>
    /// Rebuilds the node from the result of applying the replacer context to each child, in slot
    /// order.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return TSqlEmit.Instance.CreateSimpleSetStatement(
        ctx.Apply(Set), ctx.Apply(Value), ctx.Apply(Argument));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TSqlSimpleSetStatement, Builder> {

      protected override TSqlSimpleSetStatement CreateErrorNode(ref LocationInfo location) {
        return new TSqlSimpleSetStatement(ref location);
      }
      protected override TSqlSimpleSetStatement CreateErrorNode(Sequence<PlainAtom> text) {
        return new TSqlSimpleSetStatement(text);
      }
      public override Builder CreateBuilder(TSqlSimpleSetStatement node) {
        return new Builder(node);
      }
    }

    /// <summary>
    /// The Export attribute is necessary for MEF to find the serializer.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))] internal class Serializer :
        CompoundSerializer<TSqlSimpleSetStatement> {

      public override long Key {  get { return uniqueKey; } }

      protected override void WriteChildren(TSqlSimpleSetStatement node, SerializerContext ctx) {

        // The write order must match the read order in CreateObject, which is Set, then Value,
        // then Argument.
        ctx.Write(node.Set);
        ctx.Write(node.Value);
        ctx.Write(node.Argument);
      }

      protected override TSqlSimpleSetStatement CreateObject(SerializerContext ctx) {
        // Uses the non-validating constructor, so a deserialized node is not null-checked here.
        return new TSqlSimpleSetStatement(ctx.Read<SqlKeyword>(), ctx.Read<SqlName>(), ctx.Read<SqlExpr>(), 0);
      }

    }

    private const long uniqueKey = 639276723842594767;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TSqlSimpleSetStatement> {

      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId="System.String.Format(System.String,System.Object)", Justification="Oh C'mon! This is a String!!")]
      public Builder(TSqlSimpleSetStatement origin = null): base(origin ) {
        // Seeds both members from the origin so that unchanged ones carry over. The builder has no
        // Set member of its own; in the origin path Copy keeps the origin's Set.
        if (origin != null) {
          value.Value = origin.Value;
          argument.Value = origin.Argument;
        }
      }



      public override int TypeId { get { return TSqlConstants.SimpleSetStatement; } }



      Member<SqlName> value;

      public SqlName Value {

        get { return value.Value; }
        // Assigning null throws immediately rather than failing later at build time.
        set { this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this); }
      }

      public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref value); }
      public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName { value.SetBuilder(builder, this); }
      /// <summary>
      /// The proxy reaches the member through a ref-returning lambda, so writes made through the
      /// proxy land in this builder's own field.
      /// </summary>
      public MemberProxy<SqlName> GetValueSlot() { return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.value); }



      Member<SqlExpr> argument;

      public SqlExpr Argument {

        get { return argument.Value; }
        set { argument.SetValue(value ?? throw new ArgumentNullException("value", "Argument value can't be null."), this); }
      }

      public TBuilder GetArgumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref argument); }
      public void SetArgumentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr { argument.SetBuilder(builder, this); }
      public MemberProxy<SqlExpr> GetArgumentSlot() { return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.argument); }



      /// <summary>
      /// With an origin, the result is a copy of it in which the builder's current members replace
      /// the origin's and the origin's Set is kept. CopyTrackerToken is handed on for copy
      /// tracking.
      /// </summary>
      protected override TSqlSimpleSetStatement BuildImpl() {
        if (Origin != null) {
          return Origin.Copy(value.GetValue(), argument.GetValue(), CopyTrackerToken);
        }

        // Without an origin, the node is emitted fresh with the builder's comments. A missing
        // member surfaces as an ArgumentNullException and is rethrown as the builder's
        // missing-member exception.
        try {
          return TSqlEmit.Instance.SimpleSetStatement(value.GetValue(), argument.GetValue(), this.Comments);
        } catch(ArgumentNullException ex) {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
