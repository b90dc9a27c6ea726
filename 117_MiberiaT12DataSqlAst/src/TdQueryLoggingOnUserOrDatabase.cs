/*
 * Defines a syntax-tree node with two children: the On keyword inherited from TdQueryLoggingOn and
 * a comma-separated sequence of names. The internal constructors check both children for null
 * before the base constructor runs. The protected filler constructor skips that check and is used
 * by deserialization. Copy, Replace and the nested Builder create new nodes through
 * TdEmit.Instance instead of changing an existing one. GetSlot, SlotCount and the serializer all
 * use the order On, then names.
 */
using System.CodeDom;

namespace Miberia.T12Data.Sql.Ast
{
  using System;
  using System.Linq;
  using System.Diagnostics.CodeAnalysis;
  using Zenletia.Common.Tools;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;

  // compile-time only
  using Zenletia.Common;
  using Miberia.AnsiSql.AST;


  // While it is technically possible to instantiate the NodeBase class directly,
  // it is NOT recommended; for example:
  //
  //    var node = new NodeBase(children); // Probably wrong! Probably hard to maintain!
  //
  // Instead, please use the generated subclasses from either the Emit class,
  // or the node's Factory or Builder; for example:
  //
  //    var node = NodeBase.Builder().Build(children); // Use child node for established language constructs
  //
  //        OR
  //
  //    var node = Emit.NodeBase(children); // Use child node for established language constructs
  //
  public class TdQueryLoggingOnUserOrDatabase : TdQueryLoggingOn
  {
    /// <summary>
    /// Second child: SqlName items separated by SqlComma tokens; it is slot 1 and the second value
    /// written by the serializer.
    /// </summary>
    public readonly Sequence<SqlName, SqlComma> UserOrDabataseNames;

    public const string NodeName = "QueryLoggingOnUserOrDatabase";

    private static NodeFactory factory;

    /// <summary>
    /// Returned by Serializer.Key so serialized data can be matched back to this node type.
    /// </summary>
    private const long uniqueKey = 639276723623807002L;

    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so a null argument throws before
    /// the base constructor is reached. It never returns false, so the null branch is never used.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdQueryLoggingOnUserOrDatabase(SqlKeyword on, Sequence<SqlName, SqlComma> userOrDabataseNames)
        : this(MemberValidation(on, userOrDabataseNames) ? on : null, userOrDabataseNames, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword on, Sequence<SqlName, SqlComma> userOrDabataseNames)
    {
      // Checks run in child order and only the first missing member is named. With both arguments
      // null, the exception names "On".
      var isMissing = on == null ? "On"
                        : userOrDabataseNames == null ? "UserOrDabataseNames"
                        : null;

      if (isMissing != null)
      {
        throw new ArgumentNullException(isMissing, "TdQueryLoggingOnUserOrDatabase must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// The int parameter only separates this unvalidated overload from the validating one.
    /// Serializer.CreateObject calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdQueryLoggingOnUserOrDatabase(SqlKeyword on, Sequence<SqlName, SqlComma> userOrDabataseNames, int __filler)
        : base(on, 0)
    {

      this.UserOrDabataseNames = userOrDabataseNames;
    }

    /// <summary>
    /// Validates like the first constructor, then passes source-location information to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdQueryLoggingOnUserOrDatabase(SqlKeyword on, Sequence<SqlName, SqlComma> userOrDabataseNames, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(on, userOrDabataseNames) ? on : null, userOrDabataseNames)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdQueryLoggingOnUserOrDatabase(ref LocationInfo locationInfo, SqlKeyword on, Sequence<SqlName, SqlComma> userOrDabataseNames) : base(ref locationInfo, on)
    {

      this.UserOrDabataseNames = userOrDabataseNames;
    }

    /// <summary>
    /// Sets only the base error state, so UserOrDabataseNames stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdQueryLoggingOnUserOrDatabase(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    // special constructor only for errors
    [ExcludeFromCodeCoverage]
    protected internal TdQueryLoggingOnUserOrDatabase(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    // special constructor only for errors
    [ExcludeFromCodeCoverage]
    protected internal TdQueryLoggingOnUserOrDatabase(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    // special constructor for Not Supported
    [ExcludeFromCodeCoverage]
    protected TdQueryLoggingOnUserOrDatabase(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        // Must match Builder.TypeId, which returns the same constant.
        return TdConstants.QueryLoggingOnUserOrDatabase;
      }
    }

    /// <summary>
    /// Index 0 is On and index 1 is the name sequence, matching SlotCount of 2. Any other index
    /// throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill(this.On);

        case 1:
          // The sequence fills the slot itself, with its names and commas.
          return this.UserOrDabataseNames.Fill(ref slot);

        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 2;
      }
    }

    // Node Factory (Can be used for simple node instantiation, but
    // not as replacements for Emit.Compound)

    [ExcludeFromCodeCoverage]
    public new static Factory<TdQueryLoggingOnUserOrDatabase, Builder> Factory
    {
      get
      {
        // Built on first access and then reused from the static field.
        return factory ?? (factory = new NodeFactory());
      }
    }


    [ExcludeFromCodeCoverage]
    protected override TdQueryLoggingOn CopyQueryLoggingOn(ICopyTrackerTokenSource trackerTokenSource)
    {
      // Passing null makes Copy fall back to this node's own names.
      return Copy(null, trackerTokenSource);
    }
    [ExcludeFromCodeCoverage]
    public new TdQueryLoggingOnUserOrDatabase Copy(Sequence<SqlName, SqlComma> userOrDabataseNames = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // On always comes from this node. A null argument keeps the current sequence, and any
      // non-null sequence replaces it.
      var result = TdEmit.Instance.CreateQueryLoggingOnUserOrDatabase(this.On, userOrDabataseNames ?? this.UserOrDabataseNames);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Both children go through ctx.Apply, so replacements inside the name list reach the rebuilt
      // node.
      return TdEmit.Instance.CreateQueryLoggingOnUserOrDatabase(ctx.Apply(this.On), ctx.Apply(this.UserOrDabataseNames));
    }

    // Node node Factory

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdQueryLoggingOnUserOrDatabase, Builder>
    {
      /// <summary>
      /// Error nodes use the special error constructors and carry no name sequence.
      /// </summary>
      protected override TdQueryLoggingOnUserOrDatabase CreateErrorNode(ref LocationInfo location)
      {
        return new TdQueryLoggingOnUserOrDatabase(ref location);
      }

      protected override TdQueryLoggingOnUserOrDatabase CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdQueryLoggingOnUserOrDatabase(text);
      }

      public override Builder CreateBuilder(TdQueryLoggingOnUserOrDatabase node)
      {
        return new Builder(node);
      }
    }

    // Node Serializer

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdQueryLoggingOnUserOrDatabase>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }
      /// <summary>
      /// Must write On before the sequence, because CreateObject reads them back in that order.
      /// </summary>
      protected override void WriteChildren(TdQueryLoggingOnUserOrDatabase node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write<SqlKeyword>(node.On);
        node.UserOrDabataseNames.Serialize(ctx);
      }

      protected override TdQueryLoggingOnUserOrDatabase CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Rebuilds through the filler constructor, so read data is not null-checked here.
        return new TdQueryLoggingOnUserOrDatabase((SqlKeyword)ctx.Read(), Sequence<SqlName, SqlComma>.Read(ctx), 0);
      }
    }

    // Node Builder

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TdQueryLoggingOnUserOrDatabase>
    {
  
      /// <summary>
      /// Plain value used at build time unless the sub-builder gives a non-null result.
      /// </summary>
      private Sequence<SqlName, SqlComma> userOrDabataseNames;
      /// <summary>
      /// Created lazily by UserOrDabataseNamesBuilder from the current sequence.
      /// </summary>
      private SequenceBuilder<SqlName, SqlComma> userOrDabataseNamesBuilder;

      public Builder(TdQueryLoggingOnUserOrDatabase origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          this.userOrDabataseNames = origin.UserOrDabataseNames;
        }
      }

      public override int TypeId
      {
        get
        {
          return TdConstants.QueryLoggingOnUserOrDatabase;
        }
      }

      public SequenceBuilder<SqlName, SqlComma> UserOrDabataseNamesBuilder
      {
        get
        {
          // Seeded from the current userOrDabataseNames; it is kept until the setter discards it.
          return userOrDabataseNamesBuilder ?? (userOrDabataseNamesBuilder = base.CreateSequenceBuilder(userOrDabataseNames));
        }
      }

      public Sequence<SqlName, SqlComma> UserOrDabataseNames
      {
        get
        {
          return userOrDabataseNames;
        }
        set
        {
          // Unlike the constructors, the setter accepts null. A null then falls back to the
          // origin's names in Copy, or reaches TdEmit when there is no origin.
          this.userOrDabataseNames = value;

          this.SetModified();
          // Discarding the sub-builder makes the assigned value take effect on the next build.
          userOrDabataseNamesBuilder = null;
        }      
      }

      protected override TdQueryLoggingOnUserOrDatabase BuildImpl()
      {
        if (this.Origin != null)
        {
          // The sub-builder's result is used when it is non-null, otherwise the field. Unlike a
          // plain assignment, that result is not stored back into the field.
          return ((TdQueryLoggingOnUserOrDatabase)this.Origin).Copy(this.userOrDabataseNamesBuilder?.Build() ?? this.userOrDabataseNames, this.CopyTrackerToken);
        }

        try
        {
          // With no origin, only the names and comments are given to TdEmit, which supplies the On
          // keyword.
          return TdEmit.Instance.QueryLoggingOnUserOrDatabase(this.userOrDabataseNamesBuilder?.Build() ?? this.userOrDabataseNames, this.Comments);
        }
        catch (ArgumentNullException e)
        {
          // An ArgumentNullException from emitting becomes the builder's missing-member exception.
          throw this.GetMissingMemberException(e);
        }
      }
    }
  }
}
