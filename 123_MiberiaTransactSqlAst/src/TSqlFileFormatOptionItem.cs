/*
 * Represents one option item in a T-SQL file-format clause as a node with three children: a name,
 * an equals operator and a value expression. Nodes are made by constructors that check for null
 * members, by the serializer, which reads the children back without checks, or by a Builder whose
 * BuildImpl either copies an origin node or calls TSqlEmit. GetSlot, Replace and the serializer
 * all handle the children in the same order: Name, Equals, Value. The nested NodeFactory supplies
 * error nodes and builders.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast {
  public class TSqlFileFormatOptionItem : TSqlCompound {
    public readonly   SqlName Name;
    public readonly   SqlOperator Equals;
    public readonly   SqlExpr Value;    public const string NodeName = "FileFormatOptionItem";
    
    /// <summary>
    /// Validation runs inside the chained call, so a null member throws before any field is set.
    /// The ternary always passes name through, because MemberValidation either returns true or
    /// throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
internal TSqlFileFormatOptionItem(SqlName name, SqlOperator equals, SqlExpr value) :
            this(MemberValidation(name, equals, value) ? name : null, equals, value, 0) { }
    
    /// <summary>
    /// Checks the members in slot order and reports only the first null one. For example, with a
    /// name present and equals null, it throws with parameter name "Equals" and never looks at
    /// value.
    /// </summary>
    [ExcludeFromCodeCoverage]
private static bool MemberValidation(SqlName name, SqlOperator equals, SqlExpr value) {
      string missingMember = name == null ? "Name" : equals == null ? "Equals" : value == null ? "Value" : null;
      if(missingMember != null)
        throw new System.ArgumentNullException(missingMember, "TSqlFileFormatOptionItem must not contain null members.");
      return true;
    }
    
    /// <summary>
    /// The unused int parameter only tells this overload apart from the validating one. It assigns
    /// the members with no null checks, and Serializer.CreateObject rebuilds nodes through it.
    /// </summary>
    [ExcludeFromCodeCoverage]
protected TSqlFileFormatOptionItem(SqlName name, SqlOperator equals, SqlExpr value, int __filler) : base(0) {
      Name = name;
      Equals = equals;
      Value = value;
    }    
    
    /// <summary>
    /// Does the same validation as the first constructor but keeps the source location, passing
    /// false to the base to mark the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
internal TSqlFileFormatOptionItem (SqlName name, SqlOperator equals, SqlExpr value, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(name, equals, value) ? name : null, equals, value) { }

    [ExcludeFromCodeCoverage]
protected TSqlFileFormatOptionItem (ref LocationInfo locationInfo, SqlName name, SqlOperator equals, SqlExpr value) : base(ref locationInfo, false) {
      Name = name;
      Equals = equals;
      Value = value;
    }

    /// <summary>
    /// Leaves all three members null, so code reading Name, Equals or Value on error nodes must
    /// expect null.
    /// </summary>
    [ExcludeFromCodeCoverage]
protected TSqlFileFormatOptionItem (ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    
    [ExcludeFromCodeCoverage]
protected internal TSqlFileFormatOptionItem (Sequence<PlainAtom> text) : base(text) { }
    
    /// <summary>
    /// Passes true to the base, so the node is an error node with no members.
    /// NodeFactory.CreateErrorNode(ref LocationInfo) uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
protected internal TSqlFileFormatOptionItem (ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
protected TSqlFileFormatOptionItem (PlainAtom node) : base(node) { }
    
    [ExcludeFromCodeCoverage]
protected override int AstType {
      get { return TSqlConstants.FileFormatOptionItem; }
    }

    /// <summary>
    /// Index 0 is Name, 1 is Equals and 2 is Value. This order must match SlotCount, WriteChildren
    /// and Replace; any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
protected override int GetSlot (int index, ref Slot slot) {
      switch(index) {
      case 0: return slot.Fill(Name);
      case 1: return slot.Fill(Equals);
      case 2: return slot.Fill(Value);
      default: throw new System.ArgumentException("Index out of bounds");
      }
    }
    
    [ExcludeFromCodeCoverage]
protected override int SlotCount {
      get { return 3; }
    }

    /// <summary>
    /// Set on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key, which pairs serialized data with this node type.
    /// </summary>
    private const long uniqueKey = 639276723842131085L;
    
    [ExcludeFromCodeCoverage]
public static Factory<TSqlFileFormatOptionItem, TSqlFileFormatOptionItem.Builder> Factory {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// A null argument keeps the current member, so Copy cannot clear a member. Equals is always
    /// reused as it is. The copy is built through TSqlEmit and recorded with TrackCopy using the
    /// given token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
public TSqlFileFormatOptionItem Copy(SqlName name = null, SqlExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      TSqlFileFormatOptionItem copy = TSqlEmit.Instance.CreateFileFormatOptionItem(
        name ?? Name,
        Equals,
        value ?? Value
      );
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    
    /// <summary>
    /// Applies the context to each child in slot order and builds a new node from the results
    /// through TSqlEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
protected override Compound Replace (ReplacerContext ctx) {
      return TSqlEmit.Instance.CreateFileFormatOptionItem (
        ctx.Apply(Name),
        ctx.Apply(Equals),
        ctx.Apply(Value)
      );
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlFileFormatOptionItem, TSqlFileFormatOptionItem.Builder> {
      [ExcludeFromCodeCoverage]
protected override TSqlFileFormatOptionItem CreateErrorNode(ref LocationInfo location) {
        return new TSqlFileFormatOptionItem(ref location);
      }
      
      [ExcludeFromCodeCoverage]
protected override TSqlFileFormatOptionItem CreateErrorNode(Sequence<PlainAtom> text) {
        return new TSqlFileFormatOptionItem(text);
      }
      
      [ExcludeFromCodeCoverage]
public override Builder CreateBuilder(TSqlFileFormatOptionItem node) {
        return new Builder(node);
      }
    }   
    [ExportAttribute(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
internal class Serializer : CompoundSerializer<TSqlFileFormatOptionItem> {
      public override long Key {
        get { return uniqueKey; }
      }

      /// <summary>
      /// The write order here must match the read order in CreateObject.
      /// </summary>
      protected override void WriteChildren (TSqlFileFormatOptionItem node, SerializerContext ctx) {
        ctx.Write(node.Name);
        ctx.Write(node.Equals);
        ctx.Write(node.Value);
      }

      /// <summary>
      /// Each read is cast to the type expected at that position, so data in a different order
      /// fails the cast.
      /// </summary>
      protected override TSqlFileFormatOptionItem CreateObject (SerializerContext ctx) {
        SqlName name = (SqlName) ctx.Read();
        SqlOperator equals = (SqlOperator) ctx.Read();
        SqlExpr value = (SqlExpr) ctx.Read();
        return new TSqlFileFormatOptionItem(name, equals, value, 0);
      }
    }
    
    /// <summary>
    /// Builder.Build relies on this class's BuildImpl; Equals is not a member here, so callers can
    /// set only Name and Value.
    /// </summary>
    [ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<TSqlFileFormatOptionItem> {
      private BaseBuilder.Member<SqlName> name;
      private BaseBuilder.Member<SqlExpr> value;      
      
      [ExcludeFromCodeCoverage]
public Builder (TSqlFileFormatOptionItem origin = null) : base(origin) {
        if(origin != null) {
          name.Value = origin.Name;
          value.Value = origin.Value;
        }
      }
      
      [ExcludeFromCodeCoverage]
public override int TypeId { get { return TSqlConstants.FileFormatOptionItem; } }

      [ExcludeFromCodeCoverage]
public SqlName Name {
        get { return name.Value; }
        // Rejects null with ArgumentNullException, so a value once set can only be replaced, not
        // cleared.
        set {
          name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this);
        }
      }

      [ExcludeFromCodeCoverage]
public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref name);
      }

      [ExcludeFromCodeCoverage]
public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
        name.SetBuilder(builder, this);
      }      

      /// <summary>
      /// The proxy reaches the name member through a static ref accessor, so edits go to this
      /// builder's field.
      /// </summary>
      [ExcludeFromCodeCoverage]
public MemberProxy<SqlName> GetNameSlot() {
        return CreateMemberProxy(this, accessor: static builder => ref builder.name);
      }

      [ExcludeFromCodeCoverage]
public SqlExpr Value {
        get { return value.Value; }
        set {
          this.value.SetValue(value ?? throw new System.ArgumentNullException("value", "Value value can't be null."), this);
        }
      }

      [ExcludeFromCodeCoverage]
public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref value);
      }

      [ExcludeFromCodeCoverage]
public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
        value.SetBuilder(builder, this);
      }      

      [ExcludeFromCodeCoverage]
public MemberProxy<SqlExpr> GetValueSlot() {
        return CreateMemberProxy(this, accessor: static builder => ref builder.value);
      }
      /// <summary>
      /// With an origin, passes the builder's values to Origin.Copy, where a null value falls back
      /// to the origin's member. Comments are passed only when building a new node.
      /// </summary>
      [ExcludeFromCodeCoverage]
protected override TSqlFileFormatOptionItem BuildImpl() {
        if (Origin != null) {
           return Origin.Copy(
            name.GetValue(),
            value.GetValue(),
            CopyTrackerToken
          );
        }
        // An ArgumentNullException from TSqlEmit for an unset member is turned into the exception
        // from GetMissingMemberException.
        try {
        return TSqlEmit.Instance.FileFormatOptionItem(name.GetValue(), value.GetValue()
            , Comments
        );
        } catch (System.ArgumentNullException ex) {
          throw GetMissingMemberException(ex);        
        }
 
      }
    }
  }
}
