/*
 * Wraps one OraScopeForConstraint child in an immutable node derived from
 * OraMaterializedViewColumnElement, with nested types to create, serialize and rebuild it. The
 * validating constructors reject a null child before the protected overloads assign it, and other
 * protected overloads make error nodes for NodeFactory. The child is exposed as slot 0 and the
 * Serializer writes and reads it. The Builder keeps the child in a BaseBuilder.Member, which can
 * be set directly or through a nested builder. Copy passes its name arguments on to the child's
 * own Copy, so the new node holds that result.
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
  /// Describes a information about OraMaterializedViewScopedTableRefConstraint
  /// </summary>
  public class OraMaterializedViewScopedTableRefConstraint : OraMaterializedViewColumnElement
  {
    /// <summary>
    /// Only child of this node; it is non-null on nodes made through the validating constructors.
    /// </summary>
    public readonly OraScopeForConstraint ScopeForConstraint;
    public const string NodeName = "MaterializedViewScopedTableRefConstraint";
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter", Justification = "Generated")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Generated")]
    private static NodeFactory factory;
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Generated")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Generated")]
    private const long uniqueKey = 639276723778461936;
    /// <summary>
    /// MemberValidation throws before any base constructor runs if the child is null; the trailing
    /// default fills the int that selects the assigning overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraMaterializedViewScopedTableRefConstraint(OraScopeForConstraint scopeForConstraint) : this(MemberValidation(scopeForConstraint) ? scopeForConstraint : default, default)
    {
    }

    /// <summary>
    /// Throws ArgumentNullException for a null child and returns true otherwise, so the
    /// constructors can call it inside their argument lists.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1604:ElementDocumentationMustHaveSummary", Justification = "Generated")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.LayoutRules", "SA1520:UseBracesConsistently", Justification = "Generated")]
    private static bool MemberValidation(OraScopeForConstraint scopeForConstraint)
    {
      if (scopeForConstraint is null)
        throw new ArgumentNullException("ScopeForConstraint", "OraMaterializedViewScopedTableRefConstraint must not contain null members.");
      return true;
    }

    /// <summary>
    /// Assigns without validation; Serializer.CreateObject calls this overload, so a child read
    /// from a stream is not checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1202:ElementsMustBeOrderedByAccess", Justification = "Generated")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.LayoutRules", "SA1516:ElementsMustBeSeparatedByBlankLine", Justification = "Generated")]
    protected OraMaterializedViewScopedTableRefConstraint(OraScopeForConstraint scopeForConstraint, int __filler) : base(default(int))
    {
      this.ScopeForConstraint = scopeForConstraint;
    }

    /// <summary>
    /// Validates, then keeps the location info through the overload that passes isError false to
    /// the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraMaterializedViewScopedTableRefConstraint(OraScopeForConstraint scopeForConstraint, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(scopeForConstraint) ? scopeForConstraint : default)
    {
    }

    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.StyleCop.CSharp.LayoutRules", "SA1520:UseBracesConsistently", Justification = "Generated")]
    protected OraMaterializedViewScopedTableRefConstraint(ref LocationInfo locationInfo, OraScopeForConstraint scopeForConstraint) : base(ref locationInfo, false)
    {
      this.ScopeForConstraint = scopeForConstraint;
    }

    [ExcludeFromCodeCoverage]
    protected OraMaterializedViewScopedTableRefConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraMaterializedViewScopedTableRefConstraint(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Error node for a location, as made by NodeFactory; ScopeForConstraint stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraMaterializedViewScopedTableRefConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraMaterializedViewScopedTableRefConstraint(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return OraConstants.MaterializedViewScopedTableRefConstraint;
      }
    }

    /// <summary>
    /// Index 0 yields ScopeForConstraint. SlotCount reports 1, so any other index throws
    /// ArgumentException.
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
          return slot.Fill(ScopeForConstraint);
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

    /// <summary>
    /// Lazily creates the NodeFactory once and returns the stored instance on later reads.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OraMaterializedViewScopedTableRefConstraint, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Generated")]
    private class NodeFactory : Factory<OraMaterializedViewScopedTableRefConstraint, Builder>
    {
      [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated")]
      protected override OraMaterializedViewScopedTableRefConstraint CreateErrorNode(ref LocationInfo location)
      {
        return new OraMaterializedViewScopedTableRefConstraint(ref location);
      }

      protected override OraMaterializedViewScopedTableRefConstraint CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraMaterializedViewScopedTableRefConstraint(text);
      }

      public override Builder CreateBuilder(OraMaterializedViewScopedTableRefConstraint node)
      {
        return new Builder(node);
      }



    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraMaterializedViewScopedTableRefConstraint>
    {
      [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1204:StaticElementsMustAppearBeforeInstanceElements", Justification = "Generated")]
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(OraMaterializedViewScopedTableRefConstraint node, SerializerContext ctx)
      {
        // CreateObject reads back exactly one child, so writing more here would need a matching
        // read there.
        ctx.Write(node.ScopeForConstraint);
      }

      protected override OraMaterializedViewScopedTableRefConstraint CreateObject(SerializerContext ctx)
      {
        // The value read is cast to OraScopeForConstraint, so the stream must hold that type at
        // this position.
        return new OraMaterializedViewScopedTableRefConstraint((OraScopeForConstraint)ctx.Read(), default);
      }

      [SuppressMessage("Microsoft.StyleCop.CSharp.LayoutRules", "SA1516:ElementsMustBeSeparatedByBlankLine", Justification = "Generated")]
      public Serializer()
      {
      }
    }

    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1201:ElementsMustAppearInTheCorrectOrder", Justification = "Generated")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Generated")]
    public class Builder : CompoundBuilder<OraMaterializedViewScopedTableRefConstraint>
    {
      /// <summary>
      /// Holds the child either as a direct value or as a nested builder; BuildImpl gets the final
      /// child through GetValue.
      /// </summary>
      private Zenletia.Common.AST.BaseBuilder.Member<OraScopeForConstraint> scopeForConstraint;
      [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1204:StaticElementsMustAppearBeforeInstanceElements", Justification = "Generated")]
      public Builder(OraMaterializedViewScopedTableRefConstraint origin = default) : base(origin)
      {
        if (origin is object)
        {
          // Starts from the origin's child so that an untouched builder rebuilds an equal node.
          this.scopeForConstraint.Value = origin.ScopeForConstraint;
        }

      }

      public override int TypeId
      {
        get
        {
          return OraConstants.MaterializedViewScopedTableRefConstraint;
        }
      }

      public OraScopeForConstraint ScopeForConstraint
      {
        get
        {
          return this.scopeForConstraint.Value;
        }

        set
        {
          // The throw expression rejects null before SetValue runs, whether or not there is an
          // origin.
          this.scopeForConstraint.SetValue(value ?? throw new ArgumentNullException("value", "ScopeForConstraint value can't be null."), this);
        }

      }

      /// <summary>
      /// Gets a nested builder of the requested type from the factory. The member is passed by
      /// reference, so the base builder updates this builder's field in place.
      /// </summary>
      [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1204:StaticElementsMustAppearBeforeInstanceElements", Justification = "Generated")]
      [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1121:UseBuiltInTypeAlias", Justification = "Generated")]
      public TBuilder GetScopeForConstraintBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : OraScopeForConstraint where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
      {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<OraScopeForConstraint, TNode, TBuilder>(factory, ref this.scopeForConstraint);
      }

      [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1204:StaticElementsMustAppearBeforeInstanceElements", Justification = "Generated")]
      [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1121:UseBuiltInTypeAlias", Justification = "Generated")]
      public void SetScopeForConstraintBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraScopeForConstraint
      {
        // Attaches an existing builder for the child; SetValue and SetBuilder both pass this
        // builder along with the value.
        this.scopeForConstraint.SetBuilder(builder, this);
      }

      public Zenletia.Common.AST.MemberProxy<OraScopeForConstraint> GetScopeForConstraintSlot()
      {
        // The lambda returns the field by reference, so the proxy reads and writes this builder's
        // own member and not a copy of it.
        return CreateMemberProxy<Builder, OraScopeForConstraint>(this, builder => ref builder.scopeForConstraint);
      }

      [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1121:UseBuiltInTypeAlias", Justification = "Generated")]
      protected override OraMaterializedViewScopedTableRefConstraint BuildImpl()
      {
        // Unlike the builders for the other clauses, this one has no origin branch: even a builder
        // made from an existing node always creates a new node through OraEmit, and a missing
        // child becomes the missing-member exception.
        try
        {
          var oraEmit = OraEmit.Instance;
          var __scopeForConstraint = this.scopeForConstraint.GetValue();
          return oraEmit.MaterializedViewScopedTableRefConstraint(__scopeForConstraint);
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }


      }
    }

    /// <summary>
    /// Example: Copy(name) passes name as identifier and the default scopeTable to
    /// ScopeForConstraint.Copy along with the token source. The returned child is wrapped in a new
    /// node, which is then passed to TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraMaterializedViewScopedTableRefConstraint Copy(SqlName identifier = default, SqlName scopeTable = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
    {
      var lret = OraEmit.Instance.CreateMaterializedViewScopedTableRefConstraint(ScopeForConstraint.Copy(identifier, scopeTable, trackerTokenSource));
      base.TrackCopy(lret, trackerTokenSource);
      return lret;
    }

    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1623:PropertySummaryDocumentationMustMatchAccessors", Justification = "Generated")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter", Justification = "Generated")]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Runs the replacer context over the child and builds a new node from the result; this node
      // itself is not changed.
      return OraEmit.Instance.CreateMaterializedViewScopedTableRefConstraint(ctx.Apply(ScopeForConstraint));
    }


  }
}
