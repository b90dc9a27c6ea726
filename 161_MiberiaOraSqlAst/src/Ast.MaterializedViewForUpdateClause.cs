/*
 * Wraps a For keyword and an Update keyword in one immutable tree node, with nested types to
 * create, serialize and rebuild it. The internal constructors check both keywords with
 * MemberValidation and then pass them to protected constructors that only assign the fields. The
 * other protected constructors make error nodes for NodeFactory. Tree walkers reach the children
 * through SlotCount and GetSlot, always For first and then Update. The Serializer writes and reads
 * them in that same order, and Copy and Replace build new nodes through OraEmit.Instance instead
 * of changing this one.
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
  /// Describes a information about oraMaterializedViewForUpdateClause
  /// </summary>
  public class OraMaterializedViewForUpdateClause : OraCompound, ISqlViewSpecification, ISqlDdlOption
  {
    /// <summary>
    /// Keyword child held in slot 0 and serialized first; it is assigned only in constructors and
    /// is non-null on nodes made through the validating constructors.
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1309:FieldNamesMustNotBeginWithUnderscore", Justification = "Generated")]
    public readonly SqlKeyword For;
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1309:FieldNamesMustNotBeginWithUnderscore", Justification = "Generated")]
    public readonly SqlKeyword Update;
    public const string NodeName = "MaterializedViewForUpdateClause";
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter", Justification = "Generated")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Generated")]
    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key; it differs from the keys of the two other node types in these
    /// files.
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Generated")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Generated")]
    private const long uniqueKey = 639276723778459603;
    [ExcludeFromCodeCoverage]
    internal OraMaterializedViewForUpdateClause(SqlKeyword @for, SqlKeyword update) : this(MemberValidation(@for, update) ? @for : default, update, default)
    {
    }

    /// <summary>
    /// Checks For before Update, so if both are null the exception names For. It returns true
    /// otherwise, which lets it sit inside constructor argument expressions.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.StyleCop.CSharp.LayoutRules", "SA1520:UseBracesConsistently", Justification = "Generated")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "Generated")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1604:ElementDocumentationMustHaveSummary", Justification = "Generated")]
    private static bool MemberValidation(SqlKeyword @for, SqlKeyword update)
    {
      if (@for is null)
        throw new ArgumentNullException("For", "OraMaterializedViewForUpdateClause must not contain null members.");
      else if (update is null)
        throw new ArgumentNullException("Update", "OraMaterializedViewForUpdateClause must not contain null members.");
      return true;
    }

    /// <summary>
    /// Assigns both keywords without checking them; the int parameter only tells this overload
    /// apart from the others. Serializer.CreateObject calls it directly, so keywords read from a
    /// stream skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1202:ElementsMustBeOrderedByAccess", Justification = "Generated")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.LayoutRules", "SA1516:ElementsMustBeSeparatedByBlankLine", Justification = "Generated")]
    protected OraMaterializedViewForUpdateClause(SqlKeyword @for, SqlKeyword update, int __filler) : base(default(int))
    {
      this.For = @for;
      this.Update = update;
    }

    /// <summary>
    /// Same check as the two-argument constructor, but it keeps the location info and forwards to
    /// the overload that passes isError false to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraMaterializedViewForUpdateClause(SqlKeyword @for, SqlKeyword update, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@for, update) ? @for : default, update)
    {
    }

    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.StyleCop.CSharp.LayoutRules", "SA1520:UseBracesConsistently", Justification = "Generated")]
    protected OraMaterializedViewForUpdateClause(ref LocationInfo locationInfo, SqlKeyword @for, SqlKeyword update) : base(ref locationInfo, false)
    {
      this.For = @for;
      this.Update = update;
    }

    [ExcludeFromCodeCoverage]
    protected OraMaterializedViewForUpdateClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// NodeFactory uses this overload for an error node built from a text sequence; For and Update
    /// stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraMaterializedViewForUpdateClause(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Passes isError true, so this is the error node NodeFactory makes for a location; both
    /// keyword fields stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraMaterializedViewForUpdateClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraMaterializedViewForUpdateClause(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return OraConstants.MaterializedViewForUpdateClause;
      }
    }

    /// <summary>
    /// Index 0 yields For and index 1 yields Update; any other index throws, so this switch must
    /// stay in step with SlotCount, which reports 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1604:ElementDocumentationMustHaveSummary", Justification = "Generated")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1611:ElementParametersMustBeDocumented", Justification = "Generated")]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill(For);
        case 1:
          return slot.Fill(Update);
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

    [ExcludeFromCodeCoverage]
    public static Factory<OraMaterializedViewForUpdateClause, Builder> Factory
    {
      get
      {
        // Creates the NodeFactory on first access and stores it in the static field; later reads
        // return that same instance.
        return factory ?? (factory = new NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Generated")]
    private class NodeFactory : Factory<OraMaterializedViewForUpdateClause, Builder>
    {
      [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated")]
      protected override OraMaterializedViewForUpdateClause CreateErrorNode(ref LocationInfo location)
      {
        return new OraMaterializedViewForUpdateClause(ref location);
      }

      protected override OraMaterializedViewForUpdateClause CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraMaterializedViewForUpdateClause(text);
      }

      public override Builder CreateBuilder(OraMaterializedViewForUpdateClause node)
      {
        return new Builder(node);
      }



    }

    /// <summary>
    /// The MEF Export as ISerializerDelegate lets a composition container discover this serializer
    /// without a direct reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraMaterializedViewForUpdateClause>
    {
      [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1204:StaticElementsMustAppearBeforeInstanceElements", Justification = "Generated")]
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(OraMaterializedViewForUpdateClause node, SerializerContext ctx)
      {
        // CreateObject reads the children back in this order, For then Update, so both methods
        // must change together.
        ctx.Write(node.For);
        ctx.Write(node.Update);
      }

      protected override OraMaterializedViewForUpdateClause CreateObject(SerializerContext ctx)
      {
        // C# evaluates arguments left to right, so the first Read becomes For and the second
        // becomes Update, matching WriteChildren.
        return new OraMaterializedViewForUpdateClause((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), default);
      }

      [SuppressMessage("Microsoft.StyleCop.CSharp.LayoutRules", "SA1516:ElementsMustBeSeparatedByBlankLine", Justification = "Generated")]
      public Serializer()
      {
      }
    }

    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1201:ElementsMustAppearInTheCorrectOrder", Justification = "Generated")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Generated")]
    public class Builder : CompoundBuilder<OraMaterializedViewForUpdateClause>
    {
      [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1204:StaticElementsMustAppearBeforeInstanceElements", Justification = "Generated")]
      public Builder(OraMaterializedViewForUpdateClause origin = default) : base(origin)
      {
      }

      public override int TypeId
      {
        get
        {
          return OraConstants.MaterializedViewForUpdateClause;
        }
      }


      [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1121:UseBuiltInTypeAlias", Justification = "Generated")]
      protected override OraMaterializedViewForUpdateClause BuildImpl()
      {
        // This builder holds no child fields. With an origin it returns a copy of that node.
        // Without one it calls OraEmit with only the builder's Comments and turns an
        // ArgumentNullException into the builder's missing-member exception.
        if (Origin is object)
          return Origin.Copy(CopyTrackerToken);
        else
          try
          {
            var oraEmit = OraEmit.Instance;
            return oraEmit.MaterializedViewForUpdateClause(Comments);
          }
          catch (ArgumentNullException e)
          {
            throw GetMissingMemberException(e);
          }


      }
    }

    [ExcludeFromCodeCoverage]
    public OraMaterializedViewForUpdateClause Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
    {
      // Makes a new node from the same two keyword objects, then hands it and the token source to
      // TrackCopy.
      var lret = OraEmit.Instance.CreateMaterializedViewForUpdateClause(For, Update);
      base.TrackCopy(lret, trackerTokenSource);
      return lret;
    }

    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter", Justification = "Generated")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1623:PropertySummaryDocumentationMustMatchAccessors", Justification = "Generated")]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Runs the replacer context over each keyword and builds a new node from the results,
      // leaving this node as it was.
      return OraEmit.Instance.CreateMaterializedViewForUpdateClause(ctx.Apply(For), ctx.Apply(Update));
    }


  }
}
