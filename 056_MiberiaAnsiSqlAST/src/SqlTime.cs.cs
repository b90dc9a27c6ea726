/*
 * Models the SQL TIME data type as an immutable syntax-tree node with three members: a TIME
 * keyword, an optional precision and an optional WITH/WITHOUT TIME ZONE clause. The lower-access
 * constructors check the keyword and then chain to protected constructors that store the members.
 * A separate set of error constructors builds placeholder nodes for the nested factory. Generic
 * tree code reads the members by index through GetSlot, and the nested serializer writes and reads
 * them in that same order. Copy and Replace rebuild nodes through SqlEmit, and the nested Builder
 * collects members and then either copies an origin node or emits a new one.
 */
using System; 
using System.Collections.Immutable; 
using System.ComponentModel.Composition; 
using Zenletia.Common; 
using Zenletia.Common.AST; 
using Zenletia.Common.Serialization; 
using Zenletia.Common.Tools; 
using Miberia.Assessment.AssessmentMode.Attributes; 
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.AST {
  [CategoryAttribute("Data Type", true, false)]
  [GrammarElementAttribute("TIME WITH TIME ZONE", true, false)]
  public  class SqlTime : SqlDateTime {
    /// <summary>
    /// Required member: MemberValidation rejects null here, and this keyword is slot 0 and the
    /// first value serialized.
    /// </summary>
    public readonly SqlKeyword Time;
    
    /// <summary>
    /// Optional member and slot 1; GetSize returns the contained value.
    /// </summary>
    public readonly Option<SqlDataTypeSize> TimePrecision;
    
    /// <summary>
    /// Optional member and slot 2.
    /// </summary>
    public readonly Option<SqlWithWithoutTimeZone> WithWithoutTimeZone;
    
    /// <summary>
    /// Also passed as the parameter name of the ArgumentNullException thrown when the keyword is
    /// null.
    /// </summary>
    public const string NodeName = "Time";
    
    /// <summary>
    /// Filled on first use by the Factory property and reused after that.
    /// </summary>
    private static SqlTime.NodeFactory factory;
    
    /// <summary>
    /// Returned as Serializer.Key to tag serialized nodes of this type.
    /// </summary>
    private const long uniqueKey = 639276723486558393;
    
    /// <summary>
    /// Always SqlType.Time: neither the precision nor the time-zone clause changes it.
    /// </summary>
    public override SqlType Value {
      get {
        return SqlType.Time;
      }
    }
    
    public override SqlDataTypeSize GetSize() {
      return this.TimePrecision.Value;
    }
    
    /// <summary>
    /// Arguments in a constructor initializer are evaluated before the chained constructor runs, so
    /// a null keyword throws before any node exists. The null branch of the conditional is never
    /// reached, because MemberValidation either returns true or throws.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal SqlTime(SqlKeyword time, Option<SqlDataTypeSize> timePrecision, Option<SqlWithWithoutTimeZone> withWithoutTimeZone) : 
        this(SqlTime.MemberValidation(time)?time:null, timePrecision, withWithoutTimeZone, 0) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    private static bool MemberValidation(SqlKeyword time) {
      // A parameter name is produced only for a null keyword, so a non-null keyword skips the
      // throw below.
      string exceptionMessageOrNull = (time == null)?SqlTime.NodeName:null;
      if (exceptionMessageOrNull != null) {
        throw new System.ArgumentNullException(exceptionMessageOrNull, "SqlTime must not contain null members.");
      }
      return true;
    }
    
    /// <summary>
    /// The int parameter is unused and only gives this overload its own signature. The serializer
    /// calls it directly, so deserialized nodes do not pass through MemberValidation.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SqlTime(SqlKeyword time, Option<SqlDataTypeSize> timePrecision, Option<SqlWithWithoutTimeZone> withWithoutTimeZone, int __filler) : 
        base(0) {
      this.Time = time;
      this.TimePrecision = timePrecision;
      this.WithWithoutTimeZone = withWithoutTimeZone;
    }
    
    /// <summary>
    /// Runs the same check-then-chain step as the three-argument constructor and also hands the
    /// source location to the base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal SqlTime(SqlKeyword time, Option<SqlDataTypeSize> timePrecision, Option<SqlWithWithoutTimeZone> withWithoutTimeZone, ref LocationInfo locationInfo) : 
        this(ref locationInfo, SqlTime.MemberValidation(time)?time:null, timePrecision, withWithoutTimeZone) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SqlTime(ref LocationInfo locationInfo, SqlKeyword time, Option<SqlDataTypeSize> timePrecision, Option<SqlWithWithoutTimeZone> withWithoutTimeZone) : 
        base(ref locationInfo, false) {
      this.Time = time;
      this.TimePrecision = timePrecision;
      this.WithWithoutTimeZone = withWithoutTimeZone;
    }
    
    /// <summary>
    /// Lets derived types pass the error flag to the base themselves.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SqlTime(ref LocationInfo locationInfo, bool isError) : 
        base(ref locationInfo, isError) {
    }
    
    /// <summary>
    /// NodeFactory uses this for error nodes built from raw text.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal SqlTime(Sequence<PlainAtom> text) : 
        base(text) {
    }
    
    /// <summary>
    /// Passes true as the base error flag; NodeFactory uses this for error nodes built from a
    /// location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal SqlTime(ref LocationInfo locationInfo) : 
        base(ref locationInfo, true) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SqlTime(PlainAtom node) : 
        base(node) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int AstType {
      get {
        return SqlConstants.Time;
      }
    }
    
    /// <summary>
    /// Indices 0, 1 and 2 map to the keyword, the precision and the time-zone clause, matching
    /// SlotCount. The optional members fill the slot through their Option. Any other index throws
    /// ArgumentException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0:
          return slot.Fill(this.Time);
        case 1:
          return this.TimePrecision.Fill(ref slot);
        case 2:
          return this.WithWithoutTimeZone.Fill(ref slot);
      }
      throw new System.ArgumentException("Index out of bounds");
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int SlotCount {
      get {
        return 3;
      }
    }
    
    /// <summary>
    /// The first access creates the NodeFactory, and later accesses return the cached instance.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public static Factory<SqlTime, SqlTime.Builder> Factory {
      get {
        return SqlTime.factory??(SqlTime.factory=new SqlTime.NodeFactory());
      }
    }
    
    /// <summary>
    /// A null argument keeps this node's value, while a supplied Option replaces it, even when the
    /// Option is empty. For example, Copy(withWithoutTimeZone: x) keeps the current precision. The
    /// TIME keyword always comes from this node. TrackCopy then links the new node to this one,
    /// using the token source if one is given.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public SqlTime Copy(System.Nullable<Option<SqlDataTypeSize>> timePrecision = null, System.Nullable<Option<SqlWithWithoutTimeZone>> withWithoutTimeZone = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      SqlTime node = SqlEmit.Instance.CreateTime(this.Time, timePrecision.HasValue?timePrecision.Value:this.TimePrecision, withWithoutTimeZone.HasValue?withWithoutTimeZone.Value:this.WithWithoutTimeZone);
      this.TrackCopy(node, trackerTokenSource);
      return node;
    }
    
    /// <summary>
    /// Builds a new node from the context's result for each of the three members.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override Compound Replace(ReplacerContext ctx) {
      return SqlEmit.Instance.CreateTime(ctx.Apply(this.Time), ctx.Apply(this.TimePrecision), ctx.Apply(this.WithWithoutTimeZone));
    }
    
    /// <summary>
    /// Gives the generic Factory base its error nodes and builders.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    private class NodeFactory : Factory<SqlTime, SqlTime.Builder> {
      protected override SqlTime CreateErrorNode(ref LocationInfo location) {
        return new SqlTime(ref location);
      }
      
      protected override SqlTime CreateErrorNode(Sequence<PlainAtom> text) {
        return new SqlTime(text);
      }
      
      public override SqlTime.Builder CreateBuilder(SqlTime node) {
        return new SqlTime.Builder(node);
      }
    }
    
    /// <summary>
    /// Exported through MEF as an ISerializerDelegate.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    [ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlTime> {
      public override long Key {
        get {
          return SqlTime.uniqueKey;
        }
      }
      
      /// <summary>
      /// This order (keyword, precision, time-zone clause) must match the order in which
      /// CreateObject reads the values back.
      /// </summary>
      protected override void WriteChildren(SqlTime node, SerializerContext ctx) {
        ctx.Write(node.Time);
        node.TimePrecision.Serialize(ctx);
        node.WithWithoutTimeZone.Serialize(ctx);
      }
      
      protected override SqlTime CreateObject(SerializerContext ctx) {
        return new SqlTime(((SqlKeyword)(ctx.Read())), Option<SqlDataTypeSize>.Read(ctx), Option<SqlWithWithoutTimeZone>.Read(ctx), 0);
      }
    }
    
    /// <summary>
    /// The builder has no field for the TIME keyword; when it copies, the keyword comes from
    /// Origin.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public class Builder : CompoundBuilder<SqlTime> {
      private BaseBuilder.Member<SqlDataTypeSize> timePrecision;
      
      private BaseBuilder.Member<SqlWithWithoutTimeZone> withWithoutTimeZone;
      
      /// <summary>
      /// Only Options that have a value are seeded from origin, so absent members stay unset.
      /// </summary>
      public Builder(SqlTime origin = null) : 
          base(origin) {
        if ((origin != null)) {
          if (origin.TimePrecision.HasValue) {
            this.timePrecision.Value = origin.TimePrecision.Value;
          }
          if (origin.WithWithoutTimeZone.HasValue) {
            this.withWithoutTimeZone.Value = origin.WithWithoutTimeZone.Value;
          }
        }
      }
      
      public override int TypeId {
        get {
          return SqlConstants.Time;
        }
      }
      
      public SqlDataTypeSize TimePrecision {
        get {
          return this.timePrecision.Value;
        }
        set {
          this.timePrecision.SetValue(value, this);
        }
      }
      
      /// <summary>
      /// Passes the member by reference so the base builder can get a child builder for it from the
      /// factory.
      /// </summary>
      public TBuilder GetTimePrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataTypeSize where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((BaseBuilder.IBaseBuilder)(this)).GetBuilder<SqlDataTypeSize, TNode, TBuilder>(factory, ref this.timePrecision);
      }
      
      public void SetTimePrecisionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSize {
        this.timePrecision.SetBuilder(builder, this);
      }
      
      /// <summary>
      /// The static lambda returns a reference to this builder's own field, so the proxy reaches
      /// the member itself rather than a copy.
      /// </summary>
      public MemberProxy<SqlDataTypeSize> GetTimePrecisionSlot() {
        return BaseBuilder.CreateMemberProxy<SqlTime.Builder, SqlDataTypeSize>(this, static (builder) => ref builder.timePrecision);
      }
      
      public SqlWithWithoutTimeZone WithWithoutTimeZone {
        get {
          return this.withWithoutTimeZone.Value;
        }
        set {
          this.withWithoutTimeZone.SetValue(value, this);
        }
      }
      
      public TBuilder GetWithWithoutTimeZoneBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWithWithoutTimeZone where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((BaseBuilder.IBaseBuilder)(this)).GetBuilder<SqlWithWithoutTimeZone, TNode, TBuilder>(factory, ref this.withWithoutTimeZone);
      }
      
      public void SetWithWithoutTimeZoneBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWithWithoutTimeZone {
        this.withWithoutTimeZone.SetBuilder(builder, this);
      }
      
      public MemberProxy<SqlWithWithoutTimeZone> GetWithWithoutTimeZoneSlot() {
        return BaseBuilder.CreateMemberProxy<SqlTime.Builder, SqlWithWithoutTimeZone>(this, static (builder) => ref builder.withWithoutTimeZone);
      }
      
      /// <summary>
      /// For each member, a child builder's Build result takes priority over the stored Value. With
      /// an origin, Copy receives both members wrapped by Option.New and keeps the origin's
      /// keyword. Without one, SqlEmit builds the node with the builder's comments, and any
      /// ArgumentNullException it throws is rethrown as the builder's missing-member exception.
      /// </summary>
      protected override SqlTime BuildImpl() {
        if ((this.Origin != null)) {
          return this.Origin.Copy(timePrecision: Option.New(this.timePrecision.Builder?.Build()??this.timePrecision.Value), withWithoutTimeZone: Option.New(this.withWithoutTimeZone.Builder?.Build()??this.withWithoutTimeZone.Value), trackerTokenSource: this.CopyTrackerToken);
        }
        try {
          return SqlEmit.Instance.Time(this.timePrecision.Builder?.Build()??this.timePrecision.Value, this.withWithoutTimeZone.Builder?.Build()??this.withWithoutTimeZone.Value, this.Comments);
        }
        catch (System.ArgumentNullException exception) {
          throw this.GetMissingMemberException(exception);
        }
      }
    }
  }
}
