/*
 * Represents the PostgreSQL WITH OPTIONS phrase as a syntax-tree node with two keyword children,
 * With and Options. It can appear as a column-definition option and as an option whose position
 * matters. The internal constructors reject null keywords; the protected ones, used by the
 * serializer and for error nodes, do not. GetSlot, Replace and the Serializer all keep the order
 * With then Options. The nested Builder has no settable members of its own and builds either by
 * copying an origin or through PgEmit with comments only.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
  public class PgWithOptions :
    PgCompound, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption
  {

    #region Construction
    /// <summary>
    /// Validation runs in the constructor initializer, so a null keyword throws before the base
    /// constructor is reached.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgWithOptions(SqlKeyword @with, PgKeyword options)
      : this(MemberValidation(@with, options) ? @with : null, options, 0)
    { }

    /// <summary>
    /// Tests With before Options, so if both are null the exception names "With".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword @with, PgKeyword options)
    {
      string param = @with == null ? "With" :
        options == null ? "Options" : null;
      if (param != null) throw new ArgumentNullException(param,
        "PgWithOptions must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int only separates this overload from the validating one; CreateObject relies on
    /// it to skip validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgWithOptions(SqlKeyword @with, PgKeyword options, int __filler)
      : base(0)
    {
      this.With = @with;
      this.Options = options;
    }

    [ExcludeFromCodeCoverage]
    internal PgWithOptions(SqlKeyword @with, PgKeyword options,
      ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(@with, options) ? @with : null,
          options)
    { }

    [ExcludeFromCodeCoverage]
    protected PgWithOptions(ref LocationInfo locationInfo, SqlKeyword @with,
      PgKeyword options)
      : base(ref locationInfo, false)
    {
      this.With = @with;
      this.Options = options;
    }

    /// <summary>
    /// Lets derived types choose the error flag; the location-only constructor below always passes
    /// true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgWithOptions(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    { }

    [ExcludeFromCodeCoverage]
    protected internal PgWithOptions(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal PgWithOptions(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    { }

    [ExcludeFromCodeCoverage]
    protected PgWithOptions(PlainAtom node) : base(node) { }
    #endregion Construction

    #region IAst Properties
    [ExcludeFromCodeCoverage]
    protected override int AstType =>
      PgConstants.WithOptions;
    #endregion IAst Properties

    #region IAst Methods
    /// <summary>
    /// Slot 0 is With and slot 1 is Options, matching SlotCount and the serializer order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(this.With);
        case 1: return slot.Fill(this.Options);
        default: throw new ArgumentException("Index out of bounds");
      }
    } // GetSlot

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<PgWithOptions, Builder> Factory =>
      factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Both keywords are reused unchanged; only the copy tracking differs from the original.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgWithOptions Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var newObject = PgEmit.Instance.CreateWithOptions(With, Options);
      TrackCopy(newObject, trackerTokenSource);
      return newObject;
    } // Copy

    /// <summary>
    /// Each keyword passes through the context, and a new node is built from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return PgEmit.Instance.
        CreateWithOptions(ctx.Apply(this.With), ctx.Apply(this.Options));
    } // Replace
    #endregion IAst Methods

    #region Factory
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgWithOptions, Builder>
    {
      protected override PgWithOptions CreateErrorNode(
        ref LocationInfo location)
      {
        return new PgWithOptions(ref location);
      } // CreateErrorNode

      protected override PgWithOptions CreateErrorNode(
        Sequence<PlainAtom> text)
      {
        return new PgWithOptions(text);
      } // CreateErrorNode

      public override Builder CreateBuilder(PgWithOptions node)
      {
        return new Builder(node);
      } // CreateBuilder
    } // NodeFactory
    #endregion Factory

    #region KnownKeyProvider
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgWithOptions>
    {
      public override long Key => uniqueKey;

      protected override void WriteChildren(PgWithOptions node,
        SerializerContext ctx)
      {
        ctx.Write(node.With);
        ctx.Write(node.Options);
      } // WriteChildren

      /// <summary>
      /// Reads With then Options, the order WriteChildren writes them, and uses the unvalidated
      /// constructor.
      /// </summary>
      protected override PgWithOptions CreateObject(SerializerContext ctx)
      {
        return new PgWithOptions((SqlKeyword)ctx.Read(),
          (PgKeyword)ctx.Read(), 0);
      } // CreateObject
    } // Serializer
    #endregion KnownKeyProvider

    #region AstBuilder
    /// <summary>
    /// Holds no member fields; the keywords come from the origin or from PgEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgWithOptions>
    {

      #region Constructors
      public Builder(PgWithOptions origin = null) : base(origin) { }
      #endregion Constructors

      public override int TypeId => PgConstants.WithOptions;

      /// <summary>
      /// With an origin, building is a plain copy; otherwise only the collected Comments are passed
      /// on.
      /// </summary>
      protected override PgWithOptions BuildImpl()
      {
        if (Origin != null)
          return Origin.Copy(CopyTrackerToken);

        try
        {
          return PgEmit.Instance.WithOptions(Comments);
        }
        catch (ArgumentNullException ex)
        {
          // A null-argument failure from PgEmit is reported as a missing member.
          throw GetMissingMemberException(ex);
        }
      } // BuildImpl
    } // AstBuilder
    #endregion AstBuilder

    #region Public Members
    public const string NodeName = "WithOptions";
    public readonly SqlKeyword With;
    public readonly PgKeyword Options;
    private static NodeFactory factory;
    /// <summary>
    /// Serializer key for this node type; it must stay stable for existing serialized data.
    /// </summary>
    private const long uniqueKey = 639276723731787670L;
    #endregion Public Members
  } // PgWithOptions
}
