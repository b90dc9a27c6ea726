/*
 * Three syntax-tree nodes for default options: one holds a period expression, one holds a session
 * keyword, and one holds either a time literal or a keyword. Each node follows the same pattern.
 * Its internal constructors check that the single member is non-null and then hand off to a
 * protected constructor that stores it, while other constructors build error nodes from a location
 * or from raw text. The one child sits in slot 0, a nested Serializer writes and reads it, and
 * Copy and Replace rebuild the node through TdEmit. Each nested Builder collects the member and,
 * in BuildImpl, either copies its origin node or emits a new one, turning an ArgumentNullException
 * into the base class's missing-member error.
 */
using System;
using Miberia.T12Data;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    //
    // TdDefaultOptionPeriod 
    //
    public class TdDefaultOptionPeriod : AnsiSql.AST.SqlDefaultOption, IT12DataAst
      { public readonly AnsiSql.AST.SqlExpr PeriodExpr;
        public const string NodeName = "DefaultOptionPeriod";
    /// <summary>
    /// Every constructor reads this field through a discard assignment, so the field's initializer,
    /// and with it the TdLanguageServices access, runs before any node instance exists.
    /// </summary>
    private static readonly Nil InitToken = TdLanguageServices.InitToken; // used to build all AST classes in the right order

    /// <summary>
    /// MemberValidation throws an ArgumentNullException naming PeriodExpr before the chained
    /// constructor runs, so the null branch of the conditional is never reached. The 0 only selects
    /// the storing overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdDefaultOptionPeriod ( AnsiSql.AST.SqlExpr periodExpr )
 : this ( MemberValidation ( periodExpr ) ? periodExpr : null, 0 )
      { }

    /// <summary>
    /// This returns a bool instead of void so it can run inside the constructor initializer
    /// expression, before the call is handed to the storing constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation ( AnsiSql.AST.SqlExpr periodExpr )
      { String memberName = periodExpr == null ? "PeriodExpr" : null ;
        if ( memberName != null )
          throw new System.ArgumentNullException ( memberName , "TdDefaultOptionPeriod must not contain null members." ) ;
        return true ; }

    /// <summary>
    /// Stores the member without any null check. The Serializer's CreateObject calls it directly,
    /// so a null read from the stream is not rejected here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdDefaultOptionPeriod ( AnsiSql.AST.SqlExpr periodExpr, int __filler )
    
    : base ( 0 )
      { _ = InitToken ;
        PeriodExpr = periodExpr ;
      }

    /// <summary>
    /// Same validation as the location-free constructor, but the node also records where it came
    /// from in the source.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdDefaultOptionPeriod ( AnsiSql.AST.SqlExpr periodExpr, ref LocationInfo locationInfo )
 : this ( ref locationInfo , MemberValidation ( periodExpr ) ? periodExpr : null )
      { }

    /// <summary>
    /// Passes false for the error flag, marking this as a normal node with a real member.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdDefaultOptionPeriod ( ref LocationInfo locationInfo , AnsiSql.AST.SqlExpr periodExpr )
    
    : base ( ref locationInfo , false )
      { _ = InitToken ;
        PeriodExpr = periodExpr ;
      }

    /// <summary>
    /// Stores no member, so PeriodExpr stays null whatever isError says.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdDefaultOptionPeriod ( ref LocationInfo locationInfo , bool isError) : base (ref locationInfo , isError)
      { _ = InitToken ; }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdDefaultOptionPeriod ( Sequence < PlainAtom > text) : base (text)
      { _ = InitToken ; }

    /// <summary>
    /// Builds an error node: the base receives true for the error flag and PeriodExpr is left null.
    /// NodeFactory.CreateErrorNode uses this.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdDefaultOptionPeriod ( ref LocationInfo locationInfo) : base (ref locationInfo , true )
      { _ = InitToken ; }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdDefaultOptionPeriod( PlainAtom node )
    : base ( node )
      { _ = InitToken ; }


    /// <summary>
    /// Returns the same TdConstants code as the Builder's TypeId, which ties the node and its
    /// builder to one type id.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType {
      get { return TdConstants . DefaultOptionPeriod ; }
    }
    /// <summary>
    /// Only index 0 exists, matching SlotCount of 1. Any other index, for example 1, throws
    /// ArgumentException instead of returning a slot.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot ( int index , ref Slot slot ) {
        if ( index == 0 )
          return slot . Fill ( PeriodExpr ) ;
        throw new System.ArgumentException ( "Index out of bounds" );
          }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 1 ;
  
    /// <summary>
    /// The factory is created on first access and then cached in the static field. The new modifier
    /// hides the base class's Factory with one typed to this node and its Builder.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static new Factory < TdDefaultOptionPeriod , Builder > Factory => factory ?? ( factory = new NodeFactory ());
    static NodeFactory factory;
    /// <summary>
    /// The Serializer reports this as its Key. Each of the three nodes in this file uses a
    /// different value.
    /// </summary>
    const long uniqueKey = 639276723623579704;
    /// <summary>
    /// Error nodes come either from a location or from raw text, and CreateBuilder seeds a Builder
    /// with an existing node so that node becomes its origin.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

    private class NodeFactory : Factory < TdDefaultOptionPeriod , Builder >
    {    protected override TdDefaultOptionPeriod CreateErrorNode ( ref LocationInfo location)
          { return new TdDefaultOptionPeriod ( ref location ) ; }
        protected override TdDefaultOptionPeriod CreateErrorNode ( Sequence < PlainAtom > text )
          { return new TdDefaultOptionPeriod ( text ); }
        public override Builder CreateBuilder ( TdDefaultOptionPeriod node )
          { return new Builder ( node ) ; } }

    /// <summary>
    /// Exported through MEF composition as an ISerializerDelegate so the serialization system can
    /// discover it. WriteChildren and CreateObject must agree on the order of children.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer < TdDefaultOptionPeriod >
    {
      public override long Key => uniqueKey;
      protected override void WriteChildren ( TdDefaultOptionPeriod node , Zenletia.Common.Serialization.SerializerContext ctx )
        { 
          // Writes the single child. CreateObject reads back exactly one value in the same
          // position.
          ctx . Write ( node . PeriodExpr ) ;
          }
      /// <summary>
      /// The value read is cast to SqlExpr, so any other type throws InvalidCastException. The
      /// filler overload skips the null check.
      /// </summary>
      protected override TdDefaultOptionPeriod CreateObject ( Zenletia.Common.Serialization.SerializerContext ctx )
        { return new TdDefaultOptionPeriod ( ( AnsiSql.AST.SqlExpr ) ctx . Read()  , 0 ); } }

    /// <summary>
    /// A null periodExpr keeps the current PeriodExpr, so Copy() duplicates the node and Copy(e)
    /// swaps in e; this method cannot produce a null member. TrackCopy then records the copy
    /// against the given tracker token source.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdDefaultOptionPeriod Copy ( AnsiSql.AST.SqlExpr periodExpr = null , Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
      { var copyOfTdDefaultOptionPeriod = TdEmit . Instance . CreateDefaultOptionPeriod ( periodExpr ?? PeriodExpr ) ;
          TrackCopy ( copyOfTdDefaultOptionPeriod , trackerTokenSource ) ;
        return copyOfTdDefaultOptionPeriod ; }

    /// <summary>
    /// Runs the replacer context over the child and emits a fresh node from the result. The
    /// original node is left unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace ( Zenletia.Common.Tools.ReplacerContext ctx)
      { return TdEmit . Instance . CreateDefaultOptionPeriod ( ctx . Apply(PeriodExpr) ) ;
      }
    //END of Replace method

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance ;

    /// <summary>
    /// Holds the expression in a Member wrapper, which can carry either a value or a nested
    /// builder. When an origin is given, the wrapper is seeded with its PeriodExpr.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder : Zenletia.Common.AST.CompoundBuilder<TdDefaultOptionPeriod>
      { 
        private Member < AnsiSql.AST.SqlExpr > periodExpr;
        public Builder ( TdDefaultOptionPeriod origin = null)
        : base ( origin)
          { if ( origin != null )
              { periodExpr . Value = origin . PeriodExpr ; } }


    public override int TypeId => TdConstants . DefaultOptionPeriod ;

    /// <summary>
    /// The setter rejects null with ArgumentNullException. It passes this to SetValue so the
    /// wrapper can report the change to the builder.
    /// </summary>
    public AnsiSql.AST.SqlExpr PeriodExpr
      { get { return periodExpr . Value ; }
        set { periodExpr . SetValue ( value ?? throw new ArgumentNullException ( "value" , "PeriodExpr value can't be null." ), this ) ; } }
/// <summary>
/// Gets or creates a nested builder for the expression through the given factory, stored in the
/// same periodExpr member.
/// </summary>
public TBuilder GetPeriodExprBuilder < TNode , TBuilder > ( Zenletia.Common.AST.IBuilderFactory < TNode , TBuilder > factory) where TNode : AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder < TNode >
      { return GetBuilder < AnsiSql.AST.SqlExpr , TNode , TBuilder > ( factory , ref periodExpr ) ; }

/// <summary>
/// Attaches an existing builder as the source of the expression in place of a plain value.
/// </summary>
public void SetPeriodExprBuilder < TNode > ( Zenletia.Common.AST.IAstBuilder < TNode > builder)
      where TNode : AnsiSql.AST.SqlExpr
      { periodExpr . SetBuilder ( builder , this ); }
/// <summary>
/// The static lambda returns a reference to the builder's field, so the proxy reads and writes the
/// member directly instead of working on a copy.
/// </summary>
public MemberProxy < AnsiSql.AST.SqlExpr > GetPeriodExprSlot ()
      { return CreateMemberProxy < Builder , AnsiSql.AST.SqlExpr > ( this , static builder => ref builder.periodExpr ); }

    /// <summary>
    /// With an origin, the result is a tracked copy; if the value passed is null, Copy falls back
    /// to the origin's expression. Without an origin, a missing expression makes
    /// DefaultOptionPeriod throw ArgumentNullException, which is rethrown as the base class's
    /// missing-member error.
    /// </summary>
    protected override TdDefaultOptionPeriod BuildImpl ()
    { if ( Origin != null )
            { return Origin . Copy ( periodExpr . GetValue() , CopyTrackerToken ) ; }
        try {

      return TdEmit . Instance . DefaultOptionPeriod ( periodExpr . GetValue ( ) ) ;
      }
        catch ( ArgumentNullException e ) {
          throw GetMissingMemberException ( e ) ; } } } }

    //
    // TdDefaultOptionSession 
    //
    public class TdDefaultOptionSession : AnsiSql.AST.SqlDefaultOption, AnsiSql.AST.ISqlDefaultValueOption
      { public readonly SqlKeyword Session;
        public const string NodeName = "DefaultOptionSession";
    private static readonly Nil InitToken = TdLanguageServices.InitToken; // used to build all AST classes in the right order

    /// <summary>
    /// The keyword's text is converted to an identifier and wrapped as a single-name expression, so
    /// this option can be used wherever an ISqlDefaultValueOption has to supply an SqlExpr.
    /// </summary>
    public SqlExpr GetDefaultValueExpression()
      { return AnsiSql.AST.SqlEmit.Instance . SingleNameExpr ( ( AnsiSql.AST.SqlIdent )Session. Text );
        }

    /// <summary>
    /// If session is null, ArgumentNullException is thrown naming Session; otherwise the call goes
    /// on to the storing overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdDefaultOptionSession ( SqlKeyword session )
 : this ( MemberValidation ( session ) ? session : null, 0 )
      { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation ( SqlKeyword session )
      { String memberName = session == null ? "Session" : null ;
        if ( memberName != null )
          throw new System.ArgumentNullException ( memberName , "TdDefaultOptionSession must not contain null members." ) ;
        return true ; }

    /// <summary>
    /// Stores without a null check and is used by the Serializer's CreateObject.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdDefaultOptionSession ( SqlKeyword session, int __filler )
    
    : base ( 0 )
      { _ = InitToken ;
        Session = session ;
      }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdDefaultOptionSession ( SqlKeyword session, ref LocationInfo locationInfo )
 : this ( ref locationInfo , MemberValidation ( session ) ? session : null )
      { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdDefaultOptionSession ( ref LocationInfo locationInfo , SqlKeyword session )
    
    : base ( ref locationInfo , false )
      { _ = InitToken ;
        Session = session ;
      }

    /// <summary>
    /// Error-style constructors like this one leave Session null, so GetDefaultValueExpression
    /// would fail on such a node when it reads Session.Text.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdDefaultOptionSession ( ref LocationInfo locationInfo , bool isError) : base (ref locationInfo , isError)
      { _ = InitToken ; }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdDefaultOptionSession ( Sequence < PlainAtom > text) : base (text)
      { _ = InitToken ; }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdDefaultOptionSession ( ref LocationInfo locationInfo) : base (ref locationInfo , true )
      { _ = InitToken ; }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdDefaultOptionSession( PlainAtom node )
    : base ( node )
      { _ = InitToken ; }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType {
      get { return TdConstants . DefaultOptionSession ; }
    }
    /// <summary>
    /// Fills slot 0 with the keyword; any other index throws ArgumentException, consistent with
    /// SlotCount of 1.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot ( int index , ref Slot slot ) {
        if ( index == 0 )
          return slot . Fill ( Session ) ;
        throw new System.ArgumentException ( "Index out of bounds" );
          }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 1 ;
  
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static new Factory < TdDefaultOptionSession , Builder > Factory => factory ?? ( factory = new NodeFactory ());
    static NodeFactory factory;
    /// <summary>
    /// This is the Key reported by this node's Serializer and is distinct from the other two nodes'
    /// keys in this file.
    /// </summary>
    const long uniqueKey = 639276723623580666;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

    private class NodeFactory : Factory < TdDefaultOptionSession , Builder >
    {    protected override TdDefaultOptionSession CreateErrorNode ( ref LocationInfo location)
          { return new TdDefaultOptionSession ( ref location ) ; }
        protected override TdDefaultOptionSession CreateErrorNode ( Sequence < PlainAtom > text )
          { return new TdDefaultOptionSession ( text ); }
        public override Builder CreateBuilder ( TdDefaultOptionSession node )
          { return new Builder ( node ) ; } }

    /// <summary>
    /// Writes the keyword as the only child, and CreateObject reads it back in the same position
    /// with a cast to SqlKeyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer < TdDefaultOptionSession >
    {
      public override long Key => uniqueKey;
      protected override void WriteChildren ( TdDefaultOptionSession node , Zenletia.Common.Serialization.SerializerContext ctx )
        { 
          ctx . Write ( node . Session ) ;
          }
      protected override TdDefaultOptionSession CreateObject ( Zenletia.Common.Serialization.SerializerContext ctx )
        { return new TdDefaultOptionSession ( ( SqlKeyword ) ctx . Read()  , 0 ); } }

    /// <summary>
    /// Takes no member argument, so a copy always keeps the same Session. Only the tracker token
    /// source varies.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdDefaultOptionSession Copy ( Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
      { var copyOfTdDefaultOptionSession = TdEmit . Instance . CreateDefaultOptionSession ( Session ) ;
          TrackCopy ( copyOfTdDefaultOptionSession , trackerTokenSource ) ;
        return copyOfTdDefaultOptionSession ; }

    /// <summary>
    /// Applies the replacer context to the keyword and emits a new node from whatever it returns.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace ( Zenletia.Common.Tools.ReplacerContext ctx)
      { return TdEmit . Instance . CreateDefaultOptionSession ( ctx . Apply(Session) ) ;
      }
    //END of Replace method

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance ;

    /// <summary>
    /// Unlike the other builders, this one keeps no member field and its constructor copies nothing
    /// from the origin.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder : Zenletia.Common.AST.CompoundBuilder<TdDefaultOptionSession>
      { 
        public Builder ( TdDefaultOptionSession origin = null)
        : base ( origin)
          { }


    public override int TypeId => TdConstants . DefaultOptionSession ;
    /// <summary>
    /// With an origin, BuildImpl copies it unchanged. Otherwise the node is emitted from the
    /// builder's Comments alone, and an ArgumentNullException is rethrown as a missing-member
    /// error.
    /// </summary>
    protected override TdDefaultOptionSession BuildImpl ()
    { if ( Origin != null )
            { return Origin . Copy ( CopyTrackerToken ) ; }
        try {

      return TdEmit . Instance . DefaultOptionSession ( Comments ) ;
      }
        catch ( ArgumentNullException e ) {
          throw GetMissingMemberException ( e ) ; } } } }

    //
    // TdDefaultOptionTime 
    //
    public class TdDefaultOptionTime : AnsiSql.AST.SqlDefaultOption, AnsiSql.AST.ISqlDefaultValueOption
      { public readonly Choice < AnsiSql.AST.SqlTimeLiteral , SqlKeyword > Time;
        public const string NodeName = "DefaultOptionTime";
    private static readonly Nil InitToken = TdLanguageServices.InitToken; // used to build all AST classes in the right order

    /// <summary>
    /// For a keyword such as one with text T, this returns a single-name expression for T. For a
    /// literal, the literal itself is already an expression and is returned as is.
    /// </summary>
    public SqlExpr GetDefaultValueExpression()
      { if (Time.HasValue2)
	          return AnsiSql.AST.SqlEmit.Instance . SingleNameExpr ( ( AnsiSql.AST.SqlIdent )Time.Value2. Text );
	        return Time.Value1;
        }

    /// <summary>
    /// Tests the Choice's Value, meaning whichever alternative it currently holds, so a Choice
    /// holding null is rejected with ArgumentNullException naming Time.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation ( Choice < AnsiSql.AST.SqlTimeLiteral , SqlKeyword > time )
      { String memberName = time . Value == null ? "Time" : null ;
        if ( memberName != null )
          throw new System.ArgumentNullException ( memberName , "TdDefaultOptionTime must not contain null members." ) ;
        return true ; }

    /// <summary>
    /// Validates first, so the default branch is never reached; an invalid choice throws before
    /// anything is stored.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdDefaultOptionTime(Choice < AnsiSql.AST.SqlTimeLiteral , SqlKeyword > time) : this(MemberValidation(time) ? time : default, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdDefaultOptionTime(Choice < AnsiSql.AST.SqlTimeLiteral , SqlKeyword > time, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(time) ? time : default) { }

    /// <summary>
    /// Stores the Choice as given, with no check, and is used by the Serializer's CreateObject.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdDefaultOptionTime ( Choice < AnsiSql.AST.SqlTimeLiteral , SqlKeyword > time, int __filler )
    
    : base ( 0 )
      { _ = InitToken ;
        Time = time ;
      }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdDefaultOptionTime ( ref LocationInfo locationInfo , Choice < AnsiSql.AST.SqlTimeLiteral , SqlKeyword > time )
    
    : base ( ref locationInfo , false )
      { _ = InitToken ;
        Time = time ;
      }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdDefaultOptionTime ( ref LocationInfo locationInfo , bool isError) : base (ref locationInfo , isError)
      { _ = InitToken ; }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdDefaultOptionTime ( Sequence < PlainAtom > text) : base (text)
      { _ = InitToken ; }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdDefaultOptionTime ( ref LocationInfo locationInfo) : base (ref locationInfo , true )
      { _ = InitToken ; }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdDefaultOptionTime( PlainAtom node )
    : base ( node )
      { _ = InitToken ; }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType {
      get { return TdConstants . DefaultOptionTime ; }
    }
    /// <summary>
    /// The Choice fills the slot itself, with whichever alternative it holds, and its return value
    /// is passed through.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot ( int index , ref Slot slot ) {
        if ( index == 0 )
          return Time . Fill ( ref slot ) ;
        throw new System.ArgumentException ( "Index out of bounds" );
          }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 1 ;
  
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static new Factory < TdDefaultOptionTime , Builder > Factory => factory ?? ( factory = new NodeFactory ());
    static NodeFactory factory;
    /// <summary>
    /// Reported as the Serializer's Key and distinct from the keys of the two other nodes above.
    /// </summary>
    const long uniqueKey = 639276723623581679;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

    private class NodeFactory : Factory < TdDefaultOptionTime , Builder >
    {    protected override TdDefaultOptionTime CreateErrorNode ( ref LocationInfo location)
          { return new TdDefaultOptionTime ( ref location ) ; }
        protected override TdDefaultOptionTime CreateErrorNode ( Sequence < PlainAtom > text )
          { return new TdDefaultOptionTime ( text ); }
        public override Builder CreateBuilder ( TdDefaultOptionTime node )
          { return new Builder ( node ) ; } }

    /// <summary>
    /// The Choice serializes itself in WriteChildren, and CreateObject rebuilds it with
    /// Choice.Read, so the two must stay symmetric.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer < TdDefaultOptionTime >
    {
      public override long Key => uniqueKey;
      protected override void WriteChildren ( TdDefaultOptionTime node , Zenletia.Common.Serialization.SerializerContext ctx )
        { 
          node . Time . Serialize ( ctx ) ;
          }
      protected override TdDefaultOptionTime CreateObject ( Zenletia.Common.Serialization.SerializerContext ctx )
        { return new TdDefaultOptionTime ( Choice < AnsiSql.AST.SqlTimeLiteral , SqlKeyword > . Read ( ctx )  , 0 ); } }

    /// <summary>
    /// A time argument whose Kind is 0 keeps this node's Time; any other Kind replaces it. The
    /// result is then tracked against the token source like the other nodes' copies.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdDefaultOptionTime Copy ( Choice < AnsiSql.AST.SqlTimeLiteral , SqlKeyword > time = default , Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
      { var copyOfTdDefaultOptionTime = TdEmit . Instance . CreateDefaultOptionTime ( time . Kind == 0 ? Time : time ) ;
          TrackCopy ( copyOfTdDefaultOptionTime , trackerTokenSource ) ;
        return copyOfTdDefaultOptionTime ; }

    /// <summary>
    /// Lets the replacer context rewrite the Choice as a whole and emits a new node from the
    /// result.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace ( Zenletia.Common.Tools.ReplacerContext ctx)
      { return TdEmit . Instance . CreateDefaultOptionTime ( ctx . Apply(Time) ) ;
      }
    //END of Replace method

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance ;

    /// <summary>
    /// Keeps the choice twice: as a plain value in time and optionally as timeBuilder. When
    /// timeBuilder exists, its result wins at build time.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder : Zenletia.Common.AST.CompoundBuilder<TdDefaultOptionTime>
      { 
        private Choice < AnsiSql.AST.SqlTimeLiteral , SqlKeyword > time;
        private ChoiceBuilder < AnsiSql.AST.SqlTimeLiteral , SqlKeyword > timeBuilder;
        public Builder ( TdDefaultOptionTime origin = null)
        : base ( origin)
          { if ( origin != null )
              { time = origin . Time ; } }


    public override int TypeId => TdConstants . DefaultOptionTime ;

    /// <summary>
    /// Created lazily from the current time, so edits made through it start from that value. It is
    /// cached until the Time setter discards it.
    /// </summary>
    public ChoiceBuilder < AnsiSql.AST.SqlTimeLiteral , SqlKeyword > TimeBuilder
      { get { return timeBuilder ?? ( timeBuilder = CreateChoiceBuilder < AnsiSql.AST.SqlTimeLiteral , SqlKeyword > ( time )) ; } }
    /// <summary>
    /// Without an origin, a Choice holding null is rejected at once. With an origin, such a value
    /// is accepted here, and Copy in BuildImpl decides what it means by its Kind.
    /// </summary>
    public Choice < AnsiSql.AST.SqlTimeLiteral , SqlKeyword > Time
      { get { return time ; }
        set
          { if ( Origin == null && value . Value == null )
              throw new ArgumentNullException ( "value" , "Time value can't be null." ) ;
	        time = value;
            SetModified() ;
            // Dropping the cached builder matters: otherwise BuildImpl would rebuild from the old
            // builder and overwrite the value just assigned.
            timeBuilder =  null  ; }
    }

    protected override TdDefaultOptionTime BuildImpl ()
    { if ( Origin != null )
            { TdDefaultOptionTime origin = Origin ;
              // The assignment inside the conditional writes the built choice back into time, so
              // later reads of Time see it. The origin path then goes through Copy, which treats
              // Kind 0 as "keep the origin's Time".
              Choice < AnsiSql.AST.SqlTimeLiteral , SqlKeyword > builtTime = timeBuilder != null ? time = timeBuilder . Build() : time ;
              return origin . Copy ( builtTime , CopyTrackerToken ) ; }
        try {
          TdEmit emit = TdEmit . Instance ;
          // Same write-back as in the origin path. If neither a value nor a builder was given,
          // DefaultOptionTime can throw ArgumentNullException, which the catch below rethrows as a
          // missing-member error.
          Choice < AnsiSql.AST.SqlTimeLiteral , SqlKeyword > newTime = timeBuilder != null ? time = timeBuilder . Build() : time ;
          return emit . DefaultOptionTime ( newTime ) ; }
        catch ( ArgumentNullException e ) {
          throw GetMissingMemberException ( e ) ; } } } }

}
