/*
 * Defines two Spark SQL statement nodes: one for CREATE WIDGET, holding the create, widget and
 * text keywords, a name and a default clause, and one for REMOVE WIDGET, holding two keywords and
 * a name. Each node shows its children to the shared tree code as numbered slots, in field order.
 * It rebuilds itself through SparkEmit for copies and replacements, and offers a Builder that
 * edits only the name and default clause. It writes and reads its children through an exported
 * serializer. The validating constructors reject null children, while the error constructors leave
 * every child field unset.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Hv.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Spark.Sql.Ast
{
	#region SparkCreateWidget
	/// <summary>
	/// CREATE WIDGET statement node whose five children are fixed in the order Create, Widget,
	/// Text, Name, DefaultClause, and that order is shared by slots, Replace and serialization.
	/// </summary>
	[Category ( "Statement", true, false )]
	[GrammarElement ( "CREATE WIDGET", true, false )]
	public class SparkCreateWidget : SqlStat, ISqlTopLevelStatement, IScriptTopLevelElement
	{
		public readonly SqlKeyword Create;
		public readonly SparkKeyword Widget;
		public readonly SqlKeyword Text;
		public readonly SqlName Name;
		public readonly SqlDefaultClause DefaultClause;
		public const string NodeName = "CreateWidget";
		private static readonly Nil InitToken;
		/// <summary>
		/// Reading SparkLanguageServices.InitToken here makes the first use of this type also
		/// initialize that class.
		/// </summary>
		static SparkCreateWidget ()
		{
		    // Every constructor reads the copied token and discards the value.
		    InitToken = SparkLanguageServices.InitToken;
		}

		#region Constructors

		/// <summary>
		/// Validating entry point: MemberValidation runs inside the chained argument list, so it
		/// runs before any field is assigned. It returns true or throws, so create is always passed
		/// on unchanged and the null branch is never reached.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkCreateWidget (	SqlKeyword create, SparkKeyword widget, SqlKeyword text, SqlName name, SqlDefaultClause defaultClause )
			: this ( MemberValidation(create, widget, text, name, defaultClause) ? create : null, widget, text, name, defaultClause, 0 )
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation ( SqlKeyword create, SparkKeyword widget, SqlKeyword text, SqlName name, SqlDefaultClause defaultClause )
		{ 
			// Children are checked in declaration order, and only the first null one is reported.
			// For example, if create and name are both null, the exception names "Create".
			var missingMember = create == null ? "Create" : widget == null ? "Widget" : text == null ? "Text" : name == null ? "Name" : defaultClause == null ? "DefaultClause" : null;
			if ( missingMember != null ) throw new ArgumentNullException( missingMember, "SparkCreateWidget must not contain null members." );
			return true;
		}

		/// <summary>
		/// The unused int parameter keeps this signature apart from the validating five-argument
		/// constructor. The serializer calls it to assign children without any null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkCreateWidget (	SqlKeyword create, SparkKeyword widget, SqlKeyword text, SqlName name, SqlDefaultClause defaultClause, int __filler)
			: base(0)
		{
		    _ = InitToken;
			Create = create;
			Widget = widget;
			Text = text;
			Name = name;
			DefaultClause = defaultClause;
		}

		/// <summary>
		/// Same check as above, but the node also takes its source location from locationInfo and
		/// is marked as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkCreateWidget ( SqlKeyword create, SparkKeyword widget, SqlKeyword text, SqlName name, SqlDefaultClause defaultClause, ref Zenletia.Common.AST.LocationInfo locationInfo ) 
			: this (ref locationInfo, MemberValidation(create, widget, text, name, defaultClause) ? create : null, widget, text, name, defaultClause) 
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkCreateWidget ( ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword create, SparkKeyword widget, SqlKeyword text, SqlName name, SqlDefaultClause defaultClause ) : base ( ref locationInfo, false )
		{
		    _ = InitToken;
			Create = create;
			Widget = widget;
			Text = text;
			Name = name;
			DefaultClause = defaultClause;
		}

		/// <summary>
		/// Error-node constructors keep only location or raw text, so every child field stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkCreateWidget ( ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError ) : base ( ref locationInfo, isError )
		{
		    _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkCreateWidget ( Sequence<PlainAtom> text ) : base ( text )
		{
		    _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkCreateWidget ( ref Zenletia.Common.AST.LocationInfo locationInfo ) : base ( ref locationInfo, true )
		{
		    _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SparkCreateWidget ( PlainAtom node ) : base ( node )
		{
		    _ = InitToken;
		}
		#endregion

		#region Overrides and visitor

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SparkConstants.CreateWidget; }
		}

		/// <summary>
		/// Maps index 0..4 to the children in field order. Any other index throws, so callers must
		/// stay below SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot ( int index, ref Slot slot )
		{
			switch ( index )
			{
				case 0:	return slot.Fill(Create);
				case 1:	return slot.Fill(Widget);
				case 2:	return slot.Fill(Text);
				case 3:	return slot.Fill(Name);
				case 4:	return slot.Fill(DefaultClause);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must match the number of cases in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get {	return 5; } }

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return SparkLanguageServices.Instance; }
		}

		#endregion

		#region Factory

		/// <summary>
		/// Used by the shared Factory machinery to make error nodes from a location or raw atoms,
		/// and to open a Builder for an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkCreateWidget, Builder>
		{
			protected override SparkCreateWidget CreateErrorNode ( ref Zenletia.Common.AST.LocationInfo location )
			{
				return new SparkCreateWidget( ref location );
			}
			protected override SparkCreateWidget CreateErrorNode ( Sequence<PlainAtom> text )
			{
				return new SparkCreateWidget ( text );
			}
			public override Builder CreateBuilder ( SparkCreateWidget node )
			{
				return new Builder ( node );
			}
		}
		/// <summary>
		/// Created lazily on first access of Factory and then reused.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<SparkCreateWidget, Builder> Factory { get { return factory ?? (factory = new NodeFactory ()); } }

		#endregion

		#region Copy and replace

		/// <summary>
		/// Only the name and default clause can be replaced, and the three keywords are always
		/// carried over. A null argument means keep the current child, so Copy(defaultClause: d)
		/// keeps Name and swaps in d. Copy cannot clear a child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkCreateWidget Copy ( SqlName name = null,  SqlDefaultClause defaultClause = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null )
		{
			var copiedNode = SparkEmit.Instance.CreateCreateWidget (  this.Create,  this.Widget,  this.Text,  name ?? this.Name,  defaultClause ?? this.DefaultClause );
			TrackCopy ( copiedNode, trackerTokenSource );
			return copiedNode;
		}

		/// <summary>
		/// Each child goes through the context in slot order, and the node is rebuilt from whatever
		/// the context returns.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace ( Zenletia.Common.Tools.ReplacerContext ctx )
		{
			return SparkEmit.Instance.CreateCreateWidget (  ctx.Apply ( this.Create ),  ctx.Apply ( this.Widget ),  ctx.Apply ( this.Text ),  ctx.Apply ( this.Name ),  ctx.Apply ( this.DefaultClause ) );
		}

		#endregion

		#region Builder
		/// <summary>
		/// Edits a SparkCreateWidget through its two replaceable children. The keywords are not
		/// tracked here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkCreateWidget>
		{
			#region Members
				 private BaseBuilder.Member<SqlName> name;
				 private BaseBuilder.Member<SqlDefaultClause> defaultClause;
		
			#endregion
			#region Constructors

	        /// <summary>
	        /// With an origin, both members start from its current children, so an untouched Build
	        /// gives back an equal copy. Without one, both start empty.
	        /// </summary>
	        public Builder ( SparkCreateWidget origin = null ) : base ( origin )
	        {
		        if ( origin == null ) return;
				 name.Value = origin.Name;
				 defaultClause.Value = origin.DefaultClause;
	        }

			#endregion

			#region Properties
			public override int TypeId
			{
				get { return SparkConstants.CreateWidget; }
			}
			public SqlName Name
			{
				get { return name.Value; }
				// Null is refused at once, and the message names the property, for example "Name
				// value can't be null.".
				set { name.SetValue ( value ?? throw new ArgumentNullException(nameof(value), (nameof(Name) + " value can't be null.")), this ); }
			}
			/// <summary>
			/// Hands out a child builder for the name slot, made by the given factory, so the name
			/// can be edited in place rather than replaced.
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder ( factory, ref name );
			}
			public void SetNameBuilder<TNode> ( IAstBuilder<TNode> builder ) where TNode : SqlName
			{
				name.SetBuilder ( builder, this );
			} 
			public MemberProxy<SqlName> GetNameSlot()
			{
				// The static lambda returns a ref to the field, so the proxy reads and writes this
				// builder's member without capturing state.
				return CreateMemberProxy( this, static s => ref s.name );
			}
			public SqlDefaultClause DefaultClause
			{
				get { return defaultClause.Value; }
				set { defaultClause.SetValue ( value ?? throw new ArgumentNullException(nameof(value), (nameof(DefaultClause) + " value can't be null.")), this ); }
			}
			public TBuilder GetDefaultClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDefaultClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder ( factory, ref defaultClause );
			}
			public void SetDefaultClauseBuilder<TNode> ( IAstBuilder<TNode> builder ) where TNode : SqlDefaultClause
			{
				defaultClause.SetBuilder ( builder, this );
			} 
			public MemberProxy<SqlDefaultClause> GetDefaultClauseSlot()
			{
				return CreateMemberProxy( this, static s => ref s.defaultClause );
			}

			#endregion

			#region Builder implementation
			/// <summary>
			/// Each child comes from its builder if one was set, else from its stored Value. With
			/// an origin the result is a Copy of it, tracked by CopyTrackerToken.
			/// </summary>
			protected override SparkCreateWidget BuildImpl ()
			{
				if ( Origin != null ) return Origin.Copy ( ( name.GetValue() ), ( ((IBuilder<SqlDefaultClause>)defaultClause.Builder)?.Build() ?? defaultClause.Value ), CopyTrackerToken );
				try {
					// Without an origin the node is made from the name, default clause and
					// Comments alone. A missing child's ArgumentNullException is rethrown through
					// GetMissingMemberException.
					return SparkEmit.Instance.CreateWidget ( ( name.GetValue() ), ( ((IBuilder<SqlDefaultClause>)defaultClause.Builder)?.Build() ?? defaultClause.Value ), Comments ); 
				} 
				catch ( ArgumentNullException missingMember ) { throw GetMissingMemberException ( missingMember ); }
			}
			#endregion
		}
		#endregion

		#region Serializator

		/// <summary>
		/// Exported for MEF discovery as an ISerializerDelegate. Key identifies this serializer, so
		/// it must stay fixed for data that is already written.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<SparkCreateWidget>
		{
			const long uniqueKey = 639276723765343146;
			public override long Key { get { return uniqueKey; } }
    
			/// <summary>
			/// Children are written in slot order. CreateObject reads them back in the same order,
			/// so the two methods must change together.
			/// </summary>
			protected override void WriteChildren ( SparkCreateWidget node, SerializerContext ctx )
			{
				ctx.Write ( node.Create );
				ctx.Write ( node.Widget );
				ctx.Write ( node.Text );
				ctx.Write ( node.Name );
				ctx.Write ( node.DefaultClause );
			}

			protected override SparkCreateWidget CreateObject ( SerializerContext ctx )
			{
				// Uses the unchecked filler constructor, so a stream holding null children gives a
				// node with null fields instead of an exception.
				return new SparkCreateWidget ( (SqlKeyword)ctx.Read (),  (SparkKeyword)ctx.Read (),  (SqlKeyword)ctx.Read (),  (SqlName)ctx.Read (),  (SqlDefaultClause)ctx.Read ()  , 0 );
			}
		}

		#endregion
	}
	#endregion
	
	#region SparkRemoveWidget
	/// <summary>
	/// REMOVE WIDGET statement node with three children, Remove, Widget and Name, in that fixed
	/// order. Its structure matches the create node, minus the text keyword and default clause.
	/// </summary>
	[Category ( "Statement", true, false )]
	[GrammarElement ( "REMOVE WIDGET", true, false )]
	public class SparkRemoveWidget : SqlStat, ISqlTopLevelStatement, IScriptTopLevelElement
	{
		public readonly SparkKeyword Remove;
		public readonly SparkKeyword Widget;
		public readonly SqlName Name;
		public const string NodeName = "RemoveWidget";
		private static readonly Nil InitToken;
		/// <summary>
		/// As in the create node, reading SparkLanguageServices.InitToken here makes the first use
		/// of this type also initialize that class.
		/// </summary>
		static SparkRemoveWidget ()
		{
		    InitToken = SparkLanguageServices.InitToken;
		}

		#region Constructors

		/// <summary>
		/// MemberValidation runs in the chained argument list and either throws or lets remove
		/// through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkRemoveWidget (	SparkKeyword remove, SparkKeyword widget, SqlName name )
			: this ( MemberValidation(remove, widget, name) ? remove : null, widget, name, 0 )
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation ( SparkKeyword remove, SparkKeyword widget, SqlName name )
		{ 
			// The first null child in declaration order is reported. If all three are null, the
			// exception names "Remove".
			var missingMember = remove == null ? "Remove" : widget == null ? "Widget" : name == null ? "Name" : null;
			if ( missingMember != null ) throw new ArgumentNullException( missingMember, "SparkRemoveWidget must not contain null members." );
			return true;
		}

		/// <summary>
		/// The extra int parameter keeps this signature apart from the validating one. The
		/// serializer uses this constructor and skips the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkRemoveWidget (	SparkKeyword remove, SparkKeyword widget, SqlName name, int __filler)
			: base(0)
		{
		    _ = InitToken;
			Remove = remove;
			Widget = widget;
			Name = name;
		}

		/// <summary>
		/// Validating constructor that also records the source location and marks the node as not
		/// an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkRemoveWidget ( SparkKeyword remove, SparkKeyword widget, SqlName name, ref Zenletia.Common.AST.LocationInfo locationInfo ) 
			: this (ref locationInfo, MemberValidation(remove, widget, name) ? remove : null, widget, name) 
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkRemoveWidget ( ref Zenletia.Common.AST.LocationInfo locationInfo, SparkKeyword remove, SparkKeyword widget, SqlName name ) : base ( ref locationInfo, false )
		{
		    _ = InitToken;
			Remove = remove;
			Widget = widget;
			Name = name;
		}

		/// <summary>
		/// Error-node constructors set no children, so Remove, Widget and Name stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkRemoveWidget ( ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError ) : base ( ref locationInfo, isError )
		{
		    _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkRemoveWidget ( Sequence<PlainAtom> text ) : base ( text )
		{
		    _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkRemoveWidget ( ref Zenletia.Common.AST.LocationInfo locationInfo ) : base ( ref locationInfo, true )
		{
		    _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SparkRemoveWidget ( PlainAtom node ) : base ( node )
		{
		    _ = InitToken;
		}
		#endregion

		#region Overrides and visitor

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SparkConstants.RemoveWidget; }
		}

		/// <summary>
		/// Index 0 is Remove, 1 is Widget and 2 is Name. Other indexes throw, in line with
		/// SlotCount of 3.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot ( int index, ref Slot slot )
		{
			switch ( index )
			{
				case 0:	return slot.Fill(Remove);
				case 1:	return slot.Fill(Widget);
				case 2:	return slot.Fill(Name);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get {	return 3; } }

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return SparkLanguageServices.Instance; }
		}

		#endregion

		#region Factory

		/// <summary>
		/// Supplies error nodes and builders for the Factory property below, in the same way as the
		/// create node's factory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkRemoveWidget, Builder>
		{
			protected override SparkRemoveWidget CreateErrorNode ( ref Zenletia.Common.AST.LocationInfo location )
			{
				return new SparkRemoveWidget( ref location );
			}
			protected override SparkRemoveWidget CreateErrorNode ( Sequence<PlainAtom> text )
			{
				return new SparkRemoveWidget ( text );
			}
			public override Builder CreateBuilder ( SparkRemoveWidget node )
			{
				return new Builder ( node );
			}
		}
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<SparkRemoveWidget, Builder> Factory { get { return factory ?? (factory = new NodeFactory ()); } }

		#endregion

		#region Copy and replace

		/// <summary>
		/// Only the name can be replaced. Passing null keeps the current name, and both keywords
		/// are always carried over.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkRemoveWidget Copy ( SqlName name = null,  Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null )
		{
			var copiedNode = SparkEmit.Instance.CreateRemoveWidget (  this.Remove,  this.Widget,  name ?? this.Name );
			TrackCopy ( copiedNode, trackerTokenSource );
			return copiedNode;
		}

		/// <summary>
		/// Rebuilds the node from the context's result for each child, in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace ( Zenletia.Common.Tools.ReplacerContext ctx )
		{
			return SparkEmit.Instance.CreateRemoveWidget (  ctx.Apply ( this.Remove ),  ctx.Apply ( this.Widget ),  ctx.Apply ( this.Name ) );
		}

		#endregion

		#region Builder
		/// <summary>
		/// Edits only the name. The two keywords come from the origin when copying, and are not
		/// tracked by the builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkRemoveWidget>
		{
			#region Members
				 private BaseBuilder.Member<SqlName> name;
		
			#endregion
			#region Constructors

	        /// <summary>
	        /// Without an origin the name starts empty and must be set before Build.
	        /// </summary>
	        public Builder ( SparkRemoveWidget origin = null ) : base ( origin )
	        {
		        if ( origin == null ) return;
				 name.Value = origin.Name;
	        }

			#endregion

			#region Properties
			public override int TypeId
			{
				get { return SparkConstants.RemoveWidget; }
			}
			public SqlName Name
			{
				get { return name.Value; }
				// Null is rejected with a message naming the Name property.
				set { name.SetValue ( value ?? throw new ArgumentNullException(nameof(value), (nameof(Name) + " value can't be null.")), this ); }
			}
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder ( factory, ref name );
			}
			public void SetNameBuilder<TNode> ( IAstBuilder<TNode> builder ) where TNode : SqlName
			{
				name.SetBuilder ( builder, this );
			} 
			/// <summary>
			/// Same ref-returning static lambda pattern as the create builder, giving a proxy over
			/// this builder's name member.
			/// </summary>
			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy( this, static s => ref s.name );
			}

			#endregion

			#region Builder implementation
			/// <summary>
			/// With an origin, copies it with the current name. Otherwise the node is made from the
			/// name and Comments, and a missing name surfaces through GetMissingMemberException.
			/// </summary>
			protected override SparkRemoveWidget BuildImpl ()
			{
				if ( Origin != null ) return Origin.Copy ( ( name.GetValue() ), CopyTrackerToken );
				try {
					return SparkEmit.Instance.RemoveWidget ( ( name.GetValue() ), Comments ); 
				} 
				catch ( ArgumentNullException missingMember ) { throw GetMissingMemberException ( missingMember ); }
			}
			#endregion
		}
		#endregion

		#region Serializator

		/// <summary>
		/// Exported serializer for the remove node, with its own fixed key.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<SparkRemoveWidget>
		{
			const long uniqueKey = 639276723765347214;
			public override long Key { get { return uniqueKey; } }
    
			/// <summary>
			/// Writes the three children in slot order, the same order CreateObject reads them.
			/// </summary>
			protected override void WriteChildren ( SparkRemoveWidget node, SerializerContext ctx )
			{
				ctx.Write ( node.Remove );
				ctx.Write ( node.Widget );
				ctx.Write ( node.Name );
			}

			protected override SparkRemoveWidget CreateObject ( SerializerContext ctx )
			{
				// Reads back Remove, Widget and Name in write order through the filler
				// constructor, so no null check is made.
				return new SparkRemoveWidget ( (SparkKeyword)ctx.Read (),  (SparkKeyword)ctx.Read (),  (SqlName)ctx.Read ()  , 0 );
			}
		}

		#endregion
	}
	#endregion
}
