/*
 * Models one declarator inside a variable statement: an identifier Name and an optional JSVarInit
 * initializer. Nodes are made through constructors that check Name for null. They can also be read
 * back by the exported Serializer, in the same order that WriteChildren writes them, or rebuilt
 * through Copy or Replace, both of which call JSEmit.Instance. Builder holds mutable copies of the
 * two children and turns them into a node in BuildImpl. When the builder was started from an
 * existing node, BuildImpl reuses Copy so that the copy is tracked.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST {
  /// <summary>
  /// Represents the non-terminal as a node in the syntax tree.
  /// </summary>
  /// <remarks>JSVarDeclarator : JSVarDecl</remarks>
  public class JSVarDeclarator : JSVarDecl {
    /// <summary>The name of this node type.</summary>
    public const string NodeName = "VarDeclarator";

    /// <summary>
    /// Created on the first read of the Factory property and reused by every later read.
    /// </summary>
    private static NodeFactory factory;
    #region NodeFactory
    /// <summary>
    /// Describes the node's creation.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    private class NodeFactory : Factory<JSVarDeclarator, Builder> {
      /// <summary>Called when an error node is needed.</summary>
      protected override JSVarDeclarator CreateErrorNode(ref LocationInfo location) {
        return new JSVarDeclarator(ref location);
      }
      /// <summary>Called when an error node is needed.</summary>
      protected override JSVarDeclarator CreateErrorNode(Sequence<PlainAtom> text) {
        return new JSVarDeclarator(text);
      }
      /// <summary>Called to create a different builder for a given node.</summary>
      public override Builder CreateBuilder(JSVarDeclarator node) {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Returned by Serializer.Key; being a compile-time constant, the same key is reported on every
    /// run.
    /// </summary>
    private const long uniqueKey = 635931956088696498L;
    #region Serializer
    [ExcludeFromCodeCoverage()]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<JSVarDeclarator> {
      public override long Key { get { return uniqueKey; } }
      /// <summary>
      /// Order matters: Name is written first, then Init, and CreateObject reads them back in that
      /// same order.
      /// </summary>
      protected override void WriteChildren(JSVarDeclarator node, SerializerContext ctx) {
        ctx.Write(node.Name);
        node.Init.Serialize(ctx);
      }
      /// <summary>
      /// Goes through the filler constructor, which skips MemberValidation, so a deserialized Name
      /// is not checked for null here.
      /// </summary>
      protected override JSVarDeclarator CreateObject(SerializerContext ctx) {
        return new JSVarDeclarator(
          (JSIdent) ctx.Read()
          , Option<JSVarInit>.Read(ctx)
          , 0
        );
      }
    }
    #endregion
    #endregion

    #region Children
    public readonly Zenletia.Common.AST.Option<JSVarInit> Init;
    public readonly JSIdent Name;
    #endregion

    #region Constructors
    /// <summary>
    /// The conditional runs MemberValidation before delegating, so a null Name throws
    /// ArgumentNullException naming "Name" before any field is assigned; Init is an Option and is
    /// not checked.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal JSVarDeclarator(JSIdent name, Zenletia.Common.AST.Option<JSVarInit> init)
      : this(MemberValidation(name) && true ? name : null, init, 0) {
    }
    [ExcludeFromCodeCoverage()]
    private static bool MemberValidation(JSIdent name) {
      string name0 = name == null ? "Name" : null;
      if(name0 != null) throw new ArgumentNullException(name0, "JSVarDeclarator must not contain null members.");
      return true;
    }
    /// <summary>
    /// The extra int only tells this overload apart from the public one; it assigns both children
    /// without any validation.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected JSVarDeclarator(JSIdent name, Zenletia.Common.AST.Option<JSVarInit> init, int __filler)
      : base(0) {
      Name = name;
      Init = init;
    }

    [ExcludeFromCodeCoverage()]
    internal JSVarDeclarator(JSIdent name, Zenletia.Common.AST.Option<JSVarInit> init, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(name) && true ? name : null, init) {
    }
    [ExcludeFromCodeCoverage()]
    protected JSVarDeclarator(ref LocationInfo locationInfo, JSIdent name, Zenletia.Common.AST.Option<JSVarInit> init)
      : base(ref locationInfo, false) {
      Name = name;
      Init = init;
    }
    /// <summary>
    /// Leaves Name and Init unassigned; the base receives only the location and the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected JSVarDeclarator(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
    }
    /// <summary>
    /// Error node built from raw text, used by NodeFactory.CreateErrorNode.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal JSVarDeclarator(Sequence<PlainAtom> text)
      : base(text) { }
    /// <summary>
    /// Error node carrying only a location, with the error flag passed as true; the other
    /// CreateErrorNode overload uses it.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal JSVarDeclarator(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage()]
    protected JSVarDeclarator(PlainAtom node)
      : base(node) { }
    #endregion

    #region Overrides
    [ExcludeFromCodeCoverage()]
    protected override int AstType { get { return JSConstants.VarDeclarator; } }
    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot) {
      // Slot 0 is Name and slot 1 is Init, matching SlotCount of 2; any other index, negative ones
      // included, throws ArgumentException.
      if(index == 0) return slot.Fill(Name);
      else if(index == 1) return Init.Fill(ref slot);
      else throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage()]
    protected override int SlotCount { get { return 2; } }
    #endregion

    #region Extensions
    [ExcludeFromCodeCoverage()]
    public static Factory<JSVarDeclarator, Builder> Factory {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    /// <summary>
    /// A null argument keeps the current child, so Copy() reproduces this node. Passing an init,
    /// even an empty Option, replaces Init, because only a null nullable falls back.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public JSVarDeclarator Copy(JSIdent name = null, Option<JSVarInit>? init = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var node = JSEmit.Instance.CreateVarDeclarator(name == null ? Name : name, init != null ? init.Value : Init);
      // Records the new node against this one through the optional tracker token source.
      TrackCopy(node, trackerTokenSource);
      return node;
    }
    #endregion

    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx) =>
        JSEmit.Instance.CreateVarDeclarator(ctx.Apply(Name), ctx.Apply(Init));
    /// <summary>Builder class to create and modify abstract syntax trees.</summary>
    [ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<JSVarDeclarator> {
      #region Members
      private JSIdent name;
      private Member<JSVarInit> init;
      #endregion

      #region Constructors
      /// <summary>
      /// Init is copied only when the origin has one, so an origin without an initializer leaves
      /// the builder's init member unset.
      /// </summary>
      public Builder(JSVarDeclarator origin = null)
        : base(origin) {
        if(origin != null) {
          this.name = origin.Name;
          if(origin.Init.HasValue)
            this.init.Value = origin.Init.Value;
        }
      }
      #endregion

      #region Overrides
      public override int TypeId { get { return JSConstants.VarDeclarator; } }
      #endregion

      #region Properties
      public JSIdent Name {
        get { return name; }
        // Null is refused only when there is no origin; with an origin, a null name reaches Copy,
        // which then keeps the origin's Name.
        set { if(base.Origin == null && value == null) throw new System.ArgumentNullException("value", "Name value can't be null."); name = value; base.SetModified(); }
      }
      public JSVarInit Init {
        get { return init.Value; }
        set { this.init.SetValue(value, this); }
      }
      public TBuilder GetInitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : JSVarInit
        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref this.init);
      }
      public void SetInitBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : JSVarInit {
        this.init.SetBuilder(builder, this);
      }
      public MemberProxy<JSVarInit> GetInitSlot() {
        return CreateMemberProxy(this, (builder) => ref builder.init);
      }
      #endregion

      #region Methods
      /// <summary>
      /// With an origin, building goes through Copy so the result is tracked. A pending init
      /// builder, if one was set, is built and takes precedence over the stored init value.
      /// </summary>
      protected override JSVarDeclarator BuildImpl() {
        if(Origin != null)
          return Origin.Copy(
            name
            , init.Builder == null ? init.Value : Option.New<JSVarInit>(init.Builder.Build())
            , trackerTokenSource:CopyTrackerToken
          );
        else {
          try {
            return JSEmit.Instance.CreateVarDeclarator(
              name
              , init.Builder == null ? init.Value : Option.New<JSVarInit>(init.Builder.Build())
            );
          }
          catch(ArgumentNullException e) {
            // Turns a null-member failure raised while constructing the node into the builder's
            // missing-member exception.
            throw GetMissingMemberException(e);
          }
        }
      }
      #endregion
    }
  }
  #pragma warning restore
}
#pragma warning restore
