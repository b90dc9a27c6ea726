/*
 * Represents a system-versioning table option as an immutable syntax node: a keyword, an equals
 * operator, an on/off keyword and an optional body. MemberValidation null-checks only the first
 * three; the body is an Option and may be absent. GetSlot exposes the four children in the same
 * order the serializer writes and reads them. Copy takes the on/off setting as an enum and
 * re-emits the keyword through SqlEmit. The nested Builder keeps that enum plus a Member slot for
 * the body, and from them builds either a copy of its origin or a new node through TSqlEmit.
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
/// A TableOptionSystemVersioning.
/// </summary>
public class TSqlTableOptionSystemVersioning : TSqlTableOption {
  public readonly TSqlKeyword System_Versioning;
  public readonly SqlOperator Equal;
  public readonly SqlOnOffKeyword OnOff;
  public readonly Option<TSqlSystemVersioningBody> Body;
  public const string NodeName = "TableOptionSystemVersioning";
  
  /// <summary>
  /// The validation call sits in the chained-constructor argument, so the check happens before the
  /// base constructor runs. It throws or returns true, so system_Versioning always passes through.
  /// Body is deliberately left unchecked because it is optional.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TSqlTableOptionSystemVersioning(TSqlKeyword system_Versioning, SqlOperator equal, SqlOnOffKeyword onOff, Option<TSqlSystemVersioningBody> body) : this(
      MemberValidation(system_Versioning, equal, onOff)
      ? system_Versioning
      : null
      , equal, onOff, body, 0)
    {}
    
  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(TSqlKeyword system_Versioning, SqlOperator equal, SqlOnOffKeyword onOff) {
    // Reports only the first null member, checked in the order keyword, operator, on/off keyword.
    var nullParameter = 
      system_Versioning is null? nameof(System_Versioning):
      equal is null? nameof(Equal):
      onOff is null? nameof(OnOff):
       null;
    if(nullParameter!=null) {
        throw new ArgumentNullException(nullParameter, $"{nameof(TSqlTableOptionSystemVersioning)} must not contain null members.");
    }
    return true;
  }  
    
  [ExcludeFromCodeCoverage]
  protected TSqlTableOptionSystemVersioning(TSqlKeyword system_Versioning, SqlOperator equal, SqlOnOffKeyword onOff, Option<TSqlSystemVersioningBody> body, int __filler) : base(0) {
    System_Versioning = system_Versioning;
    Equal = equal;
    OnOff = onOff;
    Body = body;
  }    
  /// <summary>
  /// Applies the same validation as the other internal constructor, then stores the members and the
  /// source location with the error flag set to false.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TSqlTableOptionSystemVersioning(TSqlKeyword system_Versioning, SqlOperator equal, SqlOnOffKeyword onOff, Option<TSqlSystemVersioningBody> body, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(system_Versioning, equal, onOff) ? system_Versioning : null, equal, onOff, body) { }
  [ExcludeFromCodeCoverage]
  protected TSqlTableOptionSystemVersioning(ref LocationInfo locationInfo, TSqlKeyword system_Versioning, SqlOperator equal, SqlOnOffKeyword onOff, Option<TSqlSystemVersioningBody> body)
    : base(ref locationInfo, false) {
    this.System_Versioning = system_Versioning;
    this.Equal = equal;
    this.OnOff = onOff;
    this.Body = body;
    
  }
  /// <summary>
  /// These are childless constructors: one takes an explicit error flag, one raw text, one a
  /// location that always marks an error, and one a PlainAtom. NodeFactory uses the location and
  /// text forms to create error nodes.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected TSqlTableOptionSystemVersioning(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
  
  [ExcludeFromCodeCoverage]
  protected internal TSqlTableOptionSystemVersioning(Sequence<PlainAtom> text) : base(text) { }
  
  [ExcludeFromCodeCoverage]
  protected internal TSqlTableOptionSystemVersioning(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
  [ExcludeFromCodeCoverage]
  protected TSqlTableOptionSystemVersioning(PlainAtom node) : base(node) { }

  [ExcludeFromCodeCoverage]
  protected override int AstType => TSqlConstants.TableOptionSystemVersioning;

  /// <summary>
  /// Slots 0 to 3 follow declaration order and match a SlotCount of 4. The optional Body fills its
  /// own slot, and any other index throws.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot) {
    switch(index) {
      case 0: return slot.Fill(this.System_Versioning);
      case 1: return slot.Fill(this.Equal);
      case 2: return slot.Fill(this.OnOff);
      case 3: return Body.Fill(ref slot);
      default: throw new ArgumentException("Index out of bounds");
    }
  }
  
  [ExcludeFromCodeCoverage]
  protected override int SlotCount => 4;


  #region Factory

  /// <summary>
  /// Created on the first access to Factory and then reused.
  /// </summary>
  private static NodeFactory factory;
 
  /// <summary>
  /// Provides a Factory for creating and building <see cref="TSqlTableOptionSystemVersioning"/> nodes.
  /// </summary>
  /// <AstNodeClass Source="SqlRepository/TSql/TableOptions.grm" Production="TableOptionSystemVersioning : SYSTEM_VERSIONING '=' OnOff SystemVersioningOptions?" />
  [ExcludeFromCodeCoverage]
  public static Factory<TSqlTableOptionSystemVersioning, TSqlTableOptionSystemVersioning.Builder> Factory => factory ?? (factory = new NodeFactory());

  /// <summary>
  /// Provides a non static factory object that will be used by the nodes from this grammar.
  /// </summary>
  [ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<TSqlTableOptionSystemVersioning, TSqlTableOptionSystemVersioning.Builder> {
    protected override TSqlTableOptionSystemVersioning CreateErrorNode(ref LocationInfo location) {
      return new TSqlTableOptionSystemVersioning(ref location);
    }
    protected override TSqlTableOptionSystemVersioning CreateErrorNode(Sequence<PlainAtom> text) {
      return new TSqlTableOptionSystemVersioning(text);
    }
    public override TSqlTableOptionSystemVersioning.Builder CreateBuilder(TSqlTableOptionSystemVersioning node) {
      return new TSqlTableOptionSystemVersioning.Builder(node);
    }
  } 

  #endregion

  #region Copy

  /// <summary>
  /// Creates a copy from <see cref="this"/>, taking any argument to override
  ///  its corresponding property as a replacement.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TSqlTableOptionSystemVersioning Copy(OnOffKeyword? onOff = default(OnOffKeyword?), Option<TSqlSystemVersioningBody>? body = default(Option<TSqlSystemVersioningBody>?),  ICopyTrackerTokenSource trackerTokenSource = null) {
    // A null argument keeps the existing member. For example, Copy(OnOffKeyword value) emits a
    // fresh on/off keyword of that kind and keeps Body, while any non-null body argument replaces
    // Body with exactly that Option. Keyword and operator always come from this node.
    TSqlTableOptionSystemVersioning result = TSqlEmit.Instance.CreateTableOptionSystemVersioning(this.System_Versioning, this.Equal, onOff == null ? this.OnOff : SqlEmit.Instance.OnOffKeyword((OnOffKeyword) onOff), body == null ? this.Body : body.Value);
    TrackCopy(result, trackerTokenSource);
    return result;
  }
  
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx) {
    // Every child, including the optional body, goes through the replacer context before a new
    // node is emitted.
    return TSqlEmit.Instance.CreateTableOptionSystemVersioning(
      ctx.Apply<TSqlKeyword>(System_Versioning),
      ctx.Apply<SqlOperator>(Equal),
      ctx.Apply<SqlOnOffKeyword>(OnOff),
      ctx.Apply<TSqlSystemVersioningBody>(Body)
    );
  }
  #endregion
  
  #region Serialization  
  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<TSqlTableOptionSystemVersioning> {
    public override long Key => uniqueKey;
    /// <summary>
    /// The order here must match CreateObject, which reads the keyword, operator and on/off keyword
    /// and then the body Option.
    /// </summary>
    protected override void WriteChildren(TSqlTableOptionSystemVersioning node, SerializerContext ctx) {        
      ctx.Write(node.System_Versioning);
      ctx.Write(node.Equal);
      ctx.Write(node.OnOff);
      node.Body.Serialize(ctx);
    }
    protected override TSqlTableOptionSystemVersioning CreateObject(SerializerContext ctx) {
      return new TSqlTableOptionSystemVersioning((TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlOnOffKeyword)ctx.Read(), Option<TSqlSystemVersioningBody>.Read(ctx), 0);
    }
  }
  
  /// <summary>
  /// Returned as this serializer's Key.
  /// </summary>
  private const long uniqueKey = 639276723842228629;
  #endregion
  
  /// <summary>
  /// Provides a builder class in order to simplify the building process
  /// of immutable nodes of the type <see cref="TSqlTableOptionSystemVersioning"/>.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<TSqlTableOptionSystemVersioning> {
    public Builder(TSqlTableOptionSystemVersioning origin = null)
      : base(origin) {
      // The on/off keyword is reduced to its enum kind. The body member is filled only when the
      // origin has a body; otherwise it stays empty.
      if (origin is object) {
        this.onOff = (OnOffKeyword)origin.OnOff.Kind;
        if(origin.Body.HasValue) this.body.Value = origin.Body.Value;
      }
    }
    
    public override int TypeId => TSqlConstants.TableOptionSystemVersioning;

    /// <summary>
    /// Without an origin, this stays at the enum's default value unless OnOff is set.
    /// </summary>
    private OnOffKeyword onOff;

    public OnOffKeyword OnOff {
      get => onOff;
      set {
        this.onOff = value;
        SetModified();
      }
    }

    /// <summary>
    /// Holds either a body value or a builder for it. BuildImpl prefers the attached builder's
    /// result over the stored value.
    /// </summary>
    private Member<TSqlSystemVersioningBody> body;

    public TSqlSystemVersioningBody Body {
      get => body.Value;
      set => body.SetValue(value, this);
    }
    
    #region Fields exposure
    /// <summary>
    /// Gets a body builder of the requested type from the given factory by passing the body member
    /// to GetBuilder by reference. The parameterless overload below uses the body node's own
    /// Factory.
    /// </summary>
    public TBuilder GetBodyBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:TSqlSystemVersioningBody where TBuilder:BaseBuilder, IAstBuilder<TNode> {
      return GetBuilder(factory, ref body);
    }
    public TSqlSystemVersioningBody.Builder GetBodyBuilder() {
      return GetBodyBuilder(TSqlSystemVersioningBody.Factory);
    }
    /// <summary>
    /// Attaches a builder to the body member instead of a finished value, so the body is produced
    /// when this builder builds.
    /// </summary>
    public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:TSqlSystemVersioningBody {
       body.SetBuilder(builder, this);
    }
    /// <summary>
    /// The proxy reaches the body field by reference, so edits made through it act on this
    /// builder's own member.
    /// </summary>
    public MemberProxy<TSqlSystemVersioningBody> GetBodySlot() {
      return CreateMemberProxy(this, b => ref b.body);
    }
    #endregion
    
    protected override TSqlTableOptionSystemVersioning BuildImpl() {
      // With an origin, the current onOff is always passed, so Copy re-emits the on/off keyword
      // even when it has not changed. The body is wrapped with Option.New from the attached
      // builder's result, or from the stored value when no builder is attached.
      if(Origin is object) return Origin.Copy(onOff, Option.New(body.Builder?.Build() ?? body.Value), CopyTrackerToken);
      try {
        // Without an origin, a new node is emitted from the builder's state and comments. An
        // ArgumentNullException for a missing member is converted by GetMissingMemberException.
        return TSqlEmit.Instance.TableOptionSystemVersioning(
          onOff, 
          body.Builder?.Build() ?? body.Value, 
          Comments
        );                
      } catch(ArgumentNullException ex) {
        throw GetMissingMemberException(ex);
      }
    }
  }
}
