/*
 * Wraps a Sequence of PyForIfClause as one compound AST node whose only child is that sequence.
 * The internal constructors reject a null sequence, while the filler constructor used by
 * deserialization skips the check and the error constructors leave the sequence unset. The nested
 * Builder keeps either a plain sequence or a lazily created sequence builder, and BuildImpl turns
 * whichever is current into a new node through PyEmit, copying from an origin node when there is
 * one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
  public class PyForIfClauses : PyCompound
  {
    public readonly Sequence<PyForIfClause> ForIfClause;
    public const string NodeName = "ForIfClauses";
    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional always passes forIfClause
    /// through unchanged to the non-validating constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyForIfClauses(Sequence<PyForIfClause> forIfClause)
    : this(MemberValidation(forIfClause) ? forIfClause : null, 0) { }

    /// <summary>
    /// Returns true or throws, never false, which lets it run inside a constructor-chaining
    /// expression; the exception's parameter name is "ForIfClause".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<PyForIfClause> forIfClause)
    {
      string memberString = forIfClause == null ? "ForIfClause" : null;
      if (memberString != null) throw new ArgumentNullException(memberString, "PyForIfClauses must not contain null members.");
      return true;
    }

    /// <summary>
    /// Skips the null check, so a null sequence is accepted here; the int argument only keeps this
    /// signature apart from the validating one, and Serializer.CreateObject relies on it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyForIfClauses(Sequence<PyForIfClause> forIfClause, int __filler)
    : base(0)
    {
      this.ForIfClause = forIfClause;
    }

    /// <summary>
    /// Validates the same way as the plain internal constructor, but also records the source
    /// location and passes false so the node is not marked as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyForIfClauses(Sequence<PyForIfClause> forIfClause, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(forIfClause) ? forIfClause : null) { }

    [ExcludeFromCodeCoverage]
    protected PyForIfClauses(ref LocationInfo locationInfo, Sequence<PyForIfClause> forIfClause)
    : base(ref locationInfo, false)
    {
      this.ForIfClause = forIfClause;
    }

    [ExcludeFromCodeCoverage]
    protected PyForIfClauses(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError) {}

    [ExcludeFromCodeCoverage]
    protected internal PyForIfClauses(Sequence<PlainAtom> text)
    : base(text) {}

    /// <summary>
    /// Error node at a location: ForIfClause is never assigned and stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyForIfClauses(ref LocationInfo locationInfo)
    : base(ref locationInfo, true) {}

    [ExcludeFromCodeCoverage]
    protected PyForIfClauses(PlainAtom node)
    : base(node) {}

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return PyConstants.ForIfClauses; }
    }

    /// <summary>
    /// Slot 0 is filled by the sequence's own Fill rather than slot.Fill, so the sequence decides
    /// how its elements occupy the slot; any other index throws, which matches SlotCount of 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0) return ForIfClause.Fill(ref slot);
      else
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 1; }
    }

    private static NodeFactory factory;

    /// <summary>
    /// Created on first access and reused afterward; its error-node hooks call the protected
    /// internal constructors that mark the node as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<PyForIfClauses, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<PyForIfClauses, Builder>
    {
      protected override PyForIfClauses CreateErrorNode(ref LocationInfo location)
      {
        return new PyForIfClauses(ref location);
      }

      protected override PyForIfClauses CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PyForIfClauses(text);
      }

      public override Builder CreateBuilder(PyForIfClauses node)
      {
        return new Builder(node);
      }
    }

    /// <summary>
    /// A null argument falls back to the current sequence, so Copy cannot clear the member; the new
    /// node is then registered through TrackCopy with the given token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyForIfClauses Copy(
    Sequence<PyForIfClause> forIfClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var newNode = PyEmit.Instance.CreateForIfClauses(
      forIfClause ?? ForIfClause);
      TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }

    private const long uniqueKey = 637813940439200691;

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<PyForIfClauses>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      /// <summary>
      /// Writes the single child sequence; CreateObject must read back exactly this one value.
      /// </summary>
      protected override void WriteChildren(PyForIfClauses node, SerializerContext ctx)
      {
        node.ForIfClause.Serialize(ctx);
      }

      /// <summary>
      /// Uses the filler constructor, so a deserialized node is not checked for a null sequence.
      /// </summary>
      protected override PyForIfClauses CreateObject(SerializerContext ctx)
      {
        var newNode = new PyForIfClauses(Sequence<PyForIfClause>.Read(ctx), 0);
        return newNode;
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<PyForIfClauses>
    {
      private Sequence<PyForIfClause> forIfClause = null;
      private SequenceBuilder<PyForIfClause> forIfClauseBuilder;
      
      public Builder(PyForIfClauses origin = null)
      : base(origin)
      {
        if (origin != null)
        {
          this.forIfClause = origin.ForIfClause;
        }
      }

      public override int TypeId
      {
        get { return PyConstants.ForIfClauses; }
      }

      /// <summary>
      /// Built from the current sequence on first access; once it exists, BuildImpl takes its Build
      /// result and ignores the plain field.
      /// </summary>
      public SequenceBuilder<PyForIfClause> ForIfClauseBuilder
      {
        get { return forIfClauseBuilder ?? (forIfClauseBuilder = CreateSequenceBuilder(this.forIfClause)); }
      }

      public Sequence<PyForIfClause> ForIfClause
      {
        get { return forIfClause; }
        // Clearing the sequence builder makes the assigned value win at build time: edits made
        // earlier through ForIfClauseBuilder are discarded by this assignment.
        set
        {
          forIfClause = value;
          SetModified();
          this.forIfClauseBuilder = null;
        }
      }

      /// <summary>
      /// With an origin, a null sequence falls back inside Copy to the origin's sequence, so
      /// setting ForIfClause to null and building yields the origin's clauses. Without an origin,
      /// an ArgumentNullException from PyEmit is rethrown as the builder's missing-member
      /// exception.
      /// </summary>
      protected override PyForIfClauses BuildImpl()
      {
        if (Origin != null) return Origin.Copy(
        forIfClauseBuilder?.Build() ?? this.forIfClause, this.CopyTrackerToken);
        try { return PyEmit.Instance.ForIfClauses(
        forIfClauseBuilder?.Build() ?? this.forIfClause); }
        catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
      }
    }

    /// <summary>
    /// Runs the replacer context over the sequence and builds a fresh node from the result through
    /// PyEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace (ReplacerContext ctx)
      => PyEmit.Instance.CreateForIfClauses(
        ctx.Apply<PyForIfClause>(ForIfClause));
  }
}
