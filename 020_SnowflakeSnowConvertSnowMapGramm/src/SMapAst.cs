/*
 * Defines syntax-tree nodes for the bracketed and parenthesized suffixes that can follow a name,
 * plus the integer kind ids for the node types. Each suffix node holds an opening punctuator, a
 * name sequence and a closing punctuator, exposes them through three ordered slots, and renders
 * itself as text through GetName. Nodes are created by validating constructors or the emitter,
 * rebuilt through Copy, Replace or a nested Builder, and round-tripped by a serializer whose write
 * and read order matches the slot order. AstType and Builder.TypeId both return ids from
 * SMapConstants.
 */
namespace Snowflake.SnowConvert.SnowMapGrammar.AST {
  using System;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;
  using System.Linq;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Serialization;

  /// <summary>
  /// Suffix made of an opening bracket, a sequence of names and a closing bracket. The three
  /// members are readonly, so any change goes through Copy, Replace or Builder, each of which
  /// produces a new node.
  /// </summary>
  public class SMapGenericSuffix : SMapNameSuffix {
    public readonly SMapPunctuator LBracket;
    public readonly SMapFullNameSeq Names;
    public readonly SMapPunctuator RBracket;
    public const string NodeName = "GenericSuffix";
    /// <summary>
    /// Created on the first read of Factory and then reused for every later call.
    /// </summary>
    private static Factory7 factory;
    /// <summary>
    /// Returned by Serializer.Key; the SMapParamSuffix serializer returns a different value, so the
    /// two delegates carry distinct keys.
    /// </summary>
    private const long uniqueKey = 638651889739343190L;

    public override string GetName()
    {
      // Wraps whatever Names.GetNames() renders in square brackets; if that is "T", the result is
      // "[T]".
      return "[" + Names.GetNames() + "]";
    } 

    /// <summary>
    /// Validating constructor. MemberValidation runs inside the constructor initializer, before any
    /// field is set, and either throws or returns true, so lBracket is always passed on unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SMapGenericSuffix(SMapPunctuator lBracket, SMapFullNameSeq names, SMapPunctuator rBracket)
      : this(MemberValidation(lBracket, names, rBracket) ? lBracket : null, names, rBracket, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SMapPunctuator lBracket, SMapFullNameSeq names, SMapPunctuator rBracket) {
      // Checks in slot order and reports only the first null member; with names and rBracket both
      // null, the exception names "Names".
      string missingMember = lBracket is null ? "LBracket" : names is null ? "Names" : rBracket is null ? "RBracket" : null;
      if (missingMember != null) {
        throw new ArgumentNullException(missingMember, "SMapGenericSuffix must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// Assigns without any null check. The unused int parameter only gives this overload a
    /// signature distinct from the validating one. The serializer calls it with 0, so deserialized
    /// nodes bypass MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SMapGenericSuffix(SMapPunctuator lBracket, SMapFullNameSeq names, SMapPunctuator rBracket, int __filler) : base(0) {
      LBracket = lBracket;
      Names = names;
      RBracket = rBracket;
    }

    /// <summary>
    /// Same validation as the constructor above, but the node also records a source location and is
    /// created with isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SMapGenericSuffix(SMapPunctuator lBracket, SMapFullNameSeq names, SMapPunctuator rBracket, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(lBracket, names, rBracket) ? lBracket : null, names, rBracket) {
    }

    [ExcludeFromCodeCoverage]
    protected SMapGenericSuffix(ref LocationInfo locationInfo, SMapPunctuator lBracket, SMapFullNameSeq names, SMapPunctuator rBracket) : base(ref locationInfo, false) {
      LBracket = lBracket;
      Names = names;
      RBracket = rBracket;
    }

    /// <summary>
    /// Passes isError through without setting any member, so LBracket, Names and RBracket stay
    /// null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SMapGenericSuffix(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    /// <summary>
    /// Used by Factory7.CreateErrorNode for unparsed text; the three members are left null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SMapGenericSuffix(Sequence<PlainAtom> text) : base(text) {
    }

    /// <summary>
    /// Used by Factory7 for a located error node: the base receives isError true and the members
    /// stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SMapGenericSuffix(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected SMapGenericSuffix(PlainAtom node) : base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get {
        return SMapConstants.GenericSuffix;
      }
    }

    /// <summary>
    /// Indexes 0–2 follow source order and match SlotCount of 3; any other index throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0:
          return slot.Fill(LBracket);
        case 1:
          return slot.Fill(Names);
        case 2:
          return slot.Fill(RBracket);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {
        return 3;
      }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<SMapGenericSuffix, Builder> Factory {
      get {
        // Lazily creates the shared factory and caches it in the static field.
        return factory ?? (factory = new Factory7());
      }
    }

    /// <summary>
    /// Only Names can be replaced. The same LBracket and RBracket instances are reused, and a null
    /// names argument keeps the current Names. TrackCopy is then given the new node and the
    /// optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SMapGenericSuffix Copy(SMapFullNameSeq names = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      SMapGenericSuffix copy = SMapEmit.Instance.CreateGenericSuffix(LBracket, names ?? Names, RBracket);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Every child, brackets included, goes through ctx.Apply, and a fresh node is built from the
      // results.
      return SMapEmit.Instance.CreateGenericSuffix(ctx.Apply<SMapPunctuator>(LBracket), ctx.Apply<SMapFullNameSeq>(Names), ctx.Apply<SMapPunctuator>(RBracket));
    }

    [ExcludeFromCodeCoverage]
    private class Factory7 : Factory<SMapGenericSuffix, Builder> {
      protected override SMapGenericSuffix CreateErrorNode(ref LocationInfo location) {
        return new SMapGenericSuffix(ref location);
      }

      protected override SMapGenericSuffix CreateErrorNode(Sequence<PlainAtom> text) {
        return new SMapGenericSuffix(text);
      }

      public override Builder CreateBuilder(SMapGenericSuffix node) {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SMapGenericSuffix> {
      public override long Key {
        get {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(SMapGenericSuffix node, SerializerContext ctx) {
        ctx.Write<SMapPunctuator>(node.LBracket);
        ctx.Write<SMapFullNameSeq>(node.Names);
        ctx.Write<SMapPunctuator>(node.RBracket);
      }

      protected override SMapGenericSuffix CreateObject(SerializerContext ctx) {
        // C# evaluates arguments left to right, so the three Read calls consume values in the
        // order WriteChildren wrote them. Reordering either side would hand values to the wrong
        // members or fail the casts.
        return new SMapGenericSuffix((SMapPunctuator)ctx.Read(), (SMapFullNameSeq)ctx.Read(), (SMapPunctuator)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SMapGenericSuffix> {
      /// <summary>
      /// Only the name sequence is editable in this builder; the brackets come from Origin when a
      /// node is copied.
      /// </summary>
      private BaseBuilder.Member<SMapFullNameSeq> names;

      /// <summary>
      /// With an origin, the builder starts from that node's Names, so an untouched build
      /// reproduces the same names.
      /// </summary>
      public Builder(SMapGenericSuffix origin = null) : base(origin) {
        if (origin is not null) {
          names.Value = origin.Names;
        }
      }

      public override int TypeId {
        get {
          return SMapConstants.GenericSuffix;
        }
      }

      public SMapFullNameSeq Names {
        get {
          return names.Value;
        }
        set {
          // Null is rejected here, so the stored value can only become null through the
          // sub-builder path.
          names.SetValue(value ?? throw new ArgumentNullException("value", "Names value can't be null."), this);
        }
      }

      public TBuilder GetNamesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SMapFullNameSeq
        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        // Passes the member by reference, so GetBuilder works on this builder's own names field.
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SMapFullNameSeq, TNode, TBuilder>(factory, ref names);
      }

      public SMapFullNameSeq.Builder GetNamesBuilder() {
        return GetNamesBuilder<SMapFullNameSeq, SMapFullNameSeq.Builder>(SMapFullNameSeq.Factory);
      }

      public void SetNamesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SMapFullNameSeq {
        names.SetBuilder((IAstBuilder<SMapFullNameSeq>)builder, this);
      }

      public MemberProxy<SMapFullNameSeq> GetNamesSlot() {
        // The ref-returning lambda lets the proxy reach the names field of the given builder.
        return BaseBuilder.CreateMemberProxy<Builder, SMapFullNameSeq>(this, builder => ref builder.names);
      }

      /// <summary>
      /// If a sub-builder is set, its Build result is used; otherwise names.Value is used. With an
      /// origin the node is copied, which keeps its bracket instances. Without one, only the names
      /// and Comments are handed to the emitter.
      /// </summary>
      protected override SMapGenericSuffix BuildImpl() {
        if (Origin is not null) {
          return Origin.Copy(((IBuilder<SMapFullNameSeq>)names.Builder)?.Build() ?? names.Value, CopyTrackerToken);
        }
        try {
          return SMapEmit.Instance.GenericSuffix(((IBuilder<SMapFullNameSeq>)names.Builder)?.Build() ?? names.Value, Comments);
        } catch (ArgumentNullException ex) {
          // An ArgumentNullException from the emitter is rethrown as the exception that
          // GetMissingMemberException builds from it.
          throw GetMissingMemberException(ex);
        }
      }
    }
  }

  /// <summary>
  /// Common base of the name-suffix nodes. Each concrete suffix supplies GetName to render itself
  /// as text, and these constructors only forward to SMapCompound.
  /// </summary>
  public abstract class SMapNameSuffix : SMapCompound {
    public const string NodeName = "NameSuffix";
    public abstract string GetName();

    [ExcludeFromCodeCoverage]
    protected SMapNameSuffix(int __filler) : base(0) {
    }

    [ExcludeFromCodeCoverage]
    protected SMapNameSuffix(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected SMapNameSuffix(Sequence<PlainAtom> text) : base(text) {
    }

    [ExcludeFromCodeCoverage]
    protected SMapNameSuffix(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected SMapNameSuffix(PlainAtom node) : base(node) {
    }
  }

  /// <summary>
  /// Parenthesized counterpart of SMapGenericSuffix. It has the same three-slot shape and
  /// construction paths, with LPar, Params and RPar in place of the bracket members.
  /// </summary>
  public class SMapParamSuffix : SMapNameSuffix {
    public readonly SMapPunctuator LPar;
    public readonly SMapFullNameSeq Params;
    public readonly SMapPunctuator RPar;
    public const string NodeName = "ParamSuffix";
    private static Factory8 factory;
    private const long uniqueKey = 638651889739344630L;

    public override string GetName()
    {
      // Joins the parts from Params.GetNames() with no separator and wraps them in parentheses; if
      // the parts are "a" and "b", the result is "(ab)".
      var GetAstName = "(" + string.Join(string.Empty, Params.GetNames()) + ")";
      return GetAstName;
    } 

    [ExcludeFromCodeCoverage]
    internal SMapParamSuffix(SMapPunctuator lPar, SMapFullNameSeq @params, SMapPunctuator rPar)
      : this(MemberValidation(lPar, @params, rPar) ? lPar : null, @params, rPar, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SMapPunctuator lPar, SMapFullNameSeq @params, SMapPunctuator rPar) {
      // Same first-null-wins order: LPar, then Params, then RPar.
      string missingMember = lPar is null ? "LPar" : @params is null ? "Params" : rPar is null ? "RPar" : null;
      if (missingMember != null) {
        throw new ArgumentNullException(missingMember, "SMapParamSuffix must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// Unchecked path, called with 0 by the serializer's CreateObject.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SMapParamSuffix(SMapPunctuator lPar, SMapFullNameSeq @params, SMapPunctuator rPar, int __filler) : base(0) {
      LPar = lPar;
      Params = @params;
      RPar = rPar;
    }

    [ExcludeFromCodeCoverage]
    internal SMapParamSuffix(SMapPunctuator lPar, SMapFullNameSeq @params, SMapPunctuator rPar, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(lPar, @params, rPar) ? lPar : null, @params, rPar) {
    }

    [ExcludeFromCodeCoverage]
    protected SMapParamSuffix(ref LocationInfo locationInfo, SMapPunctuator lPar, SMapFullNameSeq @params, SMapPunctuator rPar) : base(ref locationInfo, false) {
      LPar = lPar;
      Params = @params;
      RPar = rPar;
    }

    [ExcludeFromCodeCoverage]
    protected SMapParamSuffix(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal SMapParamSuffix(Sequence<PlainAtom> text) : base(text) {
    }

    [ExcludeFromCodeCoverage]
    protected internal SMapParamSuffix(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected SMapParamSuffix(PlainAtom node) : base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get {
        return SMapConstants.ParamSuffix;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // The slot order LPar, Params, RPar stays aligned with WriteChildren and CreateObject below.
      switch (index) {
        case 0:
          return slot.Fill(LPar);
        case 1:
          return slot.Fill(Params);
        case 2:
          return slot.Fill(RPar);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {
        return 3;
      }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<SMapParamSuffix, Builder> Factory {
      get {
        return factory ?? (factory = new Factory8());
      }
    }

    /// <summary>
    /// Params is the only replaceable child; the parenthesis punctuators are shared with the
    /// original node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SMapParamSuffix Copy(SMapFullNameSeq @params = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      SMapParamSuffix copy = SMapEmit.Instance.CreateParamSuffix(LPar, @params ?? Params, RPar);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return SMapEmit.Instance.CreateParamSuffix(ctx.Apply<SMapPunctuator>(LPar), ctx.Apply<SMapFullNameSeq>(Params), ctx.Apply<SMapPunctuator>(RPar));
    }

    [ExcludeFromCodeCoverage]
    private class Factory8 : Factory<SMapParamSuffix, Builder> {
      protected override SMapParamSuffix CreateErrorNode(ref LocationInfo location) {
        return new SMapParamSuffix(ref location);
      }

      protected override SMapParamSuffix CreateErrorNode(Sequence<PlainAtom> text) {
        return new SMapParamSuffix(text);
      }

      public override Builder CreateBuilder(SMapParamSuffix node) {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SMapParamSuffix> {
      public override long Key {
        get {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(SMapParamSuffix node, SerializerContext ctx) {
        ctx.Write<SMapPunctuator>(node.LPar);
        ctx.Write<SMapFullNameSeq>(node.Params);
        ctx.Write<SMapPunctuator>(node.RPar);
      }

      protected override SMapParamSuffix CreateObject(SerializerContext ctx) {
        // Reads in write order, relying on left-to-right argument evaluation.
        return new SMapParamSuffix((SMapPunctuator)ctx.Read(), (SMapFullNameSeq)ctx.Read(), (SMapPunctuator)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SMapParamSuffix> {
      private BaseBuilder.Member<SMapFullNameSeq> @params;

      public Builder(SMapParamSuffix origin = null) : base(origin) {
        if (origin is not null) {
          @params.Value = origin.Params;
        }
      }

      public override int TypeId {
        get {
          return SMapConstants.ParamSuffix;
        }
      }

      public SMapFullNameSeq Params {
        get {
          return @params.Value;
        }
        set {
          @params.SetValue(value ?? throw new ArgumentNullException("value", "Params value can't be null."), this);
        }
      }

      public TBuilder GetParamsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SMapFullNameSeq
        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SMapFullNameSeq, TNode, TBuilder>(factory, ref @params);
      }

      public SMapFullNameSeq.Builder GetParamsBuilder() {
        return GetParamsBuilder<SMapFullNameSeq, SMapFullNameSeq.Builder>(SMapFullNameSeq.Factory);
      }

      public void SetParamsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SMapFullNameSeq {
        @params.SetBuilder((IAstBuilder<SMapFullNameSeq>)builder, this);
      }

      public MemberProxy<SMapFullNameSeq> GetParamsSlot() {
        return BaseBuilder.CreateMemberProxy<Builder, SMapFullNameSeq>(this, builder => ref builder.@params);
      }

      /// <summary>
      /// Same precedence as SMapGenericSuffix.Builder: a sub-builder's result takes priority over
      /// the stored Params value, and an Origin copy takes priority over a fresh emit.
      /// </summary>
      protected override SMapParamSuffix BuildImpl() {
        if (Origin is not null) {
          return Origin.Copy(((IBuilder<SMapFullNameSeq>)@params.Builder)?.Build() ?? @params.Value, CopyTrackerToken);
        }
        try {
          return SMapEmit.Instance.ParamSuffix(((IBuilder<SMapFullNameSeq>)@params.Builder)?.Build() ?? @params.Value, Comments);
        } catch (ArgumentNullException ex) {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }

  [ExcludeFromCodeCoverage]
  public class SMapConstants {
    internal const int _FullName = 0;
    internal const int _FullNameSeq = 1;
    internal const int _OriginName = 2;
    internal const int _Rule = 3;
    internal const int _TargetName = 4;
    internal const int _Unit = 5;
    internal const int _DotNameSuffix = 6;
    internal const int _GenericSuffix = 7;
    internal const int _ParamSuffix = 8;
    /// <summary>
    /// Ends the first group and equals _ParamSuffix.
    /// </summary>
    internal const int LastCompoundValue = 8;
    internal const int _Keyword = 9;
    internal const int _Punctuator = 10;
    internal const int _Comma = 11;
    internal const int _Dot = 12;
    internal const int _Name = 13;
    internal const int _RuleKind = 14;
    /// <summary>
    /// Ends the second group and equals _RuleKind.
    /// </summary>
    internal const int _LastLeafValue = 14;
    internal const int _Atom = 15;
    internal const int _Compound = 16;
    internal const int _NameSuffix = 17;
    internal const int _LastValue = 17;

    /// <summary>
    /// Static readonly rather than const, so code in other assemblies reads these values at run
    /// time instead of embedding them when it is compiled.
    /// </summary>
    public static readonly int FullName = _FullName;
    public static readonly int FullNameSeq = _FullNameSeq;
    public static readonly int OriginName = _OriginName;
    public static readonly int Rule = _Rule;
    public static readonly int TargetName = _TargetName;
    public static readonly int Unit = _Unit;
    public static readonly int DotNameSuffix = _DotNameSuffix;
    public static readonly int GenericSuffix = _GenericSuffix;
    public static readonly int ParamSuffix = _ParamSuffix;
    public static readonly int Keyword = _Keyword;
    public static readonly int Punctuator = _Punctuator;
    public static readonly int Comma = _Comma;
    public static readonly int Dot = _Dot;
    public static readonly int Name = _Name;
    public static readonly int RuleKind = _RuleKind;
    public static readonly int Atom = _Atom;
    public static readonly int Compound = _Compound;
    public static readonly int NameSuffix = _NameSuffix;
  }

  [ExcludeFromCodeCoverage]
  public class SMapTaggedConstants {
    /// <summary>
    /// ExtentMask is 0, so each OR below leaves the SMapConstants value unchanged; for example,
    /// GenericSuffix is 0 | 7 = 7.
    /// </summary>
    private const int ExtentMask = 0;

    public static readonly int FullName = ExtentMask | SMapConstants.FullName;
    public static readonly int FullNameSeq = ExtentMask | SMapConstants.FullNameSeq;
    public static readonly int OriginName = ExtentMask | SMapConstants.OriginName;
    public static readonly int Rule = ExtentMask | SMapConstants.Rule;
    public static readonly int TargetName = ExtentMask | SMapConstants.TargetName;
    public static readonly int Unit = ExtentMask | SMapConstants.Unit;
    public static readonly int DotNameSuffix = ExtentMask | SMapConstants.DotNameSuffix;
    public static readonly int GenericSuffix = ExtentMask | SMapConstants.GenericSuffix;
    public static readonly int ParamSuffix = ExtentMask | SMapConstants.ParamSuffix;
    public static readonly int Keyword = ExtentMask | SMapConstants.Keyword;
    public static readonly int Punctuator = ExtentMask | SMapConstants.Punctuator;
    public static readonly int Comma = ExtentMask | SMapConstants.Comma;
    public static readonly int Dot = ExtentMask | SMapConstants.Dot;
    public static readonly int Name = ExtentMask | SMapConstants.Name;
    public static readonly int RuleKind = ExtentMask | SMapConstants.RuleKind;
    public static readonly int Atom = ExtentMask | SMapConstants.Atom;
    public static readonly int Compound = ExtentMask | SMapConstants.Compound;
    public static readonly int NameSuffix = ExtentMask | SMapConstants.NameSuffix;
  }

}
