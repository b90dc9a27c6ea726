/*
 * Represents a slash operator on its own, the other form of PySlashCommaOrSlash, with Div as its
 * single child. A validating constructor rejects a null Div, the filler overload used when
 * deserializing skips that check, and the error-node constructors leave Div null. New nodes from
 * Copy, Replace and the Builder all come from PyEmit.Instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
  public class PySlashLARPar
      : PySlashCommaOrSlash
  {
    public readonly PyOperator Div;

    public const string NodeName = "SlashLARPar";

    private static Factory<PySlashLARPar, PySlashLARPar.Builder> factory;
    /// <summary>
    /// Returned as Serializer.Key to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 637825910019439307L;

    /// <summary>
    /// MemberValidation throws for a null div and otherwise returns true, so div is passed on
    /// unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PySlashLARPar(PyOperator div)
      : this(MemberValidation(div) ? div : null, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyOperator div)
    {
      string paramName = div == null ? "Div" : null;
      if (paramName != null)
        throw new ArgumentNullException(paramName, "PySlashLARPar must not contain null members.");
      return true;
    }

    /// <summary>
    /// Used by Serializer.CreateObject; no null check is made.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySlashLARPar(PyOperator div, int __filler)
      : base(0)
    {
      this.Div = div;
    }

    [ExcludeFromCodeCoverage]
    internal PySlashLARPar(PyOperator div, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(div) ? div : null)
    {
    }

    /// <summary>
    /// Passes false as isError, whereas the location-only error constructor passes true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySlashLARPar(ref LocationInfo locationInfo, PyOperator div)
      : base(ref locationInfo, false)
    {
      this.Div = div;
    }

    [ExcludeFromCodeCoverage]
    protected PySlashLARPar(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PySlashLARPar(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Error-node constructor: Div stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PySlashLARPar(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PySlashLARPar(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.SlashLARPar;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Only index 0, the Div, is valid, in line with SlotCount of 1; any other index throws.
      if (index == 0) return slot.Fill((Atom) this.Div); else
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /// <summary>
    /// Created on first access and cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<PySlashLARPar, PySlashLARPar.Builder> Factory => PySlashLARPar.factory ?? (PySlashLARPar.factory = new PySlashLARPar.NodeFactory());

    [ExcludeFromCodeCoverage]
    public PySlashLARPar Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Div is reused as is; TrackCopy then records the new node against this one.
      PySlashLARPar destinationNode = PyEmit.Instance.CreateSlashLARPar(this.Div);
      this.TrackCopy(destinationNode, trackerTokenSource);
      return destinationNode;
    }

    /// <summary>
    /// The replacer context may substitute the Div token, which Copy never does.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => PyEmit.Instance.CreateSlashLARPar(ctx.Apply<PyOperator>(this.Div));

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PySlashLARPar, PySlashLARPar.Builder>
    {
      protected override PySlashLARPar CreateErrorNode(ref LocationInfo location) => new PySlashLARPar(ref location);

      protected override PySlashLARPar CreateErrorNode(Sequence<PlainAtom> text) => new PySlashLARPar(text);

      public override PySlashLARPar.Builder CreateBuilder(PySlashLARPar node) => new PySlashLARPar.Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof (ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<PySlashLARPar>
    {
      public override long Key => PySlashLARPar.uniqueKey;

      /// <summary>
      /// The single child written here is the single value CreateObject reads back.
      /// </summary>
      protected override void WriteChildren(PySlashLARPar node, SerializerContext ctx) => ctx.Write<PyOperator>(node.Div);

      protected override PySlashLARPar CreateObject(SerializerContext ctx)
      {
        PySlashLARPar slashLaRpar = new PySlashLARPar((PyOperator) ctx.Read(), 0);
        return slashLaRpar;
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PySlashLARPar>
    {
      /// <summary>
      /// No members are held, so only the origin affects the build.
      /// </summary>
      public Builder(PySlashLARPar origin = null)
        : base(origin)
      {
        if (origin == null) return;
      }

      public override int TypeId => PyConstants.SlashLARPar;

      protected override PySlashLARPar BuildImpl()
      {
        // With an origin the build is a copy of it.
        if (this.Origin != null)
          return this.Origin.Copy(this.CopyTrackerToken);
        try
        {
          // Without an origin, only the comments are passed to PyEmit.Instance; an
          // ArgumentNullException from it is turned into the builder's missing-member exception.
          return PyEmit.Instance.SlashLARPar(this.Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
