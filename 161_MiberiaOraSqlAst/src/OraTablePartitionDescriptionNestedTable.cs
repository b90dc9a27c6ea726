/*
 * Defines an AST node that wraps one OraNestedTableColProperties child as an option of a table
 * partition description. The internal constructors null-check the child before chaining to
 * protected constructors that store it. Other protected overloads, used by the nested NodeFactory,
 * build error nodes from a location or raw text and leave the child null. The child is exposed as
 * slot 0 for traversal. Copy and Replace rebuild the node through OraEmit, the MEF-exported
 * Serializer writes the child and reads it back, and the mutable Builder collects a child and
 * hands it to OraEmit in BuildImpl.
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
  /// Represents a table partition description nested table
  /// </summary>
  public class OraTablePartitionDescriptionNestedTable : OraTablePartitionDescriptionOption
  {
    /// <summary>
    /// Constant name for this type of node
    /// </summary>
    public const string NodeName = "TablePartitionDescriptionNestedTable";
  
    /// <summary>
    /// Holds the single NodeFactory; it stays null until the Factory property is first read, which
    /// creates it and keeps it here.
    /// </summary>
    private static NodeFactory factory = null;
    /// <summary>
    /// Returned by the nested Serializer as its Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723778878557L;
  
    /// <summary>
    /// A constructor initializer cannot hold statements, so MemberValidation runs inside the
    /// argument expression. It either returns true or throws, so the conditional always passes
    /// nestedTableColProperties through unchanged and the default branch is never taken.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraTablePartitionDescriptionNestedTable(OraNestedTableColProperties nestedTableColProperties)
      : this(MemberValidation(nestedTableColProperties) ? nestedTableColProperties : default(OraNestedTableColProperties), 0)
    {
    }
  
    /// <summary>
    /// Throws ArgumentNullException with parameter name "NestedTableColProperties" when the child
    /// is null, and otherwise returns true. The bool result lets the call sit inside the
    /// conditionals of the constructor initializers.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraNestedTableColProperties nestedTableColProperties)
    {
      var error_nestedTableColProperties_is_null = nestedTableColProperties is null ? "NestedTableColProperties" : default;
      if (error_nestedTableColProperties_is_null is not null)
      {
        throw new System.ArgumentNullException(error_nestedTableColProperties_is_null, "OraTablePartitionDescriptionNestedTable must not contain null members.");
      }
      return true;
    }
  
    /// <summary>
    /// Assigns the child with no null check. The int parameter is never read; it only keeps this
    /// signature apart from the internal one-argument overload. The Serializer calls this overload
    /// directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraTablePartitionDescriptionNestedTable(OraNestedTableColProperties nestedTableColProperties, int __filler)
      : base(0)
    {
      this.NestedTableColProperties = nestedTableColProperties;
    }
  
    /// <summary>
    /// Applies the same validation as the one-argument internal constructor, but also keeps the
    /// source location, chaining to the protected location-and-child overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraTablePartitionDescriptionNestedTable(
      OraNestedTableColProperties nestedTableColProperties
      , ref LocationInfo locationInfo
      )
      : this(ref locationInfo, MemberValidation(nestedTableColProperties) ? nestedTableColProperties : default(OraNestedTableColProperties))
    {
    }
  
    /// <summary>
    /// Passes false as the base isError flag, marking a regular node, and stores the child already
    /// validated by the caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraTablePartitionDescriptionNestedTable(
      ref LocationInfo locationInfo,
      OraNestedTableColProperties nestedTableColProperties
      )
      : base(ref locationInfo, false)
    {
      this.NestedTableColProperties = nestedTableColProperties;
    }
  
    /// <summary>
    /// Leaves NestedTableColProperties null, because the readonly field is assigned only by the two
    /// child-taking constructors.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraTablePartitionDescriptionNestedTable(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }
  
    /// <summary>
    /// Builds a childless node from a sequence of raw text atoms. NodeFactory uses it for error
    /// nodes created from text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraTablePartitionDescriptionNestedTable(Sequence<PlainAtom> text)
      : base(text)
    {
    }
  
    /// <summary>
    /// Passes true as the base isError flag and leaves the child null. NodeFactory uses it for
    /// error nodes created from a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraTablePartitionDescriptionNestedTable(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }
  
    /// <summary>
    /// Forwards a single PlainAtom to the base and, like the other childless overloads, leaves the
    /// child null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraTablePartitionDescriptionNestedTable(PlainAtom node)
      : base(node)
    {
    }
  
    /// <summary>
    /// obtain the NestedTableColProperties
    /// </summary>
    public readonly OraNestedTableColProperties NestedTableColProperties;
  
    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.TablePartitionDescriptionNestedTable;
  
    /// <summary>
    /// Index 0 fills the slot with NestedTableColProperties and returns Fill's result. Any other
    /// index throws, which matches a SlotCount of 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0)
      {
        return slot.Fill(this.NestedTableColProperties);
      }
      throw new System.ArgumentException("Index out of bounds");
    }
  
    /// <summary>
    /// Must stay in step with GetSlot. Raising it without adding an index branch there would send
    /// traversal into the throwing path.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;
  
    /// <summary>
    /// Creates the NodeFactory on first access and returns the stored instance after that.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OraTablePartitionDescriptionNestedTable, Builder> Factory => factory ?? (factory = new NodeFactory());
  
    /// <summary>
    /// Copies the node setting new values for the not null parameters
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraTablePartitionDescriptionNestedTable Copy(
      Choice<SqlName, OraKeyword> nestedItemOrKeyword = default(Choice<SqlName, OraKeyword>)
      , Option<OraSubstitutableColumnClause>? substitutable = default(Option<OraSubstitutableColumnClause>?)
      , Option<OraGlobalOrLocalKeyword>? globalOrLocal = default(Option<OraGlobalOrLocalKeyword>?)
      , SqlName storageTable = default(SqlName)
      , Option<OraNestedTableProperties>? properties = default(Option<OraNestedTableProperties>?)
      , Option<OraReturnAs>? returnAs = default(Option<OraReturnAs>?)
      , ICopyTrackerTokenSource trackerTokenSource = null
      )
    {
      // The parameters describe the child, not this node. They are forwarded to
      // NestedTableColProperties.Copy, and the copied child is wrapped in a new node obtained from
      // OraEmit.
      var _ret = OraEmit.Instance.CreateTablePartitionDescriptionNestedTable(NestedTableColProperties.Copy(nestedItemOrKeyword, substitutable, globalOrLocal, storageTable, properties, returnAs, trackerTokenSource));
      // Registers the new node with the optional tracker source before it is returned.
      TrackCopy(_ret, trackerTokenSource);
      return _ret;
    }
  
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Builds a new node around the result of ctx.Apply on the single child, leaving this node
      // unchanged.
      return OraEmit.Instance.CreateTablePartitionDescriptionNestedTable(
        ctx.Apply(NestedTableColProperties)
      );
    }
  
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraTablePartitionDescriptionNestedTable, Builder>
    {
      /// <summary>
      /// Both CreateErrorNode overloads return childless error nodes through the location or text
      /// constructors.
      /// </summary>
      protected override OraTablePartitionDescriptionNestedTable CreateErrorNode(ref LocationInfo location)
      {
        return new OraTablePartitionDescriptionNestedTable(ref location);
      }
      protected override OraTablePartitionDescriptionNestedTable CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraTablePartitionDescriptionNestedTable(text);
      }
      public override Builder CreateBuilder(OraTablePartitionDescriptionNestedTable node)
      {
        return new Builder(node);
      }
    }
    
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraTablePartitionDescriptionNestedTable>
    {
      public override long Key => OraTablePartitionDescriptionNestedTable.uniqueKey;
  
      /// <summary>
      /// Writes exactly one child; CreateObject must read back the same count in the same order.
      /// </summary>
      protected override void WriteChildren(OraTablePartitionDescriptionNestedTable node, SerializerContext ctx)
      {
        ctx.Write(node.NestedTableColProperties);
      }
  
      protected override OraTablePartitionDescriptionNestedTable CreateObject(SerializerContext ctx)
      {
        // Casts the value read back to OraNestedTableColProperties and calls the protected
        // constructor, so MemberValidation does not run on this path.
        return new OraTablePartitionDescriptionNestedTable((OraNestedTableColProperties)ctx.Read(), 0);
      }
    }
  
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraTablePartitionDescriptionNestedTable>
    {
      /// <summary>
      /// Holds the child while the builder is being edited. It is passed by reference to GetBuilder
      /// and CreateMemberProxy, so those calls work on this field itself.
      /// </summary>
      private BaseBuilder.Member<OraNestedTableColProperties> nestedTableColProperties;
  
      public Builder(OraTablePartitionDescriptionNestedTable origin = default(OraTablePartitionDescriptionNestedTable))
        : base(origin)
      {
        // A null origin yields a builder whose child is still unset.
        if (origin != null)
        {
          nestedTableColProperties.Value = origin.NestedTableColProperties;
        }
      }
  
      /// <summary>
      /// Returns the type NodeTypeId for this builder.
      /// </summary>
      public override int TypeId => OraConstants.TablePartitionDescriptionNestedTable;
  
      /// <summary>
      /// Gets or sets the value for the NestedTableColProperties member
      /// </summary>
      public OraNestedTableColProperties NestedTableColProperties
      {
        get => nestedTableColProperties.Value;
      
        // Rejects null when the value is assigned, well before BuildImpl runs.
        set => nestedTableColProperties.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NestedTableColProperties value can't be null."), this);
      }
  
      /// <summary>
      /// Retrieves a builder instance for the nestedTableColProperties node given a specific factory instance
      /// </summary> 
      public TBuilder GetNestedTableColPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : OraNestedTableColProperties
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref nestedTableColProperties);
      }
  
      /// <summary>
      /// Retrieves a builder instance for the nestedTableColProperties node
      /// </summary> 
      public OraNestedTableColProperties.Builder GetNestedTableColPropertiesBuilder()
      {
        return GetNestedTableColPropertiesBuilder(OraNestedTableColProperties.Factory);
      }
  
      /// <summary>
      /// Sets a builder instance for the nestedTableColProperties node
      /// </summary> 
      public void SetNestedTableColPropertiesBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : OraNestedTableColProperties
      {
        nestedTableColProperties.SetBuilder(builder, this);
      }
  
      /// <summary>
      /// Returns the MemberProxy associated with the nestedTableColProperties node for this builder
      /// </summary> 
      public MemberProxy<OraNestedTableColProperties> GetNestedTableColPropertiesSlot()
      {
        // The ref-returning lambda hands the proxy a reference to this builder's field rather than
        // a copy of its value.
        return CreateMemberProxy(this, (builder) => ref builder.nestedTableColProperties);
      }
      
      protected override OraTablePartitionDescriptionNestedTable BuildImpl()
      {
        try
        {
          // An ArgumentNullException from reading the member or from OraEmit is replaced by the
          // exception that GetMissingMemberException returns for it, and that exception is thrown
          // instead.
          return OraEmit.Instance.TablePartitionDescriptionNestedTable(nestedTableColProperties.GetValue());
        }
        catch (ArgumentNullException ex)
        {
          throw base.GetMissingMemberException(ex);
        }
      }
    }
  }
}
