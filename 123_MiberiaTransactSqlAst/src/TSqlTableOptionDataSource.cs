/*
 * Represents a T-SQL table option made of a keyword, an equals operator and a name value, as a
 * node with three children. Constructors check for null members, the serializer rebuilds nodes
 * without checks, and a Builder either copies an origin node or calls TSqlEmit. GetSlot, Replace
 * and the serializer all handle the children in the same order: Data_Source, Equals, Value. Only
 * Value can be changed through Copy or the Builder.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast {
  public class TSqlTableOptionDataSource : TSqlTableOption {
    public readonly   TSqlKeyword Data_Source;
    public readonly   SqlOperator Equals;
    public readonly   SqlName Value;    public const string NodeName = "TableOptionDataSource";
    
    /// <summary>
    /// Validation runs inside the chained call, so a null member throws before any field is set.
    /// The ternary always yields data_Source, because MemberValidation returns true or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
internal TSqlTableOptionDataSource(TSqlKeyword data_Source, SqlOperator equals, SqlName value) :
            this(MemberValidation(data_Source, equals, value) ? data_Source : null, equals, value, 0) { }
    
    /// <summary>
    /// Reports the first null member in slot order. For example, if data_Source and value are both
    /// null, the exception names "Data_Source" only.
    /// </summary>
    [ExcludeFromCodeCoverage]
private static bool MemberValidation(TSqlKeyword data_Source, SqlOperator equals, SqlName value) {
      string missingMember = data_Source == null ? "Data_Source" : equals == null ? "Equals" : value == null ? "Value" : null;
      if(missingMember != null)
        throw new System.ArgumentNullException(missingMember, "TSqlTableOptionDataSource must not contain null members.");
      return true;
    }
    
    /// <summary>
    /// The unused int only tells this overload apart from the validating one. It assigns the
    /// members without null checks and is used by Serializer.CreateObject.
    /// </summary>
    [ExcludeFromCodeCoverage]
protected TSqlTableOptionDataSource(TSqlKeyword data_Source, SqlOperator equals, SqlName value, int __filler) : base(0) {
      Data_Source = data_Source;
      Equals = equals;
      Value = value;
    }    
    
    /// <summary>
    /// Does the same validation as the first constructor but keeps the location, passing false to
    /// the base for a node that is not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
internal TSqlTableOptionDataSource (TSqlKeyword data_Source, SqlOperator equals, SqlName value, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(data_Source, equals, value) ? data_Source : null, equals, value) { }

    [ExcludeFromCodeCoverage]
protected TSqlTableOptionDataSource (ref LocationInfo locationInfo, TSqlKeyword data_Source, SqlOperator equals, SqlName value) : base(ref locationInfo, false) {
      Data_Source = data_Source;
      Equals = equals;
      Value = value;
    }

    /// <summary>
    /// Members stay null here, so code reading Data_Source, Equals or Value on error nodes must
    /// expect null.
    /// </summary>
    [ExcludeFromCodeCoverage]
protected TSqlTableOptionDataSource (ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    
    [ExcludeFromCodeCoverage]
protected internal TSqlTableOptionDataSource (Sequence<PlainAtom> text) : base(text) { }
    
    /// <summary>
    /// Passes true to the base to build a location-only error node with no members, as
    /// NodeFactory.CreateErrorNode does.
    /// </summary>
    [ExcludeFromCodeCoverage]
protected internal TSqlTableOptionDataSource (ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
protected TSqlTableOptionDataSource (PlainAtom node) : base(node) { }
    
    [ExcludeFromCodeCoverage]
protected override int AstType {
      get { return TSqlConstants.TableOptionDataSource; }
    }

    /// <summary>
    /// Index 0 is Data_Source, 1 is Equals and 2 is Value, which matches SlotCount, WriteChildren
    /// and Replace. Any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
protected override int GetSlot (int index, ref Slot slot) {
      switch(index) {
      case 0: return slot.Fill(Data_Source);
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
    /// Created on the first read of Factory and cached after that.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key to pair serialized data with this node type.
    /// </summary>
    private const long uniqueKey = 639276723842132539L;
    
    [ExcludeFromCodeCoverage]
public static Factory<TSqlTableOptionDataSource, TSqlTableOptionDataSource.Builder> Factory {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Data_Source and Equals are always reused from this node. A null value keeps the current
    /// Value, so a copy always has one.
    /// </summary>
    [ExcludeFromCodeCoverage]
public TSqlTableOptionDataSource Copy(SqlName value = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      TSqlTableOptionDataSource copy = TSqlEmit.Instance.CreateTableOptionDataSource(
        Data_Source,
        Equals,
        value ?? Value
      );
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    
    /// <summary>
    /// Applies the context to each of the three children in slot order and rebuilds the node
    /// through TSqlEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
protected override Compound Replace (ReplacerContext ctx) {
      return TSqlEmit.Instance.CreateTableOptionDataSource (
        ctx.Apply(Data_Source),
        ctx.Apply(Equals),
        ctx.Apply(Value)
      );
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlTableOptionDataSource, TSqlTableOptionDataSource.Builder> {
      [ExcludeFromCodeCoverage]
protected override TSqlTableOptionDataSource CreateErrorNode(ref LocationInfo location) {
        return new TSqlTableOptionDataSource(ref location);
      }
      
      [ExcludeFromCodeCoverage]
protected override TSqlTableOptionDataSource CreateErrorNode(Sequence<PlainAtom> text) {
        return new TSqlTableOptionDataSource(text);
      }
      
      [ExcludeFromCodeCoverage]
public override Builder CreateBuilder(TSqlTableOptionDataSource node) {
        return new Builder(node);
      }
    }   
    [ExportAttribute(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
internal class Serializer : CompoundSerializer<TSqlTableOptionDataSource> {
      public override long Key {
        get { return uniqueKey; }
      }

      /// <summary>
      /// The write order must match the casts in CreateObject.
      /// </summary>
      protected override void WriteChildren (TSqlTableOptionDataSource node, SerializerContext ctx) {
        ctx.Write(node.Data_Source);
        ctx.Write(node.Equals);
        ctx.Write(node.Value);
      }

      /// <summary>
      /// Each read is cast to its expected type, so data in a different order fails the cast.
      /// </summary>
      protected override TSqlTableOptionDataSource CreateObject (SerializerContext ctx) {
        TSqlKeyword data_Source = (TSqlKeyword) ctx.Read();
        SqlOperator equals = (SqlOperator) ctx.Read();
        SqlName value = (SqlName) ctx.Read();
        return new TSqlTableOptionDataSource(data_Source, equals, value, 0);
      }
    }
    
    /// <summary>
    /// Holds only the Value member; the keyword and the operator are not set through the builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<TSqlTableOptionDataSource> {
      private BaseBuilder.Member<SqlName> value;      
      
      [ExcludeFromCodeCoverage]
public Builder (TSqlTableOptionDataSource origin = null) : base(origin) {
        if(origin != null) {
          value.Value = origin.Value;
        }
      }
      
      [ExcludeFromCodeCoverage]
public override int TypeId { get { return TSqlConstants.TableOptionDataSource; } }

      [ExcludeFromCodeCoverage]
public SqlName Value {
        get { return value.Value; }
        // Null is rejected with ArgumentNullException, so Value can be replaced but not cleared.
        set {
          this.value.SetValue(value ?? throw new System.ArgumentNullException("value", "Value value can't be null."), this);
        }
      }

      [ExcludeFromCodeCoverage]
public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref value);
      }

      [ExcludeFromCodeCoverage]
public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
        value.SetBuilder(builder, this);
      }      

      /// <summary>
      /// The static ref accessor binds the proxy to this builder's value field.
      /// </summary>
      [ExcludeFromCodeCoverage]
public MemberProxy<SqlName> GetValueSlot() {
        return CreateMemberProxy(this, accessor: static builder => ref builder.value);
      }
      /// <summary>
      /// With an origin, the builder's value goes to Origin.Copy, where null keeps the origin's
      /// Value. Comments reach only newly built nodes.
      /// </summary>
      [ExcludeFromCodeCoverage]
protected override TSqlTableOptionDataSource BuildImpl() {
        if (Origin != null) {
           return Origin.Copy(
            value.GetValue(),
            CopyTrackerToken
          );
        }
        // An ArgumentNullException from TSqlEmit for an unset Value becomes the exception from
        // GetMissingMemberException.
        try {
        return TSqlEmit.Instance.TableOptionDataSource(value.GetValue()
            , Comments
        );
        } catch (System.ArgumentNullException ex) {
          throw GetMissingMemberException(ex);        
        }
 
      }
    }
  }
}
