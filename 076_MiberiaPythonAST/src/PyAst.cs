/*
 * Builds Python syntax-tree nodes and lets them be read back from serialized form. The PyEmit
 * singleton creates atoms for operators, keywords, names, punctuators and literals, and gives each
 * one emit metadata made from the optional comments. PyExprSequence is a compound node that holds
 * one comma-separated expression sequence. It is validated on creation, changed through its
 * Builder, made through a lazily created factory, and written and read by an exported serializer.
 * The keyword, string and name atom classes each keep a per-class node index and export their own
 * serializer under a distinct key, so a value read back gets its concrete subclass.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Collections.Immutable;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;

 



namespace Miberia.Python.AST
{
   /// <summary>
   /// PyEmit is the factory object for creating PyAst nodes.
   /// </summary>
   public partial class PyEmit : Emit
   {
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public Comments Comments( string atomText, Sequence<IComment> above = default( Sequence<IComment> ), Sequence<IComment> left = default( Sequence<IComment> ), Sequence<IComment> right = default( Sequence<IComment> ), Sequence<IComment> below = default( Sequence<IComment> ) )
   	{
   		// A new Comments container receives the atom text and the four positional comment
   		// sequences, and any position left out stays at its default sequence; whatever Add returns
   		// is handed straight back.
   		var comm = new Comments();
   		return comm.Add( atomText, above, left, right, below );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyAssignOperator AssignOperator( AssignOperator kind, Comments comments = default( Comments ) )
   	{
   		// emitMetadata starts at its default and is passed by reference to CreateEmitMetadata
   		// together with the Python language services and comments. The reference it returns goes
   		// straight into the node constructor, and every factory method below repeats this pattern.
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyAssignOperator( kind, ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyCompareOperator CompareOperator( CompareOperator kind, Comments comments = default( Comments ) )
   	{
   		// Same metadata pattern; the CompareOperator value alone picks which comparison token the
   		// atom stands for.
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyCompareOperator( kind, ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyDotOrEllipsisPunctuator DotOrEllipsisPunctuator( DotEllipsis kind, Comments comments = default( Comments ) )
   	{
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyDotOrEllipsisPunctuator( kind, ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyFactorOperator FactorOperator( FactorOperator kind, Comments comments = default( Comments ) )
   	{
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyFactorOperator( kind, ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyLiteral Literal( LiteralValue value, Comments comments = default( Comments ) )
   	{
   		// PyLiteral receives the LiteralValue as given, and the same metadata pattern applies as
   		// in the operator methods.
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyLiteral( value, ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyLiteralString LiteralString( LiteralValue value, Comments comments = default( Comments ) )
   	{
   		// LiteralString differs from Literal only in the node type it builds from the same
   		// LiteralValue.
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyLiteralString( value, ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyShiftOperator ShiftOperator( ShiftOperator kind, Comments comments = default( Comments ) )
   	{
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyShiftOperator( kind, ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PySumOperator SumOperator( SumOperator kind, Comments comments = default( Comments ) )
   	{
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PySumOperator( kind, ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyTermOperator TermOperator( TermOperator kind, Comments comments = default( Comments ) )
   	{
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyTermOperator( kind, ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyAnd And( Comments comments = default( Comments ) )
   	{
   		// And takes no kind argument, because the PyAnd type fixes the token. The constructor
   		// below registers this method as the separator factory for PyAnd.
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyAnd( ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyAsync Async( Comments comments = default( Comments ) )
   	{
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyAsync( ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyAwait Await( Comments comments = default( Comments ) )
   	{
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyAwait( ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyComma Comma( Comments comments = default( Comments ) )
   	{
   		// Comma is the source of the separators that sequences such as PyExprSequence.Exprs create
   		// through SeparatorFactory<PyComma>.
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyComma( ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyDot Dot( Comments comments = default( Comments ) )
   	{
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyDot( ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyIfKeyword IfKeyword( Comments comments = default( Comments ) )
   	{
   		// PyIfKeyword supplies Keyword.If to its base itself, so no kind is passed here.
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyIfKeyword( ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyKeyword Keyword( Keyword kind, Comments comments = default( Comments ) )
   	{
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyKeyword( kind, ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyLSString LSString( string text, Comments comments = default( Comments ) )
   	{
   		// The raw text is handed over unchanged, and the PyLSString constructor applies ToLSString
   		// to it; the LString method below does the same with ToLString.
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyLSString( text, ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyLString LString( string value, Comments comments = default( Comments ) )
   	{
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyLString( value, ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyName Name( string value, Comments comments = default( Comments ) )
   	{
   		// The name text is stored as given, and PyName.SEquals later compares nodes by this text
   		// alone.
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyName( value, ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyOperator Operator( Operator kind, Comments comments = default( Comments ) )
   	{
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyOperator( kind, ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyOr Or( Comments comments = default( Comments ) )
   	{
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyOr( ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyPunctuator Punctuator( Punctuator kind, Comments comments = default( Comments ) )
   	{
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyPunctuator( kind, ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PySemiColon SemiColon( Comments comments = default( Comments ) )
   	{
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PySemiColon( ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	public PyStar Star( Comments comments = default( Comments ) )
   	{
   		EmitMetadata emitMetadata = default( EmitMetadata );
   		return( new PyStar( ref CreateEmitMetadata( PyLanguageServices.Instance, comments, ref emitMetadata ) ) );
   	}
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	private PyEmit()
   	{
   		// The constructor runs once, while the static Instance field is being set up, so Instance
   		// is still unassigned here. The lambdas read Instance only when they are invoked, by which
   		// point the field holds this object. Each generic SeparatorFactory<T> keeps its own
   		// delegate, so the six assignments do not overwrite one another.
   		SeparatorFactory<PyComma>.NewSeparator = () => Instance.Comma();
   		SeparatorFactory<PyAnd>.NewSeparator = () => Instance.And();
   		SeparatorFactory<PyOr>.NewSeparator = () => Instance.Or();
   		SeparatorFactory<PyIfKeyword>.NewSeparator = () => Instance.IfKeyword();
   		SeparatorFactory<PyDot>.NewSeparator = () => Instance.Dot();
   		SeparatorFactory<PySemiColon>.NewSeparator = () => Instance.SemiColon();
   	}
   	/// <summary/>
   	public static readonly PyEmit Instance = new PyEmit();
   }
   /// <summary>
   /// Describes sequence of _exprs.
   /// </summary>
   public class PyExprSequence : PyCompound
   {
   	/// <summary/>
   	public readonly Sequence<PyExpr, PyComma> Exprs;
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	internal PyExprSequence(
   		Sequence<PyExpr, PyComma> exprs
   	)
   	: this( MemberValidation( exprs ) ? exprs : null, 0 )
   	{
   	}
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	private static bool MemberValidation(
   		Sequence<PyExpr, PyComma> exprs
   	)
   	{
   		// The check either throws or returns true, so the conditional in the constructor chain
   		// always passes exprs through. Its purpose is to run validation before the chained
   		// constructor. The parameter name "Exprs" is what BuildImpl's catch block turns into a
   		// missing-member error.
   		if( exprs == null ) throw new ArgumentNullException( "Exprs", "PyExprSequence must not contain null members." );
   		return true;
   	}
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected PyExprSequence(
   		Sequence<PyExpr, PyComma> exprs,
   		int __filler
   	)
   	: base( 0 )
   	{
   		// The int filler only separates this overload's signature from the public one, and this
   		// path skips the null check; the serializer's CreateObject uses it with 0.
   		Exprs = exprs;
   	}
   	/// <summary/>
   	/// <export/>
   	[ExcludeFromCodeCoverage]
   	internal PyExprSequence(
   		Sequence<PyExpr, PyComma> exprs,
   		ref LocationInfo locationInfo
   	)
   	: this( ref locationInfo, MemberValidation( exprs ) ? exprs : null )
   	{
   	}
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected PyExprSequence(
   		ref LocationInfo locationInfo,
   		Sequence<PyExpr, PyComma> exprs
   	)
   	: base( ref locationInfo, false )
   	{
   		// This constructor is reached only after MemberValidation has run, and it tells the base
   		// class that the node is not an error node.
   		Exprs = exprs;
   	}
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected PyExprSequence(
   		ref LocationInfo locationInfo,
   		bool isError
   	)
   	: base( ref locationInfo, isError )
   	{
   	}
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected internal PyExprSequence( Sequence<PlainAtom> text )
   	: base( text )
   	{
   	}
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected internal PyExprSequence( ref LocationInfo locationInfo )
   	: base( ref locationInfo, true )
   	{
   	}
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected PyExprSequence( PlainAtom node )
   	: base( node )
   	{
   	}
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected override int AstType { get { return PyConstants.ExprSequence; } }
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected override int GetSlot( int index, ref Slot slot )
   	{
   		// Slot 0 is the only slot, matching SlotCount of 1, and the value returned by Exprs.Fill
   		// is passed back. For example, GetSlot(1, ref s) throws ArgumentException.
   		if( index == 0 ) return Exprs.Fill( ref slot );
   		else throw new ArgumentException( "Index out of bounds" );
   	}
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected override int SlotCount { get { return 1; } }
   	/// <summary>
   	/// This is the name that should be used in the Explorer for this node.
   	/// </summary>
   	public const string NodeName = "ExprSequence";
   	/// <summary>
   	/// PyExprSequence can only be created via PyEmit.
   	/// PyExprSequence uses a Factory to control the reuse of nodes.
   	/// </summary>
   	[ExcludeFromCodeCoverage]
   	public static Factory<PyExprSequence, Builder> Factory
   	{
   		// The factory is created on first access and then reused from the static field.
   		get { return factory ?? (factory = new NodeFactory()); }
   	}
   	/// <summary>
   	/// Nodes can be modified via a Builder (<see cref="PyExprSequence.Builder"/>).
   	/// <para/>
   	/// Use builders to create new nodes and modify existing nodes.
   	/// </summary>
   	[ExcludeFromCodeCoverage]
   	public class Builder : CompoundBuilder<PyExprSequence>
   	{
   		/// <summary>
   		/// Initialize builder with existing node.
   		/// </summary>
   		public Builder( PyExprSequence origin = null )
   		: base( origin )
   		{
   			// A builder with a null origin starts with exprs null, so Exprs or ExprsBuilder must
   			// be given before Build.
   			if( origin != null )
   			{
   				exprs = origin.Exprs;
   			}
   		}
   		/// <summary>
   		/// Gets type id of the node being build.
   		/// </summary>
   		public override int TypeId { get { return PyConstants.ExprSequence; } }
   		/// <summary>
   		/// Gets the Exprs <see cref="SequenceBuilder{PyExpr, PyComma}"/>.
   		/// </summary>
   		public SequenceBuilder<PyExpr, PyComma> ExprsBuilder
   		{
   			// The sequence builder is created lazily from the current exprs. Once it exists,
   			// BuildImpl prefers its Build result over the exprs field.
   			get { return exprsBuilder ?? ( exprsBuilder = CreateSequenceBuilder( exprs ) ); }
   		}
   		/// <summary>
   		/// Gets or sets the Exprs member.
   		/// </summary>
   		public Sequence<PyExpr, PyComma> Exprs
   		{
   			get { return exprs; }
   			// The cached sequence builder is dropped so that the value just assigned wins at build
   			// time. SetModified records that the builder now differs from its origin.
   			set { exprs = value; SetModified(); exprsBuilder = null; }
   		}
   		/// <summary>
   		/// Creates the actual node
   		/// </summary>
   		protected override PyExprSequence BuildImpl()
   		{
   			// When the builder edits an existing node, the node's Copy method makes the result and
   			// passes CopyTrackerToken so that the copy is tracked against its origin.
   			if( Origin != null )
   				return Origin.Copy(
   				exprsBuilder?.Build() ?? exprs,
   				CopyTrackerToken );
   			// A fresh node is built through PyEmit. Any ArgumentNullException raised on the way is
   			// rethrown as the exception that GetMissingMemberException produces, so a missing
   			// Exprs is reported as a missing member.
   			try
   			{
   				return PyEmit.Instance.ExprSequence(
   				exprsBuilder?.Build() ?? exprs );
   			}
   			catch( ArgumentNullException missingMemberException )
   			{
   				throw GetMissingMemberException( missingMemberException );
   			}
   		}
   		/// <summary>
   		/// Plain member value. It is used when no sequence builder has been requested, or after the
   		/// setter has discarded the builder.
   		/// </summary>
   		Sequence<PyExpr, PyComma> exprs;
   		SequenceBuilder<PyExpr, PyComma> exprsBuilder;
   	}
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	private class NodeFactory : Factory<PyExprSequence, Builder>
   	{
   		/// <summary/>
   		[ExcludeFromCodeCoverage]
   		protected override PyExprSequence CreateErrorNode( ref LocationInfo location ) => new PyExprSequence( ref location );
   		/// <summary/>
   		[ExcludeFromCodeCoverage]
   		protected override PyExprSequence CreateErrorNode( Sequence<PlainAtom> text ) => new PyExprSequence( text );
   		/// <summary/>
   		/// <returns>A builder initialized with the data in <paramref name="node"/>.</returns>
   		public override Builder CreateBuilder( PyExprSequence node )
   		{
   			// The returned builder starts with the node's current Exprs and keeps the node as its
   			// origin, so building it goes through Copy.
   			return new Builder( node );
   		}
   	}
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	[Export(typeof(ISerializerDelegate))]
   	internal class Serializer : CompoundSerializer<PyExprSequence>
   	{
   		/// <summary/>
   		public override long Key { get { return uniqueKey; } }
   		/// <summary/>
   		protected override void WriteChildren( PyExprSequence node, SerializerContext ctx )
   		{
   			// Only Exprs is written, and CreateObject reads exactly this one sequence back, so the
   			// writing and reading sides must change together.
   			node.Exprs.Serialize( ctx );
   		}
   		/// <summary/>
   		protected override PyExprSequence CreateObject( SerializerContext ctx )
   		{
   			PyExprSequence expr;
   			// The filler constructor is used, so a deserialized node bypasses MemberValidation.
   			expr = new PyExprSequence( Sequence<PyExpr, PyComma>.Read( ctx ), 0 );
   			return expr;
   		}
   	}
   	/// <summary>
   	/// Returned by the nested serializer's Key to identify the serializer of this node type.
   	/// </summary>
   	private const long uniqueKey = 636625024530149107L;
   	private static NodeFactory factory;
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	public PyExprSequence Copy(
   		Sequence<PyExpr, PyComma> exprs = default( Sequence<PyExpr, PyComma> ),
   		ICopyTrackerTokenSource trackerTokenSource = null
   	)
   	{
   		// A null argument means keep the current value, because of the ?? operator; for example,
   		// Copy() with no arguments copies Exprs as it is.
   		var copy = PyEmit.Instance.CreateExprSequence(
   			exprs ?? Exprs
   		);
   		// The copy is registered against this node through the optional token source before being
   		// returned.
   		TrackCopy( copy, trackerTokenSource );
   		return copy;
   	}
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected override Compound Replace( ReplacerContext ctx ) => PyEmit.Instance.CreateExprSequence(
      		ctx.Apply( this.Exprs )
      	);
   }
   /// <summary/>
   public class PyIfKeyword : PyKeyword
   {
   	/// <summary/>
   	public PyIfKeyword() {}
   
   	/// <summary>
   	/// Both metadata forms fix the kind to Keyword.If, so an instance always reports that kind.
   	/// </summary>
   	internal PyIfKeyword( ref EmitMetadata md ) : base( Keyword.If, ref md ) {}
   	internal PyIfKeyword( ref AtomMetadata md ) : base( Keyword.If, ref md ) {}
   
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected override int AstType { get { return PyConstants.IfKeyword; } }
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected override int NodeIndex { get { return nodeIndex; } }
   
   	/// <summary>
   	/// Each atom class has its own static nodeIndex field, so Atom.GetNodeIndex is called once per
   	/// class when the type initializes.
   	/// </summary>
   	private static readonly int nodeIndex = Atom.GetNodeIndex();
   	/// <summary/>
   	[Export(typeof(ISerializerDelegate))]
   	private class Serializer : PyKeyword.Serializer
   	{
   		/// <summary/>
   		protected override PyKeyword CreateObject( SerializerContext ctx )
   		{
   			// Overriding CreateObject lets a deserialized "if" keyword come back as a PyIfKeyword
   			// rather than as a plain PyKeyword.
   			var token = new PyIfKeyword();
   			return token;
   		}
   		/// <summary/>
   		public override long Key { get { return uniqueKey; } }
   	}
   
   	/// <summary>
   	/// Differs from PyKeyword's key, so the two serializers stay distinguishable.
   	/// </summary>
   	private const long uniqueKey = 637813936077844474L;
   }
   
   /// <summary>
   /// Describes a keyword (reserved word).
   /// </summary>
   /// <remarks>This class represents language-specific keywords.</remarks>
   public class PyKeyword : PyAtom
   {
   	/// <summary/>
   	protected PyKeyword() {}
   
   	/// <summary>
   	/// The atom text comes from EnumValues.GetText(kind), and the kind's integer value is stored
   	/// alongside it.
   	/// </summary>
   	internal PyKeyword( Keyword kind, ref EmitMetadata md )
   	: base( EnumValues.GetText( kind ), (int)kind, ref md ) {}
   	internal PyKeyword( Keyword kind, ref AtomMetadata md )
   	: base( EnumValues.GetText( kind ), (int)kind, ref md ) {}
   
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected override int AstType { get { return PyConstants.Keyword; } }
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected override int NodeIndex { get { return nodeIndex; } }
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	public Keyword Kind { get { return ( Keyword )kind; } }
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected override int IntKind { get { return kind; } }
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected override string SetKind( int value, bool getText )
   	{
   		// The value is cast to ushort, so only its low 16 bits are kept. When getText is false no
   		// text is produced and null is returned.
   		kind = (ushort)value;
   		return getText ? EnumValues.ToText( ( Keyword )kind ) : null;
   	}
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	public override bool SEquals( IAst other )
   	{
   		// Only the kind is compared, and text and metadata are ignored. Because the cast is to
   		// PyKeyword, a PyIfKeyword and a plain PyKeyword of kind If count as equal.
   		PyKeyword otherObj = other as PyKeyword;
   		return otherObj != null && otherObj.kind == kind;
   	}
   
   	/// <summary>
   	/// Index belonging to PyKeyword itself; subclasses such as PyIfKeyword declare their own.
   	/// </summary>
   	private static readonly int nodeIndex = Atom.GetNodeIndex();
   	/// <summary/>
   	[Export(typeof(ISerializerDelegate))]
   	protected class Serializer : Atom.Serializer<PyKeyword>
   	{
   		/// <summary/>
   		protected override PyKeyword CreateObject( SerializerContext ctx )
   		{
   			// The parameterless constructor leaves kind at zero for the serializer path; SetKind
   			// is what assigns the kind afterwards.
   			var token = new PyKeyword();
   			return token;
   		}
   		/// <summary/>
   		public override long Key { get { return uniqueKey; } }
   	}
   	/// <summary>
   	/// Backing store for Kind and IntKind, held as a ushort, which is why SetKind narrows its
   	/// argument.
   	/// </summary>
   	private ushort kind;
   	private const long uniqueKey = 636625024530569248L;
   }
   /// <summary>
   /// Describes a _text literal in a language-specific fashion.
   /// </summary>
   public class PyLSString : PyLiteral
   {
   	/// <summary/>
   	private PyLSString() {}
   
   	/// <summary>
   	/// On the AtomMetadata path the text is passed on unchanged with the MSString literal kind. On
   	/// the EmitMetadata path the text is converted with ToLSString first.
   	/// </summary>
   	internal PyLSString( string text, ref AtomMetadata md )
   	: base( text, AllLiteralKind.MSString, ref md ) {}
   	internal PyLSString( string text, ref EmitMetadata md )
   	: base( text.ToLSString(), ref md ) {}
   
   	/// <summary/>
   	protected override Flag Flags { get { return ( Flag )1; } }
   	/// <summary/>
   	public static implicit operator PyLSString( string value ) => PyEmit.Instance.LSString( value );
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected override int AstType { get { return PyConstants.LSString; } }
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected override int NodeIndex { get { return nodeIndex; } }
   
   	/// <summary>
   	/// Separate from PyLiteral's index because this is a distinct static field.
   	/// </summary>
   	private static readonly int nodeIndex = Atom.GetNodeIndex();
   	/// <summary/>
   	[Export(typeof(ISerializerDelegate))]
   	protected class Serializer : PyLiteral.Serializer
   	{
   		/// <summary/>
   		protected override PyLiteral CreateObject( SerializerContext ctx )
   		{
   			// Returning this subclass from CreateObject keeps deserialized values as PyLSString.
   			var token = new PyLSString();
   			return token;
   		}
   		/// <summary/>
   		public override long Key { get { return uniqueKey; } }
   	}
   	/// <summary>
   	/// Distinct key for the PyLSString serializer.
   	/// </summary>
   	private const long uniqueKey = 637830954182127316L;
   }
   /// <summary/>
   public class PyLString : PyLiteral
   {
   	/// <summary/>
   	protected PyLString() {}
   
   	/// <summary>
   	/// Mirrors PyLSString, but uses the MDString literal kind on the AtomMetadata path and
   	/// ToLString on the emit path.
   	/// </summary>
   	internal PyLString( string value, ref AtomMetadata md )
   	: base( value, AllLiteralKind.MDString, ref md ) {}
   	internal PyLString( string value, ref EmitMetadata md )
   	: base( value.ToLString(), ref md ) {}
   
   	/// <summary/>
   	protected override Flag Flags { get { return ( Flag )1; } }
   	/// <summary/>
   	public static implicit operator PyLString( string value ) => PyEmit.Instance.LString( value );
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected override int AstType { get { return PyConstants.LString; } }
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected override int NodeIndex { get { return nodeIndex; } }
   
   	/// <summary>
   	/// Per-class node index, assigned once when the type initializes.
   	/// </summary>
   	private static readonly int nodeIndex = Atom.GetNodeIndex();
   	/// <summary/>
   	[Export(typeof(ISerializerDelegate))]
   	protected class Serializer : PyLiteral.Serializer
   	{
   		/// <summary/>
   		protected override PyLiteral CreateObject( SerializerContext ctx )
   		{
   			// Keeps deserialized values typed as PyLString.
   			var token = new PyLString();
   			return token;
   		}
   		/// <summary/>
   		public override long Key { get { return uniqueKey; } }
   	}
   	/// <summary>
   	/// Distinct key for the PyLString serializer.
   	/// </summary>
   	private const long uniqueKey = 637830954182137314L;
   }
   /// <summary>
   /// Describes the name of a _variable, without making further semantic
   /// assumption about that _text.
   /// </summary>
   public class PyName : PyAtom, IUnfixedAtom
   {
   	/// <summary>
   	/// Both constructors pass the name text to PyAtom unchanged, with no kind value, unlike the
   	/// keyword and literal atoms.
   	/// </summary>
   	internal PyName( string value, ref AtomMetadata md )
   	: base( value, ref md ) {}
   	internal PyName( string value, ref EmitMetadata md )
   	: base( value, ref md ) {}
   
   	/// <summary>
   	/// Used only by the nested serializer to create an instance before reading.
   	/// </summary>
   	internal PyName() {}
   
   	/// <summary/>
   	public static implicit operator PyName( string name )
   	{
   		// A plain string converts through CreateFrom to PyEmit.Name with default comments. For
   		// example, assigning "x" where a PyName is expected gives a node whose Text is "x".
   		return CreateFrom( name );
   	}
   
   	/// <summary/>
   	public static PyName CreateFrom( string name )
   	{
   		return PyEmit.Instance.Name( name );
   	}
   	/// <summary/>
   	protected override Flag Flags { get { return ( Flag )1; } }
   	/// <summary/>
   	public override bool SEquals( IAst other )
   	{
   		// Names are equal when their Text matches exactly, with ordinal string equality. Two "x"
   		// names carrying different comments therefore compare equal.
   		PyName otherObj = other as PyName;
   		return( otherObj != null ) && ( otherObj.Text == this.Text );
   	}
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected override int AstType { get { return PyConstants.Name; } }
   	/// <summary/>
   	[ExcludeFromCodeCoverage]
   	protected override int NodeIndex { get { return nodeIndex; } }
   
   	/// <summary>
   	/// PyName gets its own node index at type initialization.
   	/// </summary>
   	private static readonly int nodeIndex = Atom.GetNodeIndex();
   	/// <summary/>
   	[Export(typeof(ISerializerDelegate))]
   	private class Serializer : Atom.Serializer<PyName>
   	{
   		/// <summary/>
   		protected override PyName CreateObject( SerializerContext ctx )
   		{
   			// CreateObject relies on the internal parameterless constructor.
   			var token = new PyName();
   			return token;
   		}
   		/// <summary/>
   		public override long Key { get { return uniqueKey; } }
   	}
   	/// <summary>
   	/// Distinct key for the PyName serializer.
   	/// </summary>
   	private const long uniqueKey = 637792139974537635L;
   }
}
