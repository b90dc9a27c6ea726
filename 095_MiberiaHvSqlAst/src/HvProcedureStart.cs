/*
 * Defines the two syntax-tree nodes that open a procedure definition in the Hv SQL dialect: one
 * for CREATE with an optional OR REPLACE, and one for a bare REPLACE, each followed by a procedure
 * keyword node. Each node keeps its children in readonly fields and exposes them to generic tree
 * code through numbered slots. Copy, Replace and the nested Builder never change a node; they
 * produce a new one through HvEmit.Instance. A nested Serializer writes the children in slot order
 * and reads them back in that same order. A NodeFactory, created on first use, hands out error
 * nodes and builders, and the internal constructors reject null required children while the
 * protected ones skip that check.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
  /// <summary>
  ///  CREATE [OR REPLACE] PROCEDURE
  /// </summary>
  public class HvCreateProcedureStart : SqlProcedureStart, IHvAst
  {
    public readonly SqlKeyword          Create;
    /// <summary>
    /// Optional part: absent when the source has plain CREATE PROCEDURE, and filled when it has
    /// CREATE OR REPLACE PROCEDURE.
    /// </summary>
    public readonly Option<SqlOrReplace> OrReplace;
    public readonly HvProcedureProcKeyword Procedure;

    public const string NodeName = "CreateProcedureStart";

    /// <summary>
    /// Only read and discarded by the constructors, so that the static read of
    /// HvLanguageServices.InitToken has happened before any node of this type exists.
    /// </summary>
    private static readonly Nil InitToken = HvLanguageServices.InitToken;

    private static NodeFactory? factory;
    /// <summary>
    /// Identifies this node type in serialized data and is returned by Serializer.Key, so it must
    /// differ from the key of every other serializable node, including the 639276723729567389 key
    /// used by the REPLACE node below.
    /// </summary>
    private const long uniqueKey = 639276723729566200L;

    #region Constructors

    /// <summary>
    /// Runs MemberValidation inside the constructor initializer because no statement can run before
    /// a chained this(...) call. Validation either returns true or throws, so the null branch of
    /// the conditional is never taken and the chained constructor always receives the caller's
    /// value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal HvCreateProcedureStart(SqlKeyword? create, Option<SqlOrReplace> orReplace, HvProcedureProcKeyword? procedure)
      : this(!(MemberValidation(create, procedure)) ? null : create,
             orReplace, procedure, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static Boolean MemberValidation(SqlKeyword? create, HvProcedureProcKeyword? procedure)
    {
      // Checks are ordered, so when both Create and Procedure are null the exception names
      // "Create". OrReplace is not checked because an empty Option is a legal value.
      var cond =
        (Object.ReferenceEquals(create, null)       ? "Create" :
        (Object.ReferenceEquals(procedure, null)    ? "Procedure" :
        null));

      if (cond != null)
      {
        throw new ArgumentNullException(cond, "HvCreateProcedureStart must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The unused int parameter keeps this overload distinct from the internal one, since nullable
    /// annotations alone do not change a C# signature. It takes values as given, without
    /// validation, and the Serializer uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected HvCreateProcedureStart(SqlKeyword create, Option<SqlOrReplace> orReplace, HvProcedureProcKeyword procedure, int __filler)
      : base(0)
    {
      _ = InitToken;

      Create = create;
      OrReplace = orReplace;
      Procedure = procedure;
    }

    [ExcludeFromCodeCoverage]
    internal HvCreateProcedureStart(SqlKeyword? create, Option<SqlOrReplace> orReplace, HvProcedureProcKeyword? procedure,
                                ref LocationInfo locationInfo)
      : this(ref locationInfo, 
             !(MemberValidation(create, procedure)) ? null : create, orReplace, procedure)
    {
    }

    /// <summary>
    /// Passes false as the error flag to the base, so a node built here is a normal node that
    /// records where it came from in the source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected HvCreateProcedureStart(ref LocationInfo locationInfo,
                                SqlKeyword create, Option<SqlOrReplace> orReplace, HvProcedureProcKeyword procedure)
      : base(ref locationInfo, false)
    {
      _ = InitToken;

      Create = create;
      OrReplace = orReplace;
      Procedure = procedure;
    }

    [ExcludeFromCodeCoverage]
    protected HvCreateProcedureStart(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal HvCreateProcedureStart(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Error-node constructor: passes true as the error flag and sets no children, so all three
    /// fields stay at their defaults. NodeFactory.CreateErrorNode uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal HvCreateProcedureStart(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected HvCreateProcedureStart(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }
    #endregion // Constructors

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        // The range check runs only in debug builds; release builds return the constant without
        // checking it.
        System.Diagnostics.Debug.Assert(HvConstants.CreateProcedureStart >= 0 &&
                                        HvConstants.CreateProcedureStart <= HvConstants._LastValue);

        return HvConstants.CreateProcedureStart;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot order is Create, OrReplace, Procedure. It must stay in step with SlotCount, with
      // Replace and with the write order in the Serializer.
      switch (index)
      {
        case 0: return slot.Fill(Create);
        // The Option fills the slot itself, which lets an absent OR REPLACE be reported
        // differently from a present one.
        case 1: return OrReplace.        Fill(ref slot);
        case 2: return slot.Fill(Procedure);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 3; }
    }
    
    [ExcludeFromCodeCoverage]
    public static Factory<HvCreateProcedureStart, Builder> Factory
    {
      // Created on first access and then reused for every later call.
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public HvCreateProcedureStart Copy(
      Option<SqlOrReplace>?                                    orReplace         = null,                 
      HvProcedureProcKeyword?                                     procedure         = null,                 
      ICopyTrackerTokenSource?                                 trackerTokenSource = null)
    {
      // Create is always taken from this node. A null argument keeps the current OrReplace or
      // Procedure, so a caller changes only the parts it names.
      var clone = HvEmit.Instance.CreateCreateProcedureStart(this.Create, orReplace ?? this.OrReplace, procedure ?? this.Procedure);
      // Links the new node to the source through the optional tracker token, so tools that follow
      // copies can find the relationship.
      TrackCopy(clone, trackerTokenSource);
      return clone;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child goes through ctx.Apply in slot order, and the node is rebuilt from the results
      // instead of being edited in place.
      return HvEmit.Instance.CreateCreateProcedureStart(
        ctx.Apply(this.Create), ctx.Apply(this.OrReplace), ctx.Apply(this.Procedure));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get { return HvLanguageServices.Instance; }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<HvCreateProcedureStart, Builder>
    {
      protected override HvCreateProcedureStart CreateErrorNode(ref LocationInfo location)
      {
        return new HvCreateProcedureStart(ref location);
      }

      protected override HvCreateProcedureStart CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new HvCreateProcedureStart(text);
      }

      public override Builder CreateBuilder(HvCreateProcedureStart node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<HvCreateProcedureStart>
    {
      public override Int64 Key
      {
        get { return HvCreateProcedureStart.uniqueKey; }
      }

      protected override void WriteChildren(HvCreateProcedureStart node, SerializerContext ctx)
      {
        // Children are written in slot order: Create, then the Option, then Procedure.
        // CreateObject reads them back in exactly this order, so the two methods must change
        // together.
        ctx.Write(node.Create);
        node.OrReplace.Serialize(ctx);
        ctx.Write(node.Procedure);
      }

      protected override HvCreateProcedureStart CreateObject(SerializerContext ctx)
      {
        // Uses the unvalidated overload with the filler argument, so the casts decide which types
        // are accepted and null checks are not repeated.
        return new HvCreateProcedureStart((SqlKeyword)ctx.Read(),
                                          Option<SqlOrReplace>.Read(ctx), (HvProcedureProcKeyword)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage] // analysis disable UnusedMember.Global
    public new class Builder : CompoundBuilder<HvCreateProcedureStart>
    {
      public Builder(HvCreateProcedureStart?                          origin   = null)
        : base(origin)
      {
        if (!(origin is null))
        {
         
          // An absent OR REPLACE leaves the builder's member unset rather than storing an empty
          // value.
          if (origin.OrReplace.HasValue)
            {
              this.orReplace.Value = origin.OrReplace.Value;
            }
          this.procedure = origin.Procedure;

        }

        }

      public override Int32 TypeId
      {
        get { return HvConstants.CreateProcedureStart; }
      }

      public SqlOrReplace OrReplace { get { return this.orReplace.Value; } set { this.orReplace.SetValue(value, this); } }
      public TBuilder GetOrReplaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlOrReplace where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Returns a sub-builder held inside the orReplace member. BuildImpl prefers that
        // sub-builder's output over a directly set value.
        return ((IBaseBuilder)this).GetBuilder(factory, ref this.orReplace);
      }
      public void SetOrReplaceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrReplace
      {
        this.orReplace.SetBuilder(builder, this);
      }
      public MemberProxy<SqlOrReplace> GetOrReplaceSlot()
      {
        // The ref-returning lambda gives the proxy direct access to the private orReplace field,
        // so edits through the slot change this builder.
        return CreateMemberProxy(this, builder => ref builder.orReplace);
      }

      public HvProcedureProcKeyword Procedure
      {
        get { return this.procedure; }
        set
        {
          // Null is refused only when there is no origin. When a builder edits an existing node, a
          // null Procedure is allowed, and Copy then keeps the origin's Procedure because of its
          // null fallback.
          if (base.Origin == null && (value == null))
          {
            throw new ArgumentNullException("value", "Procedure value can't be null.");
          }
          else
          {
            this.procedure = value; base.SetModified();
          }
        }
      }

      private Member<SqlOrReplace> orReplace;
      private HvProcedureProcKeyword procedure;
      protected override HvCreateProcedureStart BuildImpl()
      {
        if (Origin != null)
        {
          // Editing path: the result starts as a copy of the origin. OrReplace is rebuilt from its
          // sub-builder if one was set, otherwise from its stored value, and is wrapped again in
          // an Option.
          return Origin.Copy(
            orReplace:          Option.New(orReplace.                                 Builder?.Build() ?? orReplace.Value), 
            procedure:          procedure,
            trackerTokenSource: base.CopyTrackerToken
            );
        }
        else
        {
          try
          {
            // Fresh-build path: only Procedure, OrReplace and the builder's comments are passed
            // on.
            return HvEmit.Instance.CreateProcedureStart(
              procedure:         procedure,                                  
              orReplace:         orReplace.                                 Builder?.Build() ?? orReplace.Value, 
              comments:          Comments);
                
          }
          catch (ArgumentNullException e)
          {
            // An ArgumentNullException from the construction call is turned into the builder's
            // missing-member exception, so the caller learns which required part was never set.
            throw GetMissingMemberException(e);
          }
        }
      }
    }
  }

  /// <summary>
  /// REPLACE PROCEDURE
  /// </summary>
  public class HvReplaceProcedureStart : SqlProcedureStart, IHvAst
  {
    public readonly SqlKeyword  REPLACE;
    /// <summary>
    /// Required keyword node that follows REPLACE. Like REPLACE, it is checked for null by the
    /// internal constructors.
    /// </summary>
    public readonly HvProcedureProcKeyword Procedure;

    public const string NodeName = "ReplaceProcedureStart";

    private static readonly Nil InitToken = HvLanguageServices.InitToken;

    private static NodeFactory? factory;
    /// <summary>
    /// Serialization key for this type, returned by its Serializer.Key. It must not match any other
    /// node's key, including the CREATE node's key above.
    /// </summary>
    private const long uniqueKey = 639276723729567389L;

    #region Constructors

    /// <summary>
    /// Validation runs in the initializer for the same reason as in the CREATE node: it must happen
    /// before the chained constructor. A null REPLACE is reported before a null Procedure.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal HvReplaceProcedureStart(SqlKeyword? rEPLACE,
                                                   HvProcedureProcKeyword? procedure)
      : this(!(MemberValidation(rEPLACE, procedure)) ? null : rEPLACE,
                                                                                   procedure, 0)
    {}

    [ExcludeFromCodeCoverage]
    private static Boolean MemberValidation(SqlKeyword? rEPLACE, HvProcedureProcKeyword? procedure)
    {
      var cond =
        (Object.ReferenceEquals(rEPLACE, null)       ? "REPLACE" :
        (Object.ReferenceEquals(procedure, null)     ? "Procedure" :
        null));

      if (cond != null)
      {
        throw new ArgumentNullException(cond, "HvReplaceProcedureStart must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// Filler overload: it stores values without checks and is the one the Serializer calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected HvReplaceProcedureStart(SqlKeyword rEPLACE,
                                                    HvProcedureProcKeyword procedure, int __filler)
      : base(0)
    {
      _ = InitToken;

      REPLACE = rEPLACE;
      Procedure = procedure;
    }

    [ExcludeFromCodeCoverage]
    internal HvReplaceProcedureStart(SqlKeyword? rEPLACE, 
                                                    HvProcedureProcKeyword? procedure, ref LocationInfo locationInfo)
      : this(ref locationInfo, 
             !(MemberValidation(rEPLACE, procedure)) ? null : rEPLACE, procedure)
    {}

    [ExcludeFromCodeCoverage]
    protected HvReplaceProcedureStart(ref LocationInfo locationInfo,
                                                    SqlKeyword rEPLACE, HvProcedureProcKeyword procedure)
      : base(ref locationInfo, false)
    {
      _ = InitToken;

      REPLACE = rEPLACE;
      Procedure = procedure;
    }

    [ExcludeFromCodeCoverage]
    protected HvReplaceProcedureStart(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal HvReplaceProcedureStart(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Error-node constructor used by NodeFactory. It passes true as the error flag and leaves
    /// REPLACE and Procedure unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal HvReplaceProcedureStart(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected HvReplaceProcedureStart(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }
    #endregion // Constructors

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        System.Diagnostics.Debug.Assert(HvConstants.ReplaceProcedureStart >= 0 &&
                                        HvConstants.ReplaceProcedureStart <= HvConstants._LastValue);

        return HvConstants.ReplaceProcedureStart;
      }
    }

    /// <summary>
    /// Two slots, REPLACE then Procedure. This order matches SlotCount, Replace and the Serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(REPLACE);
        case 1: return slot.Fill(Procedure);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }
    
    [ExcludeFromCodeCoverage]
    public static Factory<HvReplaceProcedureStart, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public HvReplaceProcedureStart Copy(
      HvProcedureProcKeyword?                                     procedure         = null,                 
      ICopyTrackerTokenSource?                                 trackerTokenSource = null)
    {
      // The REPLACE keyword is always carried over from this node. Only Procedure can be replaced,
      // and a null argument keeps the current one.
      var clone = HvEmit.Instance.CreateReplaceProcedureStart(this.REPLACE, 
                                                                       procedure ?? this.Procedure);
      TrackCopy(clone, trackerTokenSource);
      return clone;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Both children go through the replacer context in slot order before a new node is made.
      return HvEmit.Instance.CreateReplaceProcedureStart(
        ctx.Apply(this.REPLACE), ctx.Apply(this.Procedure));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get { return HvLanguageServices.Instance; }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<HvReplaceProcedureStart, Builder>
    {
      protected override HvReplaceProcedureStart CreateErrorNode(ref LocationInfo location)
      {
        return new HvReplaceProcedureStart(ref location);
      }

      protected override HvReplaceProcedureStart CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new HvReplaceProcedureStart(text);
      }

      public override Builder CreateBuilder(HvReplaceProcedureStart node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<HvReplaceProcedureStart>
    {
      public override Int64 Key
      {
        get { return HvReplaceProcedureStart.uniqueKey; }
      }

      protected override void WriteChildren(HvReplaceProcedureStart node, SerializerContext ctx)
      {
        // REPLACE is written before Procedure, matching the read order in CreateObject.
        ctx.Write(node.REPLACE);
        ctx.Write(node.Procedure);
      }

      protected override HvReplaceProcedureStart CreateObject(SerializerContext ctx)
      {
        return new HvReplaceProcedureStart((SqlKeyword)ctx.Read(),
                                                              (HvProcedureProcKeyword)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage] // analysis disable UnusedMember.Global
    public new class Builder : CompoundBuilder<HvReplaceProcedureStart>
    {
      public Builder(HvReplaceProcedureStart?                          origin   = null)
        : base(origin)
      {
        if (!(origin is null))
        {
         
          // Only Procedure is copied from the origin, because it is the one child the builder lets
          // a caller change.
          this.procedure = origin.Procedure;
        }
      }

      public override Int32 TypeId
      {
        get { return HvConstants.ReplaceProcedureStart; }
      }

      public HvProcedureProcKeyword Procedure
      {
        get
        {
          return this.procedure;
        }
        set
        {
          // As in the CREATE builder, null is refused only when building from scratch. With an
          // origin, null means the origin's Procedure is kept.
          if (base.Origin == null && (value == null))
          {
            throw new ArgumentNullException("value", "Procedure value can't be null.");
          }
          else
          {
            this.procedure = value;
            base.SetModified();
          }
        }
      }

      private HvProcedureProcKeyword? procedure;
      protected override HvReplaceProcedureStart BuildImpl()
      {
        if (Origin != null)
        {
          // Editing path: copies the origin, passing a null Procedure through so that Copy falls
          // back to the existing one.
          return Origin.Copy(
            procedure:          procedure,
            trackerTokenSource: base.CopyTrackerToken
            );
        }
        else
        {
          try
          {
            // Fresh-build path: passes Procedure and the builder's comments, and turns a
            // null-argument failure into a missing-member exception below.
            return HvEmit.Instance.ReplaceProcedureStart(
              procedure:         procedure,                                  
              comments:          Comments);
                
          }
          catch (ArgumentNullException e)
          {
            throw GetMissingMemberException(e);
          }
        }
      }
    }
  }
} //namespace Miberia.Hv.Sql.Ast
