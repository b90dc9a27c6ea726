/*
 * Represents a PostgreSQL CHECK table constraint as a syntax-tree node: the CHECK keyword, the two
 * parentheses, an optional search condition and an optional NO INHERIT option. It extends the ANSI
 * check-constraint base, which holds the first four children, and adds only NoInherit. The
 * internal constructors reject a null keyword or parenthesis, while the protected ones accept
 * their arguments unchecked. GetSlot, the Serializer and Replace all walk the five children in the
 * same fixed order. New nodes come from PgEmit, either directly, through Copy, or through the
 * nested Builder.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
  public class PgCheckTableConstraint : SqlCheckConstraintDefinition, IPgAst
  {
    #region Construction
    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so a null keyword or parenthesis
    /// throws before the base constructor runs; since it returns true or throws, the conditional
    /// always passes check through.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgCheckTableConstraint(SqlKeyword check, SqlPunctuator lpar,
      Option<SqlSearchCondition> searchCondition, SqlPunctuator rpar,
      Option<PgNoInheritOption> noInherit)
      : this(MemberValidation(check, lpar, rpar) ? check : null, lpar,
          searchCondition, rpar, noInherit, 0)
    { }

    /// <summary>
    /// Tests check, then lpar, then rpar, and names only the first null one: with lpar and rpar
    /// both null, the exception names "Lpar". The two Option members are not tested.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword check, SqlPunctuator lpar,
      SqlPunctuator rpar)
    {
      string param = check == null ? "Check" :
        lpar == null ? "Lpar" :
        rpar == null ? "Rpar" : null;
      if (param != null) throw new ArgumentNullException(param,
        "PgCheckTableConstraint must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int only tells this overload apart from the validating internal one with the same
    /// other parameters; Serializer.CreateObject uses it to rebuild nodes without validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgCheckTableConstraint(SqlKeyword check, SqlPunctuator lpar,
      Option<SqlSearchCondition> searchCondition, SqlPunctuator rpar,
      Option<PgNoInheritOption> noInherit, int __filler)
      : base(check, lpar, searchCondition, rpar, 0)
    {
      _ = InitToken;
      this.NoInherit = noInherit;
    }

    /// <summary>
    /// Same checks as the first internal constructor, but it also records the source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgCheckTableConstraint(SqlKeyword check, SqlPunctuator lpar,
      Option<SqlSearchCondition> searchCondition, SqlPunctuator rpar,
      Option<PgNoInheritOption> noInherit,
      ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(check, lpar, rpar) ? check : null,
          lpar, searchCondition, rpar, noInherit)
    { }

    [ExcludeFromCodeCoverage]
    protected PgCheckTableConstraint(ref LocationInfo locationInfo,
      SqlKeyword check, SqlPunctuator lpar,
      Option<SqlSearchCondition> searchCondition, SqlPunctuator rpar,
      Option<PgNoInheritOption> noInherit)
      : base(ref locationInfo, check, lpar, searchCondition, rpar)
    {
      _ = InitToken;
      this.NoInherit = noInherit;
    }

    [ExcludeFromCodeCoverage]
    protected PgCheckTableConstraint(ref LocationInfo locationInfo,
      bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal PgCheckTableConstraint(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Builds an error node, always passing true to the base; NodeFactory.CreateErrorNode uses it
    /// for a location-only error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgCheckTableConstraint(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected PgCheckTableConstraint(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }
    #endregion Construction

    #region IAst Properties
    [ExcludeFromCodeCoverage]
    protected override int AstType =>
      PgConstants.CheckTableConstraint;

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services =>
      PgLanguageServices.Instance;
    #endregion IAst Properties

    #region IAst Methods
    /// <summary>
    /// Index order is Check, Lpar, SearchCondition, Rpar, NoInherit; it must stay in step with
    /// SlotCount, WriteChildren and CreateObject.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(this.Check);
        case 1: return slot.Fill(this.Lpar);
        case 2: return this.SearchCondition.Fill(ref slot);
        case 3: return slot.Fill(this.Rpar);
        case 4: return this.NoInherit.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    } // GetSlot

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;

    /// <summary>
    /// Creates the NodeFactory on first access and keeps it in the static field for later calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<PgCheckTableConstraint, Builder> Factory =>
      factory ?? (factory = new NodeFactory());

    /// <summary>
    /// A null argument keeps this node's value, while any non-null Option, even one without a
    /// value, replaces it; Check, Lpar and Rpar are always reused from this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgCheckTableConstraint Copy(
      Option<SqlSearchCondition>? searchCondition = null,
      Option<PgNoInheritOption>? noInherit = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var newObject = PgEmit.Instance.CreateCheckTableConstraint(this.Check,
        this.Lpar, searchCondition.HasValue ? searchCondition.Value : this.SearchCondition,
        this.Rpar, noInherit.HasValue ? noInherit.Value : this.NoInherit);
      TrackCopy(newObject, trackerTokenSource);
      return newObject;
    } // Copy

    /// <summary>
    /// Passes each of the five children through the context in slot order and builds a fresh node
    /// from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return PgEmit.Instance.CreateCheckTableConstraint(ctx.Apply(this.Check), ctx.Apply(this.Lpar),
                    ctx.Apply(this.SearchCondition), ctx.Apply(this.Rpar),
                    ctx.Apply(this.NoInherit));
    } // Replace
    #endregion IAst Methods

    #region Factory
    [ExcludeFromCodeCoverage]
    private class NodeFactory :
      Factory<PgCheckTableConstraint, Builder>
    {
      /// <summary>
      /// Error nodes come from the location-only constructor, which marks the node as an error.
      /// </summary>
      protected override PgCheckTableConstraint CreateErrorNode(
        ref LocationInfo location)
      {
        return new PgCheckTableConstraint(ref location);
      } // CreateErrorNode

      protected override PgCheckTableConstraint CreateErrorNode(
        Sequence<PlainAtom> text)
      {
        return new PgCheckTableConstraint(text);
      } // CreateErrorNode

      public override Builder CreateBuilder(PgCheckTableConstraint node)
      {
        return new Builder(node);
      } // CreateBuilder
    } // NodeFactory
    #endregion Factory

    #region KnownKeyProvider
    /// <summary>
    /// Exported through MEF as an ISerializerDelegate; Key ties this type to its entries in the
    /// serialized stream.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgCheckTableConstraint>
    {
      public override long Key => uniqueKey;

      /// <summary>
      /// CreateObject reads the children back in this exact order, so both must change together.
      /// </summary>
      protected override void WriteChildren(PgCheckTableConstraint node,
        SerializerContext ctx)
      {
        ctx.Write(node.Check);
        ctx.Write(node.Lpar);
        node.SearchCondition.Serialize(ctx);
        ctx.Write(node.Rpar);
        node.NoInherit.Serialize(ctx);
      } // WriteChildren

      protected override PgCheckTableConstraint CreateObject(SerializerContext ctx)
      {
        return new PgCheckTableConstraint((SqlKeyword)ctx.Read(),
          (SqlPunctuator)ctx.Read(), Option<SqlSearchCondition>.Read(ctx),
          (SqlPunctuator)ctx.Read(), Option<PgNoInheritOption>.Read(ctx), 0);
      } // CreateObject
    } // Serializer
    #endregion KnownKeyProvider

    #region AstBuilder
    /// <summary>
    /// Only the two optional members can be set; CHECK and the parentheses are not held by the
    /// builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgCheckTableConstraint>
    {
      private Member<SqlSearchCondition> searchCondition;
      private Member<PgNoInheritOption> noInherit;

      #region Constructors
      /// <summary>
      /// Copies only the members that have a value, so an absent member stays unset rather than set
      /// to null.
      /// </summary>
      public Builder(PgCheckTableConstraint origin = null) : base(origin)
      {
        if (origin != null)
        {
          if (origin.SearchCondition.HasValue)
            this.searchCondition.Value = origin.SearchCondition.Value;
          if (origin.NoInherit.HasValue)
            this.noInherit.Value = origin.NoInherit.Value;
        }
      }
      #endregion Constructors

      public override int TypeId =>
          PgConstants.CheckTableConstraint;

      public SqlSearchCondition SearchCondition
      {
        get => this.searchCondition.Value;
        set => this.searchCondition.SetValue(value, this);
      }

      /// <summary>
      /// Hands back a child builder for the search condition, kept in the member so BuildImpl
      /// builds it later.
      /// </summary>
      public TBuilder GetSearchConditionBuilder<TNode, TBuilder>(
        Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlSearchCondition
        where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref this.searchCondition);
      } // GetSearchConditionBuilder

      public void SetSearchConditionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
        where TNode : SqlSearchCondition
      { this.searchCondition.SetBuilder(builder, this); }

      /// <summary>
      /// The proxy reaches the member by reference, so writes through it change this builder.
      /// </summary>
      public MemberProxy<SqlSearchCondition> GetSearchConditionSlot()
      { return CreateMemberProxy<Builder, SqlSearchCondition>(this, b => ref b.searchCondition); }

      public PgNoInheritOption NoInherit
      {
        get => this.noInherit.Value;
        set => this.noInherit.SetValue(value, this);
      }

      public TBuilder GetNoInheritBuilder<TNode, TBuilder>(
        Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
        where TNode : PgNoInheritOption
        where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref this.noInherit);
      } // GetNoInheritBuilder

      public void SetNoInheritBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
        where TNode : PgNoInheritOption
      { this.noInherit.SetBuilder(builder, this); }

      public MemberProxy<PgNoInheritOption> GetNoInheritSlot()
      { return CreateMemberProxy<Builder, PgNoInheritOption>(this, b => ref b.noInherit); }

      /// <summary>
      /// With an origin, both members are always passed to Copy, so an unset member replaces the
      /// origin's value; a child builder's result takes precedence over a stored value.
      /// </summary>
      protected override PgCheckTableConstraint BuildImpl()
      {
        if (Origin != null)
          return Origin.Copy(Option.New(this.searchCondition.Builder?.Build() ?? this.searchCondition.Value),
                             Option.New(this.noInherit.Builder?.Build() ?? this.noInherit.Value),
                             this.CopyTrackerToken);

        try
        {
          return
            PgEmit.Instance.CheckTableConstraint(this.searchCondition.Builder?.Build() ?? this.searchCondition.Value,
            this.noInherit.Builder?.Build() ?? this.noInherit.Value,
            Comments);
        }
        catch (ArgumentNullException ex)
        {
          // Turns the null-argument failure from PgEmit into the builder's missing-member
          // exception.
          throw GetMissingMemberException(ex);
        }
      } // BuildImpl
    } // AstBuilder
    #endregion AstBuilder

    #region Public Members
    public const string NodeName = "CheckTableConstraint";
    /// <summary>
    /// Marks NoInherit as the child that comes after Rpar.
    /// </summary>
    [After("Rpar")]
    public readonly Option<PgNoInheritOption> NoInherit;
    /// <summary>
    /// Set once by the static constructor from PgLanguageServices.InitToken; each constructor reads
    /// it and discards the value.
    /// </summary>
    private static readonly Nil InitToken;
    private static NodeFactory factory;
    /// <summary>
    /// Serializer key for this node type; keep it unchanged or earlier serialized data will not
    /// match it.
    /// </summary>
    private const long uniqueKey = 639276723731790215L;
    #endregion Public Members

    #region Private Members
    static PgCheckTableConstraint()
    {
      InitToken = PgLanguageServices.InitToken;
    }
    #endregion Private Members
  } // PgCheckTableConstraint
}
