/*
 * Defines two syntax-tree node classes with the same shape. Each holds two required children: a
 * child node and a punctuator token. Validating constructors reject null children. Unvalidated
 * overloads serve deserialization, and error-node overloads leave the children null. Copy and
 * Replace rebuild nodes through PyEmit.Instance. A nested serializer writes and reads the two
 * children in slot order. A nested builder tracks only the first child: it either copies its
 * origin, reusing the punctuator, or asks PyEmit to create a fresh node from that child and its
 * comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.Python.AST {
  /// <summary>
  /// <para>ProductionComp: '.' '(' &lt;CSV&gt;/1~2~6~~ ')' </para>
  /// <para>Level SUCT: PyTestTPrimaryDotNameComma('.' '(' CSV(over TPrimaryDotName) ')') </para>
  /// </summary>
  [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1601:ElementsMustBeDocumented", Justification = "Auto-Generated Compound.")]
  public class PyTestTPrimaryDotNameComma : PyCompound {
    /// <summary>
    /// Slot 0 child. It is non-null whenever the node came through a validating constructor; error
    /// nodes leave it null.
    /// </summary>
    public readonly PyTPrimaryDotName TPrimaryDotName;
    /// <summary>
    /// Slot 1 token. The builder has no member for it, so Copy and builder rebuilds always carry
    /// over the existing token.
    /// </summary>
    public readonly PyPunctuator Comma;

    [ExcludeFromCodeCoverage]
    internal PyTestTPrimaryDotNameComma(PyTPrimaryDotName tPrimaryDotName, PyPunctuator comma) : this(MemberValidation(tPrimaryDotName, comma) ? tPrimaryDotName : null, comma, 0) { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyTPrimaryDotName tPrimaryDotName, PyPunctuator comma) {
        // Members are checked in declaration order. If both are null, the exception names
        // "TPrimaryDotName", and the Comma check is never reached.
        var memberName = tPrimaryDotName is null ? "TPrimaryDotName" : comma is null ? "Comma" : null;
        if (memberName is not null) throw new ArgumentNullException(memberName, $"{nameof(PyTestTPrimaryDotNameComma)} must not contain null members.");
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected PyTestTPrimaryDotNameComma(PyTPrimaryDotName tPrimaryDotName, PyPunctuator comma, int __filler) : base(0) {
        TPrimaryDotName = tPrimaryDotName;
        Comma = comma;
    }

    /// <summary>
    /// Same validation as the plain constructor, but also forwards location info by ref to the base
    /// with isError set to false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyTestTPrimaryDotNameComma(PyTPrimaryDotName tPrimaryDotName, PyPunctuator comma, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tPrimaryDotName, comma) ? tPrimaryDotName : null, comma) { }

    [ExcludeFromCodeCoverage]
    protected PyTestTPrimaryDotNameComma(ref LocationInfo locationInfo, PyTPrimaryDotName tPrimaryDotName, PyPunctuator comma) : base(ref locationInfo, false) {
        TPrimaryDotName = tPrimaryDotName;
        Comma = comma;
    }

    /// <summary>
    /// Creates an error node at a location. The two readonly children stay null, so GetSlot returns
    /// null fills for them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyTestTPrimaryDotNameComma(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    /// <summary>
    /// Error node made from raw text; NodeFactory.CreateErrorNode(text) uses it. The children stay
    /// null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyTestTPrimaryDotNameComma(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Shorthand for the error-node constructor with isError fixed to true; NodeFactory uses it for
    /// location-based error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyTestTPrimaryDotNameComma(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected PyTestTPrimaryDotNameComma(PlainAtom node) : base(node) { }

    public const string NodeName = "TestTPrimaryDotNameComma";

    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.TestTPrimaryDotNameComma;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0: return slot.Fill(TPrimaryDotName);
        case 1: return slot.Fill(Comma);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Must equal the number of cases handled in GetSlot above.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<PyTestTPrimaryDotNameComma, Builder> Factory {
      get {
        // The factory is created on first access and cached in the static field for later calls.
        return factory ?? (factory = new NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    public PyTestTPrimaryDotNameComma Copy(PyTPrimaryDotName tPrimaryDotName = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        var n = PyEmit.Instance.CreateTestTPrimaryDotNameComma(tPrimaryDotName ?? TPrimaryDotName, Comma);
        TrackCopy(n, trackerTokenSource);
        return n;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateTestTPrimaryDotNameComma(ctx.Apply(TPrimaryDotName), ctx.Apply(Comma));

    /// <summary>
    /// Returned as the serializer Key for this node type; the two classes in this file use
    /// different keys.
    /// </summary>
    private const long uniqueKey = 637834593176326777L;

    /// <summary>
    /// PyTestTPrimaryDotNameComma node factory class
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Internal Node Class.")]
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1601:ElementsMustBeDocumented", Justification = "Auto-Generated Node Class.")]
    private class NodeFactory : Factory<PyTestTPrimaryDotNameComma, Builder> {
      /// <summary>
      /// Both error-node overloads produce nodes whose children are null.
      /// </summary>
      protected override PyTestTPrimaryDotNameComma CreateErrorNode(ref LocationInfo location) => new PyTestTPrimaryDotNameComma(ref location);
      protected override PyTestTPrimaryDotNameComma CreateErrorNode(Sequence<PlainAtom> text) => new PyTestTPrimaryDotNameComma(text);
      public override Builder CreateBuilder(PyTestTPrimaryDotNameComma node) => new Builder(node);
    }

    /// <summary>
    /// Serializer definition for serialization of PyTestTPrimaryDotNameComma compound nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyTestTPrimaryDotNameComma> {
      public override long Key {
        get { return uniqueKey; }
      }
      protected override void WriteChildren(PyTestTPrimaryDotNameComma node, SerializerContext ctx) {
        // Order matters: CreateObject reads the same two values back in this order.
        ctx.Write<PyTPrimaryDotName>(node.TPrimaryDotName);
        ctx.Write<PyPunctuator>(node.Comma);
      }
      protected override PyTestTPrimaryDotNameComma CreateObject(SerializerContext ctx) {
        // C# evaluates arguments left to right, so the first Read yields the child and the second
        // the punctuator. The filler 0 selects the unvalidated constructor.
        var result = new PyTestTPrimaryDotNameComma((PyTPrimaryDotName)ctx.Read(), (PyPunctuator)ctx.Read(), 0);
        return result;
      }
    }

    /// <summary>
    /// Builder class of PyTestTPrimaryDotNameComma
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyTestTPrimaryDotNameComma> {
      
      /// <summary>
      /// Only the child is loaded from origin; the token is reached through Origin at build time.
      /// </summary>
      public Builder(PyTestTPrimaryDotNameComma origin = null) : base(origin) {
        if (origin != null) {
          tPrimaryDotName.Value = origin.TPrimaryDotName;
        }
      }

      public override int TypeId => PyConstants.TestTPrimaryDotNameComma;

      Member<PyTPrimaryDotName> tPrimaryDotName;
      public PyTPrimaryDotName TPrimaryDotName {
        get => tPrimaryDotName.Value;
        // Rejects null at assignment, so a builder can never hold an explicit null child through
        // this property.
        set => tPrimaryDotName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TPrimaryDotName value can't be null."), this);
      }
      /// <summary>
      /// Delegates to the base GetBuilder, passing the member by ref so the nested builder is bound
      /// to this slot.
      /// </summary>
      public TBuilder GetTPrimaryDotNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyTPrimaryDotName where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref tPrimaryDotName);
      /// <summary>
      /// Convenience overload that uses the child type's own Factory.
      /// </summary>
      public PyTPrimaryDotName.Builder GetTPrimaryDotNameBuilder() => GetTPrimaryDotNameBuilder(PyTPrimaryDotName.Factory);
      public void SetTPrimaryDotNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTPrimaryDotName => tPrimaryDotName.SetBuilder(builder, this);
      /// <summary>
      /// The static lambda returns a ref to the builder's member field, so the proxy reads and
      /// writes the slot in place.
      /// </summary>
      public MemberProxy<PyTPrimaryDotName> GetTPrimaryDotNameSlot() =>
        CreateMemberProxy(this, static pyTestTPrimaryDotNameComma => ref pyTestTPrimaryDotNameComma.tPrimaryDotName);


      protected override PyTestTPrimaryDotNameComma BuildImpl() {
        // With an origin, the result is Origin.Copy, which keeps the origin's punctuator and
        // passes the builder's CopyTrackerToken.
        if (Origin != null) return Origin.Copy(tPrimaryDotName.GetValue(), CopyTrackerToken);
        try {
          // Without an origin, PyEmit creates the node from the child and collected comments. An
          // ArgumentNullException from an unset child is rethrown as the base missing-member
          // exception.
          return PyEmit.Instance.TestTPrimaryDotNameComma(tPrimaryDotName.GetValue(), this.Comments);
        } catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
      }
    }
  }

  /// <summary>
  /// <para>ProductionComp: 'TPrimarySuffix'~~ '.' </para>
  /// <para>Level SUCT: PyTestTPrimarySuffixDot(TPrimarySuffix '.') </para>
  /// </summary>
  [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1601:ElementsMustBeDocumented", Justification = "Auto-Generated Compound.")]
  public class PyTestTPrimarySuffixDot : PyCompound {
    /// <summary>
    /// Slot 0 child; null only in error nodes.
    /// </summary>
    public readonly PyTPrimarySuffix TPrimarySuffix;
    /// <summary>
    /// Slot 1 punctuator; like the first class, the builder never sets it.
    /// </summary>
    public readonly PyPunctuator Dot;

    [ExcludeFromCodeCoverage]
    internal PyTestTPrimarySuffixDot(PyTPrimarySuffix tPrimarySuffix, PyPunctuator dot) : this(MemberValidation(tPrimarySuffix, dot) ? tPrimarySuffix : null, dot, 0) { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyTPrimarySuffix tPrimarySuffix, PyPunctuator dot) {
        // If both are null, "TPrimarySuffix" is reported because it is tested first.
        var memberName = tPrimarySuffix is null ? "TPrimarySuffix" : dot is null ? "Dot" : null;
        if (memberName is not null) throw new ArgumentNullException(memberName, $"{nameof(PyTestTPrimarySuffixDot)} must not contain null members.");
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected PyTestTPrimarySuffixDot(PyTPrimarySuffix tPrimarySuffix, PyPunctuator dot, int __filler) : base(0) {
        TPrimarySuffix = tPrimarySuffix;
        Dot = dot;
    }

    [ExcludeFromCodeCoverage]
    internal PyTestTPrimarySuffixDot(PyTPrimarySuffix tPrimarySuffix, PyPunctuator dot, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tPrimarySuffix, dot) ? tPrimarySuffix : null, dot) { }

    [ExcludeFromCodeCoverage]
    protected PyTestTPrimarySuffixDot(ref LocationInfo locationInfo, PyTPrimarySuffix tPrimarySuffix, PyPunctuator dot) : base(ref locationInfo, false) {
        TPrimarySuffix = tPrimarySuffix;
        Dot = dot;
    }

    [ExcludeFromCodeCoverage]
    protected PyTestTPrimarySuffixDot(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal PyTestTPrimarySuffixDot(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal PyTestTPrimarySuffixDot(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected PyTestTPrimarySuffixDot(PlainAtom node) : base(node) { }

    public const string NodeName = "TestTPrimarySuffixDot";

    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.TestTPrimarySuffixDot;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0: return slot.Fill(TPrimarySuffix);
        case 1: return slot.Fill(Dot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<PyTestTPrimarySuffixDot, Builder> Factory {
      get {
        // Created once on first access and reused afterwards.
        return factory ?? (factory = new NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    public PyTestTPrimarySuffixDot Copy(PyTPrimarySuffix tPrimarySuffix = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        // Passing null keeps the existing child. Dot is always reused from this node.
        var n = PyEmit.Instance.CreateTestTPrimarySuffixDot(tPrimarySuffix ?? TPrimarySuffix, Dot);
        TrackCopy(n, trackerTokenSource);
        return n;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateTestTPrimarySuffixDot(ctx.Apply(TPrimarySuffix), ctx.Apply(Dot));

    /// <summary>
    /// This type's serializer identity key, distinct from the first class's key.
    /// </summary>
    private const long uniqueKey = 637837446302868927L;

    /// <summary>
    /// PyTestTPrimarySuffixDot node factory class
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Internal Node Class.")]
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1601:ElementsMustBeDocumented", Justification = "Auto-Generated Node Class.")]
    private class NodeFactory : Factory<PyTestTPrimarySuffixDot, Builder> {
      /// <summary>
      /// Error nodes from either overload have null children.
      /// </summary>
      protected override PyTestTPrimarySuffixDot CreateErrorNode(ref LocationInfo location) => new PyTestTPrimarySuffixDot(ref location);
      protected override PyTestTPrimarySuffixDot CreateErrorNode(Sequence<PlainAtom> text) => new PyTestTPrimarySuffixDot(text);
      public override Builder CreateBuilder(PyTestTPrimarySuffixDot node) => new Builder(node);
    }

    /// <summary>
    /// Serializer definition for serialization of PyTestTPrimarySuffixDot compound nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyTestTPrimarySuffixDot> {
      public override long Key {
        get { return uniqueKey; }
      }
      protected override void WriteChildren(PyTestTPrimarySuffixDot node, SerializerContext ctx) {
        // Write order must match the read order in CreateObject.
        ctx.Write<PyTPrimarySuffix>(node.TPrimarySuffix);
        ctx.Write<PyPunctuator>(node.Dot);
      }
      protected override PyTestTPrimarySuffixDot CreateObject(SerializerContext ctx) {
        // Arguments are evaluated left to right, matching the write order. The 0 picks the
        // unvalidated constructor.
        var result = new PyTestTPrimarySuffixDot((PyTPrimarySuffix)ctx.Read(), (PyPunctuator)ctx.Read(), 0);
        return result;
      }
    }

    /// <summary>
    /// Builder class of PyTestTPrimarySuffixDot
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyTestTPrimarySuffixDot> {
      
      /// <summary>
      /// Loads only the child from origin; the punctuator comes from Origin during Copy.
      /// </summary>
      public Builder(PyTestTPrimarySuffixDot origin = null) : base(origin) {
        if (origin != null) {
          tPrimarySuffix.Value = origin.TPrimarySuffix;
        }
      }

      public override int TypeId => PyConstants.TestTPrimarySuffixDot;

      Member<PyTPrimarySuffix> tPrimarySuffix;
      public PyTPrimarySuffix TPrimarySuffix {
        get => tPrimarySuffix.Value;
        // Null assignments throw immediately.
        set => tPrimarySuffix.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TPrimarySuffix value can't be null."), this);
      }
      /// <summary>
      /// Returns a nested builder bound to the member passed by ref; this type has only the generic
      /// factory form.
      /// </summary>
      public TBuilder GetTPrimarySuffixBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyTPrimarySuffix where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref tPrimarySuffix);
      public void SetTPrimarySuffixBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTPrimarySuffix => tPrimarySuffix.SetBuilder(builder, this);
      /// <summary>
      /// The proxy gets ref access to the builder's member through a static lambda.
      /// </summary>
      public MemberProxy<PyTPrimarySuffix> GetTPrimarySuffixSlot() =>
        CreateMemberProxy(this, static pyTestTPrimarySuffixDot => ref pyTestTPrimarySuffixDot.tPrimarySuffix);


      protected override PyTestTPrimarySuffixDot BuildImpl() {
        // With an origin, the result is a copy that keeps the origin's Dot and uses the builder's
        // copy tracker token.
        if (Origin != null) return Origin.Copy(tPrimarySuffix.GetValue(), CopyTrackerToken);
        try {
          // Without an origin, a missing child surfaces as ArgumentNullException, which is
          // converted to the base missing-member exception.
          return PyEmit.Instance.TestTPrimarySuffixDot(tPrimarySuffix.GetValue(), this.Comments);
        } catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
      }
    }
  }
}
