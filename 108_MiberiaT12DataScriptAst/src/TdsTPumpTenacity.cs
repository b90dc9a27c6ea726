/*
 * Defines an AST node with exactly one child, a TdsCommonTenacity, exposed as a single slot. The
 * internal constructors null-check that child and then chain to protected constructors that store
 * it. The other protected constructors build error nodes from a location or from raw text, and
 * these leave Tenacity null. Copy, Replace and the Builder never mutate a node: each produces a
 * new one through TdsEmit.Instance. The nested Serializer writes the one child and reads it back
 * through the constructor that skips validation.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast {
  public class TdsTPumpTenacity : TdsCompound,
                              ITPump {
    public readonly TdsCommonTenacity Tenacity;
    public const string NodeName = "TPumpTenacity";
    /// <summary>
    /// The check runs inside the constructor initializer, so a null tenacity throws before anything
    /// is stored. The default second argument only selects the overload that takes an int.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTPumpTenacity(TdsCommonTenacity tenacity)
      : this(MemberValidation(tenacity) ? tenacity : null, default) { }
    
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(TdsCommonTenacity tenacity) {
      string nullArg = tenacity == null ? "Tenacity" : null;
      if (nullArg != null) {
        throw new System.ArgumentNullException(nullArg, "TdsTPumpTenacity must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The int parameter exists only to tell this overload apart and is never read. Nothing is
    /// validated here, which is why the serializer can call it with whatever it read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsTPumpTenacity(TdsCommonTenacity tenacity, int __filler)
      : base(0) {
      this.Tenacity = tenacity;
    }

    [ExcludeFromCodeCoverage]
    internal TdsTPumpTenacity(TdsCommonTenacity tenacity, ref LocationInfo locationInfo) 
      : this(ref locationInfo, MemberValidation(tenacity) ? tenacity : null) { }
    
    /// <summary>
    /// This overload passes isError false, so the node is a normal node that carries the given
    /// tenacity.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsTPumpTenacity(ref LocationInfo locationInfo, TdsCommonTenacity tenacity) 
      : base(ref locationInfo, false) {
      this.Tenacity = tenacity;
    }

    [ExcludeFromCodeCoverage]
    protected TdsTPumpTenacity(ref LocationInfo locationInfo, bool isError) 
      : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal TdsTPumpTenacity(Sequence<PlainAtom> text) 
      : base(text) { }

    /// <summary>
    /// Builds an error node for the location. Tenacity stays null, so slot 0 would be filled with
    /// null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsTPumpTenacity(ref LocationInfo locationInfo) 
      : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected TdsTPumpTenacity(PlainAtom node) 
      : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.TPumpTenacity;

    /// <summary>
    /// Index 0 is the only valid slot, which matches SlotCount of 1. Any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      if (index == 0) return slot.Fill(Tenacity);
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;


    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<TdsTPumpTenacity, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsTPumpTenacity, Builder> {
      protected override TdsTPumpTenacity CreateErrorNode(ref LocationInfo location) {
        return new TdsTPumpTenacity(ref location);
      }

      protected override TdsTPumpTenacity CreateErrorNode(Sequence<PlainAtom> text) {
        return new TdsTPumpTenacity(text);
      }

      public override Builder CreateBuilder(TdsTPumpTenacity node) {
        return new Builder(node);
      }
    }


    /// <summary>
    /// The hours argument is forwarded to Tenacity.Copy, so a copy can change that value inside the
    /// child while this node is rebuilt around the result. TrackCopy receives the token source even
    /// when it is null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTPumpTenacity Copy(
      TdsLiteralExpr hours = null,
      ICopyTrackerTokenSource trackerTokenSource = null) {
      
      var result = TdsEmit.Instance
                   .CreateTPumpTenacity(
                        Tenacity.Copy(hours, trackerTokenSource)
                    );
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Exported as an ISerializerDelegate. Key, taken from uniqueKey, ties serialized records to
    /// this node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsTPumpTenacity> {
      public override long Key => uniqueKey;

      protected override void WriteChildren(TdsTPumpTenacity node, SerializerContext ctx) {
        
        ctx.Write(node.Tenacity);
      }

      protected override TdsTPumpTenacity CreateObject(SerializerContext ctx) {
        // Reads exactly what WriteChildren wrote, one child, and casts it back to
        // TdsCommonTenacity.
        return new TdsTPumpTenacity((TdsCommonTenacity)ctx.Read(), 0);
      }
    }

    private const long uniqueKey = 639276723739508877L;

    /// <summary>
    /// Applies the replacer to the single child and emits a fresh node from the result.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return TdsEmit.Instance.CreateTPumpTenacity(
                  ctx.Apply<TdsCommonTenacity>(Tenacity)
                  );
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsTPumpTenacity> {
      public Builder(TdsTPumpTenacity origin = default) 
        : base(origin) {
        if (origin != null) {
          // When editing an existing node, the builder starts out holding that node's child.
          this.tenacity.Value = origin.Tenacity;
        }
      }

      public override int TypeId => TdsConstants.TPumpTenacity;
      Member<TdsCommonTenacity> tenacity;

      public TdsCommonTenacity Tenacity {
        get {
          return this.tenacity.Value; 
        }
        set {
          // Null is rejected here when the value is set, rather than later at build time.
          this.tenacity.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Tenacity value can't be null."), this);
        }
      }

      public TBuilder GetTenacityBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TdsCommonTenacity 
        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref this.tenacity);
      }

      public void SetTenacityBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : TdsCommonTenacity {
        this.tenacity.SetBuilder((IAstBuilder<TdsCommonTenacity>)builder, this);
      }

      public MemberProxy<TdsCommonTenacity> GetTenacitySlot()  {
        return CreateMemberProxy(this, static builder => ref builder.tenacity);
      }

      /// <summary>
      /// A child that was never set surfaces as an ArgumentNullException. It is turned into the
      /// builder's missing-member exception.
      /// </summary>
      protected override TdsTPumpTenacity BuildImpl() {
        try {
          return TdsEmit.Instance.TPumpTenacity(
                  this.tenacity.GetValue()
                  );
        } catch (System.ArgumentNullException ex) {
          throw GetMissingMemberException(ex);
        }
      }
    }

  }
}
