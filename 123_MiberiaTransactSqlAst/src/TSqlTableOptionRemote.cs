/*
 * Represents one parsed table option as an immutable syntax node made of a keyword, an equals
 * operator and a value that is one of two node kinds. The public path runs through
 * MemberValidation, which throws before any field is set if a member is null; the filler-argument
 * constructor skips that check and is the one the deserializer calls. GetSlot and SlotCount expose
 * the three children in a fixed order, and the serializer follows the same order. Copy, Replace
 * and the nested Builder all produce new nodes through TSqlEmit and never change this one.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast;

using System;
using System.ComponentModel.Composition; // from System.ComponentModel.Composition.dll
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using TextWriter=System.IO.TextWriter;
using Char=System.Char;

/// <summary>
/// A TableOptionRemote.
/// </summary>
public class TSqlTableOptionRemote : TSqlTableOption {
  public readonly TSqlKeyword Remote_Data_Archive;
  public readonly SqlOperator Equals;
  public readonly Choice<TSqlOnTableStretchOptions, TSqlOffMigrationState> Value;
  public const string NodeName = "TableOptionRemote";
  
  /// <summary>
  /// MemberValidation runs inside the chained-constructor argument, so the null check happens
  /// before the base constructor runs. It either throws or returns true, which means the
  /// conditional always passes remote_Data_Archive through.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TSqlTableOptionRemote(TSqlKeyword remote_Data_Archive, SqlOperator equals, Choice<TSqlOnTableStretchOptions, TSqlOffMigrationState> value) : this(
      MemberValidation(remote_Data_Archive, equals, value)
      ? remote_Data_Archive
      : null
      , equals, value, 0)
    {}
    
  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(TSqlKeyword remote_Data_Archive, SqlOperator equals, Choice<TSqlOnTableStretchOptions, TSqlOffMigrationState> value) {
    // Checks the members in declaration order and reports only the first null one. For the Choice,
    // the check looks at its wrapped Value rather than at the Choice itself.
    var nullParameter = 
      remote_Data_Archive is null? nameof(Remote_Data_Archive):
      equals is null? nameof(Equals):
      value.Value is null ? nameof(Value):
       null;
    if(nullParameter!=null) {
        throw new ArgumentNullException(nullParameter, $"{nameof(TSqlTableOptionRemote)} must not contain null members.");
    }
    return true;
  }  
    
  /// <summary>
  /// The unused int parameter only separates this overload from the validating one. It stores the
  /// members as given, with no null check.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected TSqlTableOptionRemote(TSqlKeyword remote_Data_Archive, SqlOperator equals, Choice<TSqlOnTableStretchOptions, TSqlOffMigrationState> value, int __filler) : base(0) {
    Remote_Data_Archive = remote_Data_Archive;
    Equals = equals;
    Value = value;
  }    
  /// <summary>
  /// Validates like the other internal constructor, then records the source location through the
  /// base constructor with the error flag set to false.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TSqlTableOptionRemote(TSqlKeyword remote_Data_Archive, SqlOperator equals, Choice<TSqlOnTableStretchOptions, TSqlOffMigrationState> value, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(remote_Data_Archive, equals, value) ? remote_Data_Archive : null, equals, value) { }
  [ExcludeFromCodeCoverage]
  protected TSqlTableOptionRemote(ref LocationInfo locationInfo, TSqlKeyword remote_Data_Archive, SqlOperator equals, Choice<TSqlOnTableStretchOptions, TSqlOffMigrationState> value)
    : base(ref locationInfo, false) {
    this.Remote_Data_Archive = remote_Data_Archive;
    this.Equals = equals;
    this.Value = value;
    
  }
  /// <summary>
  /// These constructors build nodes with no children. The bool sets the error flag, the text and
  /// PlainAtom forms pass raw content to the base, and the single-location form always marks the
  /// node as an error.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected TSqlTableOptionRemote(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
  
  [ExcludeFromCodeCoverage]
  protected internal TSqlTableOptionRemote(Sequence<PlainAtom> text) : base(text) { }
  
  [ExcludeFromCodeCoverage]
  protected internal TSqlTableOptionRemote(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
  [ExcludeFromCodeCoverage]
  protected TSqlTableOptionRemote(PlainAtom node) : base(node) { }

  [ExcludeFromCodeCoverage]
  protected override int AstType => TSqlConstants.TableOptionRemote;

  /// <summary>
  /// Child slots are numbered 0 to 2 in declaration order and must agree with SlotCount. The Choice
  /// fills its own slot because it may hold either of two node types, and any other index throws.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot) {
    switch(index) {
      case 0: return slot.Fill(this.Remote_Data_Archive);
      case 1: return slot.Fill(this.Equals);
      case 2: return Value.Fill(ref slot);
      default: throw new ArgumentException("Index out of bounds");
    }
  }
  
  [ExcludeFromCodeCoverage]
  protected override int SlotCount => 3;


  #region Factory

  /// <summary>
  /// Created on the first access to Factory and cached after that.
  /// </summary>
  private static NodeFactory factory;
 
  /// <summary>
  /// Provides a Factory for creating and building <see cref="TSqlTableOptionRemote"/> nodes.
  /// </summary>
  /// <AstNodeClass Source="SqlRepository/TSql/TableOptions.grm" Production="TableOptionRemote : Remote_Data_Archive '=' TableOptionRemoteBody" />
  [ExcludeFromCodeCoverage]
  public static Factory<TSqlTableOptionRemote, TSqlTableOptionRemote.Builder> Factory => factory ?? (factory = new NodeFactory());

  /// <summary>
  /// Provides a non static factory object that will be used by the nodes from this grammar.
  /// </summary>
  [ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<TSqlTableOptionRemote, TSqlTableOptionRemote.Builder> {
    protected override TSqlTableOptionRemote CreateErrorNode(ref LocationInfo location) {
      return new TSqlTableOptionRemote(ref location);
    }
    protected override TSqlTableOptionRemote CreateErrorNode(Sequence<PlainAtom> text) {
      return new TSqlTableOptionRemote(text);
    }
    public override TSqlTableOptionRemote.Builder CreateBuilder(TSqlTableOptionRemote node) {
      return new TSqlTableOptionRemote.Builder(node);
    }
  } 

  #endregion

  #region Copy

  /// <summary>
  /// Creates a copy from <see cref="this"/>, taking any argument to override
  ///  its corresponding property as a replacement.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TSqlTableOptionRemote Copy(Choice<TSqlOnTableStretchOptions, TSqlOffMigrationState> value = default,  ICopyTrackerTokenSource trackerTokenSource = null) {
    // Keyword and operator always come from this node. A Choice whose Kind is 0, such as the
    // default argument, keeps the current Value, so Copy() with no arguments rebuilds the same
    // content; any other Kind replaces the value.
    TSqlTableOptionRemote result = TSqlEmit.Instance.CreateTableOptionRemote(this.Remote_Data_Archive, this.Equals, value.Kind == 0 ? this.Value : value);
    TrackCopy(result, trackerTokenSource);
    return result;
  }
  
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx) {
    // Each child passes through the replacer context, and a new node is emitted from the results.
    return TSqlEmit.Instance.CreateTableOptionRemote(
      ctx.Apply<TSqlKeyword>(Remote_Data_Archive),
      ctx.Apply<SqlOperator>(Equals),
      ctx.Apply<TSqlOnTableStretchOptions, TSqlOffMigrationState>(Value)
    );
  }
  #endregion
  
  #region Serialization  
  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<TSqlTableOptionRemote> {
    public override long Key => uniqueKey;
    /// <summary>
    /// Writes the children in slot order. CreateObject reads them back in that same order, so the
    /// two methods must change together.
    /// </summary>
    protected override void WriteChildren(TSqlTableOptionRemote node, SerializerContext ctx) {        
      ctx.Write(node.Remote_Data_Archive);
      ctx.Write(node.Equals);
      node.Value.Serialize(ctx);
    }
    protected override TSqlTableOptionRemote CreateObject(SerializerContext ctx) {
      return new TSqlTableOptionRemote((TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), Choice<TSqlOnTableStretchOptions, TSqlOffMigrationState>.Read(ctx), 0);
    }
  }
  
  /// <summary>
  /// Returned as this serializer's Key.
  /// </summary>
  private const long uniqueKey = 639276723842227334;
  #endregion
  
  /// <summary>
  /// Provides a builder class in order to simplify the building process
  /// of immutable nodes of the type <see cref="TSqlTableOptionRemote"/>.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<TSqlTableOptionRemote> {
    /// <summary>
    /// Starting from an existing node preloads its Value, so BuildImpl can copy the origin with
    /// only the changed member.
    /// </summary>
    public Builder(TSqlTableOptionRemote origin = null)
      : base(origin) {
      if (origin is object) {
        this.value = origin.Value;
      }
    }
    
    public override int TypeId => TSqlConstants.TableOptionRemote;
    
    /// <summary>
    /// Created on first use from the current value and cached until Value is set again.
    /// </summary>
    public ChoiceBuilder<TSqlOnTableStretchOptions, TSqlOffMigrationState> ValueBuilder => valueBuilder ?? (valueBuilder = CreateChoiceBuilder(value));

    Choice<TSqlOnTableStretchOptions, TSqlOffMigrationState> value;

    ChoiceBuilder<TSqlOnTableStretchOptions, TSqlOffMigrationState> valueBuilder;

    public Choice<TSqlOnTableStretchOptions, TSqlOffMigrationState> Value {
      get => value;
      set {
        // Null is rejected only when there is no origin to copy from. Clearing valueBuilder
        // afterwards stops a stale builder from overriding the newly set value at build time.
        if (Origin is null && value.Value is null) {
          throw new ArgumentNullException(nameof(value), $"{nameof(Value)} value can't be null.");
        }
        this.value = value;
        SetModified();
        this.valueBuilder = null;
      }
    }
    
    protected override TSqlTableOptionRemote BuildImpl() {
      // If a value builder exists, its result is stored into value before use. With an origin the
      // node is copied; otherwise a new one is emitted, and an ArgumentNullException for a missing
      // member is converted by GetMissingMemberException.
      if(Origin is object) return Origin.Copy(valueBuilder is null ? value : value = valueBuilder.Build(), CopyTrackerToken);
      try {
        return TSqlEmit.Instance.TableOptionRemote(
          valueBuilder is null ? value : value = valueBuilder.Build(),
          Comments
        );                
      } catch(ArgumentNullException ex) {
        throw GetMissingMemberException(ex);
      }
    }
  }
}
