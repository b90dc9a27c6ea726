/*
 * Represents a parsed SQL MERGE statement as an immutable node. It holds the keywords, the target,
 * the optional INTO and alias, the USING source, the ON condition and the sequence of WHEN
 * operations. Analysis interfaces treat it as DML that writes its named target table, use the ON
 * condition as the join predicate, and turn WHEN MATCHED clauses into branch arms. Children are
 * reached by slot index and serialized in one fixed order. New nodes are built through
 * SqlEmit.Instance by Copy, by Replace, or by the nested Builder, whose BuildImpl copies from an
 * origin node when one exists. The validating constructors reject null required members before any
 * field is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST;

public class SqlMergeStatement : SqlDataManipulationLanguage, ISqlCodeUnit, ISqlReferencingElement, IScriptLineageRelation, ISqlTransactionalDml, ISqlBranchingStatement, ISqlJoinConditionSource, ISqlCoverableElement, ISqlWriteTarget
{
  public readonly SqlKeyword Merge;

  /// <summary>
  /// Empty when the source left out INTO; Copy and the Builder switch it on or off through a bool?
  /// rather than a keyword.
  /// </summary>
  public readonly Option<SqlKeyword> Into;

  public readonly SqlMergeTarget Target;

  /// <summary>
  /// Optional alias of the target; empty when none was written.
  /// </summary>
  public readonly Option<SqlAsCorrelationName> AsCorrelationName;

  public readonly SqlKeyword Using;

  public readonly SqlMergeUsing MergeUsing;

  public readonly SqlKeyword On;

  public readonly SqlExpr SearchCondition;

  /// <summary>
  /// Ordered WHEN clauses. GetBranchArms reads only the entries that are SqlMergeWhenMatchedClause.
  /// </summary>
  public readonly Sequence<ISqlMergeMatchOperation> MergeOperation;

  public const string NodeName = "MergeStatement";

  [ExcludeFromCodeCoverage]
  protected override int AstType => AST.SqlConstants.MergeStatement;

  public string CodeUnitCategory { get { return "DML"; } }

  public RelationKind RelationKind => RelationKind.Merge;

  /// <summary>
  /// Target table of a MERGE INTO. Only a named target (MERGE INTO schema.table)
  /// has a table; for the other target shapes this returns null.
  /// </summary>
  public SqlName GetTargetTable()
  {
    return (this.Target as SqlMergeTargetName)?.Name;
  }

  public ElementKind GetElementKind()
  {
    return ElementKind.Merge;
  }

  /// <summary>
  /// Branch arms for this MERGE: the ON search condition gates the match/no-match
  /// behavior, and each WHEN MATCHED clause is an arm with its own optional search condition.
  /// </summary>
  public IEnumerable<SqlBranchArm> GetBranchArms()
  {
    // The ON condition always comes first. It is both the arm's condition and its only tested
    // expression, and no clause is attached.
    yield return new SqlBranchArm( SqlBranchKind.MERGE, SearchCondition, new SqlExpr[] { SearchCondition }, null );
    foreach ( ISqlMergeMatchOperation operation in MergeOperation )
    {
      // Operations of any other type yield no arm. Example: ON a = b followed by WHEN MATCHED AND
      // x > 0 and an unconditional WHEN MATCHED gives three arms, for a = b, for x > 0, and one
      // with no condition.
      if ( operation is SqlMergeWhenMatchedClause whenMatched )
      {
        SqlBranchKind kind = whenMatched.GetBranchKind();
        if ( whenMatched.SearchCondition.HasValue )
        {
          SqlExpr when = whenMatched.SearchCondition.Value;
          yield return new SqlBranchArm( kind, when, new SqlExpr[] { when }, null );
        }
        else
        {
          // With no AND condition, the arm gets a null condition and an empty expression list, and
          // carries the clause itself in the last argument instead.
          yield return new SqlBranchArm( kind, null, Array.Empty<SqlExpr>(), whenMatched );
        }
      }
    }
  }

  /// <summary>
  /// Searched join condition of <c>MERGE ... ON</c>, the predicate that pairs target
  /// and source rows. Always present, since ON is a required clause.
  /// </summary>
  public SqlExpr GetJoinCondition()
  {
    return SearchCondition;
  }

  /// <summary>
  /// A MERGE ON clause carries no statement-level join type.
  /// </summary>
  public SqlJoinType GetDeclaredJoinType()
  {
    return null;
  }

  /// <summary>
  /// The MERGE modifies an existing data table.
  /// </summary>
  public CoverageKind? CoverageKind => Miberia.AnsiSql.AST.CoverageKind.DML_MERGE;
  public CoverageTraits CoverageTraits => Miberia.AnsiSql.AST.CoverageTraits.WritesTable;

  /// <summary>
  /// Target table of <c>MERGE INTO schema.table</c>, or null when the target is a
  /// non-name shape.
  /// </summary>
  public ISqlName GetWriteTarget()
  {
    // Delegates to GetTargetTable, so ISqlWriteTarget users get the same null for non-name
    // targets.
    return GetTargetTable();
  }

  /// <summary>
  /// MemberValidation runs inside the initializer, before the chained constructor assigns any
  /// field. It either throws or returns true, so merge passes through unchanged. Into and
  /// AsCorrelationName are Option values and are not checked.
  /// </summary>
  [ExcludeFromCodeCoverage]
  [SuppressMessage( "StyleCop.CSharp.MaintainabilityRules", "SA1600:Elements should be documented" )]
  internal SqlMergeStatement( SqlKeyword merge, Option<SqlKeyword> into, SqlMergeTarget target, Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation )
      : this( MemberValidation( merge, target, @using, mergeUsing, on, searchCondition, mergeOperation ) ? merge : null, into, target, asCorrelationName, @using, mergeUsing, on, searchCondition, mergeOperation, 0 )
  {
  }

  [ExcludeFromCodeCoverage]
  private static bool MemberValidation( SqlKeyword merge, SqlMergeTarget target, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation )
  {
    // Checks run in declaration order and report only the first null member. Example: with both
    // merge and target null, the exception names Merge.
    string paramName = merge == null ? "Merge" : target == null ? "Target" : @using == null ? "Using" : mergeUsing == null ? "MergeUsing" : on == null ? "On" : searchCondition == null ? "SearchCondition" : mergeOperation == null ? "MergeOperation" : null;
    if ( paramName != null )
      throw new ArgumentNullException( paramName, "SqlMergeStatement must not contain null members." );

    return true;
  }

  /// <summary>
  /// Assigns members with no null check. The trailing int is not read and only separates this
  /// overload; the serializer's CreateObject reaches it by passing 0.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SqlMergeStatement( SqlKeyword merge, Option<SqlKeyword> into, SqlMergeTarget target, Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation, int __filler )
      : base( 0 )
  {
    this.Merge = merge;
    this.Into = into;
    this.Target = target;
    this.AsCorrelationName = asCorrelationName;
    this.Using = @using;
    this.MergeUsing = mergeUsing;
    this.On = on;
    this.SearchCondition = searchCondition;
    this.MergeOperation = mergeOperation;
  }

  /// <summary>
  /// Runs the same validation as the other internal constructor, then keeps the source location
  /// through the protected constructor below.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal SqlMergeStatement( SqlKeyword merge, Option<SqlKeyword> into, SqlMergeTarget target, Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation, ref LocationInfo locationInfo )
      : this
      (
          ref locationInfo,
          MemberValidation( merge, target, @using, mergeUsing, on, searchCondition, mergeOperation ) ? merge : null,
          into,
          target,
          asCorrelationName,
          @using,
          mergeUsing,
          on,
          searchCondition,
          mergeOperation
      )
  {
  }

  /// <summary>
  /// Passes false as the base error flag, which marks a well-formed node at the given location.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SqlMergeStatement( ref LocationInfo locationInfo, SqlKeyword merge, Option<SqlKeyword> into, SqlMergeTarget target, Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation )
      : base( ref locationInfo, false )
  {
    this.Merge = merge;
    this.Into = into;
    this.Target = target;
    this.AsCorrelationName = asCorrelationName;
    this.Using = @using;
    this.MergeUsing = mergeUsing;
    this.On = on;
    this.SearchCondition = searchCondition;
    this.MergeOperation = mergeOperation;
  }

  [ExcludeFromCodeCoverage]
  protected SqlMergeStatement( ref LocationInfo locationInfo, bool isError )
      : base( ref locationInfo, isError )
  {
  }

  /// <summary>
  /// Keeps raw text atoms for an error node. NodeFactory builds its error nodes through this
  /// constructor and the location-only one.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal SqlMergeStatement( Sequence<PlainAtom> text )
      : base( text )
  {
  }

  /// <summary>
  /// Error-node form. No member is assigned, so every child field keeps its default, and the base
  /// call passes true as the error flag.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal SqlMergeStatement( ref LocationInfo locationInfo )
      : base( ref locationInfo, true )
  {
  }

  [ExcludeFromCodeCoverage]
  protected SqlMergeStatement( PlainAtom node )
      : base( node )
  {
  }

  [ExcludeFromCodeCoverage]
  protected override int GetSlot( int index, ref Slot slot )
  {
    // Slot indexes follow source order: MERGE, INTO, target, alias, USING, source, ON, condition,
    // operations. Optional and sequence members fill through their own Fill because they may be
    // empty. Any index outside 0 to 8 throws.
    switch ( index )
    {
      case 0:
        return slot.Fill( Merge );
      case 1:
        return Into.Fill( ref slot );
      case 2:
        return slot.Fill( Target );
      case 3:
        return AsCorrelationName.Fill( ref slot );
      case 4:
        return slot.Fill( Using );
      case 5:
        return slot.Fill( MergeUsing );
      case 6:
        return slot.Fill( On );
      case 7:
        return slot.Fill( SearchCondition );
      case 8:
        return MergeOperation.Fill( ref slot );
      default:
        throw new ArgumentException( "Index out of bounds" );
    }
  }

  /// <summary>
  /// Must equal the number of cases GetSlot handles.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int SlotCount => 9;

  [ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<SqlMergeStatement, Builder>
  {
    protected override SqlMergeStatement CreateErrorNode( ref LocationInfo location )
    {
      return new SqlMergeStatement( ref location );
    }

    protected override SqlMergeStatement CreateErrorNode( Sequence<PlainAtom> text )
    {
      return new SqlMergeStatement( text );
    }

    public override Builder CreateBuilder( SqlMergeStatement node )
    {
      return new Builder( node );
    }
  }

  /// <summary>
  /// Created on the first read of Factory and reused on later reads.
  /// </summary>
  private static NodeFactory factory;

  [ExcludeFromCodeCoverage]
  public static Factory<SqlMergeStatement, Builder> Factory => factory ?? ( factory = new NodeFactory() );

  [ExcludeFromCodeCoverage]
  public SqlMergeStatement Copy( bool? into = null, SqlMergeTarget target = null, Option<SqlAsCorrelationName>? asCorrelationName = null, SqlMergeUsing mergeUsing = null, SqlExpr searchCondition = null, Sequence<ISqlMergeMatchOperation> mergeOperation = null, ICopyTrackerTokenSource trackerTokenSource = null )
  {
    // A null argument keeps the current child. For into, null keeps the current INTO, true inserts
    // the Into keyword and false drops it. A non-null asCorrelationName replaces the alias even
    // when its value is empty. The MERGE, USING and ON keywords are always reused. Example:
    // Copy(into: false) on MERGE INTO t USING s ON c returns MERGE t USING s ON c.
    var result = SqlEmit.Instance.CreateMergeStatement( this.Merge, into.HasValue ? ( into.Value ? (Option<SqlKeyword>) ( SqlKeyword ) Keyword.Into : (Option<SqlKeyword>) Option.Empty ) : this.Into, target ?? this.Target, asCorrelationName.HasValue ? asCorrelationName.Value : this.AsCorrelationName, this.Using, mergeUsing ?? this.MergeUsing, this.On, searchCondition ?? this.SearchCondition, mergeOperation ?? this.MergeOperation );
    // Links the new node to this one through TrackCopy, using the given token source.
    TrackCopy( result, trackerTokenSource );
    return result;
  }

  private const long uniqueKey = 639276723486048924L;

  /// <summary>
  /// The MEF Export attribute makes this serializer available as an ISerializerDelegate.
  /// </summary>
  [ExcludeFromCodeCoverage]
  [Export( typeof( ISerializerDelegate ) )]
  internal class Serializer : CompoundSerializer<SqlMergeStatement>
  {
    public override long Key => uniqueKey;

    protected override void WriteChildren( SqlMergeStatement node, SerializerContext ctx )
    {
      // The write order must match the read order in CreateObject exactly. Optional and sequence
      // members write themselves through Serialize.
      ctx.Write( node.Merge );
      node.Into.Serialize( ctx );
      ctx.Write( node.Target );
      node.AsCorrelationName.Serialize( ctx );
      ctx.Write( node.Using );
      ctx.Write( node.MergeUsing );
      ctx.Write( node.On );
      ctx.Write( node.SearchCondition );
      node.MergeOperation.Serialize( ctx );
    }

    protected override SqlMergeStatement CreateObject( SerializerContext ctx )
    {
      // Reads the children back in write order and passes 0 to reach the constructor that runs no
      // null check.
      return new SqlMergeStatement( (SqlKeyword) ctx.Read(), Option<SqlKeyword>.Read( ctx ), (SqlMergeTarget) ctx.Read(), Option<SqlAsCorrelationName>.Read( ctx ), (SqlKeyword) ctx.Read(), (SqlMergeUsing) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlExpr) ctx.Read(), Sequence<ISqlMergeMatchOperation>.Read( ctx ), 0 );
    }
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace( ReplacerContext ctx )
  {
    // Runs every child, keywords included, through ctx.Apply and builds a new node through
    // SqlEmit.Instance; this node is left unchanged.
    return SqlEmit.Instance.CreateMergeStatement( ctx.Apply( this.Merge ), ctx.Apply( this.Into ), ctx.Apply( this.Target ), ctx.Apply( this.AsCorrelationName ), ctx.Apply( this.Using ), ctx.Apply( this.MergeUsing ), ctx.Apply( this.On ), ctx.Apply( this.SearchCondition ), ctx.Apply( this.MergeOperation ) );
  }

  [ExcludeFromCodeCoverage]
  public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlMergeStatement>
  {
    /// <summary>
    /// Three states: null leaves INTO as the origin had it, true adds it and false removes it. The
    /// value goes straight to Copy or MergeStatement.
    /// </summary>
    private bool? into = null;

    public bool? Into
    {
      get
      {
        return into;
      }

      set
      {
        into = value;
        this.SetModified();
      }
    }

    private Member<SqlMergeTarget> target;

    public SqlMergeTarget Target
    {
      get
      {
        return this.target.Value;
      }

      set
      {
        // Target is required, so the setter rejects null at once instead of at build time.
        this.target.SetValue( value ?? throw new ArgumentNullException( "value", "Target value can't be null." ), this );
      }
    }

    public TBuilder GetTargetBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory ) where TNode : SqlMergeTarget where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return this.GetBuilder( factory, ref this.target );
    }

    public void SetTargetBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : SqlMergeTarget
    {
      this.target.SetBuilder( builder, this );
    }

    public MemberProxy<SqlMergeTarget> GetTargetSlot()
    {
      // The proxy reads and writes the target Member field by reference, so changes made through
      // it land in this builder.
      return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SqlMergeStatement.Builder, SqlMergeTarget>( this, _ => ref _.target );
    }

    private Member<SqlAsCorrelationName> asCorrelationName;

    public SqlAsCorrelationName AsCorrelationName
    {
      get
      {
        return this.asCorrelationName.Value;
      }

      set
      {
        // The alias is optional, so null is accepted. BuildImpl prefers a nested builder's output
        // over this value.
        this.asCorrelationName.SetValue( value, this );
      }
    }

    public TBuilder GetAsCorrelationNameBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory ) where TNode : SqlAsCorrelationName where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return this.GetBuilder( factory, ref this.asCorrelationName );
    }

    public void SetAsCorrelationNameBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : SqlAsCorrelationName
    {
      this.asCorrelationName.SetBuilder( builder, this );
    }

    public MemberProxy<SqlAsCorrelationName> GetAsCorrelationNameSlot()
    {
      return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SqlMergeStatement.Builder, SqlAsCorrelationName>( this, _ => ref _.asCorrelationName );
    }

    private Member<SqlMergeUsing> mergeUsing;

    public SqlMergeUsing MergeUsing
    {
      get
      {
        return this.mergeUsing.Value;
      }

      set
      {
        // MergeUsing is required, so the setter rejects null as soon as it is assigned.
        this.mergeUsing.SetValue( value ?? throw new ArgumentNullException( "value", "MergeUsing value can't be null." ), this );
      }
    }

    public TBuilder GetMergeUsingBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory ) where TNode : SqlMergeUsing where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return this.GetBuilder( factory, ref this.mergeUsing );
    }

    public void SetMergeUsingBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : SqlMergeUsing
    {
      this.mergeUsing.SetBuilder( builder, this );
    }

    public MemberProxy<SqlMergeUsing> GetMergeUsingSlot()
    {
      return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SqlMergeStatement.Builder, SqlMergeUsing>( this, _ => ref _.mergeUsing );
    }

    private Member<SqlExpr> searchCondition;

    public SqlExpr SearchCondition
    {
      get
      {
        return this.searchCondition.Value;
      }

      set
      {
        // The ON condition is required, so the setter rejects null as soon as it is assigned.
        this.searchCondition.SetValue( value ?? throw new ArgumentNullException( "value", "SearchCondition value can't be null." ), this );
      }
    }

    public TBuilder GetSearchConditionBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory ) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return this.GetBuilder( factory, ref this.searchCondition );
    }

    public void SetSearchConditionBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : SqlExpr
    {
      this.searchCondition.SetBuilder( builder, this );
    }

    public MemberProxy<SqlExpr> GetSearchConditionSlot()
    {
      return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SqlMergeStatement.Builder, SqlExpr>( this, _ => ref _.searchCondition );
    }

    private Sequence<ISqlMergeMatchOperation> mergeOperation;

    private SequenceBuilder<ISqlMergeMatchOperation> mergeOperationBuilder;

    public SequenceBuilder<ISqlMergeMatchOperation> MergeOperationBuilder
    {
      get
      {
        // Created on first access from the current sequence. Once it exists, BuildImpl uses its
        // Build output instead of mergeOperation.
        return mergeOperationBuilder ?? ( mergeOperationBuilder = CreateSequenceBuilder( mergeOperation ) );
      }
    }

    public Sequence<ISqlMergeMatchOperation> MergeOperation
    {
      get
      {
        return mergeOperation;
      }

      set
      {
        mergeOperation = value;
        this.SetModified();
        // Assigning a new sequence drops any existing builder, so edits made through an earlier
        // MergeOperationBuilder are not used.
        mergeOperationBuilder = null;
      }
    }

    public Builder( SqlMergeStatement origin = null )
        : base( origin )
    {
      if ( origin != null )
      {
        // into becomes true only when the origin had INTO. Otherwise it stays null, which Copy
        // treats as keeping the origin's state.
        if ( origin.Into.HasValue )
        {
          into = origin.Into.HasValue;
        }

        target.Value = origin.Target;
        if ( origin.AsCorrelationName.HasValue )
        {
          asCorrelationName.Value = origin.AsCorrelationName.Value;
        }

        mergeUsing.Value = origin.MergeUsing;
        searchCondition.Value = origin.SearchCondition;
        mergeOperation = origin.MergeOperation;
      }
    }

    public override int TypeId => AST.SqlConstants.MergeStatement;

    protected override SqlMergeStatement BuildImpl()
    {
      // With an origin, members left unchanged come from it through Copy. That includes the MERGE,
      // USING and ON keywords, which this builder does not hold. The copy is tracked with
      // CopyTrackerToken.
      if ( Origin != null )
      {
        return Origin.Copy( into, target.GetValue(), Option.New<SqlAsCorrelationName>( asCorrelationName.Builder?.Build() ?? asCorrelationName.Value ), mergeUsing.GetValue(), searchCondition.GetValue(), mergeOperationBuilder?.Build() ?? mergeOperation, CopyTrackerToken );
      }

      try
      {
        // Without an origin, every member comes from the builder and Comments is attached. A
        // missing required member surfaces as an ArgumentNullException.
        return SqlEmit.Instance.MergeStatement( target.GetValue(), mergeUsing.GetValue(), searchCondition.GetValue(), into, asCorrelationName.Builder?.Build() ?? asCorrelationName.Value, mergeOperationBuilder?.Build() ?? mergeOperation, Comments );
      }
      catch ( ArgumentNullException e )
      {
        // Rewraps the null-argument failure as the builder's missing-member exception.
        throw GetMissingMemberException( e );
      }
    }
  }
}
