/*
 * Defines an immutable syntax-tree node for a parenthesized, comma-separated column list made of
 * an opening punctuator, a sequence of Db2Column items separated by SqlComma, and a closing
 * punctuator. The internal constructors check that none of the three members is null, then hand
 * off to protected constructors that store them. Error-node constructors leave the members unset.
 * Traversal reads the members through three slots, while copying and replacement rebuild the node
 * through Db2Emit.Instance. The nested serializer writes and reads the members in one fixed order,
 * and the nested Builder changes only the column sequence before producing a new node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast;

[ExcludeFromCodeCoverage]
public class Db2ColumnList : Db2Compound
{
	public readonly SqlPunctuator Lpar;
	public readonly Sequence<Db2Column, SqlComma> ColumnNames;
	public readonly SqlPunctuator Rpar;

	public const string NodeName = "ColumnList";

	private const long uniqueKey = 639276723740320977L;

/// <summary>
/// MemberValidation runs inside the constructor initializer, so the null check happens before any
/// base constructor. It either returns true or throws, so the ternary always passes lpar on. The
/// trailing 0 selects the storing overload.
/// </summary>
internal Db2ColumnList( SqlPunctuator lpar, Sequence<Db2Column, SqlComma> columnNames, SqlPunctuator rpar )
		: this ( MemberValidation( lpar, columnNames, rpar ) ? lpar : null, columnNames,
			rpar , 0 ) {
	}

private static bool MemberValidation( SqlPunctuator lpar, Sequence<Db2Column, SqlComma> columnNames, SqlPunctuator rpar ) {
		// The members are checked in the order Lpar, ColumnNames, Rpar, and only the first null
		// one is named. For example, if both lpar and rpar are null, "Lpar" is reported.
		string missingMemberName = lpar == null ? "Lpar" : columnNames == null ? "ColumnNames" : rpar == null ? "Rpar" : null;
		if ( missingMemberName != null )
			throw new ArgumentNullException( missingMemberName, "Db2ColumnList must not contain null members." );
		return true;
	}

/// <summary>
/// The int parameter only tells this overload apart from the validating one. It stores the members
/// without checks, which the deserializer relies on.
/// </summary>
protected Db2ColumnList( SqlPunctuator lpar, Sequence<Db2Column, SqlComma> columnNames, SqlPunctuator rpar, int __filler )
		: base(0) {
		this.Lpar = lpar;
		this.ColumnNames = columnNames;
		this.Rpar = rpar;
	}

/// <summary>
/// This does the same validation as the other internal constructor, but the node keeps the given
/// source location and is marked as not an error.
/// </summary>
internal Db2ColumnList( SqlPunctuator lpar, Sequence<Db2Column, SqlComma> columnNames, SqlPunctuator rpar, ref LocationInfo locationInfo )
		: this ( ref locationInfo, MemberValidation( lpar, columnNames, rpar ) ? lpar : null, columnNames,
			rpar ) {
	}

protected Db2ColumnList( ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<Db2Column, SqlComma> columnNames, SqlPunctuator rpar ) : base(ref locationInfo, false) {
		this.Lpar = lpar;
		this.ColumnNames = columnNames;
		this.Rpar = rpar;
	}

	protected Db2ColumnList( ref LocationInfo locationInfo, bool isError ) : base(ref locationInfo, isError) {
	}

protected internal Db2ColumnList( Sequence<PlainAtom> text ) : base(text) {
	}

/// <summary>
/// This is an error-node constructor: the base receives isError true, and Lpar, ColumnNames and
/// Rpar stay null.
/// </summary>
protected internal Db2ColumnList( ref LocationInfo locationInfo ) : base(ref locationInfo, true) {
	}

	protected Db2ColumnList( PlainAtom node ) : base(node) {
	}

	protected override int AstType
	{
		get {
			return Db2Constants.ColumnList;
		}
	}

	/// <summary>
	/// The slot indices follow member order (0 Lpar, 1 ColumnNames, 2 Rpar) and must agree with
	/// SlotCount. The sequence fills the slot itself instead of being cast to Atom.
	/// </summary>
	protected override int GetSlot( int index, ref Slot slot )
	{
		switch ( index )
		{
			case 0:
				return slot.Fill( (Atom) this.Lpar );
			case 1:
				return this.ColumnNames.Fill( ref slot );
			case 2:
				return slot.Fill( (Atom) this.Rpar );
			default:
				throw new ArgumentException( "Index out of bounds" );
		}
	}

	protected override int SlotCount
	{
		get {
			return 3;
		}
	}

	/// <summary>
	/// The factory is created lazily on the first read of the Factory property.
	/// </summary>
	private static Db2ColumnList.NodeFactory factory;

	public static Factory<Db2ColumnList, Db2ColumnList.Builder> Factory
	{
		get {
			return Db2ColumnList.factory != null ? Db2ColumnList.factory : ( Db2ColumnList.factory = new Db2ColumnList.NodeFactory() );
		}
	}

	/// <summary>
	/// Only the column sequence can be swapped in, and Lpar and Rpar are reused from this node. A
	/// null argument keeps the current sequence. The new node is registered through TrackCopy
	/// before it is returned.
	/// </summary>
	public Db2ColumnList Copy(
		 Sequence<Db2Column, SqlComma> columnNames = null,
		 ICopyTrackerTokenSource trackerTokenSource = null )
	{
		Db2ColumnList node = Db2Emit.Instance.CreateColumnList( this.Lpar, columnNames != null ? columnNames : this.ColumnNames, this.Rpar );
		this.TrackCopy(node, trackerTokenSource );
		return node;
	}

	/// <summary>
	/// The replacer context is applied to each member in slot order, and a new node is built from
	/// the results.
	/// </summary>
	protected override Compound Replace( ReplacerContext ctx )
	{
		return Db2Emit.Instance.CreateColumnList(ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<Db2Column, SqlComma>(this.ColumnNames), ctx.Apply<SqlPunctuator>(this.Rpar));
	}

	private class NodeFactory : Factory<Db2ColumnList, Db2ColumnList.Builder>
	{
		protected override Db2ColumnList CreateErrorNode( ref LocationInfo location )
		{
			return new Db2ColumnList( ref location );
		}

		protected override Db2ColumnList CreateErrorNode( Sequence<PlainAtom> text )
		{
			return new Db2ColumnList( text );
		}

		public override Db2ColumnList.Builder CreateBuilder( Db2ColumnList node )
		{
			return new Db2ColumnList.Builder( node );
		}
	}

/// <summary>
/// The Export attribute makes this class available as an ISerializerDelegate. Its Key ties
/// serialized data to this node type.
/// </summary>
[Export( typeof ( ISerializerDelegate ) )]
	internal class Serializer : Compound.CompoundSerializer<Db2ColumnList>
	{
		public override long Key
		{
			get {
				return Db2ColumnList.uniqueKey;
			}
		}

		protected override void WriteChildren( Db2ColumnList node, SerializerContext ctx )
		{
			ctx.Write<SqlPunctuator>( node.Lpar );
			SequenceExt.Serialize<Db2Column, SqlComma>( node.ColumnNames, ctx );
			ctx.Write<SqlPunctuator>( node.Rpar );
		}

		/// <summary>
		/// Members are read in the order WriteChildren writes them, and the node is built with the
		/// non-validating constructor.
		/// </summary>
		protected override Db2ColumnList CreateObject( SerializerContext ctx )
		{
			return new Db2ColumnList( (SqlPunctuator) ctx.Read(), Sequence<Db2Column, SqlComma>.Read( ctx ), (SqlPunctuator) ctx.Read(), 0 );
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<Db2ColumnList>
	{
		/// <summary>
		/// This holds the origin's sequence or one set directly. Once columnNamesBuilder exists, it
		/// takes precedence in BuildImpl.
		/// </summary>
		private Sequence<Db2Column, SqlComma> columnNames;
		private SequenceBuilder<Db2Column, SqlComma> columnNamesBuilder;

		public Builder( Db2ColumnList origin = null )
			: base( origin )
		{
			if (origin == null )
				return;
			this.columnNames = origin.ColumnNames;
		}

		public override int TypeId
		{
			get {
				return Db2Constants.ColumnList;
			}
		}

		public SequenceBuilder<Db2Column, SqlComma> ColumnNamesBuilder
		{
			get {
				// The sequence builder is created on first access from the current columnNames, so
				// edits made through it start from that sequence.
				return this.columnNamesBuilder != null ? this.columnNamesBuilder : ( this.columnNamesBuilder = this.CreateSequenceBuilder<Db2Column, SqlComma>( this.columnNames ) );
			}
		}

		public Sequence<Db2Column, SqlComma> ColumnNames
		{
			get {
				return this.columnNames;
			}
			// Assigning a sequence discards any pending sequence builder, so the assigned value is
			// the one that gets built.
			set {
				this.columnNames = value;
				this.SetModified();
				this.columnNamesBuilder = (SequenceBuilder<Db2Column, SqlComma>) null;
			}
		}

		/// <summary>
		/// With an origin, the result is a copy, so the origin's punctuators are kept. Otherwise
		/// the node is emitted with the builder's comments, and a null-argument error is rethrown
		/// as the builder's missing-member exception.
		/// </summary>
		protected override Db2ColumnList BuildImpl()
		{
			if ( (object) this.Origin != null )
				return this.Origin.Copy( this.columnNamesBuilder?.Build() ?? this.columnNames, this.CopyTrackerToken );
			try
			{
				return Db2Emit.Instance.ColumnList( this.columnNamesBuilder?.Build() ?? this.columnNames, this.Comments );
			}
			catch ( ArgumentNullException ex )
			{
				throw this.GetMissingMemberException(ex);
			}
		}
	}
}
