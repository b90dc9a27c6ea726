/*
 * Defines the AST node for an advanced-function value option, whose single child, Alias, holds the
 * keyword. The internal constructors check Alias through MemberValidation and then chain to
 * protected constructors that store it, while the error constructors leave it null. Copy, Replace
 * and Builder.BuildImpl create new nodes through SqlEmit.Instance rather than through
 * constructors. The Serializer writes Alias as its only child and reads it back through the
 * unvalidated filler constructor. GetSlot and SlotCount expose the same single child by index.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST 
{
  public class SqlAdvancedFunctionValueOption : SqlAdvancedFunctionDefaultOption
  {
    public const string NodeName = "AdvancedFunctionValueOption";

    /// <summary>
    /// The only child: slot 0 in GetSlot and the one value the Serializer writes. It stays null in
    /// nodes built by the error constructors, which never assign it.
    /// </summary>
    public readonly SqlDefaultOptionAdvancedFunctionKeyword Alias;

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlDefaultOptionAdvancedFunctionKeyword alias)
    {

      // Throws when alias is null and otherwise returns true, so callers can use it inside a
      // constructor-chain argument. The ': null' branch of those conditionals is therefore never
      // taken.
      var __pName = alias == null ? "Alias" : null;
      if (__pName != null)
        throw new System.ArgumentNullException(__pName, "SqlAdvancedFunctionValueOption must not contain null members.");


      return true;
    }

    /// <summary>
    /// Validation runs while the this(...) arguments are evaluated, before any base constructor, so
    /// a null alias throws before the node is initialised.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlAdvancedFunctionValueOption(SqlDefaultOptionAdvancedFunctionKeyword alias): this(MemberValidation(alias) ? alias : null, 0) {}
    /// <summary>
    /// The unused int only separates this unchecked overload from the validated one with the same
    /// alias parameter. Serializer.CreateObject calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlAdvancedFunctionValueOption(SqlDefaultOptionAdvancedFunctionKeyword alias, int __filler):
      base(0)
    {
      this.Alias = alias;
    }

    [ExcludeFromCodeCoverage]
    internal SqlAdvancedFunctionValueOption(SqlDefaultOptionAdvancedFunctionKeyword alias, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(alias) ? alias : null) {
    }
    /// <summary>
    /// Passes false as the error flag, which marks a normal node at the given location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlAdvancedFunctionValueOption(ref LocationInfo locationInfo, SqlDefaultOptionAdvancedFunctionKeyword alias) : base(ref locationInfo, false)
    {
      this.Alias = alias;
    }
    [ExcludeFromCodeCoverage]
    protected SqlAdvancedFunctionValueOption(ref LocationInfo locationInfo, bool isError):
      base(ref locationInfo, isError)
    {
    }
    
    /// <summary>
    /// Gets an object which contains several methods to create SqlAdvancedFunctionValueOption trees.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlAdvancedFunctionValueOption, Builder> Factory => SqlAdvancedFunctionValueOption.factory ?? (SqlAdvancedFunctionValueOption.factory = new NodeFactory());
    
    private static NodeFactory factory;
    
    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723485579264L;
    
    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<SqlAdvancedFunctionValueOption, Builder>
    {
      /// <summary>
      /// Error nodes built from a location or from raw text carry no Alias.
      /// </summary>
      protected override SqlAdvancedFunctionValueOption CreateErrorNode(ref LocationInfo location)
      {
        return new SqlAdvancedFunctionValueOption(ref location);
      }
      
      protected override SqlAdvancedFunctionValueOption CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlAdvancedFunctionValueOption(text);
      }
      
      /// <inheritdoc/>
      public override Builder CreateBuilder(SqlAdvancedFunctionValueOption node)
      {
        return new Builder(node);
      }
    }
    
    /// <summary>
    /// Creates node's copy using nodes as members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlAdvancedFunctionValueOption Copy(SqlDefaultOptionAdvancedFunctionKeyword alias = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument keeps this.Alias. The cast to object makes the test a reference
      // comparison, which bypasses any overloaded == on the keyword type.
      SqlAdvancedFunctionValueOption _result = SqlEmit.Instance.CreateAdvancedFunctionValueOption((object)alias == null ? this.Alias : alias);
      this.TrackCopy(_result, trackerTokenSource);
      return _result;
    }
    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return SqlEmit.Instance.CreateAdvancedFunctionValueOption 
      (
          alias: ctx.Apply(this.Alias)
      );
    }
    
    /// <summary>
    /// Represents the node builder. It allows to modify node members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlAdvancedFunctionValueOption>
    {
      private SqlDefaultOptionAdvancedFunctionKeyword alias;
      
      ///<summary>Initializes a new instance of the SqlAdvancedFunctionValueOption.Builder class.</summary>
      public Builder(SqlAdvancedFunctionValueOption origin = null) : base(origin) 
      {
        if (origin != null)
        {
          this.alias = origin.Alias;
        }
      }

      public override int TypeId => SqlConstants.AdvancedFunctionValueOption;

      /// <summary>
      /// Gets or sets the Alias node. Should be an object of type SqlDefaultOptionAdvancedFunctionKeyword class.
      /// </summary>
      public SqlDefaultOptionAdvancedFunctionKeyword Alias
      {
        get => alias;
        set
        {
          // Null is refused only for a builder with no Origin. With an Origin, null is stored, and
          // BuildImpl's Copy then falls back to Origin.Alias. For example, Builder(node) followed
          // by Alias = null builds a copy that keeps node.Alias.
          if(Origin == null && value == null) throw new System.ArgumentNullException("value", "Alias value can't be null.");
          alias = value;
          SetModified();
        }
      }
      
      /// <summary>
      /// Creates a new AST node object using the members defined in this builder.
      /// </summary>
      protected override SqlAdvancedFunctionValueOption BuildImpl()
      {
        // Builders made from an existing node go through Copy, so CopyTrackerToken reaches
        // TrackCopy and an unset alias keeps the origin's value.
        if (Origin != null) {
          return Origin.Copy(alias, CopyTrackerToken);
        }
        // Without an Origin, alias stays null unless the setter was called. Any
        // ArgumentNullException raised while emitting is rethrown as the exception that
        // GetMissingMemberException builds.
        try
        {
          return SqlEmit.Instance.AdvancedFunctionValueOption(alias);
        }
        catch(System.ArgumentNullException __ex)
        {
          throw GetMissingMemberException(__ex);
        }
      }
    }
    
    /// <summary>
    /// Represents the node serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlAdvancedFunctionValueOption>
    {
      /// <inheritdoc/>
      public override long Key => uniqueKey;
      
      /// <inheritdoc/>
      protected override void WriteChildren(SqlAdvancedFunctionValueOption node, SerializerContext ctx)
      {
        // Alias is the only child written, so CreateObject reads exactly one value back, in the
        // same order.
        ctx.Write(node.Alias);
      }
      
      /// <inheritdoc/>
      protected override SqlAdvancedFunctionValueOption CreateObject(SerializerContext ctx)
      {
        // Uses the filler constructor, so a deserialized node skips MemberValidation.
        return new SqlAdvancedFunctionValueOption((SqlDefaultOptionAdvancedFunctionKeyword)ctx.Read(), 0);
      }
    }
    
    [ExcludeFromCodeCoverage]
    protected internal SqlAdvancedFunctionValueOption(Sequence<PlainAtom> text): 
      base(text)
    {
    }
    [ExcludeFromCodeCoverage]
    protected internal SqlAdvancedFunctionValueOption(ref LocationInfo locationInfo):
      base(ref locationInfo, true)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SqlAdvancedFunctionValueOption(PlainAtom node):
      base(node)
    {
    }

    /// <summary>
    /// Gets the node's AST type id.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.AdvancedFunctionValueOption;

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 0 is the only valid slot, matching SlotCount; any other index throws.
      switch(index)
      {
        case 0: return slot.Fill(this.Alias);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;
  }
}
