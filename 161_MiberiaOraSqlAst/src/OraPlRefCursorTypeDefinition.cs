/*
 * Represents one immutable syntax-tree node made of the keywords Type, Is, Ref and Cursor, a type
 * name, and an optional Return keyword with an optional return type attribute. Its seven children
 * are exposed as ordered slots for tree walking, written and read back in that same order by the
 * nested serializer, and rebuilt by Copy and Replace through OraEmit. The nested Builder edits
 * only the type name, whether Return is present, and the return type. It then builds either by
 * copying an origin node or by emitting a fresh one.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace  Miberia.Ora.Sql.Ast
{
	[ CategoryAttribute ("Statement", true, false)]
	[ GrammarElementAttribute ("CURSOR VARIABLE DECLARATION", true, false) ]
	public  class OraPlRefCursorTypeDefinition : OraPlTypeDefinition
	{
		/// <summary>
		/// Required keyword; the validating constructors reject a null value here, while the filler
		/// and location overloads store whatever they receive.
		/// </summary>
		public readonly SqlKeyword Ref;
		public readonly SqlKeyword Cursor;
		/// <summary>
		/// Optional and never null-checked, because absence is expressed by an empty Option rather
		/// than null.
		/// </summary>
		public readonly Option< SqlKeyword > Return;
		public readonly Option< SqlTypeAttribute > ReturnType;
		public new const string NodeName = "PlRefCursorTypeDefinition";
		
		/// <summary>
		/// The validation call sits inside the constructor initializer so that it runs before
		/// chaining. It returns true or throws, so type is forwarded unchanged. The trailing 0
		/// selects the unvalidated filler overload.
		/// </summary>
		[ ExcludeFromCodeCoverage]
		internal OraPlRefCursorTypeDefinition( OraKeyword type, SqlName typeName, SqlKeyword is_, SqlKeyword ref_, SqlKeyword cursor, Option< SqlKeyword > return_, Option< SqlTypeAttribute > returnType ) : this( MemberValidation( type, typeName, is_, ref_, cursor ) ? type : null, typeName, is_, ref_, cursor, return_, returnType, 0 )
		{}
		
		[ ExcludeFromCodeCoverage]
		private  static bool MemberValidation( OraKeyword type, SqlName typeName, SqlKeyword is_, SqlKeyword ref_, SqlKeyword cursor )
		{
			// Checks members in declaration order and reports only the first null one. For
			// example, if both typeName and ref_ are null, the exception's parameter name is
			// "TypeName". Return and ReturnType are not checked.
			var missingMemberName = type == null ? nameof( Type ) : ( typeName == null ? nameof( TypeName ) : ( is_ == null ? nameof( Is ) : ( ref_ == null ? nameof( Ref ) : ( cursor == null ? nameof( Cursor ) :  null ) ) ) );
			if ( missingMemberName != null )
			{
				throw new ArgumentNullException( missingMemberName, "OraPlRefCursorTypeDefinition must not contain null members." );
			}
			return true;
		}
		
		/// <summary>
		/// The __filler argument only gives this overload a distinct signature; it performs no
		/// validation. The serializer relies on it when reading nodes back.
		/// </summary>
		[ ExcludeFromCodeCoverage]
		protected OraPlRefCursorTypeDefinition( OraKeyword type, SqlName typeName, SqlKeyword is_, SqlKeyword ref_, SqlKeyword cursor, Option< SqlKeyword > return_, Option< SqlTypeAttribute > returnType, int __filler ) : base( type, typeName, is_, 0 )
		{
			Ref = ref_;
			Cursor = cursor;
			Return = return_;
			ReturnType = returnType;
		}
		
		/// <summary>
		/// Same validation as the plain internal constructor, but forwards the caller's location
		/// info to the base.
		/// </summary>
		[ ExcludeFromCodeCoverage]
		internal OraPlRefCursorTypeDefinition( OraKeyword type, SqlName typeName, SqlKeyword is_, SqlKeyword ref_, SqlKeyword cursor, Option< SqlKeyword > return_, Option< SqlTypeAttribute > returnType, ref LocationInfo locationInfo ) : this( ref locationInfo, MemberValidation( type, typeName, is_, ref_, cursor ) ? type : null, typeName, is_, ref_, cursor, return_, returnType )
		{}
		
		[ ExcludeFromCodeCoverage]
		protected OraPlRefCursorTypeDefinition( ref LocationInfo locationInfo, OraKeyword type, SqlName typeName, SqlKeyword is_, SqlKeyword ref_, SqlKeyword cursor, Option< SqlKeyword > return_, Option< SqlTypeAttribute > returnType ) : base( ref locationInfo, type, typeName, is_ )
		{
			Ref = ref_;
			Cursor = cursor;
			Return = return_;
			ReturnType = returnType;
		}
		
		[ ExcludeFromCodeCoverage]
		protected OraPlRefCursorTypeDefinition( ref LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError )
		{}
		
		[ ExcludeFromCodeCoverage]
		protected internal OraPlRefCursorTypeDefinition( Sequence< PlainAtom > text ) : base( text )
		{}
		
		[ ExcludeFromCodeCoverage]
		protected internal OraPlRefCursorTypeDefinition( ref LocationInfo locationInfo ) : base( ref locationInfo, true )
		{}
		
		[ ExcludeFromCodeCoverage]
		protected OraPlRefCursorTypeDefinition( PlainAtom node ) : base( node )
		{}
		
		[ ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.PlRefCursorTypeDefinition;
			}
		}
		
		[ ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Slot slot )
		{
			// The slot order 0 to 6 must match WriteChildren, CreateObject and SlotCount. Optional
			// members fill the slot through their Option, and any index outside 0 to 6 throws
			// ArgumentException.
			switch ( index )
			{
				case 0: return slot.Fill( Type );
				case 1: return slot.Fill( TypeName );
				case 2: return slot.Fill( Is );
				case 3: return slot.Fill( Ref );
				case 4: return slot.Fill( Cursor );
				case 5: return Return.Fill( ref slot );
				case 6: return ReturnType.Fill( ref slot );
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 7;
			}
		}
		
		[ ExcludeFromCodeCoverage]
		public  new static Factory< OraPlRefCursorTypeDefinition, Builder > Factory
		{
			get
			{
				// The factory is created on first access and then reused from the static field.
				return factory ?? ( factory = new NodeFactory() );
			}
		}
		private  static NodeFactory factory;
		
		[ ExcludeFromCodeCoverage]
		[ Export(typeof(ISerializerDelegate))]
		internal  class Serializer : Compound.CompoundSerializer<OraPlRefCursorTypeDefinition>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
			
			protected override void WriteChildren( OraPlRefCursorTypeDefinition node, SerializerContext ctx )
			{
				// The write order here is the read order in CreateObject; changing one without the
				// other corrupts deserialization.
				ctx.Write( node.Type );
				ctx.Write( node.TypeName );
				ctx.Write( node.Is );
				ctx.Write( node.Ref );
				ctx.Write( node.Cursor );
				node.Return.Serialize( ctx );
				node.ReturnType.Serialize( ctx );
			}
			
			protected override OraPlRefCursorTypeDefinition CreateObject( SerializerContext ctx )
			{
				// Goes through the filler constructor, so a deserialized node is not
				// null-validated.
				return new OraPlRefCursorTypeDefinition( (OraKeyword) ctx.Read(), (SqlName) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), Option< SqlKeyword >.Read( ctx ), Option< SqlTypeAttribute >.Read( ctx ), 0 );
			}
		}
		private const long uniqueKey = 639276723780616432;
		
		[ ExcludeFromCodeCoverage]
		private class NodeFactory : Factory< OraPlRefCursorTypeDefinition, Builder >
		{
			protected override OraPlRefCursorTypeDefinition CreateErrorNode( ref LocationInfo location )
			{
				return new OraPlRefCursorTypeDefinition( ref location );
			}
			
			protected override OraPlRefCursorTypeDefinition CreateErrorNode( Sequence< PlainAtom > text )
			{
				return new OraPlRefCursorTypeDefinition( text );
			}
			
			public override Builder CreateBuilder( OraPlRefCursorTypeDefinition node )
			{
				return new Builder( node );
			}
		}
		
		[ ExcludeFromCodeCoverage]
		protected override OraPlTypeDefinition CopyPlTypeDefinition( SqlName typeName, ICopyTrackerTokenSource trackerTokenSource )
		{
			return Copy( typeName: typeName, trackerTokenSource: trackerTokenSource );
		}
		
		/// <summary>
		/// A null or default argument means "keep the current value". return_ is tri-state: null
		/// keeps Return, true installs the shared Return keyword, and false clears it. For example,
		/// Copy(return_: false) drops Return but keeps ReturnType unless returnType is also given.
		/// Type, Is, Ref and Cursor are always reused as they are.
		/// </summary>
		[ ExcludeFromCodeCoverage]
		public new OraPlRefCursorTypeDefinition Copy( SqlName typeName = default, bool? return_ = default, Option< SqlTypeAttribute >? returnType = default, ICopyTrackerTokenSource trackerTokenSource = null )
		{
			var copy = OraEmit.Instance.CreatePlRefCursorTypeDefinition( Type, typeName ?? TypeName, Is, Ref, Cursor, return_.HasValue ? ( return_.Value ? (Option< SqlKeyword >) (SqlKeyword) AnsiSql.AST.Keyword.Return : Option.Empty ) : Return, returnType.HasValue ? returnType.Value : ReturnType );
			// Registers the new node with the tracker token source so the copy can be related to
			// this node.
			TrackCopy( copy, trackerTokenSource );
			return copy;
		}
		
		[ ExcludeFromCodeCoverage]
		protected override Compound Replace( ReplacerContext ctx )
		{
			// Applies the replacer to all seven members in slot order and emits a new node from
			// the results.
			return OraEmit.Instance.CreatePlRefCursorTypeDefinition( ctx.Apply( Type ), ctx.Apply( TypeName ), ctx.Apply( Is ), ctx.Apply( Ref ), ctx.Apply( Cursor ), ctx.Apply( Return ), ctx.Apply( ReturnType ) );
		}
		
		[ ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder< OraPlRefCursorTypeDefinition >
		{
			private BaseBuilder.Member< SqlName > typeName;
			private bool? @return;
			private BaseBuilder.Member< SqlTypeAttribute > returnType;
			public Builder( OraPlRefCursorTypeDefinition origin = default):base(origin)
			{
				if(origin != null)
				{
					this.typeName.Value = origin.TypeName;
					// @return is set only when the origin has Return, and then always to true.
					// Otherwise it stays null, so a later build keeps the origin's value.
					if(origin.Return.HasValue)
					{
						this.@return = origin.Return.HasValue;
					}
					if(origin.ReturnType.HasValue)
					{
						this.returnType.Value = origin.ReturnType.Value;
					}
				}
			}
			
			public override int TypeId
			{
				get
				{
					return OraConstants.PlRefCursorTypeDefinition;
				}
			}
			
			public  SqlName TypeName
			{
				get
				{
					return typeName.Value;
				}
				set
				{
					// Null is rejected here, unlike the ReturnType setter, which accepts null.
					typeName.SetValue( value ?? throw new ArgumentNullException( nameof( value ), "TypeName value can't be null." ), this );
				}
			}
			
			public TBuilder GetTypeNameBuilder< TNode, TBuilder >( IBuilderFactory< TNode, TBuilder > factory ) where TNode : global::Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, global::Zenletia.Common.AST.IAstBuilder< TNode >
			{
				return ( this as global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder ).GetBuilder( factory, ref typeName );
			}
			
			public void SetTypeNameBuilder< TNode >( IAstBuilder< TNode > builder ) where TNode : global::Miberia.AnsiSql.AST.SqlName
			{
				typeName.SetBuilder( builder, this );
			}
			
			public MemberProxy< SqlName > GetTypeNameSlot()
			{
				// The accessor is cached in a static field and shared by all builders; it reaches
				// the private field through MemberRefs.
				return CreateMemberProxy( this, typeNameAccessor ?? ( typeNameAccessor = new MemberAccessor< SqlName, Builder >( MemberRefs.Instance.TypeNameRef ) ) );
			}
			
			public  bool? Return
			{
				get
				{
					return @return;
				}
				set
				{
					@return = value;
					// Marks the builder as modified, because a plain bool? field is not tracked
					// the way Member fields are.
					SetModified();
				}
			}
			
			public  SqlTypeAttribute ReturnType
			{
				get
				{
					return returnType.Value;
				}
				set
				{
					returnType.SetValue( value, this );
				}
			}
			
			public TBuilder GetReturnTypeBuilder< TNode, TBuilder >( IBuilderFactory< TNode, TBuilder > factory ) where TNode : global::Miberia.AnsiSql.AST.SqlTypeAttribute where TBuilder : BaseBuilder, global::Zenletia.Common.AST.IAstBuilder< TNode >
			{
				return ( this as global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder ).GetBuilder( factory, ref returnType );
			}
			
			public void SetReturnTypeBuilder< TNode >( IAstBuilder< TNode > builder ) where TNode : global::Miberia.AnsiSql.AST.SqlTypeAttribute
			{
				returnType.SetBuilder( builder, this );
			}
			
			public MemberProxy< SqlTypeAttribute > GetReturnTypeSlot()
			{
				return CreateMemberProxy( this, returnTypeAccessor ?? ( returnTypeAccessor = new MemberAccessor< SqlTypeAttribute, Builder >( MemberRefs.Instance.ReturnTypeRef ) ) );
			}
			
			protected override OraPlRefCursorTypeDefinition BuildImpl()
			{
				// With an origin, the build is a Copy in which the pending values override the
				// origin's. A child builder for ReturnType takes precedence over a directly set
				// value.
				if ( Origin != null )
				{
					return Origin.Copy( typeName.GetValue(), @return, Option.New((returnType.Builder?.Build()) ?? returnType.Value ), CopyTrackerToken );
				}
				else
				{
					try
					{
						// Without an origin, every required keyword comes from OraEmit, and only
						// the type name, Return flag, return type and Comments are supplied.
						return OraEmit.Instance.PlRefCursorTypeDefinition( typeName.GetValue(), @return, (returnType.Builder?.Build()) ?? returnType.Value, Comments );
					}
					catch ( ArgumentNullException ex )
					{
						// An ArgumentNullException from emission is turned into the builder's
						// missing-member exception.
						throw GetMissingMemberException( ex );
					}
				}
			}
			private static MemberAccessor< SqlName, Builder > typeNameAccessor;
			private static MemberAccessor< SqlTypeAttribute, Builder > returnTypeAccessor;
			[ System.Serializable]
			internal sealed class MemberRefs
			{
				public static readonly MemberRefs Instance = new MemberRefs();
				public MemberRefs() {}
				internal ref BaseBuilder.Member< SqlName > TypeNameRef( Builder builder )
				{
					return ref builder.typeName;
				}
				
				internal ref BaseBuilder.Member< SqlTypeAttribute > ReturnTypeRef( Builder builder )
				{
					return ref builder.returnType;
				}
				
			}
		}
	}
}
