/*
 * Represents a Python dotted module path such as a.b.c as an immutable tree node whose single
 * child is a sequence of names separated by dot tokens. GetNames lists the names and GetName joins
 * them with '.', and PyDottedAsName builds its own name and default alias from these. Nodes come
 * from the nested Builder, from Copy and Replace through the shared PyEmit instance, or from the
 * factory's error constructors. Serializer stores the whole sequence as the one child.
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
  /// Lex: NAME ('.' NAME)*;
  /// </summary>
  public class PyDottedName : PyCompound {
    /// <summary>
    /// Name NAME will be separated by '.'
    /// </summary>
    public readonly Sequence<PyName, PyDot> Names;

    public override string GetName() { return string.Join(".", GetNames()); }

    /// <summary>
    /// Reads each name's own text in order, so a.b.c gives ["a", "b", "c"], and GetName joins these
    /// back to "a.b.c".
    /// </summary>
    public override string[] GetNames() { return Names.Select(n => n.GetName()).ToArray(); }

    public const string NodeName = "DottedName";

    private const long uniqueKey = 638309936253362850L;

    [ExcludeFromCodeCoverage]
    internal PyDottedName(Sequence<PyName, PyDot> names) : this(MemberValidation(names) ? names : null, 0) { }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<PyName, PyDot> names) {
      var name = names == null ? "Names" : null;
      if (name != null) throw new System.ArgumentNullException(name, "PyDottedName must not contain null members.");
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected PyDottedName(Sequence<PyName, PyDot> names, int __filler) : base(0) {
      this.Names = names;
    }
    [ExcludeFromCodeCoverage]
    internal PyDottedName(Sequence<PyName, PyDot> names, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(names) ? names : null) { }
    [ExcludeFromCodeCoverage]
    protected PyDottedName(ref LocationInfo locationInfo, Sequence<PyName, PyDot> names) : base(ref locationInfo, false) {
      this.Names = names;
    }
    [ExcludeFromCodeCoverage]
    protected PyDottedName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal PyDottedName(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal PyDottedName(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
    [ExcludeFromCodeCoverage]
    protected PyDottedName(PlainAtom node) : base(node) { }
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PyConstants.DottedName; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // The whole sequence fills slot 0 through its own Fill; SlotCount is 1 to match.
      if (index == 0) return Names.Fill(ref slot);
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage] protected override int SlotCount { get { return 1; } }

    /// <summary>
    /// Creates error nodes and Builders; the static Factory property instantiates it on first
    /// access and reuses it.
    /// </summary>
    private static Factory492 factory;
    [ExcludeFromCodeCoverage]
    private class Factory492 : Factory<PyDottedName, PyDottedName.Builder> {

      protected override PyDottedName CreateErrorNode(ref LocationInfo location) { return new PyDottedName(ref location); }

      protected override PyDottedName CreateErrorNode(Sequence<PlainAtom> text) { return new PyDottedName(text); }
      public override PyDottedName.Builder CreateBuilder(PyDottedName node) { return new PyDottedName.Builder(node); }
    }
    /// <summary>
    /// A PyDottedName factory reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<PyDottedName, PyDottedName.Builder> Factory { get { return factory ?? (factory = new Factory492()); } }

    /// <summary>
    /// Construct a <see cref="PyDottedName"/>.
    /// </summary>
    /// <returns>A new <see cref="PyDottedName"/> instance.</returns>
    [ExcludeFromCodeCoverage]
    public PyDottedName Copy(Sequence<PyName, PyDot> names = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      // A null sequence keeps the current names, so Copy() with no arguments yields an equivalent
      // node.
      var copy = PyEmit.Instance.CreateDottedName(names ?? this.Names);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    /// <summary>
    /// Replace children.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx) {
      return PyEmit.Instance.CreateDottedName(
        ctx.Apply(this.Names)
      );
    }

    [ExcludeFromCodeCoverage]
    /// <summary>
    /// PyDottedName Builder.
    /// </summary>
    public class Builder : CompoundBuilder<PyDottedName> {
      /// <summary>
      /// Build a default PyDottedName.Builder.
      /// </summary>
      public Builder(PyDottedName origin = null) : base(origin) {
        if (origin != null) {
          // Holds the origin's sequence itself rather than building one, so an unchanged builder
          // copies the origin with the same names.
          names = origin.Names;
        }
      }

      public override int TypeId {
        get { return PyConstants.DottedName; }
      }
      SequenceBuilder<PyName, PyDot> namesBuilder;
      public SequenceBuilder<PyName, PyDot> NamesBuilder {
        // Created on first access from whatever sequence is set at that moment, so edits through
        // it start from those names.
        get { return namesBuilder ?? (namesBuilder = CreateSequenceBuilder(names)); }
      }
      Sequence<PyName, PyDot> names;
      /// <summary>
      /// Property for <see cref="PyDottedName.Names"/>.
      /// </summary>
      public Sequence<PyName, PyDot> Names {
        get { return names; }
        // Dropping the sequence builder makes a later Build use this value; otherwise earlier
        // edits made through NamesBuilder would override the new sequence.
        set { names = value; SetModified(); namesBuilder = null; }
      }

      protected override PyDottedName BuildImpl() {
        // Pending sequence edits win over the stored names; when both are null, Copy keeps the
        // origin's names.
        if (Origin != null) {
          // Builder is being used as a wrapper.
          return Origin.Copy(
              this.namesBuilder?.Build() ?? this.names, CopyTrackerToken);
        }
        try {
          return PyEmit.Instance.DottedName(
            this.namesBuilder?.Build() ?? this.names
          );
        } catch (ArgumentNullException argException) {
          // A fresh builder with no names passes null to PyEmit, and any ArgumentNullException
          // raised is replaced by the exception GetMissingMemberException produces.
          throw GetMissingMemberException(argException);
        }
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyDottedName> {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(PyDottedName node, SerializerContext ctx) {
        // The sequence is the only child written, and CreateObject reads it back the same way.
        node.Names.Serialize(ctx);
      }

      protected override PyDottedName CreateObject(SerializerContext ctx) {
        return new PyDottedName(
          Sequence<PyName, PyDot>.Read(ctx),
          0);
      }
    }
  }
}
