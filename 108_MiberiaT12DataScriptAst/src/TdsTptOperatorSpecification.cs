using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast {

  /// <summary>
  /// Node for an operator declaration: a parenthesised producer operator name with an optional
  /// attribute assignment list. Lpar, Literal and Rpar are required, and only AssignmentList may be
  /// absent.
  /// </summary>
  public class TdsTptOperatorSpecification : TdsCompound, ITptAst {

    public readonly TdsPunctuator Lpar;
    public readonly TdsTptProducerOperatorName Literal;
    /// <summary>
    /// Absence is carried by Option rather than null, so slot filling and serialization can write
    /// the empty case explicitly.
    /// </summary>
    public readonly Option<TdsTptAttributeAssignmentList> AssignmentList;
    public readonly TdsPunctuator Rpar;

    public const string NodeName = "TptOperatorSpecification";

    
    /// <summary>
    /// Public construction path: validation runs inside the chained call, before any field is
    /// assigned, so a null member throws ArgumentNullException and no half-built node is produced.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptOperatorSpecification(TdsPunctuator lpar,TdsTptProducerOperatorName literal,Option<TdsTptAttributeAssignmentList> assignmentList,TdsPunctuator rpar)
      : this(MemberValidation(lpar, literal, rpar)? lpar : null, literal, assignmentList, rpar, 0) {
      
    }

    /// <summary>
    /// Checks Lpar, then Literal, then Rpar, and reports only the first null one by name. It
    /// returns true so it can be used inline as a constructor argument; it never returns false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsPunctuator lpar,TdsTptProducerOperatorName literal,TdsPunctuator rpar) {
      var __name = lpar == null ? "Lpar" :
        literal == null ? "Literal" :
        rpar == null ? "Rpar" :
        null;
      if (__name != null)
        throw new ArgumentNullException(__name, "TdsTptOperatorSpecification must not contain null members.");
      return true;
    }

    /// <summary>
    /// Unvalidated constructor; the extra int only makes its signature distinct. The serializer
    /// uses it, so nodes read back from a stream skip the null checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsTptOperatorSpecification(TdsPunctuator lpar,TdsTptProducerOperatorName literal,Option<TdsTptAttributeAssignmentList> assignmentList,TdsPunctuator rpar, int __filler): base(0) {
      Lpar = lpar;
      Literal = literal;
      AssignmentList = assignmentList;
      Rpar = rpar;
    }

    /// <summary>
    /// Same as the plain constructor, but it keeps the supplied source location and marks the node
    /// as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptOperatorSpecification(TdsPunctuator lpar, TdsTptProducerOperatorName literal, Option<TdsTptAttributeAssignmentList> assignmentList, TdsPunctuator rpar, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(lpar, literal, rpar)? lpar : null, literal, assignmentList, rpar) {
    }

    [ExcludeFromCodeCoverage]
    protected TdsTptOperatorSpecification(ref LocationInfo locationInfo,TdsPunctuator lpar,TdsTptProducerOperatorName literal,Option<TdsTptAttributeAssignmentList> assignmentList,TdsPunctuator rpar): base(ref locationInfo, false) {
      Lpar = lpar;
      Literal = literal;
      AssignmentList = assignmentList;
      Rpar = rpar;
    }

    /// <summary>
    /// Error-node constructors leave every member null, so code walking such nodes cannot assume
    /// non-null children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsTptOperatorSpecification(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
    }
    
    [ExcludeFromCodeCoverage]
    protected internal TdsTptOperatorSpecification(Sequence<PlainAtom> text)
      : base(text) {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdsTptOperatorSpecification(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected TdsTptOperatorSpecification(PlainAtom node)
      : base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdsConstants.TptOperatorSpecification; } }

    /// <summary>
    /// The slot order Lpar, Literal, AssignmentList, Rpar must match SlotCount and the source
    /// order. An absent AssignmentList is filled through the Option itself. Any index outside 0 to
    /// 3 throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch(index) {
        case 0: return slot.Fill(Lpar);
        case 1: return slot.Fill(Literal);
        case 2: return AssignmentList.Fill(ref slot);
        case 3: return slot.Fill(Rpar);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
 
    /// <summary>
    /// Must stay equal to the number of cases handled by GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 4; } }
    
    /// <summary>
    /// Provides access to a Factory that allows constructing TdsTptOperatorSpecification nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdsTptOperatorSpecification, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    /// <summary>
    /// Created lazily without a lock, so concurrent first calls may each build a factory, and one
    /// of them is kept.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// A null argument keeps the current member, so Copy cannot clear Literal. Passing a nullable
    /// Option lets a caller set an explicitly empty AssignmentList, which differs from leaving it
    /// unchanged. The parentheses are always reused from this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptOperatorSpecification Copy(TdsTptProducerOperatorName literal = null, Option<TdsTptAttributeAssignmentList>? assignmentList = null, ICopyTrackerTokenSource trackerTokenSource = null) 
      { var node = TdsEmit.Instance.CreateTptOperatorSpecification(this.Lpar, literal ?? this.Literal, assignmentList == null ? this.AssignmentList : assignmentList.Value, this.Rpar); TrackCopy(node, trackerTokenSource); return node; }
    /// <summary>
    /// Rebuilds through the emitter with every child passed through the replacer context, so
    /// validation applies to the replaced children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
      { return TdsEmit.Instance.CreateTptOperatorSpecification(ctx.Apply(this.Lpar), ctx.Apply(this.Literal), ctx.Apply(this.AssignmentList), ctx.Apply(this.Rpar)); }

    /// <summary>
    /// Identifies this node type in serialized data; changing it makes earlier serialized streams
    /// unreadable for this type.
    /// </summary>
    private const long uniqueKey = 639276723739234579;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsTptOperatorSpecification, Builder> {
      /// <summary>
      /// Error nodes come either from a location alone or from raw atom text, with no members.
      /// </summary>
      protected override TdsTptOperatorSpecification CreateErrorNode(ref LocationInfo location) {
        return new TdsTptOperatorSpecification(ref location);
      }

      protected override TdsTptOperatorSpecification CreateErrorNode(Sequence<PlainAtom> text) {
        return new TdsTptOperatorSpecification(text);
      }

      public override Builder CreateBuilder(TdsTptOperatorSpecification node) {
        return new Builder(node);
      }

    }

    /// <summary>
    /// Discovered through MEF export as a serializer delegate, so no explicit registration is
    /// needed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsTptOperatorSpecification> {

      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Write order must match the read order in CreateObject exactly. The Option serializes its
      /// own presence marker.
      /// </summary>
      protected override void WriteChildren(TdsTptOperatorSpecification node, SerializerContext ctx) {
        ctx.Write(node.Lpar);
        ctx.Write(node.Literal);
        node.AssignmentList.Serialize(ctx);
        ctx.Write(node.Rpar);
      }

      /// <summary>
      /// Reads the children in write order and uses the unvalidated constructor.
      /// </summary>
      protected override TdsTptOperatorSpecification CreateObject(SerializerContext ctx)  {
        return new TdsTptOperatorSpecification((TdsPunctuator)ctx.Read(),(TdsTptProducerOperatorName)ctx.Read(),Option<TdsTptAttributeAssignmentList>.Read(ctx),(TdsPunctuator)ctx.Read(),0
        );
      }

    }

    /// <summary>
    /// Defines a class to be used to create a variant of TdsTptOperatorSpecification.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsTptOperatorSpecification> {
      /// <summary>
      /// The builder holds no parentheses; these come from Origin on copy or from the emitter on
      /// fresh builds.
      /// </summary>
      private BaseBuilder.Member<TdsTptProducerOperatorName> literal;
      private BaseBuilder.Member<TdsTptAttributeAssignmentList> assignmentList;

      public Builder(TdsTptOperatorSpecification origin = null): base(origin) {
        if(origin != null) {
          this.literal.Value = origin.Literal;
          // An absent list leaves the member unset, so a rebuild without changes keeps it absent.
          if(origin.AssignmentList.HasValue) {
            this.assignmentList.Value = origin.AssignmentList.Value;
          }
        }
      }

      public override int TypeId { get { return TdsConstants.TptOperatorSpecification; } }

      /// <summary>
      /// Gets or sets the value of the Literal for the node being built.
      /// </summary>
      /// <remarks>See <see cref="TdsTptOperatorSpecification.Literal"/> for more information.</remarks>
      public TdsTptProducerOperatorName Literal {
        get { return this.literal.Value; }
        // Literal is required, so null is rejected here instead of at build time.
        set { this.literal.SetValue(value ?? throw new ArgumentNullException("value", "Literal value can't be null."), this); }
      }
      /// <summary>Gets a builder for the Literal node, providing the one
      /// provided through the argument if available.</summary>
      /// <remarks>See <see cref="TdsTptOperatorSpecification.Literal"/> for more information.</remarks>
      /// <typeparam name="TNode">Type of the Literal node.</typeparam>
      /// <typeparam name="TBuilder">Type of its builder, which must
      /// support the former and be an IAstBuilder type.</typeparam>
      /// <param name="factory">Factory for constructing the node.</param>
      public TBuilder GetLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : TdsTptProducerOperatorName
      where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref this.literal);
      }

      /// <summary>Sets the Literal member of the node through the provided builder.</summary>
      /// <remarks>See <see cref="TdsTptOperatorSpecification.Literal"/> for more information.</remarks>
      /// <typeparam name="TNode">Type of the Literal node.</typeparam>
      /// <param name="builder">Builder to use to construct the node.</param>
      public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptProducerOperatorName {
        this.literal.SetBuilder(builder, this);
      }
      /// <summary>Creates a proxy for the Literal member.</summary>
      /// <returns>The proxy itself, which can be used to access the
      /// specific builders according to the value of its model.</returns>
      public MemberProxy<TdsTptProducerOperatorName> GetLiteralSlot() {
        return CreateMemberProxy<Builder, TdsTptProducerOperatorName>(this, builder => ref builder.literal);
      }

      /// <summary>
      /// Gets or sets the value of the AssignmentList for the node being built.
      /// </summary>
      /// <remarks>See <see cref="TdsTptOperatorSpecification.AssignmentList"/> for more information.</remarks>
      public TdsTptAttributeAssignmentList AssignmentList {
        get { return this.assignmentList.Value; }
        // Null is accepted, because the list is optional.
        set { this.assignmentList.SetValue(value, this); }
      }
      /// <summary>Gets a builder for the AssignmentList node, providing the one
      /// provided through the argument if available.</summary>
      /// <remarks>See <see cref="TdsTptOperatorSpecification.AssignmentList"/> for more information.</remarks>
      /// <typeparam name="TNode">Type of the AssignmentList node.</typeparam>
      /// <typeparam name="TBuilder">Type of its builder, which must
      /// support the former and be an IAstBuilder type.</typeparam>
      /// <param name="factory">Factory for constructing the node.</param>
      public TBuilder GetAssignmentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : TdsTptAttributeAssignmentList
      where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref this.assignmentList);
      }

      /// <summary>Gets a builder for the AssignmentList node.</summary>
      /// <remarks>See <see cref="TdsTptOperatorSpecification.AssignmentList"/> for more information.</remarks>
      public TdsTptAttributeAssignmentList.Builder GetAssignmentListBuilder() {
        return this.GetAssignmentListBuilder(TdsTptAttributeAssignmentList.Factory);
      }

      /// <summary>Sets the AssignmentList member of the node through the provided builder.</summary>
      /// <remarks>See <see cref="TdsTptOperatorSpecification.AssignmentList"/> for more information.</remarks>
      /// <typeparam name="TNode">Type of the AssignmentList node.</typeparam>
      /// <param name="builder">Builder to use to construct the node.</param>
      public void SetAssignmentListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptAttributeAssignmentList {
        this.assignmentList.SetBuilder(builder, this);
      }
      /// <summary>Creates a proxy for the AssignmentList member.</summary>
      /// <returns>The proxy itself, which can be used to access the
      /// specific builders according to the value of its model.</returns>
      public MemberProxy<TdsTptAttributeAssignmentList> GetAssignmentListSlot() {
        return CreateMemberProxy<Builder, TdsTptAttributeAssignmentList>(this, builder => ref builder.assignmentList);
      }

      /// <summary>
      /// With an Origin, the node is copied, keeping its parentheses and tracking the copy. A
      /// nested builder takes priority over a plain value. Option.New of a null value presumably
      /// yields an empty list; this is not checked here.
      /// </summary>
      protected override TdsTptOperatorSpecification BuildImpl() {
        if(this.Origin != null) {
          return this.Origin.Copy(literal.GetValue(), Option.New(assignmentList.Builder?.Build() ?? assignmentList.Value), this.CopyTrackerToken);
        }
        // A fresh build goes through the emitter, which also receives the collected comments. A
        // missing required member surfaces as a missing-member error from the builder instead of a
        // bare ArgumentNullException.
        try {
          return TdsEmit.Instance.TptOperatorSpecification(literal.GetValue(), assignmentList.Builder?.Build() ?? assignmentList.Value, this.Comments);
        } catch (ArgumentNullException exc) {
          throw this.GetMissingMemberException(exc);
        }
      }

    }

  }

}
