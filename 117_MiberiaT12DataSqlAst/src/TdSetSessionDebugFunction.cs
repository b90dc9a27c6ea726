/*
 * Defines an immutable syntax-tree node for a statement that sets session debugging, with five
 * children: a set-session part, a debug keyword, a debug-type keyword, a name and an on/off
 * keyword. The internal constructors reject null children, while the protected overloads skip that
 * check so the serializer and error-node paths can build instances directly. GetSlot exposes the
 * children in a fixed order, and the serializer writes and reads them in that same order. The
 * nested Builder holds editable values and either copies an origin node through Copy or calls the
 * emitter to create a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Sql.Ast {
  /// <summary>
  /// SetSessionDebugFunction AST node.
  /// </summary>
  public class TdSetSessionDebugFunction : SqlStat, IT12DataAst {
    /// <summary>
    /// Children are readonly; they stay null only in error nodes made by the location-only or text
    /// constructors.
    /// </summary>
    public readonly SqlSetSessionAbstract SetSession;
    public readonly SqlKeyword Debug;
    public readonly TdSessionDebugTypeKeyword DebugType;
    public readonly SqlName Name;
    public readonly SqlOnOffKeyword OnOrOff;

    public const string NodeName = "SetSessionDebugFunction";
    /// <summary>
    /// Reading TdLanguageServices.InitToken in the static constructor forces that type's static
    /// initialization to run before any node of this type is created.
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken;
    /// <summary>
    /// Created on the first read of Factory and then reused.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Identifies this node type in serialized data, so it must differ from every other serializer
    /// key and keep its value for stored data to be read back.
    /// </summary>
    private const long uniqueKey = 639276723623886232L;

    static TdSetSessionDebugFunction() {
      InitToken = TdLanguageServices.InitToken;
    }

    /// <summary>
    /// Validation runs inside the chained call's argument, so it throws before the base constructor
    /// runs; the conditional always yields setSession because MemberValidation either returns true
    /// or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdSetSessionDebugFunction(SqlSetSessionAbstract setSession, SqlKeyword debug, TdSessionDebugTypeKeyword debugType, SqlName name, SqlOnOffKeyword onOrOff)
      : this(MemberValidation(setSession, debug, debugType, name, onOrOff) ? setSession : null, debug, debugType, name, onOrOff, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlSetSessionAbstract setSession, SqlKeyword debug, TdSessionDebugTypeKeyword debugType, SqlName name, SqlOnOffKeyword onOrOff) {
      // Checks run in member order, so only the first null is reported; for example, with both
      // debug and name null the exception names "Debug".
      string missing = setSession == null ? "SetSession"
        : debug == null ? "Debug"
        : debugType == null ? "DebugType"
        : name == null ? "Name"
        : onOrOff == null ? "OnOrOff"
        : null;
      if (missing != null) {
        throw new ArgumentNullException(missing, "TdSetSessionDebugFunction must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The unused int only gives this overload a signature distinct from the validating one; this
    /// path performs no null checks and is the one the serializer uses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdSetSessionDebugFunction(SqlSetSessionAbstract setSession, SqlKeyword debug, TdSessionDebugTypeKeyword debugType, SqlName name, SqlOnOffKeyword onOrOff, int __filler) : base(0) {
      _ = InitToken;
      SetSession = setSession;
      Debug = debug;
      DebugType = debugType;
      Name = name;
      OnOrOff = onOrOff;
    }

    [ExcludeFromCodeCoverage]
    internal TdSetSessionDebugFunction(SqlSetSessionAbstract setSession, SqlKeyword debug, TdSessionDebugTypeKeyword debugType, SqlName name, SqlOnOffKeyword onOrOff, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(setSession, debug, debugType, name, onOrOff) ? setSession : null, debug, debugType, name, onOrOff) {
    }

    /// <summary>
    /// Same assignment as the non-location overload, but it carries a source location and passes
    /// false so the base records a non-error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdSetSessionDebugFunction(ref LocationInfo locationInfo, SqlSetSessionAbstract setSession, SqlKeyword debug, TdSessionDebugTypeKeyword debugType, SqlName name, SqlOnOffKeyword onOrOff) : base(ref locationInfo, false) {
      _ = InitToken;
      SetSession = setSession;
      Debug = debug;
      DebugType = debugType;
      Name = name;
      OnOrOff = onOrOff;
    }

    /// <summary>
    /// Builds a node with no children; the caller decides through isError whether the base marks it
    /// as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdSetSessionDebugFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdSetSessionDebugFunction(Sequence<PlainAtom> text) : base(text) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdSetSessionDebugFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdSetSessionDebugFunction(PlainAtom node) : base(node) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get { return TdConstants.SetSessionDebugFunction; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0:
          return slot.Fill((ICompound)SetSession);
        case 1:
          return slot.Fill((Atom)Debug);
        case 2:
          return slot.Fill((Atom)DebugType);
        case 3:
          return slot.Fill((ICompound)Name);
        case 4:
          return slot.Fill((Atom)OnOrOff);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get { return 5; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<TdSetSessionDebugFunction, Builder> Factory {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public TdSetSessionDebugFunction Copy(SqlSetSessionAbstract setSession = null, TdSessionDebugTypeKeyword debugType = null, SqlName name = null, OnOffKeyword? onOrOff = default, ICopyTrackerTokenSource trackerTokenSource = null) {
      TdSetSessionDebugFunction copy = TdEmit.Instance.CreateSetSessionDebugFunction(
        setSession ?? SetSession,
        Debug,
        debugType == null ? DebugType : debugType,
        name ?? Name,
        !onOrOff.HasValue ? OnOrOff : SqlEmit.Instance.OnOffKeyword(onOrOff.Value, default(Comments)));
            this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return TdEmit.Instance.CreateSetSessionDebugFunction(
        ctx.Apply<SqlSetSessionAbstract>(SetSession),
        ctx.Apply<SqlKeyword>(Debug),
        ctx.Apply<TdSessionDebugTypeKeyword>(DebugType),
        ctx.Apply<SqlName>(Name),
        ctx.Apply<SqlOnOffKeyword>(OnOrOff));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services {
      get { return TdLanguageServices.Instance; }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdSetSessionDebugFunction, Builder> {
      protected override TdSetSessionDebugFunction CreateErrorNode(ref LocationInfo location) {
        return new TdSetSessionDebugFunction(ref location);
      }

      protected override TdSetSessionDebugFunction CreateErrorNode(Sequence<PlainAtom> text) {
        return new TdSetSessionDebugFunction(text);
      }

      public override Builder CreateBuilder(TdSetSessionDebugFunction node) {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdSetSessionDebugFunction> {
      public override long Key {
        get { return TdSetSessionDebugFunction.uniqueKey; }
      }

      /// <summary>
      /// The write order must match the Read order in CreateObject, or children would be cast to
      /// the wrong types on reading.
      /// </summary>
      protected override void WriteChildren(TdSetSessionDebugFunction node, SerializerContext ctx) {
        ctx.Write<SqlSetSessionAbstract>(node.SetSession);
        ctx.Write<SqlKeyword>(node.Debug);
        ctx.Write<TdSessionDebugTypeKeyword>(node.DebugType);
        ctx.Write<SqlName>(node.Name);
        ctx.Write<SqlOnOffKeyword>(node.OnOrOff);
      }

      protected override TdSetSessionDebugFunction CreateObject(SerializerContext ctx) {
        return new TdSetSessionDebugFunction(
          (SqlSetSessionAbstract)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          (TdSessionDebugTypeKeyword)ctx.Read(),
          (SqlName)ctx.Read(),
          (SqlOnOffKeyword)ctx.Read(),
          0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdSetSessionDebugFunction> {
      /// <summary>
      /// SetSession and Name are held as Member wrappers that can carry either a value or a nested
      /// builder; DebugType and OnOrOff are held as plain values.
      /// </summary>
      private BaseBuilder.Member<SqlSetSessionAbstract> setSession;
      private TdSessionDebugTypeKeyword debugType;
      private BaseBuilder.Member<SqlName> name;
      /// <summary>
      /// Holds the enum's default until set or copied from an origin.
      /// </summary>
      private OnOffKeyword onOrOff;

      public Builder(TdSetSessionDebugFunction origin = null) : base(origin) {
        if (origin != null) {
          setSession.Value = origin.SetSession;
          debugType = origin.DebugType;
          name.Value = origin.Name;
          // The keyword's Kind is cast to the enum, so only the kind is kept; the keyword's
          // comments are not.
          onOrOff = (OnOffKeyword)origin.OnOrOff.Kind;
        }
      }

      public override int TypeId {
        get { return TdConstants.SetSessionDebugFunction; }
      }

      public SqlSetSessionAbstract SetSession {
        get { return setSession.Value; }
        // Null is rejected whether or not the builder has an origin.
        set { setSession.SetValue(value ?? throw new ArgumentNullException("value", "SetSession value can't be null."), this); }
      }

      public TBuilder GetSetSessionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlSetSessionAbstract
        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlSetSessionAbstract, TNode, TBuilder>(factory, ref setSession);
      }

      public void SetSetSessionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSetSessionAbstract {
        setSession.SetBuilder((IAstBuilder<SqlSetSessionAbstract>)builder, this);
      }

      public MemberProxy<SqlSetSessionAbstract> GetSetSessionSlot() {
        // The accessor delegate is cached in a static field on first use and shared by all
        // builders.
        return BaseBuilder.CreateMemberProxy<Builder, SqlSetSessionAbstract>(this,
          MemberAccessors.SetSessionAccessor ?? (MemberAccessors.SetSessionAccessor = new BaseBuilder.MemberAccessor<SqlSetSessionAbstract, Builder>(MemberAccessors.Instance.GetSetSessionMember)));
      }

      public TdSessionDebugTypeKeyword DebugType {
        get { return debugType; }
        set {
          // Null is accepted only when an origin exists, because Copy then treats null as "keep
          // the origin's DebugType".
          if (Origin == null && value == null) {
            throw new ArgumentNullException("value", "DebugType value can't be null.");
          }
          debugType = value;
          base.SetModified();
        }
      }

      public SqlName Name {
        get { return name.Value; }
        set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
      }

      public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
      }

      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
        name.SetBuilder((IAstBuilder<SqlName>)builder, this);
      }

      public MemberProxy<SqlName> GetNameSlot() {
        return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this,
          MemberAccessors.NameAccessor ?? (MemberAccessors.NameAccessor = new BaseBuilder.MemberAccessor<SqlName, Builder>(MemberAccessors.Instance.GetNameMember)));
      }

      /// <summary>
      /// The setter has no null check because the value is an enum, and it marks the builder
      /// modified even when the value does not change.
      /// </summary>
      public OnOffKeyword OnOrOff {
        get { return onOrOff; }
        set {
          onOrOff = value;
          base.SetModified();
        }
      }

      protected override TdSetSessionDebugFunction BuildImpl() {
        if (Origin != null) {
          // OnOrOff is always passed with a value, so a build from an origin always replaces the
          // origin's on/off keyword with a new one carrying no comments, even when nothing was
          // edited.
          return base.Origin.Copy(setSession.GetValue(), debugType, name.GetValue(), new OnOffKeyword?(onOrOff), base.CopyTrackerToken);
        }
        try {
          // Without an origin, a missing member shows up as ArgumentNullException from the emitter
          // and is rethrown as the builder's missing-member exception.
          return TdEmit.Instance.SetSessionDebugFunction(setSession.GetValue(), debugType, name.GetValue(), onOrOff, base.Comments);
        } catch (ArgumentNullException e) {
          throw base.GetMissingMemberException(e);
        }
      }

      [Serializable]
      internal sealed class MemberAccessors {
        public static BaseBuilder.MemberAccessor<SqlSetSessionAbstract, Builder> SetSessionAccessor;
        public static BaseBuilder.MemberAccessor<SqlName, Builder> NameAccessor;
        public static readonly MemberAccessors Instance = new MemberAccessors();

        internal ref BaseBuilder.Member<SqlSetSessionAbstract> GetSetSessionMember(Builder builder) {
          return ref builder.setSession;
        }

        internal ref BaseBuilder.Member<SqlName> GetNameMember(Builder builder) {
          return ref builder.name;
        }
      }
    }
  }
}
