/*
 * Represents a syntax-tree node made of a From keyword followed by a choice between a table form
 * and a select form. Constructors cover validated nodes, error nodes and deserialization. GetSlot
 * exposes the two children by index, and Copy and Replace rebuild the node through TdsEmit. The
 * nested serializer writes and reads the children in a fixed order. The Builder collects a new
 * TableOrSelect value and either builds a fresh node or copies an origin node with that value
 * replaced.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Script.Ast
{
  [ExcludeFromCodeCoverage()]
  public class TdsTptFromTableOrSelect : TdsCompound,
                                          ITptAst, IAst, IVisitable<IAst>, ILocatable
  {
    /// <summary>
    /// Child at slot 0. The Builder has no setter for it, so a node built from an origin keeps the
    /// origin's keyword.
    /// </summary>
    public readonly TdsKeyword From;
    public readonly Choice<TdsTptFromTable, TdsTptFromSelect> TableOrSelect;

    public const string NodeName = "TptFromTableOrSelect";
    /// <summary>
    /// MemberValidation runs inside the chained call's argument list, so a null member throws
    /// before any field or base constructor work. It only ever returns true, so the ternary always
    /// forwards from unchanged.
    /// </summary>
    internal TdsTptFromTableOrSelect(TdsKeyword from, Choice<TdsTptFromTable, TdsTptFromSelect> tableOrSelect):
    this(MemberValidation(from, tableOrSelect)? from : null,  tableOrSelect, default) { }

    /// <summary>
    /// Checks members in declaration order and reports only the first null one: with both missing,
    /// the exception names From. For the choice, a null Value counts as missing even though the
    /// choice itself is a value.
    /// </summary>
    private static bool MemberValidation(TdsKeyword from, Choice<TdsTptFromTable, TdsTptFromSelect> tableOrSelect)
    {
      string namePlaceholder31 = null;
      if(from == null) namePlaceholder31= "From";
      else if(tableOrSelect.Value == null) namePlaceholder31= "TableOrSelect";
      if (namePlaceholder31 != null) throw new System.ArgumentNullException(namePlaceholder31, "TdsTptFromTableOrSelect must not contain null members.");
      return true;
    }
    
    /// <summary>
    /// Stores members without validation. The int parameter only gives this overload a signature
    /// distinct from the validating one, and the serializer calls it with 0.
    /// </summary>
    protected TdsTptFromTableOrSelect(TdsKeyword from, Choice<TdsTptFromTable, TdsTptFromSelect> tableOrSelect, int __filler) : base(0)
    {
      this.From = from;
      this.TableOrSelect = tableOrSelect;
      
    }
    
    internal TdsTptFromTableOrSelect(TdsKeyword from, Choice<TdsTptFromTable, TdsTptFromSelect> tableOrSelect, ref LocationInfo locationInfo): 
    this(ref locationInfo, MemberValidation(from, tableOrSelect)? from : null,  tableOrSelect) { }
    
    protected TdsTptFromTableOrSelect(ref LocationInfo locationInfo, TdsKeyword from, Choice<TdsTptFromTable, TdsTptFromSelect> tableOrSelect) : base(ref locationInfo, false)
    {
      this.From = from;
      this.TableOrSelect = tableOrSelect;
      
    }
    
    /// <summary>
    /// No members are stored, so both fields stay null and the base receives the caller's error
    /// flag.
    /// </summary>
    protected TdsTptFromTableOrSelect(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      
    }
    
    protected internal TdsTptFromTableOrSelect(Sequence<PlainAtom> text) : base(text) { }
    
    /// <summary>
    /// Error-node constructor used by the factory: it passes true as the error flag and sets no
    /// members.
    /// </summary>
    protected internal TdsTptFromTableOrSelect(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      
    }

    protected TdsTptFromTableOrSelect(PlainAtom node) : base(node) { }
    
    protected override int AstType { get { return TdsConstants.TptFromTableOrSelect; } }
    
    /// <summary>
    /// Indexes follow field order, 0 for From and 1 for TableOrSelect. Any other index, negatives
    /// included, throws, and SlotCount must stay 2 to match.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        case 0: return slot.Fill(From);
        case 1: return TableOrSelect.Fill(ref slot);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }
    
    protected override int SlotCount { get { return 2; }}

    [ExcludeFromCodeCoverage()]
    private class NodeFactory : Factory<TdsTptFromTableOrSelect, Builder>
    {
      protected override TdsTptFromTableOrSelect CreateErrorNode(ref LocationInfo location)
      {
        return new TdsTptFromTableOrSelect(ref location);
      }
      
      protected override TdsTptFromTableOrSelect CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdsTptFromTableOrSelect(text);
      }
      
      public override Builder CreateBuilder(TdsTptFromTableOrSelect node)
      {
        return new Builder(node);
      }
    }
  
    private static NodeFactory factory;
    /// <summary>
    /// Creates the factory on first access and returns the same instance afterwards.
    /// </summary>
    public static Factory<TdsTptFromTableOrSelect, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); }}
    /// <summary>
    /// A default choice (Kind 0) keeps this node's TableOrSelect, and From is always carried over.
    /// For example, Copy() with no arguments yields a node with the same two children, which
    /// TrackCopy then records against trackerTokenSource.
    /// </summary>
    public TdsTptFromTableOrSelect Copy(Choice<TdsTptFromTable, TdsTptFromSelect> tableOrSelect = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var tdsTptFromTableOrSelect = TdsEmit.Instance.CreateTptFromTableOrSelect((this.From), ((tableOrSelect.Kind == 0)? this.TableOrSelect: tableOrSelect));
      TrackCopy(tdsTptFromTableOrSelect, trackerTokenSource);
      return tdsTptFromTableOrSelect;
    }
    
    /// <summary>
    /// Passes each child through the context and builds a new node from the results, so From can
    /// change here although Copy never changes it.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TdsEmit.Instance.CreateTptFromTableOrSelect((ctx.Apply<TdsKeyword>(this.From)), (ctx.Apply<TdsTptFromTable, TdsTptFromSelect>(this.TableOrSelect)));
    }
    private const long uniqueKey = 639276723739204732L;

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage()]
    internal class Serializer : Compound.CompoundSerializer<TdsTptFromTableOrSelect>
    {
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Writes From, then the choice. CreateObject reads them back in that same order, so the two
      /// methods must change together.
      /// </summary>
      protected override void WriteChildren(TdsTptFromTableOrSelect node, SerializerContext ctx)
      {
        ctx.Write<TdsKeyword>(node.From);
        node.TableOrSelect.Serialize(ctx);
      }
      
      protected override TdsTptFromTableOrSelect CreateObject(SerializerContext ctx)
      {
        return new TdsTptFromTableOrSelect((TdsKeyword)ctx.Read(),  Choice<TdsTptFromTable, TdsTptFromSelect>.Read(ctx), 0);
      }

    }
    
    [ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<TdsTptFromTableOrSelect>
    {
      public Builder(TdsTptFromTableOrSelect origin = null) : base(origin) 
      {
        
        if (origin != null)
        {
          this.tableOrSelect = origin.TableOrSelect;
          
        }
      }
      
      public override int TypeId { get{ return TdsConstants.TptFromTableOrSelect; } }
      private Choice<TdsTptFromTable, TdsTptFromSelect> tableOrSelect;
      private ChoiceBuilder<TdsTptFromTable, TdsTptFromSelect> tableOrSelectBuilder;
      /// <summary>
      /// Created lazily from the current tableOrSelect. Once it exists, BuildImpl uses its result
      /// instead of the plain field.
      /// </summary>
      public Zenletia.Common.AST.ChoiceBuilder<TdsTptFromTable, TdsTptFromSelect> TableOrSelectBuilder { get { return this.tableOrSelectBuilder ?? (this.tableOrSelectBuilder = CreateChoiceBuilder<TdsTptFromTable, TdsTptFromSelect>(this.tableOrSelect)); } }
      public Choice<TdsTptFromTable, TdsTptFromSelect> TableOrSelect
      { 
        get { return this.tableOrSelect; }
        set
        {
          // A choice with a null Value is refused only for a fresh builder; once there is an
          // origin, such a value is accepted.
          if ((this.Origin == null) && (value.Value == null)) throw new System.ArgumentNullException("value", "TableOrSelect value can't be null.");
          
          this.tableOrSelect = value;
          this.SetModified();
          // Dropping the cached choice builder makes the next TableOrSelectBuilder access start
          // from the new value rather than the old one.
          this.tableOrSelectBuilder = null;
        }
      }

      protected override TdsTptFromTableOrSelect BuildImpl()
      {
        if (this.Origin != null)
        {
          TdsTptFromTableOrSelect origin = this.Origin;
          // If a choice builder exists, its result is built and written back into tableOrSelect
          // before copying, so later reads of TableOrSelect return that built value.
          TdsTptFromTableOrSelect tdsTptFromTableOrSelect = origin.Copy(((this.tableOrSelectBuilder != null)? this.tableOrSelect = this.tableOrSelectBuilder.Build(): this.tableOrSelect), this.CopyTrackerToken);
          return tdsTptFromTableOrSelect;
        }
        
        try
        {
          // Without an origin, the emitter receives only the choice and the collected comments. An
          // ArgumentNullException caused by a missing member is rethrown through
          // GetMissingMemberException.
          var node = TdsEmit.Instance.TptFromTableOrSelect(((this.tableOrSelectBuilder != null)? this.tableOrSelect = this.tableOrSelectBuilder.Build(): this.tableOrSelect), this.Comments);
          return node;
        }
        catch(System.ArgumentNullException ex)
        {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
