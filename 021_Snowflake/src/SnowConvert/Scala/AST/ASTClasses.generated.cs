using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
/*
 * PLEASE DO NOT MODIFY THIS FILE!
 * This file was automatically generated based on the given grammar.
*/ 
namespace Snowflake.SnowConvert.Scala.AST
{
  // *********************************************************************
  // file AST_Compound_TypeFunctionArgTypes.tmpl
  // *********************************************************************
  public class SclTypeFunctionArgTypes : SclType
  {
    public readonly SclFunctionArgTypes FunctionArgTypes;
    public readonly SclOperator RightArrow;
    public readonly SclType Type;
    /// <summary>
    /// The name looks like lambda[args,ret]; for argument types named "Int" and a return type named
    /// "String", the text would be lambda[Int,String]. Both the argument list and Type must be
    /// non-null.
    /// </summary>
    public override string GetName() { return $"{"lambda"}{"["}{FunctionArgTypes.GetName()}{","}{this.GetReturnTypeName()}{"]"}"; }

    /// <summary>
    /// The name of this node.
    /// </summary>
    public const string NodeName = "TypeFunctionArgTypes";

    /// <summary>
    /// Get's the string name of the return type from a lambda type.
    /// </summary>
    public string GetReturnTypeName()
    {
        return this.Type.GetName();
    }

    /// <summary>
    /// Get's the list of strings of the params type from a lambda type.
    /// </summary>
    public IEnumerable<string> GetParamTypeNames()
    {
        return this.FunctionArgTypes.GetTypeParamNames();
    }

    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    internal SclTypeFunctionArgTypes(SclFunctionArgTypes functionArgTypes, SclOperator rightArrow, SclType type) : this(MemberValidation(functionArgTypes, rightArrow, type) ? functionArgTypes : null, rightArrow, type, 0) { }
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    static bool MemberValidation(SclFunctionArgTypes functionArgTypes, SclOperator rightArrow, SclType type)
    {
      // Only the first null member found is reported; with several nulls, the rest show up one at
      // a time on later attempts.
      var nullMemberName =
                        functionArgTypes == null ? "FunctionArgTypes" :
rightArrow == null ? "RightArrow" :
type == null ? "Type" :
null;
      if (nullMemberName != null)
      {
        throw new ArgumentNullException(nullMemberName, "SclTypeFunctionArgTypes must not contain null members.");
      }
      return true;
    }

    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected SclTypeFunctionArgTypes(SclFunctionArgTypes functionArgTypes, SclOperator rightArrow, SclType type, int __filler) : base(0) 
    {
      FunctionArgTypes = functionArgTypes;
      RightArrow = rightArrow;
      Type = type;
    }

    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    internal SclTypeFunctionArgTypes(SclFunctionArgTypes functionArgTypes, SclOperator rightArrow, SclType type, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(functionArgTypes, rightArrow, type) ? functionArgTypes : null, rightArrow, type) { }
    /// <param name="locationInfo">LocationInfo of the object to be built.</param>
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected SclTypeFunctionArgTypes(ref LocationInfo locationInfo, SclFunctionArgTypes functionArgTypes, SclOperator rightArrow, SclType type) : base(ref locationInfo, false) 
    {
      FunctionArgTypes = functionArgTypes;
      RightArrow = rightArrow;
      Type = type;
    }

    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected SclTypeFunctionArgTypes(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected internal SclTypeFunctionArgTypes(Sequence<PlainAtom> text) : base(text) {}
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected internal SclTypeFunctionArgTypes(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected SclTypeFunctionArgTypes(PlainAtom node) : base(node) {}
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected override int AstType { get { return SclConstants.TypeFunctionArgTypes; } }

    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot indices follow declaration order and match the serialized order: 0 the argument
      // types, 1 the arrow, 2 the return type. SlotCount must stay 3 to match.
      switch (index)
      {
        case 0:
          return slot.Fill(FunctionArgTypes);
        case 1:
          return slot.Fill(RightArrow);
        case 2:
          return slot.Fill(Type);
      }
      // Any index outside 0 to 2 is a caller error.
      throw new ArgumentException("Index out of bounds");
    }

    /// <summary>
    /// The count of slots of this node.
    /// </summary>
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected override int SlotCount { get { return 3; } }

    static Factory231 factory;
    /// <summary>
    /// The node factory.
    /// </summary>
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    public static new Factory<SclTypeFunctionArgTypes, SclTypeFunctionArgTypes.Builder> Factory { get { return factory ?? (factory = new Factory231()); } }

    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    public SclTypeFunctionArgTypes Copy(SclFunctionArgTypes functionArgTypes = null, SclType type = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // RightArrow is always carried over from this node because Copy takes no argument for it;
      // only the argument list and return type can be swapped. A null argument means keep the
      // current member, so Copy cannot clear a member.
      var obj = SclEmit.Instance.CreateTypeFunctionArgTypes(functionArgTypes ?? FunctionArgTypes, RightArrow, type ?? Type);
      TrackCopy(obj, trackerTokenSource);
      return obj;
    }

    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected override Compound Replace(ReplacerContext ctx)
    {
      // RightArrow also passes through the replacer here, unlike Copy, so a replacement can change
      // the arrow.
      return SclEmit.Instance.CreateTypeFunctionArgTypes(ctx.Apply(FunctionArgTypes), ctx.Apply(RightArrow), ctx.Apply(Type));
    }

    /// <summary>
    /// The builder of the factory of this type of node.
    /// </summary>
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    new sealed class Factory231: Factory<SclTypeFunctionArgTypes, SclTypeFunctionArgTypes.Builder>
    {
      /// <summary>
      /// Error nodes use the constructors that mark the node as an error and leave all members
      /// null.
      /// </summary>
      protected override SclTypeFunctionArgTypes CreateErrorNode(ref LocationInfo location) { return new SclTypeFunctionArgTypes(ref location); }
      protected override SclTypeFunctionArgTypes CreateErrorNode(Sequence<PlainAtom> text) { return new SclTypeFunctionArgTypes(text); }
      public override SclTypeFunctionArgTypes.Builder CreateBuilder(SclTypeFunctionArgTypes node) { return new SclTypeFunctionArgTypes.Builder(node); }
    }

    /// <summary>
    /// Serialization logic.
    /// </summary>
    // uniqueKey: 637666073244189347
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SclTypeFunctionArgTypes>
    {
      /// <summary>
      /// This key picks the serializer when data is read back, so it must stay unique and unchanged
      /// while stored data written with it is still read.
      /// </summary>
      private const long uniqueKey = 637666073244189347;
      /// <summary>
      /// The key that determines the serializer for this type of object.
      /// </summary>
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(SclTypeFunctionArgTypes node, SerializerContext ctx)
      {
        // Write order is part of the stored format, and CreateObject reads back in the same order.
        // Reordering or adding members breaks data written earlier.
        ctx.Write(node.FunctionArgTypes);
        ctx.Write(node.RightArrow);
        ctx.Write(node.Type);
      }

      protected override SclTypeFunctionArgTypes CreateObject(SerializerContext ctx)
      {
        // The reads must follow the order WriteChildren wrote them: arg types, arrow, return type.
        // The filler constructor skips MemberValidation, so a stream holding null children gives a
        // node with null members instead of throwing.
        return new SclTypeFunctionArgTypes((SclFunctionArgTypes)(ctx.Read()), (SclOperator)(ctx.Read()), (SclType)(ctx.Read()), 0);
      }
    }

    /// <summary>
    /// Builder-type for TypeFunctionArgTypes
    /// </summary>
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    public class Builder: CompoundBuilder<SclTypeFunctionArgTypes>
    {
      /// <summary>
      /// Creates a new builder for TypeFunctionArgTypes
      /// </summary>
      public Builder(SclTypeFunctionArgTypes origin = null) : base(origin)
      {
        if (origin != null)
        {
          // RightArrow is not copied into the builder. Only the origin keeps it, so a builder
          // without an origin has no way to supply an arrow.
          functionArgTypes.Value = origin.FunctionArgTypes;
          type.Value = origin.Type;
        }
      }

      public override int TypeId { get { return SclConstants.TypeFunctionArgTypes; } }

      Member<SclFunctionArgTypes> functionArgTypes;
      /// <summary>
      /// The FunctionArgTypes.
      /// </summary>
      public SclFunctionArgTypes FunctionArgTypes { get { return functionArgTypes.Value; } set { functionArgTypes.SetValue(value ?? throw new System.ArgumentNullException("value", "FunctionArgTypes value can't be null."), this); } }
      /// <summary>
      /// The Builder of the FunctionArgTypes.
      /// </summary>
      public TBuilder GetFunctionArgTypesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclFunctionArgTypes where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder(factory, ref functionArgTypes); }
      /// <summary>
      /// Sets the node builder of the FunctionArgTypes.
      /// </summary>
      public void SetFunctionArgTypesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclFunctionArgTypes { functionArgTypes.SetBuilder(builder, this); }
      /// <summary>
      /// Member proxy for FunctionArgTypes.
      /// </summary>
      public MemberProxy<SclFunctionArgTypes> GetFunctionArgTypesSlot() { return CreateMemberProxy(this, new MemberAccessor<SclFunctionArgTypes, SclTypeFunctionArgTypes.Builder>(m => ref m.functionArgTypes)); }
      Member<SclType> type;
      /// <summary>
      /// The Type.
      /// </summary>
      public SclType Type { get { return type.Value; } set { type.SetValue(value ?? throw new System.ArgumentNullException("value", "Type value can't be null."), this); } }
      /// <summary>
      /// The Builder of the Type.
      /// </summary>
      public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclType where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder(factory, ref type); }
      /// <summary>
      /// Sets the node builder of the Type.
      /// </summary>
      public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclType { type.SetBuilder(builder, this); }
      /// <summary>
      /// Member proxy for Type.
      /// </summary>
      public MemberProxy<SclType> GetTypeSlot() { return CreateMemberProxy(this, new MemberAccessor<SclType, SclTypeFunctionArgTypes.Builder>(m => ref m.type)); }

      protected override SclTypeFunctionArgTypes BuildImpl()
      {
        // With an origin, the node is rebuilt through Copy, so RightArrow is always taken from the
        // origin and the builder's comments are not applied; only the two builder members can
        // change.
        if (Origin != null) { return Origin.Copy(functionArgTypes.GetValue(), type.GetValue(), CopyTrackerToken); }
        try { return SclEmit.Instance.TypeFunctionArgTypes(functionArgTypes.GetValue(), type.GetValue(), Comments); }
        catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
      }
    }
  }

  // *********************************************************************
  // file AST_Compound_TypeInfixType.tmpl
  // *********************************************************************
  public class SclTypeInfixType : SclType
  {
    public readonly SclInfixType InfixType;
    public readonly Option<SclExistentialClause> ExistentialClause;
    /// <summary>
    /// The existential clause takes no part in the name, so two infix types that differ only in
    /// that clause have the same name.
    /// </summary>
    public override string GetName() { return this.InfixType.GetName(); }

    /// <summary>
    /// The name of this node.
    /// </summary>
    public const string NodeName = "TypeInfixType";

    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    internal SclTypeInfixType(SclInfixType infixType, Option<SclExistentialClause> existentialClause) : this(MemberValidation(infixType) ? infixType : null, existentialClause, 0) { }
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    static bool MemberValidation(SclInfixType infixType)
    {
      var nullMemberName =
        infixType == null ? "InfixType" :
null;
      if (nullMemberName != null)
      {
        throw new ArgumentNullException(nullMemberName, "SclTypeInfixType must not contain null members.");
      }
      return true;
    }

    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected SclTypeInfixType(SclInfixType infixType, Option<SclExistentialClause> existentialClause, int __filler) : base(0) 
    {
      InfixType = infixType;
      ExistentialClause = existentialClause;
    }

    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    internal SclTypeInfixType(SclInfixType infixType, Option<SclExistentialClause> existentialClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(infixType) ? infixType : null, existentialClause) { }
    /// <param name="locationInfo">LocationInfo of the object to be built.</param>
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected SclTypeInfixType(ref LocationInfo locationInfo, SclInfixType infixType, Option<SclExistentialClause> existentialClause) : base(ref locationInfo, false) 
    {
      InfixType = infixType;
      ExistentialClause = existentialClause;
    }

    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected SclTypeInfixType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected internal SclTypeInfixType(Sequence<PlainAtom> text) : base(text) {}
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected internal SclTypeInfixType(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected SclTypeInfixType(PlainAtom node) : base(node) {}
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected override int AstType { get { return SclConstants.TypeInfixType; } }

    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill(InfixType);
        case 1:
          // The Option fills the slot itself, so an absent clause is handled without a null slot.
          return ExistentialClause.Fill(ref slot);
      }
      throw new ArgumentException("Index out of bounds");
    }

    /// <summary>
    /// The count of slots of this node.
    /// </summary>
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected override int SlotCount { get { return 2; } }

    static Factory232 factory;
    /// <summary>
    /// The node factory.
    /// </summary>
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    public static new Factory<SclTypeInfixType, SclTypeInfixType.Builder> Factory { get { return factory ?? (factory = new Factory232()); } }

    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    public SclTypeInfixType Copy(SclInfixType infixType = null, Option<SclExistentialClause>? existentialClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Passing null for existentialClause keeps the current clause. A value of Option with no
      // content replaces it, which is the only way to drop an existing clause through Copy.
      var obj = SclEmit.Instance.CreateTypeInfixType(infixType ?? InfixType, existentialClause ?? ExistentialClause);
      TrackCopy(obj, trackerTokenSource);
      return obj;
    }

    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected override Compound Replace(ReplacerContext ctx)
    {
      return SclEmit.Instance.CreateTypeInfixType(ctx.Apply(InfixType), ctx.Apply(ExistentialClause));
    }

    /// <summary>
    /// The builder of the factory of this type of node.
    /// </summary>
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    new sealed class Factory232: Factory<SclTypeInfixType, SclTypeInfixType.Builder>
    {
      protected override SclTypeInfixType CreateErrorNode(ref LocationInfo location) { return new SclTypeInfixType(ref location); }
      protected override SclTypeInfixType CreateErrorNode(Sequence<PlainAtom> text) { return new SclTypeInfixType(text); }
      public override SclTypeInfixType.Builder CreateBuilder(SclTypeInfixType node) { return new SclTypeInfixType.Builder(node); }
    }

    // uniqueKey: 637643621754660744
    /// <summary>
    /// Serialization logic.
    /// </summary>
    // uniqueKey: 637643621754660744
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SclTypeInfixType>
    {
      private const long uniqueKey = 637643621754660744;
      /// <summary>
      /// The key that determines the serializer for this type of object.
      /// </summary>
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(SclTypeInfixType node, SerializerContext ctx)
      {
        // The Option writes itself so that an absent clause still takes its place in the stream.
        ctx.Write(node.InfixType);
        node.ExistentialClause.Serialize(ctx);
      }

      protected override SclTypeInfixType CreateObject(SerializerContext ctx)
      {
        // Reads mirror WriteChildren: the infix type first, then the Option, which carries its own
        // presence marker. Like the other constructor with a filler, it does no null check.
        return new SclTypeInfixType((SclInfixType)(ctx.Read()), Option<SclExistentialClause>.Read(ctx), 0);
      }
    }

    /// <summary>
    /// Builder-type for TypeInfixType
    /// </summary>
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    public class Builder: CompoundBuilder<SclTypeInfixType>
    {
      /// <summary>
      /// Creates a new builder for TypeInfixType
      /// </summary>
      public Builder(SclTypeInfixType origin = null) : base(origin)
      {
        if (origin != null)
        {
          infixType.Value = origin.InfixType;
          // An empty clause on the origin leaves the builder member unset rather than set to null.
          if (origin.ExistentialClause.HasValue) existentialClause.Value = origin.ExistentialClause.Value;
        }
      }

      public override int TypeId { get { return SclConstants.TypeInfixType; } }

      Member<SclInfixType> infixType;
      /// <summary>
      /// The InfixType.
      /// </summary>
      public SclInfixType InfixType { get { return infixType.Value; } set { infixType.SetValue(value ?? throw new System.ArgumentNullException("value", "InfixType value can't be null."), this); } }
      /// <summary>
      /// The Builder of the InfixType.
      /// </summary>
      public TBuilder GetInfixTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclInfixType where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder(factory, ref infixType); }
      /// <summary>
      /// The Builder of the InfixType.
      /// </summary>
      public SclInfixType.Builder GetInfixTypeBuilder() { return GetInfixTypeBuilder<SclInfixType, SclInfixType.Builder>(SclInfixType.Factory); }
      /// <summary>
      /// Sets the node builder of the InfixType.
      /// </summary>
      public void SetInfixTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclInfixType { infixType.SetBuilder(builder, this); }
      /// <summary>
      /// Member proxy for InfixType.
      /// </summary>
      public MemberProxy<SclInfixType> GetInfixTypeSlot() { return CreateMemberProxy(this, new MemberAccessor<SclInfixType, SclTypeInfixType.Builder>(m => ref m.infixType)); }
      Member<SclExistentialClause> existentialClause;
      /// <summary>
      /// The ExistentialClause.
      /// </summary>
      public SclExistentialClause ExistentialClause { get { return existentialClause.Value; } set { existentialClause.SetValue(value, this); } }
      /// <summary>
      /// The Builder of the ExistentialClause.
      /// </summary>
      public TBuilder GetExistentialClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclExistentialClause where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder(factory, ref existentialClause); }
      /// <summary>
      /// The Builder of the ExistentialClause.
      /// </summary>
      public SclExistentialClause.Builder GetExistentialClauseBuilder() { return GetExistentialClauseBuilder<SclExistentialClause, SclExistentialClause.Builder>(SclExistentialClause.Factory); }
      /// <summary>
      /// Sets the node builder of the ExistentialClause.
      /// </summary>
      public void SetExistentialClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclExistentialClause { existentialClause.SetBuilder(builder, this); }
      /// <summary>
      /// Member proxy for ExistentialClause.
      /// </summary>
      public MemberProxy<SclExistentialClause> GetExistentialClauseSlot() { return CreateMemberProxy(this, new MemberAccessor<SclExistentialClause, SclTypeInfixType.Builder>(m => ref m.existentialClause)); }

      protected override SclTypeInfixType BuildImpl()
      {
        // A pending ExistentialClause builder wins over a directly set value. An absent clause
        // arrives as a null value, which the Copy parameter declared as Option? may treat as
        // keep-the-original rather than remove.
        if (Origin != null) { return Origin.Copy(infixType.GetValue(), existentialClause.Builder?.Build() ?? existentialClause.Value, CopyTrackerToken); }
        try { return SclEmit.Instance.TypeInfixType(infixType.GetValue(), existentialClause.Builder?.Build() ?? existentialClause.Value); }
        catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
      }
    }
  }

  // *********************************************************************
  // file AST_Compound_ParamType.tmpl
  // *********************************************************************
  public abstract class SclParamType : SclCompound
  {
    /// <summary>
    /// The name of this node.
    /// </summary>
    public const string NodeName = "ParamType";
    /// <summary>
    /// The abstract base has no name of its own, so derived nodes must override this for a non-null
    /// name.
    /// </summary>
    public override string GetName() { return null; }

    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected SclParamType(int __filler) : base(0) {}
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected SclParamType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected SclParamType(Sequence<PlainAtom> text) : base(text) {}
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected SclParamType(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    [ExcludeFromCodeCoverage] // Conditions cannot be met during tests
    protected SclParamType(PlainAtom node) : base(node) {}
  }
}
