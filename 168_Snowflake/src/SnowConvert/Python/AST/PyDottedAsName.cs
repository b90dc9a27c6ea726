/*
 * Represents a Python 'dotted_name [as name]' import item as an immutable tree node holding a
 * required dotted name and an optional alias. GetName and GetAlias derive the imported path and
 * the name it is bound under from those two children. The nested Builder holds each child either
 * as a value or as a child builder and prefers the builder when building. Copy and Replace create
 * new nodes through the shared PyEmit instance, and Serializer writes the dotted name and then the
 * alias, reading them back in that order.
 */
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST {
  /// <summary>
  /// Lex: dotted_name ['as' name];
  /// </summary>
  public class PyDottedAsName : PyCompound {
    public readonly PyDottedName DottedName;

    public readonly Option<PyAsName> Alias;

    /// <summary>
    /// Joins the dotted name's parts, so the parts os and path give "os.path".
    /// </summary>
    public override string GetName() { return string.Join(".", DottedName.GetNames()); }


    /// <summary>
    /// Uses the alias node's name when Alias yields one; otherwise it falls back to the last dotted
    /// part, so with no alias "os.path" gives "path". Null comes back only when neither source
    /// produces a name.
    /// </summary>
    public string GetAlias() {
      var alias = Alias.Value?.GetName();
      if (alias == null) {
        var name = GetName();
        if (name == null) {
          return null;
        }
        // Split always yields at least one element, so a name with no dots is returned whole.
        alias = name.Split('.').LastOrDefault();
      }

      return alias;
    }

    public const string NodeName = "DottedAsName";

    private const long uniqueKey = 638309936253361920L;

    [ExcludeFromCodeCoverage]
    internal PyDottedAsName(PyDottedName dottedName, Option<PyAsName> alias) : this(MemberValidation(dottedName) ? dottedName : null, alias, 0) { }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyDottedName dottedName) {
      var name = dottedName == null ? "DottedName" : null;
      if (name != null) throw new System.ArgumentNullException(name, "PyDottedAsName must not contain null members.");
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected PyDottedAsName(PyDottedName dottedName, Option<PyAsName> alias, int __filler) : base(0) {
      this.DottedName = dottedName;
      this.Alias = alias;
    }
    [ExcludeFromCodeCoverage]
    internal PyDottedAsName(PyDottedName dottedName, Option<PyAsName> alias, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dottedName) ? dottedName : null, alias) { }
    [ExcludeFromCodeCoverage]
    protected PyDottedAsName(ref LocationInfo locationInfo, PyDottedName dottedName, Option<PyAsName> alias) : base(ref locationInfo, false) {
      this.DottedName = dottedName;
      this.Alias = alias;
    }
    [ExcludeFromCodeCoverage]
    protected PyDottedAsName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal PyDottedAsName(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal PyDottedAsName(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
    [ExcludeFromCodeCoverage]
    protected PyDottedAsName(PlainAtom node) : base(node) { }
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PyConstants.DottedAsName; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      if (index == 0) return slot.Fill(DottedName);
      if (index == 1) return Alias.Fill(ref slot);
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage] protected override int SlotCount { get { return 2; } }

    /// <summary>
    /// Creates error nodes and Builders; the static Factory property instantiates it on first
    /// access and reuses it.
    /// </summary>
    private static Factory491 factory;
    [ExcludeFromCodeCoverage]
    private class Factory491 : Factory<PyDottedAsName, PyDottedAsName.Builder> {

      protected override PyDottedAsName CreateErrorNode(ref LocationInfo location) { return new PyDottedAsName(ref location); }

      protected override PyDottedAsName CreateErrorNode(Sequence<PlainAtom> text) { return new PyDottedAsName(text); }
      public override PyDottedAsName.Builder CreateBuilder(PyDottedAsName node) { return new PyDottedAsName.Builder(node); }
    }
    /// <summary>
    /// A PyDottedAsName factory reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<PyDottedAsName, PyDottedAsName.Builder> Factory { get { return factory ?? (factory = new Factory491()); } }

    /// <summary>
    /// Construct a <see cref="PyDottedAsName"/>.
    /// </summary>
    /// <returns>A new <see cref="PyDottedAsName"/> instance.</returns>
    [ExcludeFromCodeCoverage]
    public PyDottedAsName Copy(PyDottedName dottedName = null, Option<PyAsName>? alias = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      // A null dottedName keeps the current one; alias is a nullable Option so that null means
      // keep this node's Alias, while any Option passed in replaces it.
      var copy = PyEmit.Instance.CreateDottedAsName(dottedName ?? this.DottedName, alias != null ? alias.Value : this.Alias);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    /// <summary>
    /// Replace children.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx) {
      // Rebuilds the node after the context has been applied to both children, the alias included.
      return PyEmit.Instance.CreateDottedAsName(
        ctx.Apply(this.DottedName),
        ctx.Apply(this.Alias)
      );
    }

    [ExcludeFromCodeCoverage]
    /// <summary>
    /// PyDottedAsName Builder.
    /// </summary>
    public class Builder : CompoundBuilder<PyDottedAsName> {
      /// <summary>
      /// Build a default PyDottedAsName.Builder.
      /// </summary>
      public Builder(PyDottedAsName origin = null) : base(origin) {
        // The alias is copied only when the origin has one, so an origin without an alias leaves
        // alias.Value null.
        if (origin != null) {
          dottedName.Value = origin.DottedName;
          if (origin.Alias.HasValue) {
            alias.Value = origin.Alias.Value;
          }
        }
      }

      public override int TypeId {
        get { return PyConstants.DottedAsName; }
      }
      Member<PyDottedName> dottedName;
      /// <summary>
      /// Property for <see cref="PyDottedAsName.DottedName"/>.
      /// </summary>
      public PyDottedName DottedName {
        get { return dottedName.Value; }
        // Unlike Alias, this rejects null even when the builder wraps an origin.
        set { dottedName.SetValue(value ?? throw new System.ArgumentNullException("value", "DottedName value can't be null."), this); }
      }

      public TBuilder GetDottedNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDottedName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        // Passes the dottedName member by reference to GetBuilder so a child builder can be
        // attached there; BuildImpl then builds that child before using any stored value.
        return ((IBaseBuilder)this).GetBuilder<PyDottedName, TNode, TBuilder>(factory, ref dottedName);
      }
      public PyDottedName.Builder GetDottedNameBuilder() { return GetDottedNameBuilder(PyDottedName.Factory); }
      public void SetDottedNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDottedName { dottedName.SetBuilder(builder, this); }
      /// <summary>
      /// The ref-returning lambda lets the proxy read and write this builder's own dottedName field
      /// rather than a copy of it.
      /// </summary>
      public MemberProxy<PyDottedName> GetDottedNameSlot() { return CreateMemberProxy(this, builder => ref builder.dottedName); }
      Member<PyAsName> alias;
      /// <summary>
      /// Property for <see cref="PyDottedAsName.Alias"/>.
      /// </summary>
      public PyAsName Alias {
        get { return alias.Value; }
        // Null is accepted here because the alias is optional.
        set { alias.SetValue(value, this); }
      }

      public TBuilder GetAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyAsName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder)this).GetBuilder<PyAsName, TNode, TBuilder>(factory, ref alias);
      }
      public void SetAliasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyAsName { alias.SetBuilder(builder, this); }
      public MemberProxy<PyAsName> GetAliasSlot() { return CreateMemberProxy(this, builder => ref builder.alias); }

      protected override PyDottedAsName BuildImpl() {
        // For each child, a pending child builder wins over the stored value; with an origin the
        // result is a Copy of it, otherwise a fresh node from PyEmit.
        if (Origin != null) {
          // Builder is being used as a wrapper.
          return Origin.Copy(
              dottedName: dottedName.Builder?.Build() ?? dottedName.Value,
              alias: alias.Builder?.Build() ?? alias.Value,
            CopyTrackerToken);
        }
        try {
          return PyEmit.Instance.DottedAsName(
            this.dottedName.Builder?.Build() ?? dottedName.Value,
            this.alias.Builder?.Build() ?? alias.Value
          );
        } catch (ArgumentNullException argException) {
          // Any ArgumentNullException from PyEmit, for example from a dotted name never set, is
          // replaced by the exception GetMissingMemberException produces.
          throw GetMissingMemberException(argException);
        }
      }
    }
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyDottedAsName> {
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// The dotted name is written first and the alias Option second; CreateObject reads them in
      /// that same order.
      /// </summary>
      protected override void WriteChildren(PyDottedAsName node, SerializerContext ctx) {
        ctx.Write(node.DottedName);
        node.Alias.Serialize(ctx);
      }

      protected override PyDottedAsName CreateObject(SerializerContext ctx) {
        // Goes through the unchecked constructor, so deserialized children are not re-validated.
        return new PyDottedAsName(
          (PyDottedName)ctx.Read(),
          Zenletia.Common.AST.Option<PyAsName>.Read(ctx),
          0);
      }
    }
  }
}
