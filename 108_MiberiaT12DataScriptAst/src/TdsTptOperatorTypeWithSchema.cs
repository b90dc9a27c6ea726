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
  /// An operator type option combined with a schema reference. Both members are required, and it
  /// nests another TdsTptOperatorTypeOption, so these can chain.
  /// </summary>
  public class TdsTptOperatorTypeWithSchema : TdsTptOperatorTypeOption {

    public readonly TdsTptOperatorTypeOption Operatortype;
    public readonly TdsTptSchemaSpecification SchemaReference;

    public const string NodeName = "TptOperatorTypeWithSchema";

    
    /// <summary>
    /// Validation runs in the chained call before assignment, so a null member throws
    /// ArgumentNullException naming the first null one, Operatortype before SchemaReference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptOperatorTypeWithSchema(TdsTptOperatorTypeOption operatortype,TdsTptSchemaSpecification schemaReference)
      : this(MemberValidation(operatortype, schemaReference)? operatortype : null, schemaReference, 0) {
      
    }

    /// <summary>
    /// Always returns true when it returns at all; it exists to be used inline inside the
    /// constructor chain.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsTptOperatorTypeOption operatortype,TdsTptSchemaSpecification schemaReference) {
      var __name = operatortype == null ? "Operatortype" :
        schemaReference == null ? "SchemaReference" :
        null;
      if (__name != null)
        throw new ArgumentNullException(__name, "TdsTptOperatorTypeWithSchema must not contain null members.");
      return true;
    }

    /// <summary>
    /// Unvalidated path used by deserialization; the int only tells the overloads apart.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsTptOperatorTypeWithSchema(TdsTptOperatorTypeOption operatortype,TdsTptSchemaSpecification schemaReference, int __filler): base(0) {
      Operatortype = operatortype;
      SchemaReference = schemaReference;
    }

    /// <summary>
    /// Validated constructor that keeps the given source location and marks the node as not an
    /// error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptOperatorTypeWithSchema(TdsTptOperatorTypeOption operatortype, TdsTptSchemaSpecification schemaReference, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(operatortype, schemaReference)? operatortype : null, schemaReference) {
    }

    [ExcludeFromCodeCoverage]
    protected TdsTptOperatorTypeWithSchema(ref LocationInfo locationInfo,TdsTptOperatorTypeOption operatortype,TdsTptSchemaSpecification schemaReference): base(ref locationInfo, false) {
      Operatortype = operatortype;
      SchemaReference = schemaReference;
    }

    /// <summary>
    /// Error-node constructors leave both members null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsTptOperatorTypeWithSchema(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
    }
    
    [ExcludeFromCodeCoverage]
    protected internal TdsTptOperatorTypeWithSchema(Sequence<PlainAtom> text)
      : base(text) {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdsTptOperatorTypeWithSchema(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected TdsTptOperatorTypeWithSchema(PlainAtom node)
      : base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdsConstants.TptOperatorTypeWithSchema; } }

    /// <summary>
    /// Slot 0 is Operatortype and slot 1 is SchemaReference. This must agree with SlotCount, and
    /// any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      if(index == 0) return slot.Fill(Operatortype);
      if(index == 1) return slot.Fill(SchemaReference);
      throw new ArgumentException("Index out of bounds");
    }
 
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }
    
    /// <summary>
    /// Provides access to a Factory that allows constructing TdsTptOperatorTypeWithSchema nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdsTptOperatorTypeWithSchema, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    /// <summary>
    /// Lazily created without locking, so a duplicate factory is possible under a race but
    /// harmless.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// A null argument keeps the existing member, so Copy can replace members but never clear them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptOperatorTypeWithSchema Copy(TdsTptOperatorTypeOption operatortype = null, TdsTptSchemaSpecification schemaReference = null, ICopyTrackerTokenSource trackerTokenSource = null) 
      { var node = TdsEmit.Instance.CreateTptOperatorTypeWithSchema(operatortype ?? this.Operatortype, schemaReference ?? this.SchemaReference); TrackCopy(node, trackerTokenSource); return node; }
    /// <summary>
    /// Goes back through the emitter so replaced children are validated again.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
      { return TdsEmit.Instance.CreateTptOperatorTypeWithSchema(ctx.Apply(this.Operatortype), ctx.Apply(this.SchemaReference)); }

    /// <summary>
    /// Serialization type key; it must stay stable and unique among serializer delegates.
    /// </summary>
    private const long uniqueKey = 639276723739236876;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsTptOperatorTypeWithSchema, Builder> {
      protected override TdsTptOperatorTypeWithSchema CreateErrorNode(ref LocationInfo location) {
        return new TdsTptOperatorTypeWithSchema(ref location);
      }

      protected override TdsTptOperatorTypeWithSchema CreateErrorNode(Sequence<PlainAtom> text) {
        return new TdsTptOperatorTypeWithSchema(text);
      }

      public override Builder CreateBuilder(TdsTptOperatorTypeWithSchema node) {
        return new Builder(node);
      }

    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsTptOperatorTypeWithSchema> {

      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Writes Operatortype and then SchemaReference; CreateObject reads them in the same order.
      /// </summary>
      protected override void WriteChildren(TdsTptOperatorTypeWithSchema node, SerializerContext ctx) {
        ctx.Write(node.Operatortype);
        ctx.Write(node.SchemaReference);
      }

      /// <summary>
      /// Casts fail with InvalidCastException if the stream holds a different node type at either
      /// position.
      /// </summary>
      protected override TdsTptOperatorTypeWithSchema CreateObject(SerializerContext ctx)  {
        return new TdsTptOperatorTypeWithSchema((TdsTptOperatorTypeOption)ctx.Read(),(TdsTptSchemaSpecification)ctx.Read(),0
        );
      }

    }

    /// <summary>
    /// Defines a class to be used to create a variant of TdsTptOperatorTypeWithSchema.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsTptOperatorTypeWithSchema> {
      private BaseBuilder.Member<TdsTptOperatorTypeOption> operatortype;
      private BaseBuilder.Member<TdsTptSchemaSpecification> schemaReference;

      /// <summary>
      /// Starts from an existing node's members when one is given; otherwise both members start
      /// unset.
      /// </summary>
      public Builder(TdsTptOperatorTypeWithSchema origin = null): base(origin) {
        if(origin != null) {
          this.operatortype.Value = origin.Operatortype;
          this.schemaReference.Value = origin.SchemaReference;
        }
      }

      public override int TypeId { get { return TdsConstants.TptOperatorTypeWithSchema; } }

      /// <summary>
      /// Gets or sets the value of the Operatortype for the node being built.
      /// </summary>
      /// <remarks>See <see cref="TdsTptOperatorTypeWithSchema.Operatortype"/> for more information.</remarks>
      public TdsTptOperatorTypeOption Operatortype {
        get { return this.operatortype.Value; }
        // Both members are required, so their setters reject null right away.
        set { this.operatortype.SetValue(value ?? throw new ArgumentNullException("value", "Operatortype value can't be null."), this); }
      }
      /// <summary>Gets a builder for the Operatortype node, providing the one
      /// provided through the argument if available.</summary>
      /// <remarks>See <see cref="TdsTptOperatorTypeWithSchema.Operatortype"/> for more information.</remarks>
      /// <typeparam name="TNode">Type of the Operatortype node.</typeparam>
      /// <typeparam name="TBuilder">Type of its builder, which must
      /// support the former and be an IAstBuilder type.</typeparam>
      /// <param name="factory">Factory for constructing the node.</param>
      public TBuilder GetOperatortypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : TdsTptOperatorTypeOption
      where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref this.operatortype);
      }

      /// <summary>Sets the Operatortype member of the node through the provided builder.</summary>
      /// <remarks>See <see cref="TdsTptOperatorTypeWithSchema.Operatortype"/> for more information.</remarks>
      /// <typeparam name="TNode">Type of the Operatortype node.</typeparam>
      /// <param name="builder">Builder to use to construct the node.</param>
      public void SetOperatortypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptOperatorTypeOption {
        this.operatortype.SetBuilder(builder, this);
      }
      /// <summary>Creates a proxy for the Operatortype member.</summary>
      /// <returns>The proxy itself, which can be used to access the
      /// specific builders according to the value of its model.</returns>
      public MemberProxy<TdsTptOperatorTypeOption> GetOperatortypeSlot() {
        return CreateMemberProxy<Builder, TdsTptOperatorTypeOption>(this, builder => ref builder.operatortype);
      }

      /// <summary>
      /// Gets or sets the value of the SchemaReference for the node being built.
      /// </summary>
      /// <remarks>See <see cref="TdsTptOperatorTypeWithSchema.SchemaReference"/> for more information.</remarks>
      public TdsTptSchemaSpecification SchemaReference {
        get { return this.schemaReference.Value; }
        set { this.schemaReference.SetValue(value ?? throw new ArgumentNullException("value", "SchemaReference value can't be null."), this); }
      }
      /// <summary>Gets a builder for the SchemaReference node, providing the one
      /// provided through the argument if available.</summary>
      /// <remarks>See <see cref="TdsTptOperatorTypeWithSchema.SchemaReference"/> for more information.</remarks>
      /// <typeparam name="TNode">Type of the SchemaReference node.</typeparam>
      /// <typeparam name="TBuilder">Type of its builder, which must
      /// support the former and be an IAstBuilder type.</typeparam>
      /// <param name="factory">Factory for constructing the node.</param>
      public TBuilder GetSchemaReferenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : TdsTptSchemaSpecification
      where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref this.schemaReference);
      }

      /// <summary>Sets the SchemaReference member of the node through the provided builder.</summary>
      /// <remarks>See <see cref="TdsTptOperatorTypeWithSchema.SchemaReference"/> for more information.</remarks>
      /// <typeparam name="TNode">Type of the SchemaReference node.</typeparam>
      /// <param name="builder">Builder to use to construct the node.</param>
      public void SetSchemaReferenceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptSchemaSpecification {
        this.schemaReference.SetBuilder(builder, this);
      }
      /// <summary>Creates a proxy for the SchemaReference member.</summary>
      /// <returns>The proxy itself, which can be used to access the
      /// specific builders according to the value of its model.</returns>
      public MemberProxy<TdsTptSchemaSpecification> GetSchemaReferenceSlot() {
        return CreateMemberProxy<Builder, TdsTptSchemaSpecification>(this, builder => ref builder.schemaReference);
      }

      /// <summary>
      /// With an Origin, the node is copied and the copy is tracked. Otherwise the emitter is used,
      /// and a null member is reported as a missing builder member.
      /// </summary>
      protected override TdsTptOperatorTypeWithSchema BuildImpl() {
        if(this.Origin != null) {
          return this.Origin.Copy(operatortype.GetValue(), schemaReference.GetValue(), this.CopyTrackerToken);
        }
        try {
          return TdsEmit.Instance.TptOperatorTypeWithSchema(operatortype.GetValue(), schemaReference.GetValue());
        } catch (ArgumentNullException exc) {
          throw this.GetMissingMemberException(exc);
        }
      }

    }

  }

}
