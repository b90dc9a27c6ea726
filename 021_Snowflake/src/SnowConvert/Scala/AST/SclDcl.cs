/*
 * Defines Scala declaration nodes for the syntax tree. An abstract base asks every declaration for
 * its names and a type name, and three sealed-shape subclasses each pair a keyword token with one
 * child declaration: a function, a type or a value declaration. Each subclass checks its members
 * for null at internal construction, exposes its two children through indexed slots, rebuilds
 * itself through SclEmit for copies and replacements, and serializes the keyword before the child
 * so reading can follow the same order. Its nested Builder holds only the child and produces a
 * node either by copying an origin node or through SclEmit.
 */
#nullable enable
namespace Snowflake.SnowConvert.Scala.AST
{
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;
  using System;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;

  /// <summary>
  /// Common base for the declaration variants; subclasses decide how names and the type name are
  /// derived from their child declaration.
  /// </summary>
  public abstract class SclDcl : SclCompound, ISclMultipleNames
  {
    public const string NodeName = "Dcl";

    /// <summary>
    /// Subclasses may return an empty array when the declaration contributes no names, as the type
    /// declaration variant does.
    /// </summary>
    public abstract string[] GetNames();

    public abstract string GetTypeName();

    /// <summary>
    /// Each protected constructor only forwards to the matching base constructor so subclasses can
    /// reach every construction path of SclCompound.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected
    SclDcl(int __filler)
        : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected
    SclDcl(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected
    SclDcl(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Location-only construction always forwards isError as true, so this path produces an error
    /// node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected
    SclDcl(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected
    SclDcl(PlainAtom node)
        : base(node)
    {
    }

  }

  /// <summary>
  /// Function declaration node: a def keyword plus the function declaration it introduces; names
  /// and type name are taken from the child.
  /// </summary>
  public class SclDclFunDcl : SclDcl
  {
    public readonly SclKeyword Def;
    public readonly SclFunDcl FunDcl;
    public const string NodeName = "DclFunDcl";
    /// <summary>
    /// Created on first access of Factory and then reused from this static field.
    /// </summary>
    private static Factory31? factory;
    /// <summary>
    /// Returned as the serializer Key for this node type.
    /// </summary>
    private const long uniqueKey = 637648824068984478L;

    public override string[] GetNames()
    {
      return FunDcl.GetNames();
    }

    public override string GetTypeName()
    {
      return FunDcl.GetTypeName();
    }

    [ExcludeFromCodeCoverage]
    internal
    SclDclFunDcl(SclKeyword def, SclFunDcl funDcl)
        : this(MemberValidation(def, funDcl) ? def : default, funDcl, 0) { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclKeyword def, SclFunDcl funDcl)
    {
      // Members are checked in declaration order, so when both are null the exception names Def.
      string paramName;
      if(def is null) paramName = "Def";
      else if(funDcl is null) paramName = "FunDcl";
      else return true;
      throw new ArgumentNullException(paramName, "SclDclFunDcl must not contain null members.");
    }

    [ExcludeFromCodeCoverage]
    protected
    SclDclFunDcl(SclKeyword def, SclFunDcl funDcl, int __filler)
        : base(0)
    {
      Def = def;
      FunDcl = funDcl;
    }

    [ExcludeFromCodeCoverage]
    internal
    SclDclFunDcl(SclKeyword def, SclFunDcl funDcl, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(def, funDcl) ? def : default, funDcl){}

    [ExcludeFromCodeCoverage]
    protected
    SclDclFunDcl(ref LocationInfo locationInfo, SclKeyword def, SclFunDcl funDcl)
        : base(ref locationInfo, false)
    {
      Def = def;
      FunDcl = funDcl;
    }

    [ExcludeFromCodeCoverage]
    protected
    SclDclFunDcl(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Used by the factory to build an error node from raw text, leaving both members unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal
    SclDclFunDcl(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Used by the factory for an error node at a location; members stay unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal
    SclDclFunDcl(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected
    SclDclFunDcl(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return SclConstants.DclFunDcl;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot 0 is the keyword and slot 1 the child declaration, matching SlotCount of 2; any other
      // index throws ArgumentException.
      if(index == 0)
      return slot.Fill(Def);
      if(index == 1)
      return slot.Fill(FunDcl);
      throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<SclDclFunDcl, Builder> Factory
    {
      // The null-coalescing assignment creates the factory once and caches it for later calls.
      get { return factory ?? (factory = new Factory31()); }
    }

    [ExcludeFromCodeCoverage]
    public SclDclFunDcl Copy(SclFunDcl? funDcl = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
      // The keyword is always kept; a null funDcl argument keeps the current child, so Copy() with
      // no arguments yields a copy with both original members.
      SclDclFunDcl copy = SclEmit.Instance.CreateDclFunDcl(Def, funDcl ?? FunDcl);
      // Links the new node to this one through the optional token source so the copy can be
      // tracked.
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Both children pass through the replacer context before the node is rebuilt, so a
      // replacement of either the keyword or the child shows up in the result.
      return SclEmit.Instance.CreateDclFunDcl(ctx.Apply<SclKeyword>(Def), ctx.Apply<SclFunDcl>(FunDcl));
    }

    [ExcludeFromCodeCoverage]
    private class Factory31 : Factory<SclDclFunDcl, Builder>
    {
      protected override SclDclFunDcl CreateErrorNode(ref LocationInfo location)
      {
        return new SclDclFunDcl(ref location);
      }

      protected override SclDclFunDcl CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SclDclFunDcl(text);
      }

      public override Builder CreateBuilder(SclDclFunDcl node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal
    class Serializer : CompoundSerializer<SclDclFunDcl>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(SclDclFunDcl node, SerializerContext ctx)
      {
        // Write order is keyword then child; CreateObject reads in that same order, so changing
        // one side requires changing the other.
        ctx.Write(node.Def);
        ctx.Write(node.FunDcl);
      }

      protected override SclDclFunDcl CreateObject(SerializerContext ctx)
      {
        // Uses the unchecked filler constructor, so no null validation happens on deserialization.
        return new SclDclFunDcl((SclKeyword) ctx.Read(), (SclFunDcl) ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public
    new
    class Builder : CompoundBuilder<SclDclFunDcl>
    {
      private Member<SclFunDcl> funDcl;

      public Builder(SclDclFunDcl? origin = null)
          : base(origin)
      {
        // Seeding from an origin preloads the child so an unchanged build copies the origin's
        // value.
        if(origin != null)
        {
          funDcl.Value = origin.FunDcl;
        }
      }

      public override int TypeId
      {
        get { return SclConstants.DclFunDcl; }
      }

      public SclFunDcl FunDcl
      {
        get { return funDcl.Value; }

        // Rejects null with ArgumentNullException before storing, so a null child can't be set
        // through this property.
        set { funDcl.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FunDcl value can't be null."), this); }
      }

      public
      TBuilder GetFunDclBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)where TNode : SclFunDcl where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Returns a nested builder for the child, created through the given factory and bound to
        // this builder's member by reference.
        return GetBuilder<SclFunDcl, TNode, TBuilder>(factory, ref funDcl);
      }

      public
      void SetFunDclBuilder<TNode>(IAstBuilder<TNode> builder)where TNode : SclFunDcl
      {
        // Attaches an existing builder as the source of the child, to be resolved when this
        // builder builds.
        funDcl.SetBuilder(builder, this);
      }

      public
      MemberProxy<SclFunDcl> GetFunDclSlot()
      {
        // The ref-returning lambda lets the proxy read and write this builder's own field rather
        // than a copy of it.
        return CreateMemberProxy<Builder, SclFunDcl>(this, __builder => ref __builder.funDcl);
      }

      protected override SclDclFunDcl BuildImpl()
      {
        // With an origin the result is a tracked copy that keeps the origin's keyword and takes
        // the current child value.
        if(Origin != null) return Origin.Copy(funDcl.GetValue(), CopyTrackerToken);
        // Without an origin the node comes from SclEmit with the pending comments; an
        // ArgumentNullException there is turned into the missing-member exception for this
        // builder.
        try { return SclEmit.Instance.DclFunDcl(funDcl.GetValue(), Comments); }
        catch(ArgumentNullException e) { throw GetMissingMemberException(e); }
      }
    }
  }

  /// <summary>
  /// Type declaration node: a type keyword plus the type declaration it introduces.
  /// </summary>
  public class SclDclTypeDcl : SclDcl
  {
    public readonly SclKeyword Type;
    public readonly SclTypeDcl TypeDcl;
    public const string NodeName = "DclTypeDcl";
    private static Factory32? factory;
    private const long uniqueKey = 637649718520965465L;

    public override string[] GetNames()
    {
      // Always yields an empty array, so this variant contributes no names, while its type name
      // still comes from the child.
      return Array.Empty<string>();
    }

    public override string GetTypeName()
    {
      // Reads the child's name through GetName, unlike the other two variants, which call
      // GetTypeName on their child.
      return TypeDcl.GetName();
    }

    [ExcludeFromCodeCoverage]
    internal
    SclDclTypeDcl(SclKeyword type, SclTypeDcl typeDcl)
        : this(MemberValidation(type, typeDcl) ? type : default, typeDcl, 0) { }

    /// <summary>
    /// Same check order as the other variants: the keyword first, so when both are null the
    /// exception names Type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclKeyword type, SclTypeDcl typeDcl)
    {
      string paramName;
      if(type is null) paramName = "Type";
      else if(typeDcl is null) paramName = "TypeDcl";
      else return true;
      throw new ArgumentNullException(paramName, "SclDclTypeDcl must not contain null members.");
    }

    [ExcludeFromCodeCoverage]
    protected
    SclDclTypeDcl(SclKeyword type, SclTypeDcl typeDcl, int __filler)
        : base(0)
    {
      Type = type;
      TypeDcl = typeDcl;
    }

    [ExcludeFromCodeCoverage]
    internal
    SclDclTypeDcl(SclKeyword type, SclTypeDcl typeDcl, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(type, typeDcl) ? type : default, typeDcl){}

    [ExcludeFromCodeCoverage]
    protected
    SclDclTypeDcl(ref LocationInfo locationInfo, SclKeyword type, SclTypeDcl typeDcl)
        : base(ref locationInfo, false)
    {
      Type = type;
      TypeDcl = typeDcl;
    }

    [ExcludeFromCodeCoverage]
    protected
    SclDclTypeDcl(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal
    SclDclTypeDcl(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal
    SclDclTypeDcl(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected
    SclDclTypeDcl(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return SclConstants.DclTypeDcl;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot 0 holds the keyword and slot 1 the type declaration; other indices throw.
      if(index == 0)
      return slot.Fill(Type);
      if(index == 1)
      return slot.Fill(TypeDcl);
      throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<SclDclTypeDcl, Builder> Factory
    {
      get { return factory ?? (factory = new Factory32()); }
    }

    [ExcludeFromCodeCoverage]
    public SclDclTypeDcl Copy(SclTypeDcl? typeDcl = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
      // A null typeDcl keeps the current child; the keyword is always carried over.
      SclDclTypeDcl copy = SclEmit.Instance.CreateDclTypeDcl(Type, typeDcl ?? TypeDcl);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Rebuilds from both children after the replacer context has applied to each.
      return SclEmit.Instance.CreateDclTypeDcl(ctx.Apply<SclKeyword>(Type), ctx.Apply<SclTypeDcl>(TypeDcl));
    }

    [ExcludeFromCodeCoverage]
    private class Factory32 : Factory<SclDclTypeDcl, Builder>
    {
      protected override SclDclTypeDcl CreateErrorNode(ref LocationInfo location)
      {
        return new SclDclTypeDcl(ref location);
      }

      protected override SclDclTypeDcl CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SclDclTypeDcl(text);
      }

      public override Builder CreateBuilder(SclDclTypeDcl node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal
    class Serializer : CompoundSerializer<SclDclTypeDcl>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(SclDclTypeDcl node, SerializerContext ctx)
      {
        // Keyword first, then child; CreateObject reads back in that order.
        ctx.Write(node.Type);
        ctx.Write(node.TypeDcl);
      }

      protected override SclDclTypeDcl CreateObject(SerializerContext ctx)
      {
        return new SclDclTypeDcl((SclKeyword) ctx.Read(), (SclTypeDcl) ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public
    new
    class Builder : CompoundBuilder<SclDclTypeDcl>
    {
      private Member<SclTypeDcl> typeDcl;

      /// <summary>
      /// Preloads the child from the origin so an unchanged build reproduces it as a copy.
      /// </summary>
      public Builder(SclDclTypeDcl? origin = null)
          : base(origin)
      {
        if(origin != null)
        {
          typeDcl.Value = origin.TypeDcl;
        }
      }

      public override int TypeId
      {
        get { return SclConstants.DclTypeDcl; }
      }

      public SclTypeDcl TypeDcl
      {
        get { return typeDcl.Value; }

        // Null is rejected before the member is changed.
        set { typeDcl.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TypeDcl value can't be null."), this); }
      }

      public
      TBuilder GetTypeDclBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)where TNode : SclTypeDcl where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<SclTypeDcl, TNode, TBuilder>(factory, ref typeDcl);
      }

      public
      void SetTypeDclBuilder<TNode>(IAstBuilder<TNode> builder)where TNode : SclTypeDcl
      {
        typeDcl.SetBuilder(builder, this);
      }

      public
      MemberProxy<SclTypeDcl> GetTypeDclSlot()
      {
        return CreateMemberProxy<Builder, SclTypeDcl>(this, __builder => ref __builder.typeDcl);
      }

      protected override SclDclTypeDcl BuildImpl()
      {
        // Copies the origin with the current child when an origin exists, otherwise builds through
        // SclEmit and maps a missing child to the missing-member exception.
        if(Origin != null) return Origin.Copy(typeDcl.GetValue(), CopyTrackerToken);
        try { return SclEmit.Instance.DclTypeDcl(typeDcl.GetValue(), Comments); }
        catch(ArgumentNullException e) { throw GetMissingMemberException(e); }
      }
    }
  }

  /// <summary>
  /// Value declaration node: a val keyword plus its value declaration, also exposing the child
  /// through the ISclDclDef members.
  /// </summary>
  public class SclDclValDcl : SclDcl, ISclDclDef
  {
    public readonly SclKeyword Val;
    public readonly SclValDcl ValDcl;
    public const string NodeName = "DclValDcl";
    private static Factory33? factory;
    private const long uniqueKey = 637648912717975101L;

    public override string[] GetNames()
    {
      return ValDcl.GetNames();
    }

    public override string GetTypeName()
    {
      return ValDcl.GetTypeName();
    }

    public ISclAst GetDclDef()
    {
      // The child value declaration serves as the definition part.
      return ValDcl;
    }

    public SclExpr GetExpression()
    {
      // Always yields null, so callers asking for an initializer expression get none from this
      // variant.
      return null;
    }

    public bool IsVarValTupleDcl()
    {
      // Always false for this variant.
      return false;
    }

    [ExcludeFromCodeCoverage]
    internal
    SclDclValDcl(SclKeyword val, SclValDcl valDcl)
        : this(MemberValidation(val, valDcl) ? val : default, valDcl, 0) { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclKeyword val, SclValDcl valDcl)
    {
      string paramName;
      if(val is null) paramName = "Val";
      else if(valDcl is null) paramName = "ValDcl";
      else return true;
      throw new ArgumentNullException(paramName, "SclDclValDcl must not contain null members.");
    }

    [ExcludeFromCodeCoverage]
    protected
    SclDclValDcl(SclKeyword val, SclValDcl valDcl, int __filler)
        : base(0)
    {
      Val = val;
      ValDcl = valDcl;
    }

    [ExcludeFromCodeCoverage]
    internal
    SclDclValDcl(SclKeyword val, SclValDcl valDcl, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(val, valDcl) ? val : default, valDcl){}

    [ExcludeFromCodeCoverage]
    protected
    SclDclValDcl(ref LocationInfo locationInfo, SclKeyword val, SclValDcl valDcl)
        : base(ref locationInfo, false)
    {
      Val = val;
      ValDcl = valDcl;
    }

    [ExcludeFromCodeCoverage]
    protected
    SclDclValDcl(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal
    SclDclValDcl(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal
    SclDclValDcl(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected
    SclDclValDcl(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return SclConstants.DclValDcl;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot 0 holds the keyword and slot 1 the value declaration; other indices throw.
      if(index == 0)
      return slot.Fill(Val);
      if(index == 1)
      return slot.Fill(ValDcl);
      throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<SclDclValDcl, Builder> Factory
    {
      get { return factory ?? (factory = new Factory33()); }
    }

    [ExcludeFromCodeCoverage]
    public SclDclValDcl Copy(SclValDcl? valDcl = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
      // A null valDcl keeps the current child; the keyword is always kept.
      SclDclValDcl copy = SclEmit.Instance.CreateDclValDcl(Val, valDcl ?? ValDcl);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Rebuilds from the keyword and child after each passes through the replacer context.
      return SclEmit.Instance.CreateDclValDcl(ctx.Apply<SclKeyword>(Val), ctx.Apply<SclValDcl>(ValDcl));
    }

    [ExcludeFromCodeCoverage]
    private class Factory33 : Factory<SclDclValDcl, Builder>
    {
      protected override SclDclValDcl CreateErrorNode(ref LocationInfo location)
      {
        return new SclDclValDcl(ref location);
      }

      protected override SclDclValDcl CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SclDclValDcl(text);
      }

      public override Builder CreateBuilder(SclDclValDcl node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal
    class Serializer : CompoundSerializer<SclDclValDcl>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(SclDclValDcl node, SerializerContext ctx)
      {
        // Keyword first, then child, matching the read order in CreateObject.
        ctx.Write(node.Val);
        ctx.Write(node.ValDcl);
      }

      protected override SclDclValDcl CreateObject(SerializerContext ctx)
      {
        return new SclDclValDcl((SclKeyword) ctx.Read(), (SclValDcl) ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public
    new
    class Builder : CompoundBuilder<SclDclValDcl>
    {
      private Member<SclValDcl> valDcl;

      public Builder(SclDclValDcl? origin = null)
          : base(origin)
      {
        if(origin != null)
        {
          // Preloads the child so a build without changes copies the origin.
          valDcl.Value = origin.ValDcl;
        }
      }

      public override int TypeId
      {
        get { return SclConstants.DclValDcl; }
      }

      public SclValDcl ValDcl
      {
        get { return valDcl.Value; }

        // Null is rejected before the member is changed.
        set { valDcl.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ValDcl value can't be null."), this); }
      }

      public
      TBuilder GetValDclBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)where TNode : SclValDcl where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<SclValDcl, TNode, TBuilder>(factory, ref valDcl);
      }

      public
      SclValDcl.Builder GetValDclBuilder()
      {
        // Convenience overload that uses SclValDcl's own factory, so the caller gets a
        // SclValDcl.Builder without naming a factory.
        return GetValDclBuilder(SclValDcl.Factory);
      }

      public
      void SetValDclBuilder<TNode>(IAstBuilder<TNode> builder)where TNode : SclValDcl
      {
        valDcl.SetBuilder(builder, this);
      }

      public
      MemberProxy<SclValDcl> GetValDclSlot()
      {
        return CreateMemberProxy<Builder, SclValDcl>(this, __builder => ref __builder.valDcl);
      }

      protected override SclDclValDcl BuildImpl()
      {
        // An origin leads to a tracked copy with the current child; otherwise SclEmit builds the
        // node, and a missing child surfaces as the missing-member exception.
        if(Origin != null) return Origin.Copy(valDcl.GetValue(), CopyTrackerToken);
        try { return SclEmit.Instance.DclValDcl(valDcl.GetValue(), Comments); }
        catch(ArgumentNullException e) { throw GetMissingMemberException(e); }
      }
    }
  }
}
