/*
 * Represents one parsed Python '.' or '...' token inside an import source as an immutable tree
 * node that wraps a single punctuator child. Nodes are built through the nested Builder, copied
 * with Copy, rebuilt by Replace and round-tripped by Serializer, and Copy, Replace and a fresh
 * Builder create the new node through the shared PyEmit instance. The validating internal
 * constructors reject a null punctuator before delegating to the protected ones. The protected
 * constructors and the error-node constructors used by the factory skip that check.
 */
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST {
  /// <summary>
  /// Lex: '...' | '.';
  /// </summary>
  public class PyDotOrEllipsis : PyCompound {
    /// <summary>
    /// The single child that GetName, GetSlot, Replace, Copy and Serializer all read; constructors
    /// that bypass MemberValidation can leave it null.
    /// </summary>
    public readonly PyDotOrEllipsisPunctuator Punctuator;

    /// <summary>
    /// The node's name comes from its punctuator, so '.' and '...' nodes differ only through their
    /// child.
    /// </summary>
    public override string GetName() { return Punctuator.GetName(); }

    public const string NodeName = "DotOrEllipsis";

    /// <summary>
    /// Serializer returns this as its Key.
    /// </summary>
    private const long uniqueKey = 638309936253360960L;

    [ExcludeFromCodeCoverage]
    internal PyDotOrEllipsis(PyDotOrEllipsisPunctuator punctuator) : this(MemberValidation(punctuator) ? punctuator : null, 0) { }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyDotOrEllipsisPunctuator punctuator) {
      var name = punctuator == null ? "Punctuator" : null;
      if (name != null) throw new System.ArgumentNullException(name, "PyDotOrEllipsis must not contain null members.");
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected PyDotOrEllipsis(PyDotOrEllipsisPunctuator punctuator, int __filler) : base(0) {
      this.Punctuator = punctuator;
    }
    [ExcludeFromCodeCoverage]
    internal PyDotOrEllipsis(PyDotOrEllipsisPunctuator punctuator, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(punctuator) ? punctuator : null) { }
    [ExcludeFromCodeCoverage]
    protected PyDotOrEllipsis(ref LocationInfo locationInfo, PyDotOrEllipsisPunctuator punctuator) : base(ref locationInfo, false) {
      this.Punctuator = punctuator;
    }
    [ExcludeFromCodeCoverage]
    protected PyDotOrEllipsis(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal PyDotOrEllipsis(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal PyDotOrEllipsis(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
    [ExcludeFromCodeCoverage]
    protected PyDotOrEllipsis(PlainAtom node) : base(node) { }
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PyConstants.DotOrEllipsis; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      if (index == 0) return slot.Fill(Punctuator);
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage] protected override int SlotCount { get { return 1; } }

    /// <summary>
    /// Supplies error nodes from a location or from raw text and wraps existing nodes in Builders;
    /// the static Factory property creates one on first access and reuses it afterwards.
    /// </summary>
    private static Factory490 factory;
    [ExcludeFromCodeCoverage]
    private class Factory490 : Factory<PyDotOrEllipsis, PyDotOrEllipsis.Builder> {

      protected override PyDotOrEllipsis CreateErrorNode(ref LocationInfo location) { return new PyDotOrEllipsis(ref location); }

      protected override PyDotOrEllipsis CreateErrorNode(Sequence<PlainAtom> text) { return new PyDotOrEllipsis(text); }
      public override PyDotOrEllipsis.Builder CreateBuilder(PyDotOrEllipsis node) { return new PyDotOrEllipsis.Builder(node); }
    }
    /// <summary>
    /// A PyDotOrEllipsis factory reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<PyDotOrEllipsis, PyDotOrEllipsis.Builder> Factory { get { return factory ?? (factory = new Factory490()); } }

    /// <summary>
    /// Construct a <see cref="PyDotOrEllipsis"/>.
    /// </summary>
    /// <returns>A new <see cref="PyDotOrEllipsis"/> instance.</returns>
    [ExcludeFromCodeCoverage]
    public PyDotOrEllipsis Copy(PyDotOrEllipsisPunctuator punctuator = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      // A null argument keeps the current punctuator, so Copy() with no arguments yields an
      // equivalent node; the result comes from PyEmit and is then handed with the token source to
      // TrackCopy.
      var copy = PyEmit.Instance.CreateDotOrEllipsis(punctuator == null ? this.Punctuator : punctuator);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    /// <summary>
    /// Replace children.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx) {
      // Rebuilds the node after the context has been applied to its one child.
      return PyEmit.Instance.CreateDotOrEllipsis(
        ctx.Apply(this.Punctuator)
      );
    }

    [ExcludeFromCodeCoverage]
    /// <summary>
    /// PyDotOrEllipsis Builder.
    /// </summary>
    public class Builder : CompoundBuilder<PyDotOrEllipsis> {
      /// <summary>
      /// Build a default PyDotOrEllipsis.Builder.
      /// </summary>
      public Builder(PyDotOrEllipsis origin = null) : base(origin) {
        if (origin != null) {
          punctuator = origin.Punctuator;
        }
      }

      public override int TypeId {
        get { return PyConstants.DotOrEllipsis; }
      }
      PyDotOrEllipsisPunctuator punctuator;
      /// <summary>
      /// Property for <see cref="PyDotOrEllipsis.Punctuator"/>.
      /// </summary>
      public PyDotOrEllipsisPunctuator Punctuator {
        get { return punctuator; }
        set {
          // Null is rejected only for a fresh builder; with an origin it is accepted, and
          // BuildImpl's Copy then falls back to the origin's punctuator.
          if (Origin == null && value == null) throw new System.ArgumentNullException("value", "Punctuator value can't be null.");
          punctuator = value;
          SetModified();
        }
      }

      protected override PyDotOrEllipsis BuildImpl() {
        // With an origin, a punctuator left unset or set to null keeps the origin's, so wrapping a
        // node and building without edits copies it.
        if (Origin != null) {
          // Builder is being used as a wrapper.
          return Origin.Copy(punctuator: punctuator, CopyTrackerToken);
        }
        try {
          return PyEmit.Instance.DotOrEllipsis(
            this.punctuator
          );
        } catch (ArgumentNullException argException) {
          // Any ArgumentNullException raised while PyEmit builds the node is replaced by the
          // exception GetMissingMemberException produces.
          throw GetMissingMemberException(argException);
        }
      }
    }
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyDotOrEllipsis> {
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Writes the one child; CreateObject reads it back in the same position, so the two must
      /// stay in step.
      /// </summary>
      protected override void WriteChildren(PyDotOrEllipsis node, SerializerContext ctx) {
        ctx.Write(node.Punctuator);
      }

      protected override PyDotOrEllipsis CreateObject(SerializerContext ctx) {
        // Rebuilds through the unchecked constructor, so a deserialized node is not re-validated.
        return new PyDotOrEllipsis(
          (PyDotOrEllipsisPunctuator)ctx.Read(),
          0);
      }
    }
  }
}
