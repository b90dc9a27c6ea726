/*
 * Defines an AST node that holds one OraVarrayColProperties child as a table partition description
 * option. It is built the same way as the nested-table option. Internal constructors validate the
 * child and then store it, while childless protected overloads back the error nodes made by
 * NodeFactory. The child is slot 0 for traversal. Copy and Replace produce new nodes through
 * OraEmit, the exported Serializer stores the single child, and the Builder gathers a child and
 * builds the node through OraEmit.
 */
namespace Miberia.Ora.Sql.Ast
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.Collections.Immutable;
  using System.ComponentModel.Composition;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Miberia.AnsiSql.AST;
  
  /// <summary>
  /// Represents a table partition description varray col properties
  /// </summary>
  public class OraTablePartitionDescriptionVarrayColProperties : OraTablePartitionDescriptionOption
  {
    /// <summary>
    /// Constant name for this type of node
    /// </summary>
    public const string NodeName = "TablePartitionDescriptionVarrayColProperties";
  
    /// <summary>
    /// Stays null until the Factory property first creates the NodeFactory and stores it here.
    /// </summary>
    private static NodeFactory factory = null;
    /// <summary>
    /// Used only as the Key of the nested Serializer.
    /// </summary>
    private const long uniqueKey = 639276723778881370L;
  
    /// <summary>
    /// MemberValidation is evaluated inside the initializer because no statement can run before
    /// chaining. It throws or returns true, so the original argument is always what reaches the
    /// protected constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraTablePartitionDescriptionVarrayColProperties(OraVarrayColProperties varrayColProperties)
      : this(MemberValidation(varrayColProperties) ? varrayColProperties : default(OraVarrayColProperties), 0)
    {
    }
  
    /// <summary>
    /// Either throws ArgumentNullException naming "VarrayColProperties" for a null child or returns
    /// true. Returning bool lets it appear in the constructor initializers' conditionals.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraVarrayColProperties varrayColProperties)
    {
      var error_varrayColProperties_is_null = varrayColProperties is null ? "VarrayColProperties" : default;
      if (error_varrayColProperties_is_null is not null)
      {
        throw new System.ArgumentNullException(error_varrayColProperties_is_null, "OraTablePartitionDescriptionVarrayColProperties must not contain null members.");
      }
      return true;
    }
  
    /// <summary>
    /// Stores the child unchecked; the unread int parameter only separates this overload from the
    /// internal one-argument constructor. The Serializer relies on this overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraTablePartitionDescriptionVarrayColProperties(OraVarrayColProperties varrayColProperties, int __filler)
      : base(0)
    {
      this.VarrayColProperties = varrayColProperties;
    }
  
    /// <summary>
    /// Validates like the one-argument internal constructor and also carries the source location
    /// into the protected location overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraTablePartitionDescriptionVarrayColProperties(
      OraVarrayColProperties varrayColProperties
      , ref LocationInfo locationInfo
      )
      : this(ref locationInfo, MemberValidation(varrayColProperties) ? varrayColProperties : default(OraVarrayColProperties))
    {
    }
  
    /// <summary>
    /// Passes false for isError, so the node counts as regular, and stores a child that the caller
    /// has already checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraTablePartitionDescriptionVarrayColProperties(
      ref LocationInfo locationInfo,
      OraVarrayColProperties varrayColProperties
      )
      : base(ref locationInfo, false)
    {
      this.VarrayColProperties = varrayColProperties;
    }
  
    /// <summary>
    /// Leaves VarrayColProperties null, since only the two child-taking constructors assign that
    /// readonly field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraTablePartitionDescriptionVarrayColProperties(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }
  
    /// <summary>
    /// Creates a childless node from raw text atoms; NodeFactory uses this for error nodes built
    /// from text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraTablePartitionDescriptionVarrayColProperties(Sequence<PlainAtom> text)
      : base(text)
    {
    }
  
    /// <summary>
    /// Marks the node as an error by passing true to the base and sets no child; NodeFactory uses
    /// it for location-based error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraTablePartitionDescriptionVarrayColProperties(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }
  
    /// <summary>
    /// Wraps a PlainAtom through the base and sets no child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraTablePartitionDescriptionVarrayColProperties(PlainAtom node)
      : base(node)
    {
    }
  
    /// <summary>
    /// obtain the VarrayColProperties
    /// </summary>
    public readonly OraVarrayColProperties VarrayColProperties;
  
    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.TablePartitionDescriptionVarrayColProperties;
  
    /// <summary>
    /// Only index 0 is valid and fills the slot with VarrayColProperties. Any other index throws
    /// ArgumentException, in line with SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0)
      {
        return slot.Fill(this.VarrayColProperties);
      }
      throw new System.ArgumentException("Index out of bounds");
    }
  
    /// <summary>
    /// Must match the branches in GetSlot; a larger count without a new branch would reach the
    /// throw.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;
  
    /// <summary>
    /// Returns the stored NodeFactory, creating it on the first read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OraTablePartitionDescriptionVarrayColProperties, Builder> Factory => factory ?? (factory = new NodeFactory());
  
    /// <summary>
    /// Copies the node setting new values for the not null parameters
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraTablePartitionDescriptionVarrayColProperties Copy(
      Choice<OraKeyword, OraOpaqueType> varrayOrOpaqueType = default(Choice<OraKeyword, OraOpaqueType>)
      , bool? lpar = null
      , SqlName varrayName = default(SqlName)
      , bool? rpar = null
      , Choice<OraVarrayColumnPropertyDescription, OraSubstitutableColumnClause> varrayColumDescription = default(Choice<OraVarrayColumnPropertyDescription, OraSubstitutableColumnClause>)
      , ICopyTrackerTokenSource trackerTokenSource = null
      )
    {
      // Every parameter is passed through to VarrayColProperties.Copy. The resulting child is then
      // wrapped in a new node from OraEmit, so this node itself is never modified.
      var _ret = OraEmit.Instance.CreateTablePartitionDescriptionVarrayColProperties(VarrayColProperties.Copy(varrayOrOpaqueType, lpar, varrayName, rpar, varrayColumDescription, trackerTokenSource));
      // Records the copy against the optional tracker source.
      TrackCopy(_ret, trackerTokenSource);
      return _ret;
    }
  
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Replaces the single child through ctx.Apply and wraps the result in a fresh node.
      return OraEmit.Instance.CreateTablePartitionDescriptionVarrayColProperties(
        ctx.Apply(VarrayColProperties)
      );
    }
  
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraTablePartitionDescriptionVarrayColProperties, Builder>
    {
      /// <summary>
      /// Both overloads return error nodes that have no child, built through the location and text
      /// constructors.
      /// </summary>
      protected override OraTablePartitionDescriptionVarrayColProperties CreateErrorNode(ref LocationInfo location)
      {
        return new OraTablePartitionDescriptionVarrayColProperties(ref location);
      }
      protected override OraTablePartitionDescriptionVarrayColProperties CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraTablePartitionDescriptionVarrayColProperties(text);
      }
      public override Builder CreateBuilder(OraTablePartitionDescriptionVarrayColProperties node)
      {
        return new Builder(node);
      }
    }
    
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraTablePartitionDescriptionVarrayColProperties>
    {
      public override long Key => OraTablePartitionDescriptionVarrayColProperties.uniqueKey;
  
      /// <summary>
      /// Writes one child; the read in CreateObject depends on this exact count and order.
      /// </summary>
      protected override void WriteChildren(OraTablePartitionDescriptionVarrayColProperties node, SerializerContext ctx)
      {
        ctx.Write(node.VarrayColProperties);
      }
  
      protected override OraTablePartitionDescriptionVarrayColProperties CreateObject(SerializerContext ctx)
      {
        // Uses the protected constructor after casting, so a value read here skips
        // MemberValidation.
        return new OraTablePartitionDescriptionVarrayColProperties((OraVarrayColProperties)ctx.Read(), 0);
      }
    }
  
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraTablePartitionDescriptionVarrayColProperties>
    {
      /// <summary>
      /// Holds the builder's working value for the child. GetBuilder and CreateMemberProxy receive
      /// it by reference and act on the field directly.
      /// </summary>
      private BaseBuilder.Member<OraVarrayColProperties> varrayColProperties;
  
      public Builder(OraTablePartitionDescriptionVarrayColProperties origin = default(OraTablePartitionDescriptionVarrayColProperties))
        : base(origin)
      {
        // Without an origin, the child remains unset until assigned.
        if (origin != null)
        {
          varrayColProperties.Value = origin.VarrayColProperties;
        }
      }
  
      /// <summary>
      /// Returns the type NodeTypeId for this builder.
      /// </summary>
      public override int TypeId => OraConstants.TablePartitionDescriptionVarrayColProperties;
  
      /// <summary>
      /// Gets or sets the value for the VarrayColProperties member
      /// </summary>
      public OraVarrayColProperties VarrayColProperties
      {
        get => varrayColProperties.Value;
      
        // Null is refused at assignment time, not deferred to BuildImpl.
        set => varrayColProperties.SetValue(value ?? throw new ArgumentNullException(nameof(value), "VarrayColProperties value can't be null."), this);
      }
  
      /// <summary>
      /// Retrieves a builder instance for the varrayColProperties node given a specific factory instance
      /// </summary> 
      public TBuilder GetVarrayColPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : OraVarrayColProperties
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref varrayColProperties);
      }
  
      /// <summary>
      /// Retrieves a builder instance for the varrayColProperties node
      /// </summary> 
      public OraVarrayColProperties.Builder GetVarrayColPropertiesBuilder()
      {
        return GetVarrayColPropertiesBuilder(OraVarrayColProperties.Factory);
      }
  
      /// <summary>
      /// Sets a builder instance for the varrayColProperties node
      /// </summary> 
      public void SetVarrayColPropertiesBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : OraVarrayColProperties
      {
        varrayColProperties.SetBuilder(builder, this);
      }
  
      /// <summary>
      /// Returns the MemberProxy associated with the varrayColProperties node for this builder
      /// </summary> 
      public MemberProxy<OraVarrayColProperties> GetVarrayColPropertiesSlot()
      {
        // The lambda returns the field by reference, so the proxy reads and writes this builder's
        // own storage.
        return CreateMemberProxy(this, (builder) => ref builder.varrayColProperties);
      }
      
      protected override OraTablePartitionDescriptionVarrayColProperties BuildImpl()
      {
        try
        {
          // An ArgumentNullException raised while reading the member or inside OraEmit is
          // converted by GetMissingMemberException, and the converted exception is thrown.
          return OraEmit.Instance.TablePartitionDescriptionVarrayColProperties(varrayColProperties.GetValue());
        }
        catch (ArgumentNullException ex)
        {
          throw base.GetMissingMemberException(ex);
        }
      }
    }
  }
}
