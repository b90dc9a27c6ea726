/*
 * Represents a statement made of a split-or-merge keyword, a range keyword and a boundary
 * expression as an immutable syntax node, with all three members required. The internal
 * constructors reject any null member, while the serializer and error-node paths use protected
 * constructors without that check. GetSlot exposes the three children in a fixed order for tree
 * walkers, and Copy and Replace create new nodes through TSqlEmit. The nested Builder sets only
 * SplitOrMerge and Boundary: Range is taken from the origin when copying and is not passed when
 * building a new node.
 */
using System;
using System.Collections.Immutable;

namespace Miberia.Transact.Sql.Ast
{
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public class TSqlRangeOptionStatement : TSqlCompound
  {
    public readonly Miberia.Transact.Sql.Ast.TSqlSplitOrMergeKeyword SplitOrMerge;
    public readonly Miberia.AnsiSql.AST.SqlKeyword Range;
    public readonly Miberia.AnsiSql.AST.SqlExpr Boundary;
    
    public const string NodeName = "RangeOptionStatement";
    
    internal TSqlRangeOptionStatement(Miberia.Transact.Sql.Ast.TSqlSplitOrMergeKeyword splitOrMerge, Miberia.AnsiSql.AST.SqlKeyword range, Miberia.AnsiSql.AST.SqlExpr boundary) : 
            this(MemberValidation(splitOrMerge, range, boundary) ? splitOrMerge : null, range, boundary, 0)
    {
    }
    
    /// <summary>
    /// Checks members in declaration order and reports only the first null one; for example, with
    /// both Range and Boundary null, the exception names Range.
    /// </summary>
    private static bool MemberValidation(Miberia.Transact.Sql.Ast.TSqlSplitOrMergeKeyword splitOrMerge, Miberia.AnsiSql.AST.SqlKeyword range, Miberia.AnsiSql.AST.SqlExpr boundary)
    {
      string memberName = (null == splitOrMerge 
                  ? "SplitOrMerge"
                  : (null == range 
                            ? "Range"
                            : (null == boundary 
                                  ? "Boundary"
                                  : null)));
      if (null != memberName)
      {
          throw new System.ArgumentNullException(memberName, "TSqlRangeOptionStatement must not contain null members.");
      }
      return true;
    }
    
    /// <summary>
    /// Assigns without validation; __filler only selects this overload, which the serializer uses.
    /// </summary>
    protected TSqlRangeOptionStatement(Miberia.Transact.Sql.Ast.TSqlSplitOrMergeKeyword splitOrMerge, Miberia.AnsiSql.AST.SqlKeyword range, Miberia.AnsiSql.AST.SqlExpr boundary, int __filler) : 
            base(0)
    {
      this.SplitOrMerge = splitOrMerge;
      this.Range = range;
      this.Boundary = boundary;
    }
    
    /// <summary>
    /// Validates all three members before chaining, then records the location with isError false.
    /// </summary>
    internal TSqlRangeOptionStatement(Miberia.Transact.Sql.Ast.TSqlSplitOrMergeKeyword splitOrMerge, Miberia.AnsiSql.AST.SqlKeyword range, Miberia.AnsiSql.AST.SqlExpr boundary, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            this(ref locationInfo, 
                MemberValidation(splitOrMerge, range, boundary) ? splitOrMerge : null, 
                range, 
                boundary)
    {
    }
    
    protected TSqlRangeOptionStatement(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.Transact.Sql.Ast.TSqlSplitOrMergeKeyword splitOrMerge, Miberia.AnsiSql.AST.SqlKeyword range, Miberia.AnsiSql.AST.SqlExpr boundary) : 
            base(ref locationInfo, false)
    {
      this.SplitOrMerge = splitOrMerge;
      this.Range = range;
      this.Boundary = boundary;
    }
    
    protected TSqlRangeOptionStatement(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
    {
    }
    
    protected internal TSqlRangeOptionStatement(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
            base(text)
    {
    }
    
    /// <summary>
    /// Error node at a location: isError is true and all three members are left unassigned.
    /// </summary>
    protected internal TSqlRangeOptionStatement(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            base(ref locationInfo, true)
    {
    }
    
    protected TSqlRangeOptionStatement(Zenletia.Common.AST.PlainAtom node) : 
            base(node)
    {
    }
    
    protected override int AstType
    {
      get
      {
        return TSqlConstants.RangeOptionStatement;
      }
    }
    
    /// <summary>
    /// Slots 0, 1 and 2 map to SplitOrMerge, Range and Boundary; SlotCount returns 3 to match, and
    /// any other index throws.
    /// </summary>
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      switch (index)
      {
        case 0:
        {
          return slot.Fill(this.SplitOrMerge);
        }
        case 1:
        {
          return slot.Fill(this.Range);
        }
        case 2:
        {
          return slot.Fill(this.Boundary);
        }
        default:
        {
          throw new System.ArgumentException("Index out of bounds");
        }
      }
    }

    protected override int SlotCount
    {
      get
      {
        return 3;
      }
    }
    
    private static NodeFactory factory;
    
    /// <summary>
    /// Created on first access, then cached in factory.
    /// </summary>
    public static Zenletia.Common.AST.Factory<TSqlRangeOptionStatement, Builder> Factory
    {
      get
      {
        return (factory ?? (factory = new NodeFactory()));
      }
    }

    /// <summary>
    /// Key under which the serializer registers this node type.
    /// </summary>
    private const long uniqueKey = 639276723842547088L;

    /// <summary>
    /// Range cannot be changed here and is always taken from this node; null arguments keep the
    /// current SplitOrMerge or Boundary. Example: Copy(boundary: b) gives a node with this node's
    /// two keywords and b as its boundary. The copy is then recorded with TrackCopy.
    /// </summary>
    public TSqlRangeOptionStatement Copy(
                Miberia.Transact.Sql.Ast.TSqlSplitOrMergeKeyword splitOrMerge = null,
                Miberia.AnsiSql.AST.SqlExpr boundary = null,
                Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      TSqlRangeOptionStatement result = TSqlEmit.Instance.CreateRangeOptionStatement(
        (splitOrMerge ?? this.SplitOrMerge),
        this.Range,
        (boundary ?? this.Boundary));
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }
    
    /// <summary>
    /// Unlike Copy, the replacer can substitute Range as well as the other two children.
    /// </summary>
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return TSqlEmit.Instance.CreateRangeOptionStatement(
                  ctx.Apply<Miberia.Transact.Sql.Ast.TSqlSplitOrMergeKeyword>(this.SplitOrMerge),
                  ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Range),
                  ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(this.Boundary));
    }

    public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlRangeOptionStatement>
    {
      /// <summary>
      /// Copies SplitOrMerge and Boundary from the origin; the builder holds no Range at all.
      /// </summary>
      public Builder(TSqlRangeOptionStatement origin = null) : base(origin)
      {
        if ((null != origin))
        {
          this.splitOrMerge = origin.SplitOrMerge;
          this.boundary.Value = origin.Boundary;
        }
      }
      
      public override int TypeId
      {
        get
        {
          return TSqlConstants.RangeOptionStatement;
        }
      }
      
      /// <summary>
      /// Plain field rather than a builder member, so no child builder can supply this keyword.
      /// </summary>
      private Miberia.Transact.Sql.Ast.TSqlSplitOrMergeKeyword splitOrMerge;
      
      public Miberia.Transact.Sql.Ast.TSqlSplitOrMergeKeyword SplitOrMerge
      {
        get
        {
          return this.splitOrMerge;
        }
        set
        {
          // Null is allowed only when editing an origin, because Copy then falls back to the
          // origin's keyword; a new node needs a value.
          if ((null == this.Origin && (null == value)))
          {
            throw new System.ArgumentNullException("value", "SplitOrMerge value can't be null.");
          }
          this.splitOrMerge = value;
          this.SetModified();
        }
      }
      
      private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> boundary;
      
      public Miberia.AnsiSql.AST.SqlExpr Boundary
      {
        get
        {
          return this.boundary.Value;
        }
        set
        {
          // Null is rejected even when there is an origin, unlike SplitOrMerge.
          this.boundary.SetValue(
                      (value ?? throw new System.ArgumentNullException("value", "Boundary value can't be null.")),
                      this);
        }
      }
      
      public TBuilder GetBoundaryBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                  where TNode : Miberia.AnsiSql.AST.SqlExpr
                  where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return this.GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.boundary);
      }
      
      public void SetBoundaryBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
      {
        this.boundary.SetBuilder(builder, this);
      }
      
      public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetBoundarySlot()
      {
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<TSqlRangeOptionStatement.Builder, Miberia.AnsiSql.AST.SqlExpr>(
                    this,
                    builder => ref builder.boundary);
      }
      
      /// <summary>
      /// With an origin, returns a Copy in which null members fall back to the origin's values and
      /// Range comes from the origin. Without one, passes the two members and the builder's
      /// Comments to TSqlEmit, and an ArgumentNullException from that call is rethrown as the
      /// builder's missing member exception.
      /// </summary>
      protected override TSqlRangeOptionStatement BuildImpl()
      {
        if ((null != this.Origin))
        {
          return this.Origin.Copy(
                      this.splitOrMerge,
                      this.boundary.GetValue(),
                      this.CopyTrackerToken);
        }
        else
        {
          try
          {
            return TSqlEmit.Instance.RangeOptionStatement(
                     this.splitOrMerge,
                     this.boundary.GetValue(),
                     this.Comments);
          }
          catch (System.ArgumentNullException exception)
          {
            throw this.GetMissingMemberException(exception);
          }
        }
      }
    }

    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlRangeOptionStatement>
    {
      public override long Key
      {
        get
        {
          return TSqlRangeOptionStatement.uniqueKey;
        }
      }
      
      /// <summary>
      /// Writes the three children in slot order; CreateObject reads them back in the same order,
      /// so both must change together.
      /// </summary>
      protected override void WriteChildren(TSqlRangeOptionStatement node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write<Miberia.Transact.Sql.Ast.TSqlSplitOrMergeKeyword>(node.SplitOrMerge);
        ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Range);
        ctx.Write<Miberia.AnsiSql.AST.SqlExpr>(node.Boundary);
      }
      
      protected override TSqlRangeOptionStatement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Casts each read value to its member type and uses the unvalidated constructor, so stored
        // members are taken as written.
        return new TSqlRangeOptionStatement(
                    ((Miberia.Transact.Sql.Ast.TSqlSplitOrMergeKeyword)(ctx.Read())),
                    ((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())),
                    ((Miberia.AnsiSql.AST.SqlExpr)(ctx.Read())), 0);
      }
    }
    
    private class NodeFactory : Zenletia.Common.AST.Factory<TSqlRangeOptionStatement, Builder>
    {
      /// <summary>
      /// Builds error nodes, at a location or from raw text, through the protected error
      /// constructors.
      /// </summary>
      protected override TSqlRangeOptionStatement CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
      {
        return new TSqlRangeOptionStatement(ref location);
      }
      
      protected override TSqlRangeOptionStatement CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      {
        return new TSqlRangeOptionStatement(text);
      }
      
      public override Builder CreateBuilder(TSqlRangeOptionStatement node)
      {
        return new Builder(node);
      }
    }
  }
}
