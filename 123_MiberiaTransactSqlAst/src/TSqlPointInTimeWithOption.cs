/*
 * Defines an immutable syntax-tree node for a T-SQL restore option made of a required
 * keyword-equals expression, an optional After keyword, an optional date-time expression and the
 * inherited recovery option. Nodes are built through validating constructors, rebuilt through Copy
 * or Replace, edited through the nested Builder and written or read by the nested Serializer. The
 * four members keep one fixed order in GetSlot, in WriteChildren and CreateObject, and in the
 * Builder's constructor and BuildImpl. Copy and the Builder both express After as a nullable bool
 * and turn it back into an optional keyword.
 */
namespace Miberia.Transact.Sql.Ast
{
  using System;
  using System.ComponentModel.Composition;
  using Zenletia.Common.AST;
  using static Zenletia.Common.AST.Compound;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Miberia.AnsiSql.AST;

  public class TSqlPointInTimeWithOption : TSqlRestoreOption
  {
    [FirstAttribute]
    public readonly TSqlKeywordEqualsExpr PointInTime;
    /// <summary>
    /// Either holds the After keyword or is empty; Copy and the Builder reduce it to present or
    /// absent.
    /// </summary>
    public readonly Option<SqlKeyword> After;
    public readonly Option<SqlExpr> DateTimeExpression;

    public const string NodeName = "PointInTimeWithOption";
    private static NodeFactory factory;

    /// <summary>
    /// Returned by Serializer.Key, so it ties serialized data to this node type.
    /// </summary>
    private const long uniqueKey = 639276723842372857L;
    /// <summary>
    /// Validates PointInTime, then hands off to the protected overload; the trailing 0 only selects
    /// that overload, which has no location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlPointInTimeWithOption(
      TSqlKeywordEqualsExpr pointInTime, 
      Option<SqlKeyword> after, 
      Option<SqlExpr> dateTimeExpression, 
      Option<TSqlRestoreRecoveryOption> recoveryOption)
      : this ( MemberValidation(pointInTime) ? pointInTime : null, after, dateTimeExpression, recoveryOption, 0 )
    {
    }
    
    /// <summary>
    /// Returns true so it can sit inside a constructor-initializer ternary; when PointInTime is
    /// null it throws ArgumentNullException named "PointInTime" instead, so the ternary's null
    /// branch is never taken.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(TSqlKeywordEqualsExpr pointInTime)
    {
      var memberName =
        ( pointInTime == null ) ? "PointInTime" : null;
      if ( memberName != null )
      {
        throw new ArgumentNullException(memberName, "TSqlPointInTimeWithOption must not contain null members.");
      }
      return true;
    }
    
    /// <summary>
    /// Assigns members without validation; CreateObject in the Serializer calls it directly, so
    /// deserialized PointInTime is not checked here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlPointInTimeWithOption(
      TSqlKeywordEqualsExpr pointInTime, 
      Option<SqlKeyword> after, 
      Option<SqlExpr> dateTimeExpression, 
      Option<TSqlRestoreRecoveryOption> recoveryOption, 
      int __filler)
      : base(recoveryOption, 0)
    {
      this.PointInTime = pointInTime;
      this.After = after;
      this.DateTimeExpression = dateTimeExpression;
    }

    /// <summary>
    /// Same validation as the location-less overload, but passes the source location on to the base
    /// class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlPointInTimeWithOption(
      TSqlKeywordEqualsExpr pointInTime, 
      Option<SqlKeyword> after, 
      Option<SqlExpr> dateTimeExpression, 
      Option<TSqlRestoreRecoveryOption> recoveryOption, 
      ref LocationInfo locationInfo)
      : this ( ref locationInfo, MemberValidation(pointInTime) ? pointInTime : null, after, dateTimeExpression, recoveryOption )
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlPointInTimeWithOption(
      ref LocationInfo locationInfo, 
      TSqlKeywordEqualsExpr pointInTime, 
      Option<SqlKeyword> after, 
      Option<SqlExpr> dateTimeExpression, 
      Option<TSqlRestoreRecoveryOption> recoveryOption)
      : base(ref locationInfo, recoveryOption)
    {
      this.PointInTime = pointInTime;
      this.After = after;
      this.DateTimeExpression = dateTimeExpression;
    }

    /// <summary>
    /// Builds an error node at a location with no members set; the constructor that takes only a
    /// location passes isError as true.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlPointInTimeWithOption(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }
    /// <summary>
    /// Error node built from raw atom text; NodeFactory uses it for text-based error nodes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlPointInTimeWithOption(global::Zenletia.Common.AST.Sequence<PlainAtom> text): base(text)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlPointInTimeWithOption(ref LocationInfo locationInfo): this(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlPointInTimeWithOption(global::Zenletia.Common.AST.PlainAtom node): base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return TSqlConstants.PointInTimeWithOption;
      }
    }
    /// <summary>
    /// Maps slot indexes to members: 0 PointInTime, 1 After, 2 DateTimeExpression, 3
    /// RecoveryOption; indexes outside 0 to 3 throw, matching SlotCount of 4.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch( index )
      {
        case 0:
          // PointInTime is required, so it fills the slot directly, while the optional members
          // fill it through their Option.
          return slot.Fill(this.PointInTime);
        case 1:
          return this.After.Fill(ref slot);
        case 2:
          return this.DateTimeExpression.Fill(ref slot);
        case 3:
          return this.RecoveryOption.Fill(ref slot);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

    protected override int SlotCount
    {
      get
      {
        return 4;
      }
    }

    /// <summary>
    /// Creates the shared NodeFactory on first access and returns the same instance after that.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TSqlPointInTimeWithOption, TSqlPointInTimeWithOption.Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Supplies error nodes and builders to the generic factory machinery.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlPointInTimeWithOption, TSqlPointInTimeWithOption.Builder>
    {

      protected override TSqlPointInTimeWithOption CreateErrorNode(ref LocationInfo location)
      {
        return new TSqlPointInTimeWithOption(ref location);
      }
      protected override TSqlPointInTimeWithOption CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TSqlPointInTimeWithOption(text);
      }

      public override TSqlPointInTimeWithOption.Builder CreateBuilder(TSqlPointInTimeWithOption node)
      {
        return new TSqlPointInTimeWithOption.Builder(node);
      }
    }

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate so it can be discovered by that contract.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlPointInTimeWithOption>
    {
      public override long Key
      {
        get
        {
          return TSqlPointInTimeWithOption.uniqueKey;
        }
      }

      /// <summary>
      /// Write order must match the read order in CreateObject; swapping any two would shift every
      /// later member on reading.
      /// </summary>
      protected override void WriteChildren(TSqlPointInTimeWithOption node, SerializerContext ctx)
      {
        ctx.Write(node.PointInTime);
        node.After.Serialize(ctx);
        node.DateTimeExpression.Serialize(ctx);
        node.RecoveryOption.Serialize(ctx);
      }

      /// <summary>
      /// Reads the members in the order WriteChildren wrote them and builds the node through the
      /// unvalidated constructor.
      /// </summary>
      protected override TSqlPointInTimeWithOption CreateObject(SerializerContext ctx)
      {
        return new TSqlPointInTimeWithOption(
          (TSqlKeywordEqualsExpr)ctx.Read(), 
          Option<SqlKeyword>.Read(ctx), 
          Option<SqlExpr>.Read(ctx), 
          Option<TSqlRestoreRecoveryOption>.Read(ctx), 
          0);
      }
    }

    /// <summary>
    /// Mutable editor for the node; each member can hold a value or a nested builder, and After is
    /// kept as a nullable bool.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlPointInTimeWithOption>
    {
      private BaseBuilder.Member<TSqlKeywordEqualsExpr> pointInTime;
      /// <summary>
      /// null means unchanged from the origin (or absent if there is none), true means present,
      /// false means absent.
      /// </summary>
      private bool? after;
      private BaseBuilder.Member<SqlExpr> dateTimeExpression;
      private BaseBuilder.Member<TSqlRestoreRecoveryOption> recoveryOption;
      
      /// <summary>
      /// Copies the origin's members; optional members that are empty stay unset, so after remains
      /// null when the origin has no After keyword.
      /// </summary>
      public Builder(TSqlPointInTimeWithOption origin = null) : base(origin)
      {
        if ( origin != null )
        {
          this.pointInTime.Value = origin.PointInTime;
          if (origin.After.HasValue)
          {
            // Always stores true here, because this branch runs only when After has a value.
            this.after = new bool?(origin.After.HasValue);
          }
          if (origin.DateTimeExpression.HasValue)
          {
            this.dateTimeExpression.Value = origin.DateTimeExpression.Value;
          }
          if ( origin.RecoveryOption.HasValue)
          {
            this.recoveryOption.Value = origin.RecoveryOption.Value;
          }
        }
      }

      public override int TypeId
      {
        get
        {
          return TSqlConstants.PointInTimeWithOption;
        }
      }

      public TSqlKeywordEqualsExpr PointInTime
      {
        get
        {
          return this.pointInTime.Value;
        }
        set
        {
          // Rejects null, unlike the optional members' setters, since PointInTime is required.
          this.pointInTime.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PointInTime value can't be null."), this);
        }
      }

      public TBuilder GetPointInTimeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TSqlKeywordEqualsExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlKeywordEqualsExpr, TNode, TBuilder>(factory, ref this.pointInTime);
      }
      public void SetPointInTimeBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : TSqlKeywordEqualsExpr
      {
        this.pointInTime.SetBuilder(builder, this);
      }
      public MemberProxy<TSqlKeywordEqualsExpr> GetPointInTimeSlot()
      {
        return CreateMemberProxy<TSqlPointInTimeWithOption.Builder, TSqlKeywordEqualsExpr>(this, builder => 
          ref builder.pointInTime);
      }

      public bool? After
      {
        get
        {
          return this.after;
        }
        // Being a plain field rather than a Member, After marks the builder modified itself.
        set
        {
          this.after = value;
          this.SetModified();
        }
      }
      public SqlExpr DateTimeExpression
      {
        get
        {
          return this.dateTimeExpression.Value;
        }
        // Accepts null, which BuildImpl turns into an empty option.
        set
        {
          this.dateTimeExpression.SetValue(value, this);
        }
      }

      public TBuilder GetDateTimeExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.dateTimeExpression);
      }
      public void SetDateTimeExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlExpr
      {
        this.dateTimeExpression.SetBuilder(builder, this);
      }
      public MemberProxy<SqlExpr> GetDateTimeExpressionSlot()
      {
        return CreateMemberProxy<TSqlPointInTimeWithOption.Builder, SqlExpr>(this, builder => 
          ref builder.dateTimeExpression);
      }
      public TSqlRestoreRecoveryOption RecoveryOption
      {
        get
        {
          return this.recoveryOption.Value;
        }
        set
        {
          this.recoveryOption.SetValue(value, this);
        }
      }

      public TBuilder GetRecoveryOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TSqlRestoreRecoveryOption
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlRestoreRecoveryOption, TNode, TBuilder>(factory, ref this.recoveryOption);
      }
      public void SetRecoveryOptionBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : TSqlRestoreRecoveryOption
      {
        this.recoveryOption.SetBuilder(builder, this);
      }
      public MemberProxy<TSqlRestoreRecoveryOption> GetRecoveryOptionSlot()
      {
        return CreateMemberProxy<TSqlPointInTimeWithOption.Builder, TSqlRestoreRecoveryOption>(this, builder => 
          ref builder.recoveryOption);
      }
      /// <summary>
      /// For each member a nested builder takes precedence over a stored value; with an origin the
      /// result is a Copy of it, otherwise a fresh node is emitted.
      /// </summary>
      protected override TSqlPointInTimeWithOption BuildImpl()
      {
        if (base.Origin != null)
        {
          // after goes through as is, so null keeps the origin's After; DateTimeExpression and
          // RecoveryOption are wrapped with Option.New, so unset values become explicit options
          // rather than meaning keep.
          return base.Origin.Copy(
            pointInTime.GetValue(),
            after,
            Option.New( dateTimeExpression.Builder?.Build() ?? dateTimeExpression.Value),
            Option.New( recoveryOption.Builder?.Build() ?? recoveryOption.Value), 
            CopyTrackerToken);
        }
        // Only this path translates ArgumentNullException, such as a missing PointInTime, through
        // GetMissingMemberException; the Copy path above does not.
        try
        {
          return TSqlEmit.Instance.PointInTimeWithOption(
            pointInTime.GetValue(),
            after,
            dateTimeExpression.Builder?.Build() ?? dateTimeExpression.Value,
            recoveryOption.Builder?.Build() ?? recoveryOption.Value, 
            Comments);
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }

    /// <summary>
    /// Passes null for this node's own members so Copy keeps them, and replaces only the recovery
    /// option.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override TSqlRestoreOption CopyRestoreOption(Option<TSqlRestoreRecoveryOption>? recoveryOption, ICopyTrackerTokenSource trackerTokenSource)
    {
      Option<TSqlRestoreRecoveryOption>? recovery = recoveryOption;
      ICopyTrackerTokenSource copyTrackerTokenSource = trackerTokenSource;
      return this.Copy(null, null, null, recovery, copyTrackerTokenSource);
    }

    /// <summary>
    /// A null argument keeps the current value; the nullable Option parameters let a caller pass an
    /// empty Option to clear a member rather than keep it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlPointInTimeWithOption Copy(
      TSqlKeywordEqualsExpr pointInTime = null,
      bool? after = null,
      Option<SqlExpr>? dateTimeExpression = null,
      Option<TSqlRestoreRecoveryOption>? recoveryOption = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Example: after true yields the After keyword, after false yields an empty option, and
      // after null keeps this.After.
      var replacement = TSqlEmit.Instance.CreatePointInTimeWithOption( 
        pointInTime ?? this.PointInTime,
        after.HasValue ? (after.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.After : Option.Empty) : this.After,
        dateTimeExpression.HasValue ? dateTimeExpression.Value : this.DateTimeExpression, 
        recoveryOption.HasValue ? recoveryOption.Value : this.RecoveryOption 
        );
      // Registers the new node with the tracker token source before returning it.
      TrackCopy(replacement, trackerTokenSource);
      return replacement;
    }
    
    /// <summary>
    /// Runs each member through the replacer context in slot order and builds a new node from the
    /// results.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TSqlEmit.Instance.CreatePointInTimeWithOption( 
        ctx.Apply( this.PointInTime ),
        ctx.Apply( this.After ),
        ctx.Apply( this.DateTimeExpression ),
        ctx.Apply( this.RecoveryOption )
        );
    }
  }
}
