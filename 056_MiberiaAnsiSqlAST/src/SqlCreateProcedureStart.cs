/*
 * Represents the opening of a CREATE PROCEDURE statement as an immutable syntax-tree node with
 * three children: a Create keyword, a sequence of start options and a Procedure keyword. The
 * internal constructors validate that no member is null, while the remaining protected
 * constructors build error nodes from a location or raw text. Children are exposed by slot index 0
 * to 2, in the same order the serializer writes and reads them. A nested Builder edits only the
 * start options and produces a new node, either by copying an origin node or through SqlEmit.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST {
public class SqlCreateProcedureStart: SqlProcedureStart {
  public readonly SqlKeyword Create;
  public readonly Sequence<SqlStartOption> StartOptions;
  public readonly SqlKeyword Procedure;
  
  

  
  public const string NodeName = "CreateProcedureStart";

  
  #region Constructors
  /// <summary>
  /// MemberValidation runs inside the argument list, so the null check happens before chaining to
  /// the protected constructor. The ternary always yields create, because validation either throws
  /// or returns true.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlCreateProcedureStart(SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlKeyword procedure):
      this(MemberValidation(create, startOptions, procedure) ? create : null, startOptions, procedure, 0) { }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  static bool MemberValidation(SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlKeyword procedure) {
    // Members are checked in declaration order, so when several are null only the first is named.
    // For example, if both StartOptions and Procedure are null, the exception names StartOptions.
    string missingMember =
      create == null ? "Create" : 
      startOptions == null ? "StartOptions" : 
      procedure == null ? "Procedure" :
      null;
    if (missingMember != null)
      throw new ArgumentNullException(missingMember, "SqlCreateProcedureStart must not contain null members.");
    return true;
  }

  /// <summary>
  /// The unused int parameter only separates this signature from the validating internal
  /// constructor with the same three arguments. The serializer calls this constructor, so
  /// deserialized nodes skip the null check.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected SqlCreateProcedureStart(SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlKeyword procedure, int __filler): base(0) {
    this.Create = create;
    this.StartOptions = startOptions;
    this.Procedure = procedure;
    
    
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlCreateProcedureStart(SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlKeyword procedure, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(create, startOptions, procedure) ? create : null, startOptions, procedure) { }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected SqlCreateProcedureStart(ref LocationInfo locationInfo, SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlKeyword procedure): base(ref locationInfo, false) {
    this.Create = create;
    this.StartOptions = startOptions;
    this.Procedure = procedure;
    
    
  }

  /// <summary>
  /// Passing true to the base marks the node as an error node, and its three members stay null.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected SqlCreateProcedureStart(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) { }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected internal SqlCreateProcedureStart(Sequence<PlainAtom> text): base(text) {  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected internal SqlCreateProcedureStart(ref LocationInfo locationInfo): base(ref locationInfo, true) { }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected SqlCreateProcedureStart(PlainAtom node): base(node) { }
  
  #endregion

  #region AST Contract Implementation

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int AstType  {
    get {
      return SqlConstants.CreateProcedureStart;
    }
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)  {
    switch (index) {
      case 0: return slot.Fill(Create);
      // The sequence fills the slot itself, unlike the two keywords. Slot order 0 to 2 matches the
      // order used by WriteChildren and CreateObject.
      case 1: return StartOptions.Fill(ref slot);
      case 2: return slot.Fill(Procedure);
      default:
        throw new ArgumentException("Index out of bounds");
    }
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int SlotCount  {
    get {
      return 3;
    }
  }
  
  
  /// <summary>
  /// Created lazily on first access to Factory and reused afterwards.
  /// </summary>
  static NodeFactory factory;
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public static Factory<SqlCreateProcedureStart, SqlCreateProcedureStart.Builder> Factory {
    get {
      return factory ?? (factory = new NodeFactory());
    }
  }

  /// <summary>
  /// Only the start options can be replaced. A null argument keeps the current sequence, and both
  /// keywords are reused as they are.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlCreateProcedureStart Copy(Sequence<SqlStartOption> startOptions = null, ICopyTrackerTokenSource trackerTokenSource = null) {
    var copy = SqlEmit.Instance.CreateCreateProcedureStart(Create, startOptions ?? StartOptions, Procedure);
    TrackCopy(copy, trackerTokenSource);
    return copy;
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override  Compound Replace(ReplacerContext ctx) {
    // Rebuilds the node with the replacer applied to each child in slot order.
    return SqlEmit.Instance.CreateCreateProcedureStart(ctx.Apply(Create), ctx.Apply(StartOptions), ctx.Apply(Procedure));
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  class NodeFactory: Factory<SqlCreateProcedureStart, SqlCreateProcedureStart.Builder> { 
    protected override SqlCreateProcedureStart CreateErrorNode(ref LocationInfo location) { return new SqlCreateProcedureStart(ref location); }
    protected override SqlCreateProcedureStart CreateErrorNode(Sequence<PlainAtom> text) { return new SqlCreateProcedureStart(text); }

    public override SqlCreateProcedureStart.Builder CreateBuilder(SqlCreateProcedureStart node) {
      return new SqlCreateProcedureStart.Builder(node);
    }
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer: Compound.CompoundSerializer<SqlCreateProcedureStart> {
    public override long Key {
      get { return uniqueKey; }
    }

    protected override void WriteChildren(SqlCreateProcedureStart node, SerializerContext ctx) {
      ctx.Write(node.Create);
      node.StartOptions.Serialize(ctx);
      ctx.Write(node.Procedure);
    }

    protected override SqlCreateProcedureStart CreateObject(SerializerContext ctx) {
      // Reads the children in exactly the order WriteChildren wrote them: keyword, sequence,
      // keyword.
      return new SqlCreateProcedureStart((SqlKeyword)(object)ctx.Read(), Sequence<SqlStartOption>.Read(ctx), (SqlKeyword)(object)ctx.Read(), 0);
    }
  }
  
  const long uniqueKey = 639276723485605982L;

  #endregion
  #region Builder

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public class Builder: CompoundBuilder<SqlCreateProcedureStart> {
  
    /// <summary>
    /// startOptions holds the plain value, and the builder is created from it only when
    /// StartOptionsBuilder is first read.
    /// </summary>
    private Sequence<SqlStartOption> startOptions;
    private SequenceBuilder<SqlStartOption> startOptionsBuilder;
    
    
    public Builder(SqlCreateProcedureStart origin = null): base(origin) {
      
      if (origin != null) {
        startOptions = origin.StartOptions;
      }
    }

    public override int TypeId {
      get {
        return SqlConstants.CreateProcedureStart;
      }
    }
  
    public SequenceBuilder<SqlStartOption> StartOptionsBuilder {
      get {
        return startOptionsBuilder ?? (startOptionsBuilder = CreateSequenceBuilder(startOptions));
      }
    }
  
    public Sequence<SqlStartOption> StartOptions {
      get {
        return startOptions;
      }
      set {
        startOptions = value;
        SetModified();
        // Reset builder so new one will be intialized with new value
        startOptionsBuilder = null;
      } 
    }
    
    
    protected override SqlCreateProcedureStart BuildImpl() {
      if (Origin != null) {
        // The sequence builder's result wins if it was ever created. Otherwise startOptions is
        // used, and if that is also null, Copy keeps the origin's sequence.
        return Origin.Copy(startOptionsBuilder?.Build() ?? startOptions, CopyTrackerToken); 
      } else {
        try {
          return SqlEmit.Instance.CreateProcedureStart(startOptionsBuilder?.Build() ?? startOptions, Comments);
        } catch (ArgumentNullException e) {
          // Without an origin, an unset sequence reaches SqlEmit as null. The resulting
          // ArgumentNullException is converted into the builder's missing-member error.
          throw GetMissingMemberException(e);
        };
      }
    }
  }

  #endregion
}



}
