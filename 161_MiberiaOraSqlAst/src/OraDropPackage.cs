/*
 * Models a DROP PACKAGE statement with an optional BODY keyword as an immutable syntax-tree node,
 * which the assessment attributes tag as DDL. Drop, Package and PackageName are required and
 * checked for null by the internal constructors; Body is an Option and may be empty. GetSlot
 * exposes the four children in the order Drop, Package, Body, PackageName, and the serializer
 * writes and reads them in that same order. The nested Builder holds an optional Body flag and a
 * PackageName member. It either copies an origin node with those overrides or asks
 * OraEmit.Instance to build a new statement.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using ICompound = Zenletia.Common.AST.ICompound;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Nil = Zenletia.Common.Nil;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Sql.Ast
{
	[GrammarElement("DROP PACKAGE")]
	[Category("DDL")]
	public class OraDropPackage: SqlDataDefinitionLanguage, ISqlCodeUnit, IScriptTopLevelElement, ISqlReferencingElement, ISqlNamedElement
	{
		#region Constants

		public const string NodeName = "DropPackage";

		#endregion

		public readonly SqlKeyword Drop;
	
		public readonly OraKeyword Package;
	
		public readonly Option<OraKeyword> Body;
	
		public readonly SqlName PackageName;
	
		private static readonly Nil InitToken;

		static OraDropPackage()
		{
			InitToken = OraLanguageServices.InitToken;
		}

		/// <summary>
		/// Fixed category string for this code unit; it is the same whether or not BODY is present.
		/// </summary>
		public string CodeUnitCategory => "PACKAGE";

		public ElementKind GetElementKind() => ElementKind.DropPackage;

		/// <summary>
		/// Validation runs inside the conditional before chaining. Body is not checked because an
		/// empty Option is allowed.
		/// </summary>
		internal OraDropPackage( SqlKeyword drop, OraKeyword package, Option<OraKeyword> body, SqlName packageName )
			: this( MemberValidation( drop, package, packageName )
				? drop
				: default ,
				package,
				body,
				packageName,
			 0 )
		{}

		/// <summary>
		/// Reports only the first null member in the order Drop, Package, PackageName; with drop
		/// and packageName both null, the message names Drop.
		/// </summary>
		private static bool MemberValidation(  SqlKeyword drop, OraKeyword package, SqlName packageName )
		{
			string message = (
				drop == null ? "Drop" :
				package == null ? "Package" :
				packageName == null ? "PackageName" :
				null );
			if( message != null )
				throw new ArgumentNullException( message, "OraDropPackage must not contain null members." );
			
			return true;
		}

		/// <summary>
		/// Unchecked constructor, reached after validation or straight from the serializer; the int
		/// only tells this overload apart from the others.
		/// </summary>
		protected OraDropPackage( SqlKeyword drop, OraKeyword package, Option<OraKeyword> body, SqlName packageName, int __filler )
			: base(  0 )
		{
			Nil init = InitToken;
		
			this.Drop = drop;
			this.Package = package;
			this.Body = body;
			this.PackageName = packageName;
		}

		internal OraDropPackage( SqlKeyword drop, OraKeyword package, Option<OraKeyword> body, SqlName packageName, ref LocationInfo locationInfo )
			: this( ref locationInfo,
				MemberValidation( drop, package, packageName )
				? drop
				: default ,
				package,
				body,
				packageName )
		{}

		protected OraDropPackage( ref LocationInfo locationInfo, SqlKeyword drop, OraKeyword package, Option<OraKeyword> body, SqlName packageName )
			: base( ref locationInfo, false )
		{
			Nil init = InitToken;
		
			this.Drop = drop;
			this.Package = package;
			this.Body = body;
			this.PackageName = packageName;
		}

		/// <summary>
		/// Error-node constructor: none of the four members is assigned.
		/// </summary>
		protected OraDropPackage( ref LocationInfo locationInfo, bool isError )
			: base( ref locationInfo, isError )
		{  Nil init = InitToken;}

		// For parser error-management only.
		// Keep it visible only inside the Ast assembly!
		protected internal OraDropPackage( Sequence<PlainAtom> text ) : base( text ) { Nil init = InitToken; }
		protected internal OraDropPackage( ref LocationInfo locationInfo ) : base( ref locationInfo, true ) { Nil init = InitToken; }

		protected OraDropPackage( PlainAtom node ) : base( node ) { Nil init = InitToken; }

		protected override int AstType { get { return OraConstants.DropPackage; } }
		
		/// <summary>
		/// Body fills the slot through its own Option Fill, so the Option itself handles an absent
		/// BODY keyword; any index above 3 throws.
		/// </summary>
		protected override int GetSlot( int index, ref Slot slot )
		{
			switch( index )
			{
				case 0: return slot.Fill( Drop );
				case 1: return slot.Fill( Package );
				case 2: return Body.Fill( ref slot );;
				case 3: return slot.Fill( PackageName );
				default: throw new ArgumentException( "Index out of bounds" );
			}
		}

		protected override int SlotCount { get { return 4; } }
		

		#region Factory

		private class NodeFactory : Factory<OraDropPackage, Builder>
		{
			protected override OraDropPackage CreateErrorNode( ref LocationInfo location )
			{
				return new OraDropPackage( ref location );
			}

			protected override OraDropPackage CreateErrorNode( Sequence<PlainAtom> text )
			{
				return new OraDropPackage( text );
			}

			public override Builder CreateBuilder( OraDropPackage node )
			{
				return new Builder( node );
			}
		}

		private static NodeFactory factory;

		public static Factory<OraDropPackage, Builder> Factory
		{
			get
			{
				if(factory == null) factory = new NodeFactory();

				return factory;
			}
		}

		#endregion

		#region Clonable<Ast> Members

		/// <summary>
		/// The body flag decides the BODY keyword: false drops it (Option.Empty), true inserts a
		/// fresh Keyword.Body, and null keeps this node's Body. A null packageName keeps the
		/// current name. For example, Copy(false) on DROP PACKAGE BODY p gives DROP PACKAGE p,
		/// reusing the same Drop, Package and name objects.
		/// </summary>
		public OraDropPackage Copy(bool? body = null, SqlName packageName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraDropPackage copy = OraEmit.Instance.CreateDropPackage(Drop, Package, (body == false? Option.Empty : body.HasValue && body.Value? (OraKeyword)Keyword.Body : Body), packageName ?? PackageName);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the replacer to each of the four children, including the optional Body, and
		/// builds a new node from the results.
		/// </summary>
		protected override Compound Replace( ReplacerContext ctx )
		{
			return OraEmit.Instance.CreateDropPackage( ctx.Apply( Drop ), ctx.Apply( Package ), ctx.Apply( Body ), ctx.Apply( PackageName ) );
		}
		#endregion

		public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

		#region Serialization

		[Export( typeof( ISerializerDelegate ) )]
		internal class Serializer : CompoundSerializer<OraDropPackage>
		{
			public override long Key { get { return OraDropPackage.uniqueKey; } }

			/// <summary>
			/// The Option writes Body itself, which matches Option&lt;OraKeyword&gt;.Read in
			/// CreateObject; the four writes and the four reads must stay in the same order.
			/// </summary>
			protected override void WriteChildren( OraDropPackage node, SerializerContext ctx )
			{
				ctx.Write( node.Drop );
				ctx.Write( node.Package );
				node.Body.Serialize( ctx );
				ctx.Write( node.PackageName );
			}

			protected override OraDropPackage CreateObject( SerializerContext ctx )
			{
				return new OraDropPackage( (SqlKeyword) ctx.Read(),
				 (OraKeyword) ctx.Read(),
				 Option<OraKeyword>.Read( ctx ),
				 (SqlName) ctx.Read(),
			 0 );
			}
		}

		private const long uniqueKey = 639276723779710389;

		#endregion
		public class Builder: CompoundBuilder<OraDropPackage>
		{
			/// <summary>
			/// Null means no override. BuildImpl then keeps the origin's Body, or passes null to
			/// OraEmit when there is no origin.
			/// </summary>
			private bool? body;
			private Member<SqlName> packageName;

			public Builder(OraDropPackage origin = null)
				: base(origin)
			{
				// Only a present BODY sets the flag, and it sets it to true. An origin without
				// BODY leaves the flag null, which Copy treats as keeping the empty Body.
				if( origin != null )
				{
					if( origin.Body.HasValue )
						body = origin.Body.HasValue;
					packageName.Value = origin.PackageName;
				}
			}

			public override int TypeId { get { return OraConstants.DropPackage; } }

			public bool? Body
			{
				get { return body; }
				set { body = value; SetModified(); }
			}

			public SqlName PackageName
			{
				get { return packageName.Value; }
				// The setter throws on null, so this property cannot be used to clear the name.
				set { packageName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PackageName value can't be null."), this); }
			}

			/// <summary>
			/// Gets a builder for the PackageName member from the given factory, so the name can be
			/// edited as a nested builder.
			/// </summary>
			public TBuilder GetPackageNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref packageName);
			}

			public void SetPackageNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				packageName.SetBuilder(builder, this);
			}

			/// <summary>
			/// Returns a proxy bound by reference to this builder's packageName field.
			/// </summary>
			public MemberProxy<SqlName> GetPackageNameSlot()
			{
				return CreateMemberProxy(this, m => ref m.packageName);
			}

			/// <summary>
			/// With an origin, the result is Origin.Copy with the current body flag and name.
			/// Otherwise OraEmit.Instance.DropPackage builds the statement from the name, the flag
			/// and the comments, and any ArgumentNullException it throws becomes the exception
			/// GetMissingMemberException returns.
			/// </summary>
			protected override OraDropPackage BuildImpl()
			{
				if( this.Origin != null )
					return Origin.Copy( body, packageName.GetValue(), CopyTrackerToken );

				try
				{
					return OraEmit.Instance.DropPackage( packageName.GetValue(), body, Comments );
				}
				catch( ArgumentNullException ex )
				{
					throw GetMissingMemberException( ex );
				}
			}
			}
	}
}
