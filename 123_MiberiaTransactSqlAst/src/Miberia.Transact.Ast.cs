/*
 * Defines three immutable syntax-tree node types that share one pattern: readonly child fields, a
 * numbered slot view of those children, rebuilding through TSqlEmit, a MEF-exported serializer and
 * a nested mutable Builder. The internal constructors reject null required children before any
 * field is set. The protected constructors with a trailing int skip that check and are used by
 * serialization and derived types. Copy, Replace and Builder.BuildImpl all create new nodes
 * through TSqlEmit.Instance and never change an existing node. Each Builder either copies an
 * origin node with changed members or asks TSqlEmit to make a fresh node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

using static Miberia.Transact.Sql.Ast.TSqlConstants;

namespace Miberia.Transact.Sql.Ast {
  /// <summary>
  /// Node with two required keywords and an optional expression. Clear and Procedure_Cache must be
  /// non-null when built through the internal constructors; PlanHandle may be empty.
  /// </summary>
  public class TSqlClearProcedureCache : TSqlCompound, ITSqlAlterDatabaseScopedBody {
    public readonly TSqlKeyword Clear;
    public readonly TSqlKeyword Procedure_Cache;
    /// <summary>
    /// Held as an Option rather than a nullable reference, so "no plan handle" is an explicit empty
    /// value that GetSlot, Copy, Replace and the serializer each handle through Option's own
    /// members.
    /// </summary>
    public readonly Option<Miberia.AnsiSql.AST.SqlExpr> PlanHandle;
    public const string NodeName = "ClearProcedureCache";
    /// <summary>
    /// A constructor chain cannot run statements before delegating, so the null check sits inside
    /// the argument expression. MemberValidation either throws or returns true, so the conditional
    /// always passes clear through unchanged.
    /// </summary>
    internal TSqlClearProcedureCache(TSqlKeyword clear, TSqlKeyword procedure_Cache, Option<Miberia.AnsiSql.AST.SqlExpr> planHandle)
      : this(MemberValidation(clear, procedure_Cache) ? clear : null, procedure_Cache, planHandle, 0) { }

    /// <summary>
    /// Reports only the first null member, with Clear checked first: if both keywords are null, the
    /// exception names "Clear".
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(TSqlKeyword clear, TSqlKeyword procedure_Cache) {
      var nullMember = clear == null ? "Clear" 
                     : procedure_Cache == null ? "Procedure_Cache" 
                     : null ;
      if (nullMember != null)
        throw new System.ArgumentNullException(nullMember, "TSqlClearProcedureCache must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int only makes this signature differ from the validated internal constructor with
    /// the same three leading parameters. It stores the arguments without any null check.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlClearProcedureCache(TSqlKeyword clear, TSqlKeyword procedure_Cache, Option<Miberia.AnsiSql.AST.SqlExpr> planHandle, int __filler)
      : base(0) {
      this.Clear = clear;
      this.Procedure_Cache = procedure_Cache;
      this.PlanHandle = planHandle;
    }

    /// <summary>
    /// Same validation as the first constructor, but the node also records where it came from
    /// through the LocationInfo passed by reference.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlClearProcedureCache(TSqlKeyword clear, TSqlKeyword procedure_Cache, Option<Miberia.AnsiSql.AST.SqlExpr> planHandle, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(clear, procedure_Cache) ? clear : null, procedure_Cache, planHandle) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlClearProcedureCache(ref LocationInfo locationInfo, TSqlKeyword clear, TSqlKeyword procedure_Cache, Option<Miberia.AnsiSql.AST.SqlExpr> planHandle)
      : base(ref locationInfo) {
      this.Clear = clear;
      this.Procedure_Cache = procedure_Cache;
      this.PlanHandle = planHandle;
    }

    /// <summary>
    /// The constructors from here down to PlainAtom set no child fields, so Clear, Procedure_Cache
    /// and PlanHandle keep their default values. NodeFactory uses the LocationInfo and text
    /// overloads to create error nodes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlClearProcedureCache(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlClearProcedureCache(Sequence<PlainAtom> text)
      : base(text) { }

    /// <summary>
    /// Always passes isError as true, which makes this the error-node form of the location
    /// constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlClearProcedureCache(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlClearProcedureCache(PlainAtom node)
      : base(node) { }

    /// <summary>
    /// The same constant is returned by Builder.TypeId, so the node and its builder report the same
    /// type id.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return ClearProcedureCache; } }

    /// <summary>
    /// Exposes the children by position in declaration order. Valid indices are 0 to SlotCount - 1;
    /// for example, index 3 falls to the default case and throws ArgumentException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0:
          return slot.Fill(Clear);
        case 1:
          return slot.Fill(Procedure_Cache);
        case 2:
          // The optional child fills the slot through Option instead of slot.Fill, so an empty
          // PlanHandle is handled there.
          return PlanHandle.Fill(ref slot);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Must equal the number of cases GetSlot accepts (three here).
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }
    /// <summary>
    /// Created on first access to Factory and cached here. No lock is taken around that first
    /// creation.
    /// </summary>
    private static NodeFactory factory = null;
    /// <summary>
    /// Returned as the serializer's Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723841991454L;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TSqlClearProcedureCache, TSqlClearProcedureCache.Builder> Factory { get { return TSqlClearProcedureCache.factory ?? (TSqlClearProcedureCache.factory = new TSqlClearProcedureCache.NodeFactory()); } }

    /// <summary>
    /// A null planHandle argument keeps the current PlanHandle. A supplied Option replaces it, even
    /// an empty one, which removes the plan handle from the copy. The keywords are always taken
    /// from this node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlClearProcedureCache Copy(System.Nullable<Option<Miberia.AnsiSql.AST.SqlExpr>> planHandle = default(System.Nullable<Option<Miberia.AnsiSql.AST.SqlExpr>>), ICopyTrackerTokenSource trackerTokenSource = null) {
      var copy = TSqlEmit.Instance.CreateClearProcedureCache(this.Clear, this.Procedure_Cache, planHandle.HasValue ? planHandle.Value : this.PlanHandle);
      // Records the new node as a copy of this one, using the optional token source.
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Rebuilds the node from each child after the replacer context has been applied to it.
    /// PlanHandle goes through the Option-typed Apply overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return TSqlEmit.Instance.CreateClearProcedureCache
        ( ctx.Apply<TSqlKeyword>(this.Clear)
        , ctx.Apply<TSqlKeyword>(this.Procedure_Cache)
        , ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(this.PlanHandle)
        );
    }

    /// <summary>
    /// Supplies error nodes for a location or for raw text, and builders seeded from an existing
    /// node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlClearProcedureCache, TSqlClearProcedureCache.Builder> {
      protected override TSqlClearProcedureCache CreateErrorNode(ref LocationInfo location) { return new TSqlClearProcedureCache(ref location); }
      protected override TSqlClearProcedureCache CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlClearProcedureCache(text); }
      public override TSqlClearProcedureCache.Builder CreateBuilder(TSqlClearProcedureCache node) { return new TSqlClearProcedureCache.Builder(node); }
    }

    /// <summary>
    /// The Export attribute lets a MEF container discover this class as an ISerializerDelegate.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlClearProcedureCache> {
      public override long Key { get { return TSqlClearProcedureCache.uniqueKey; } }
      /// <summary>
      /// Writes Clear, then Procedure_Cache, then PlanHandle. CreateObject must read them back in
      /// that same order.
      /// </summary>
      protected override void WriteChildren(TSqlClearProcedureCache node, SerializerContext ctx) {
        ctx.Write<TSqlKeyword>(node.Clear);
        ctx.Write<TSqlKeyword>(node.Procedure_Cache);
        node.PlanHandle.Serialize(ctx);
      }
      /// <summary>
      /// C# evaluates arguments left to right, so the two ctx.Read() calls fill Clear and then
      /// Procedure_Cache in write order. The filler constructor stores whatever is read without the
      /// null check.
      /// </summary>
      protected override TSqlClearProcedureCache CreateObject(SerializerContext ctx) {
        return new TSqlClearProcedureCache((TSqlKeyword) ctx.Read(), (TSqlKeyword) ctx.Read(), Option<Miberia.AnsiSql.AST.SqlExpr>.Read(ctx), 0);
      }
    }

    /// <summary>
    /// Only PlanHandle can be changed. The keywords come from the origin node, or from TSqlEmit
    /// when there is no origin.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlClearProcedureCache> {
      /// <summary>
      /// Holds either a finished expression or a nested builder for one. BuildImpl prefers the
      /// builder's output when a builder is set.
      /// </summary>
      BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> planHandle;

      /// <summary>
      /// An empty PlanHandle on the origin leaves the member unset.
      /// </summary>
      public Builder(TSqlClearProcedureCache origin = null)
        : base(origin) {
        if (origin != null) {
          if (origin.PlanHandle.HasValue)
            this.planHandle.Value = origin.PlanHandle.Value;
        }
      }

      public override int TypeId { get { return ClearProcedureCache; } }

      public Miberia.AnsiSql.AST.SqlExpr PlanHandle {
        get { return this.planHandle.Value; }
        set { this.planHandle.SetValue(value, this); }
      }

      /// <summary>
      /// Returns the nested builder for the plan handle from the shared base-builder logic, which
      /// works on this field by reference.
      /// </summary>
      public TBuilder GetPlanHandleBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
        where TNode : Miberia.AnsiSql.AST.SqlExpr
        where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>
          ( factory
          , ref this.planHandle
          );
      }

      public void SetPlanHandleBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
        where TNode : Miberia.AnsiSql.AST.SqlExpr {
        this.planHandle.SetBuilder(builder, this);
      }

      /// <summary>
      /// The proxy reaches the field through a ref-returning accessor, so changes made through it
      /// land in this builder's planHandle member.
      /// </summary>
      public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetPlanHandleSlot() {
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<TSqlClearProcedureCache.Builder, Miberia.AnsiSql.AST.SqlExpr>(this, new BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlExpr, TSqlClearProcedureCache.Builder>(builder => ref builder.planHandle));
      }

      /// <summary>
      /// With an origin, the result is a copy whose PlanHandle is the nested builder's output, or
      /// the stored value if no builder is set.
      /// </summary>
      protected override TSqlClearProcedureCache BuildImpl() {
        if (this.Origin != null)
          return this.Origin.Copy(Zenletia.Common.AST.Option.New((this.planHandle.Builder?.Build()) ?? this.planHandle.Value), this.CopyTrackerToken);
        try {
          // Without an origin, only the plan handle and collected comments are passed to TSqlEmit.
          // A missing required member surfaces as ArgumentNullException and is rethrown as the
          // builder's missing-member exception.
          return TSqlEmit.Instance.ClearProcedureCache((this.planHandle.Builder?.Build()) ?? this.planHandle.Value, this.Comments);
        } catch (System.ArgumentNullException ae) {
          throw this.GetMissingMemberException(ae);
        }
      }
    }
  }

  /// <summary>
  /// Single-child option node whose DbUserAccessKeyword must be non-null when built through the
  /// internal constructors.
  /// </summary>
  public class TSqlDbUserAccessOption : TSqlCompound, ITSqlOptionSpec {
    public readonly TSqlDbUserAccessKeyword DbUserAccessKeyword;
    public const string NodeName = "DbUserAccessOption";
    /// <summary>
    /// Validates before delegating, in the same way as the other node types: MemberValidation
    /// throws on null and otherwise returns true, so the keyword is passed through.
    /// </summary>
    internal TSqlDbUserAccessOption(TSqlDbUserAccessKeyword dbUserAccessKeyword)
      : this(MemberValidation(dbUserAccessKeyword) ? dbUserAccessKeyword : null, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(TSqlDbUserAccessKeyword dbUserAccessKeyword) {
      var nullMember = dbUserAccessKeyword == null ? "DbUserAccessKeyword" 
                     : null ;
      if (nullMember != null)
        throw new System.ArgumentNullException(nullMember, "TSqlDbUserAccessOption must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int tells this unchecked constructor apart from the validated one with the same
    /// leading parameter.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlDbUserAccessOption(TSqlDbUserAccessKeyword dbUserAccessKeyword, int __filler)
      : base(0) {
      this.DbUserAccessKeyword = dbUserAccessKeyword;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlDbUserAccessOption(TSqlDbUserAccessKeyword dbUserAccessKeyword, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(dbUserAccessKeyword) ? dbUserAccessKeyword : null) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlDbUserAccessOption(ref LocationInfo locationInfo, TSqlDbUserAccessKeyword dbUserAccessKeyword)
      : base(ref locationInfo) {
      this.DbUserAccessKeyword = dbUserAccessKeyword;
    }

    /// <summary>
    /// The constructors from here to PlainAtom leave DbUserAccessKeyword null and serve error and
    /// raw-text nodes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlDbUserAccessOption(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlDbUserAccessOption(Sequence<PlainAtom> text)
      : base(text) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlDbUserAccessOption(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlDbUserAccessOption(PlainAtom node)
      : base(node) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return DbUserAccessOption; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0:
          return slot.Fill(DbUserAccessKeyword);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Must match the single case in GetSlot. Any index other than 0 throws.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }
    private static NodeFactory factory = null;
    private const long uniqueKey = 639276723841992459L;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TSqlDbUserAccessOption, TSqlDbUserAccessOption.Builder> Factory { get { return TSqlDbUserAccessOption.factory ?? (TSqlDbUserAccessOption.factory = new TSqlDbUserAccessOption.NodeFactory()); } }

    /// <summary>
    /// Null means "keep the current keyword", so Copy cannot produce a node with a null keyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlDbUserAccessOption Copy(TSqlDbUserAccessKeyword dbUserAccessKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var copy = TSqlEmit.Instance.CreateDbUserAccessOption(dbUserAccessKeyword == null ? this.DbUserAccessKeyword : dbUserAccessKeyword);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return TSqlEmit.Instance.CreateDbUserAccessOption
        ( ctx.Apply<TSqlDbUserAccessKeyword>(this.DbUserAccessKeyword)
        );
    }

    /// <summary>
    /// Error-node and builder hooks, matching those of the other node types.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlDbUserAccessOption, TSqlDbUserAccessOption.Builder> {
      protected override TSqlDbUserAccessOption CreateErrorNode(ref LocationInfo location) { return new TSqlDbUserAccessOption(ref location); }
      protected override TSqlDbUserAccessOption CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlDbUserAccessOption(text); }
      public override TSqlDbUserAccessOption.Builder CreateBuilder(TSqlDbUserAccessOption node) { return new TSqlDbUserAccessOption.Builder(node); }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlDbUserAccessOption> {
      public override long Key { get { return TSqlDbUserAccessOption.uniqueKey; } }
      /// <summary>
      /// One child is written, and CreateObject reads exactly one back.
      /// </summary>
      protected override void WriteChildren(TSqlDbUserAccessOption node, SerializerContext ctx) {
        ctx.Write<TSqlDbUserAccessKeyword>(node.DbUserAccessKeyword);
      }
      protected override TSqlDbUserAccessOption CreateObject(SerializerContext ctx) {
        return new TSqlDbUserAccessOption((TSqlDbUserAccessKeyword) ctx.Read(), 0);
      }
    }

    /// <summary>
    /// The keyword is copied from the origin, if there is one, and can be replaced through the
    /// property.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlDbUserAccessOption> {
      TSqlDbUserAccessKeyword dbUserAccessKeyword;

      public Builder(TSqlDbUserAccessOption origin = null)
        : base(origin) {
        if (origin != null) {
          this.dbUserAccessKeyword = origin.DbUserAccessKeyword;
        }
      }

      public override int TypeId { get { return DbUserAccessOption; } }

      /// <summary>
      /// Null is rejected only when there is no origin. With an origin, null is accepted, and
      /// BuildImpl then keeps the origin's keyword, because Copy treats null as unchanged.
      /// </summary>
      public TSqlDbUserAccessKeyword DbUserAccessKeyword {
        get { return this.dbUserAccessKeyword; }
        set {
          if (this.Origin == null && value == null)
            throw new System.ArgumentNullException("value", "DbUserAccessKeyword value can't be null.");
          this.dbUserAccessKeyword = value;
          // Marks the builder as changed after each assignment, including an assignment of the
          // same value.
          SetModified();
        }
      }

      /// <summary>
      /// Example: a builder made from a node, with the keyword then set to null, builds a copy that
      /// still carries the origin's keyword. Without an origin, a keyword that was never set
      /// reaches TSqlEmit as null.
      /// </summary>
      protected override TSqlDbUserAccessOption BuildImpl() {
        if (this.Origin != null)
          return this.Origin.Copy(this.dbUserAccessKeyword, this.CopyTrackerToken);
        try {
          return TSqlEmit.Instance.DbUserAccessOption
            ( this.dbUserAccessKeyword
            );
        } catch (System.ArgumentNullException ae) {
          throw this.GetMissingMemberException(ae);
        }
      }
    }
  }

  /// <summary>
  /// Node holding a For keyword followed by a Secondary keyword. Both are required when built
  /// through the internal constructors.
  /// </summary>
  public class TSqlForSecondary : TSqlCompound {
    public readonly Miberia.AnsiSql.AST.SqlKeyword For;
    public readonly TSqlKeyword Secondary;
    public const string NodeName = "ForSecondary";
    /// <summary>
    /// Validates both keywords before delegating. If both are null, the exception names "For",
    /// because it is checked first.
    /// </summary>
    internal TSqlForSecondary(Miberia.AnsiSql.AST.SqlKeyword @for, TSqlKeyword secondary)
      : this(MemberValidation(@for, secondary) ? @for : null, secondary, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @for, TSqlKeyword secondary) {
      var nullMember = @for == null ? "For" 
                     : secondary == null ? "Secondary" 
                     : null ;
      if (nullMember != null)
        throw new System.ArgumentNullException(nullMember, "TSqlForSecondary must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int separates this unchecked constructor from the validated internal one.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlForSecondary(Miberia.AnsiSql.AST.SqlKeyword @for, TSqlKeyword secondary, int __filler)
      : base(0) {
      this.For = @for;
      this.Secondary = secondary;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlForSecondary(Miberia.AnsiSql.AST.SqlKeyword @for, TSqlKeyword secondary, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(@for, secondary) ? @for : null, secondary) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlForSecondary(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @for, TSqlKeyword secondary)
      : base(ref locationInfo) {
      this.For = @for;
      this.Secondary = secondary;
    }

    /// <summary>
    /// The constructors from here to PlainAtom leave For and Secondary null and serve error and
    /// raw-text nodes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlForSecondary(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlForSecondary(Sequence<PlainAtom> text)
      : base(text) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlForSecondary(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlForSecondary(PlainAtom node)
      : base(node) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return ForSecondary; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0:
          return slot.Fill(For);
        case 1:
          return slot.Fill(Secondary);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Must agree with GetSlot, which accepts indices 0 and 1.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }
    private static NodeFactory factory = null;
    private const long uniqueKey = 639276723841993525L;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TSqlForSecondary, TSqlForSecondary.Builder> Factory { get { return TSqlForSecondary.factory ?? (TSqlForSecondary.factory = new TSqlForSecondary.NodeFactory()); } }

    /// <summary>
    /// Has no member overrides, so the copy always carries this node's For and Secondary keywords.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlForSecondary Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
      var copy = TSqlEmit.Instance.CreateForSecondary(this.For, this.Secondary);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return TSqlEmit.Instance.CreateForSecondary
        ( ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.For)
        , ctx.Apply<TSqlKeyword>(this.Secondary)
        );
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlForSecondary, TSqlForSecondary.Builder> {
      protected override TSqlForSecondary CreateErrorNode(ref LocationInfo location) { return new TSqlForSecondary(ref location); }
      protected override TSqlForSecondary CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlForSecondary(text); }
      public override TSqlForSecondary.Builder CreateBuilder(TSqlForSecondary node) { return new TSqlForSecondary.Builder(node); }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlForSecondary> {
      public override long Key { get { return TSqlForSecondary.uniqueKey; } }
      /// <summary>
      /// For is written before Secondary. The two reads in CreateObject rely on that order.
      /// </summary>
      protected override void WriteChildren(TSqlForSecondary node, SerializerContext ctx) {
        ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.For);
        ctx.Write<TSqlKeyword>(node.Secondary);
      }
      protected override TSqlForSecondary CreateObject(SerializerContext ctx) {
        return new TSqlForSecondary((Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), (TSqlKeyword) ctx.Read(), 0);
      }
    }

    /// <summary>
    /// Has no settable members. The keyword children come either from the origin or from TSqlEmit.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlForSecondary> {

      public Builder(TSqlForSecondary origin = null)
        : base(origin) {
      }

      public override int TypeId { get { return ForSecondary; } }

      /// <summary>
      /// With an origin, the builder returns a tracked copy of it unchanged.
      /// </summary>
      protected override TSqlForSecondary BuildImpl() {
        if (this.Origin != null)
          return this.Origin.Copy(this.CopyTrackerToken);
        // Without an origin, only the collected comments are passed. Any ArgumentNullException is
        // rethrown as the builder's missing-member exception.
        try {
          return TSqlEmit.Instance.ForSecondary
            ( this.Comments
            );
        } catch (System.ArgumentNullException ae) {
          throw this.GetMissingMemberException(ae);
        }
      }
    }
  }
}
