/*
 * Represents a slash operator followed by a comma, one of the two forms of PySlashCommaOrSlash,
 * with Div and Comma as its only children. The validating constructors reject a null member, the
 * filler overload used by the Serializer skips that check, and the error-node constructors leave
 * both members null. Copy and Replace make new nodes through PyEmit.Instance, and the Builder
 * holds no members of its own.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
  public class PySlashComma
      : PySlashCommaOrSlash
  {
    public readonly PyOperator Div;
    public readonly PyPunctuator Comma;

    public const string NodeName = "SlashComma";

    private static Factory<PySlashComma, PySlashComma.Builder> factory;
    /// <summary>
    /// Returned as Serializer.Key to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 637825908923184275L;

    /// <summary>
    /// MemberValidation throws or returns true, so div passes through unchanged once both members
    /// are checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PySlashComma(PyOperator div, PyPunctuator comma)
      : this(MemberValidation(div, comma) ? div : null, comma, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyOperator div, PyPunctuator comma)
    {
      // Div is checked before Comma, so when both are null only "Div" is reported.
      string paramName = div == null ? "Div" : (comma == null ? "Comma" : null);
      if (paramName != null)
        throw new ArgumentNullException(paramName, "PySlashComma must not contain null members.");
      return true;
    }

    /// <summary>
    /// Used by Serializer.CreateObject; no null checks are made.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySlashComma(PyOperator div, PyPunctuator comma, int __filler)
      : base(0)
    {
      this.Div = div;
      this.Comma = comma;
    }

    [ExcludeFromCodeCoverage]
    internal PySlashComma(PyOperator div, PyPunctuator comma, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(div, comma) ? div : null, comma)
    {
    }

    /// <summary>
    /// Passes false as isError, whereas the location-only error constructor passes true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySlashComma(ref LocationInfo locationInfo, PyOperator div, PyPunctuator comma)
      : base(ref locationInfo, false)
    {
      this.Div = div;
      this.Comma = comma;
    }

    [ExcludeFromCodeCoverage]
    protected PySlashComma(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PySlashComma(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PySlashComma(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PySlashComma(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.SlashComma;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot 0 is Div and slot 1 is Comma, matching SlotCount of 2; any other index throws.
      if (index == 0) return slot.Fill((Atom) this.Div); else if (index == 1) return slot.Fill((Atom) this.Comma);
      else throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    /// <summary>
    /// Created on first access and cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<PySlashComma, PySlashComma.Builder> Factory => PySlashComma.factory ?? (PySlashComma.factory = new PySlashComma.NodeFactory());

    [ExcludeFromCodeCoverage]
    public PySlashComma Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Both children are reused as they are; the only input is the optional tracker token source.
      PySlashComma destinationNode = PyEmit.Instance.CreateSlashComma(this.Div, this.Comma);
      this.TrackCopy(destinationNode, trackerTokenSource);
      return destinationNode;
    }

    /// <summary>
    /// The replacer context may substitute either token, unlike Copy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => PyEmit.Instance.CreateSlashComma(ctx.Apply<PyOperator>(this.Div), ctx.Apply<PyPunctuator>(this.Comma));
    
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PySlashComma, PySlashComma.Builder>
    {
      protected override PySlashComma CreateErrorNode(ref LocationInfo location) => new PySlashComma(ref location);

      protected override PySlashComma CreateErrorNode(Sequence<PlainAtom> text) => new PySlashComma(text);

      public override PySlashComma.Builder CreateBuilder(PySlashComma node) => new PySlashComma.Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof (ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<PySlashComma>
    {
      public override long Key => PySlashComma.uniqueKey;

      protected override void WriteChildren(PySlashComma node, SerializerContext ctx)
      {
        // The write order, Div then Comma, matches the read order in CreateObject.
        ctx.Write<PyOperator>(node.Div);
        ctx.Write<PyPunctuator>(node.Comma);
      }

      protected override PySlashComma CreateObject(SerializerContext ctx)
      {
        PySlashComma slashComma = new PySlashComma((PyOperator) ctx.Read(), (PyPunctuator) ctx.Read(), 0);
        return slashComma;
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PySlashComma>
    {
      /// <summary>
      /// The builder keeps no members, so an origin only matters at build time.
      /// </summary>
      public Builder(PySlashComma origin = null)
        : base(origin)
      {
        if (origin == null) return; 
      }

      public override int TypeId => PyConstants.SlashComma;

      protected override PySlashComma BuildImpl()
      {
        // With an origin the result is a plain copy of it.
        if (this.Origin != null)
          return this.Origin.Copy(this.CopyTrackerToken);
        try
        {
          // Without an origin, only the collected comments are passed to PyEmit.Instance; an
          // ArgumentNullException from it becomes the builder's missing-member exception.
          return PyEmit.Instance.SlashComma(this.Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
