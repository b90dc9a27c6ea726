/*
 * Holds exactly one child, a choice between an OraUsingIndexClause and an OraUsingNoIndexClause,
 * in an immutable tree node. The validating constructors reject a choice whose Value is null,
 * while protected overloads either assign without checks or make error nodes for NodeFactory. The
 * child is exposed as slot 0 and serialized through the Choice type's own Serialize and Read. Copy
 * and Replace build new nodes through OraEmit.Instance. The nested Builder keeps a raw choice plus
 * a ChoiceBuilder that is made lazily; when the ChoiceBuilder exists, its result takes precedence
 * at build time.
 */
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
namespace Miberia.Ora.Sql.Ast
{
  /// <summary>
  /// Describes a information about OraMaterializedViewIndexClause
  /// </summary>
  public class OraMaterializedViewIndexClause : OraCompound, ISqlViewSpecification, ISqlDdlOption
  {
    /// <summary>
    /// Only child of this node. On nodes made through the validating constructors its Value is
    /// non-null.
    /// </summary>
    public readonly Zenletia.Common.AST.Choice<OraUsingIndexClause, OraUsingNoIndexClause> UsingIndexOrUsingNoIndex;
    public const string NodeName = "MaterializedViewIndexClause";
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter", Justification = "Generated")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Generated")]
    private static NodeFactory factory;
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Generated")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Generated")]
    private const long uniqueKey = 639276723778460723;
    /// <summary>
    /// Checks the choice's Value rather than the choice itself. Throws ArgumentNullException when
    /// that Value is null and returns true otherwise, so it can run inside constructor arguments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1604:ElementDocumentationMustHaveSummary", Justification = "Generated")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.LayoutRules", "SA1520:UseBracesConsistently", Justification = "Generated")]
    private static bool MemberValidation(Zenletia.Common.AST.Choice<OraUsingIndexClause, OraUsingNoIndexClause> usingIndexOrUsingNoIndex)
    {
      if (usingIndexOrUsingNoIndex.Value is null)
        throw new ArgumentNullException("UsingIndexOrUsingNoIndex", "OraMaterializedViewIndexClause must not contain null members.");
      return true;
    }

    /// <summary>
    /// Validates before delegating; the 0 argument selects the overload that assigns the field
    /// without checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraMaterializedViewIndexClause(Zenletia.Common.AST.Choice<OraUsingIndexClause, OraUsingNoIndexClause> usingIndexOrUsingNoIndex) : this(MemberValidation(usingIndexOrUsingNoIndex) ? usingIndexOrUsingNoIndex : default, 0) { }

    /// <summary>
    /// Validates, then keeps the location info through the overload that passes isError false to
    /// the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraMaterializedViewIndexClause(Zenletia.Common.AST.Choice<OraUsingIndexClause, OraUsingNoIndexClause> usingIndexOrUsingNoIndex, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(usingIndexOrUsingNoIndex) ? usingIndexOrUsingNoIndex : default) { }

    /// <summary>
    /// Assigns without validation. Serializer.CreateObject uses this overload, so a choice read
    /// from a stream is not checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1202:ElementsMustBeOrderedByAccess", Justification = "Generated")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.LayoutRules", "SA1516:ElementsMustBeSeparatedByBlankLine", Justification = "Generated")]
    protected OraMaterializedViewIndexClause(Zenletia.Common.AST.Choice<OraUsingIndexClause, OraUsingNoIndexClause> usingIndexOrUsingNoIndex, int __filler) : base(default(int))
    {
      this.UsingIndexOrUsingNoIndex = usingIndexOrUsingNoIndex;
    }

    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.StyleCop.CSharp.LayoutRules", "SA1520:UseBracesConsistently", Justification = "Generated")]
    protected OraMaterializedViewIndexClause(ref LocationInfo locationInfo, Zenletia.Common.AST.Choice<OraUsingIndexClause, OraUsingNoIndexClause> usingIndexOrUsingNoIndex) : base(ref locationInfo, false)
    {
      this.UsingIndexOrUsingNoIndex = usingIndexOrUsingNoIndex;
    }

    [ExcludeFromCodeCoverage]
    protected OraMaterializedViewIndexClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraMaterializedViewIndexClause(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Error node for a location, as made by NodeFactory; the child field keeps its default value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraMaterializedViewIndexClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraMaterializedViewIndexClause(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return OraConstants.MaterializedViewIndexClause;
      }
    }

    /// <summary>
    /// Slot 0 is filled by the choice's own Fill. SlotCount reports 1, so any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.StyleCop.CSharp.LayoutRules", "SA1520:UseBracesConsistently", Justification = "Generated")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1604:ElementDocumentationMustHaveSummary", Justification = "Generated")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1611:ElementParametersMustBeDocumented", Justification = "Generated")]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      switch (index)
      {
        case 0:
          return UsingIndexOrUsingNoIndex.Fill(ref slot);
        default:
          throw new ArgumentException("Index out of bounds");
      }

    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 1;
      }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<OraMaterializedViewIndexClause, Builder> Factory
    {
      get
      {
        // Creates the NodeFactory on first access and reuses the stored instance afterwards.
        return factory ?? (factory = new NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Generated")]
    private class NodeFactory : Factory<OraMaterializedViewIndexClause, Builder>
    {
      [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated")]
      protected override OraMaterializedViewIndexClause CreateErrorNode(ref LocationInfo location)
      {
        return new OraMaterializedViewIndexClause(ref location);
      }

      protected override OraMaterializedViewIndexClause CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraMaterializedViewIndexClause(text);
      }

      public override Builder CreateBuilder(OraMaterializedViewIndexClause node)
      {
        return new Builder(node);
      }



    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraMaterializedViewIndexClause>
    {
      [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1204:StaticElementsMustAppearBeforeInstanceElements", Justification = "Generated")]
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(OraMaterializedViewIndexClause node, SerializerContext ctx)
      {
        // The choice writes itself here, and CreateObject reads it back with Choice.Read, so these
        // two calls must stay paired.
        node.UsingIndexOrUsingNoIndex.Serialize(ctx);
      }

      protected override OraMaterializedViewIndexClause CreateObject(SerializerContext ctx)
      {
        return new OraMaterializedViewIndexClause(Zenletia.Common.AST.Choice<OraUsingIndexClause, OraUsingNoIndexClause>.Read(ctx), 0);
      }

      [SuppressMessage("Microsoft.StyleCop.CSharp.LayoutRules", "SA1516:ElementsMustBeSeparatedByBlankLine", Justification = "Generated")]
      public Serializer()
      {
      }
    }

    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1201:ElementsMustAppearInTheCorrectOrder", Justification = "Generated")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Generated")]
    public class Builder : CompoundBuilder<OraMaterializedViewIndexClause>
    {
      /// <summary>
      /// Raw choice value. The constructor copies it from the origin, and it is replaced by the
      /// setter or by the result of building the ChoiceBuilder.
      /// </summary>
      private Zenletia.Common.AST.Choice<OraUsingIndexClause, OraUsingNoIndexClause> usingIndexOrUsingNoIndex;
      /// <summary>
      /// Editor for the choice; it stays null until UsingIndexOrUsingNoIndexBuilder is first read,
      /// or again after the setter clears it.
      /// </summary>
      private ChoiceBuilder<OraUsingIndexClause, OraUsingNoIndexClause> usingIndexOrUsingNoIndexBuilder;
      [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1204:StaticElementsMustAppearBeforeInstanceElements", Justification = "Generated")]
      public Builder(OraMaterializedViewIndexClause origin = default) : base(origin)
      {
        if (origin is object)
        {
          this.usingIndexOrUsingNoIndex = origin.UsingIndexOrUsingNoIndex;
        }

      }

      public override int TypeId
      {
        get
        {
          return OraConstants.MaterializedViewIndexClause;
        }
      }

      public ChoiceBuilder<OraUsingIndexClause, OraUsingNoIndexClause> UsingIndexOrUsingNoIndexBuilder
      {
        get
        {
          // Creates the ChoiceBuilder from the current raw value on first access and caches it, so
          // later edits all go through the same builder.
          return this.usingIndexOrUsingNoIndexBuilder = this.usingIndexOrUsingNoIndexBuilder ?? CreateChoiceBuilder(this.usingIndexOrUsingNoIndex);
        }

      }

      public Zenletia.Common.AST.Choice<OraUsingIndexClause, OraUsingNoIndexClause> UsingIndexOrUsingNoIndex
      {
        get
        {
          return this.usingIndexOrUsingNoIndex;
        }

        set
        {
          // Null is rejected only when there is no origin; when an origin exists, the value is
          // stored as given.
          if (Origin is null && value.Value is null)
            throw new ArgumentNullException("value", "UsingIndexOrUsingNoIndex value can't be null.");
          this.usingIndexOrUsingNoIndex = value;
          SetModified();
          // Clearing the cached ChoiceBuilder makes the next builder read start from the value
          // just set. It also stops BuildImpl from replacing that value with the output of an
          // older builder.
          this.usingIndexOrUsingNoIndexBuilder = default;
        }

      }


      [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1121:UseBuiltInTypeAlias", Justification = "Generated")]
      protected override OraMaterializedViewIndexClause BuildImpl()
      {
        if (Origin is object)
        {
          var origin = Origin;
          Zenletia.Common.AST.Choice<OraUsingIndexClause, OraUsingNoIndexClause> __usingIndexOrUsingNoIndex;
          // A ChoiceBuilder, if one exists, wins over the raw field. Its result is also written
          // back to the field, so the getter then returns what was built.
          if (this.usingIndexOrUsingNoIndexBuilder is object)
            __usingIndexOrUsingNoIndex = this.usingIndexOrUsingNoIndex = this.usingIndexOrUsingNoIndexBuilder.Build();
          else
            __usingIndexOrUsingNoIndex = this.usingIndexOrUsingNoIndex;
          // Copy keeps the origin's child when the passed choice has Kind 0 and uses the passed
          // choice otherwise.
          return origin.Copy(__usingIndexOrUsingNoIndex, CopyTrackerToken);
        }
        else
          try
          {
            var oraEmit = OraEmit.Instance;
            Zenletia.Common.AST.Choice<OraUsingIndexClause, OraUsingNoIndexClause> __usingIndexOrUsingNoIndex;
            if (this.usingIndexOrUsingNoIndexBuilder is object)
              __usingIndexOrUsingNoIndex = this.usingIndexOrUsingNoIndex = this.usingIndexOrUsingNoIndexBuilder.Build();
            else
              __usingIndexOrUsingNoIndex = this.usingIndexOrUsingNoIndex;
            // Without an origin, OraEmit makes the node; an ArgumentNullException from a missing
            // child becomes the builder's missing-member exception.
            return oraEmit.MaterializedViewIndexClause(__usingIndexOrUsingNoIndex);
          }
          catch (ArgumentNullException e)
          {
            throw GetMissingMemberException(e);
          }


      }
    }

    [ExcludeFromCodeCoverage]
    public OraMaterializedViewIndexClause Copy(Zenletia.Common.AST.Choice<OraUsingIndexClause, OraUsingNoIndexClause> usingIndexOrUsingNoIndex = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
    {
      // Example: a choice argument with Kind 0 keeps this node's UsingIndexOrUsingNoIndex, and any
      // other Kind replaces it. The new node then goes to TrackCopy together with the token
      // source.
      var lret = OraEmit.Instance.CreateMaterializedViewIndexClause(usingIndexOrUsingNoIndex.Kind == 0 ? UsingIndexOrUsingNoIndex : usingIndexOrUsingNoIndex);
      base.TrackCopy(lret, trackerTokenSource);
      return lret;
    }

    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1623:PropertySummaryDocumentationMustMatchAccessors", Justification = "Generated")]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Runs the replacer context over the choice and builds a new node from the result; this node
      // itself is not changed.
      return OraEmit.Instance.CreateMaterializedViewIndexClause(ctx.Apply(UsingIndexOrUsingNoIndex));
    }


  }
}
