using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using SC = System.Collections;
using System.Collections.Immutable;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	[
		Category("Statement", true, false),
		GrammarElement("UDF PRAGMA", true, false)
	]
	public class OraPlPragmaUdf
		:
		OraPlPragma
	{
		/// <summary>
		/// Created on first read and then reused; it provides error nodes and builders for this
		/// type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<OraPlPragmaUdf, OraPlPragmaUdf.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		private static NodeFactory factory;
		public const string NodeName = "PlPragmaUdf";
		[ExcludeFromCodeCoverage]
		public class Builder
			: 
			CompoundBuilder<OraPlPragmaUdf>
		{
			/// <summary>
			/// There are no member fields to seed; the base keeps the origin for BuildImpl.
			/// </summary>
			public Builder(OraPlPragmaUdf origin = null) : base ( origin )
			{
			}

			public override int TypeId { get { return OraConstants.PlPragmaUdf; } }

			protected override OraPlPragmaUdf BuildImpl()
			{
				// Nothing can differ between the origin and the result, so building is a tracked
				// copy of the origin.
				if ( this.Origin != null )
				{
					return this.Origin.Copy
					(
						trackerTokenSource: this.CopyTrackerToken
					);
				}
				else
				{
					// OraEmit supplies both keywords. An ArgumentNullException from it is rethrown
					// as the builder's missing-member error.
					try
					{
						return OraEmit.Instance.PlPragmaUdf
						(
							comments: this.Comments
						);
					}
					catch ( System.ArgumentNullException ex )
					{
						throw this.GetMissingMemberException ( ex );
					}
				}
			}

		}
		
		[ExcludeFromCodeCoverage]
		internal OraPlPragmaUdf
		( 
			OraKeyword pragma,
			OraKeyword udf
		) : 
			this
			( 
				OraPlPragmaUdf.MemberValidation
				( 
					pragma, 
					udf
				) ? pragma : null, 
				udf, 
				0
			 )
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation
		( 
			OraKeyword pragma,
			OraKeyword udf
		)
		{
            string memberNameOnError = null;
            if ( pragma == null ) memberNameOnError = "Pragma";
            else if ( udf == null ) memberNameOnError = "Udf";
			if ( memberNameOnError != null )
			{
				throw new System.ArgumentNullException ( memberNameOnError, "OraPlPragmaUdf must not contain null members." );
			}
			return true;
		}
		
		public readonly OraKeyword Udf;
		
		/// <summary>
		/// The int only selects this overload. There is no null check, and the serializer's
		/// CreateObject uses this path.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlPragmaUdf
		( 
			OraKeyword pragma,
			OraKeyword udf,
			int __filler 
		) : 
			base
			( 
				pragma, 
				0 
			)
		{
			this.Udf = udf;
		}

		[ExcludeFromCodeCoverage]
		internal OraPlPragmaUdf
		( 
			OraKeyword pragma,
			OraKeyword udf,
			ref LocationInfo locationInfo 
		) 
			: 
			this 
			( 
				ref locationInfo, 
				OraPlPragmaUdf.MemberValidation
				( 
					pragma, 
					udf
				) ? pragma : null, 
				udf 
			)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraPlPragmaUdf
		( 
			ref LocationInfo locationInfo,
			OraKeyword pragma,
			OraKeyword udf 
		) :
			base
			( 
				ref locationInfo, 
				pragma
			)
		{
			this.Udf = udf;
		}
		
		/// <summary>
		/// Sets only the location and error flag, so Udf stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlPragmaUdf
		(
			ref LocationInfo locationInfo,
			bool isError
		)
			:
			base ( ref locationInfo, isError )
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal OraPlPragmaUdf ( Sequence<PlainAtom> text ) : base ( text )
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraPlPragmaUdf ( ref LocationInfo locationInfo ) : base ( ref locationInfo, isError: true )
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlPragmaUdf ( PlainAtom node ) : base ( node )
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.PlPragmaUdf; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot
		( 
			int index,
			ref Slot slot 
		)
		{
			switch ( index ) 
			{
			case 0: 
				return slot.Fill ( ( Atom ) this.Pragma );
			case 1: 
				return slot.Fill ( ( Atom ) this.Udf );
			default: 
				throw new System.ArgumentException ( "Index out of bounds" ) ;
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		
		[ExcludeFromCodeCoverage]
		protected override OraPlPragma CopyPlPragma ( ICopyTrackerTokenSource trackerTokenSource )
		{
			return
			this.Copy
			( 
				trackerTokenSource: trackerTokenSource 
			);
		}
		
		/// <summary>
		/// With no member to override, the clone is built through OraEmit from this node's two
		/// keywords and then registered through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlPragmaUdf Copy
		( 
			ICopyTrackerTokenSource trackerTokenSource = null 
		)
		{
			var clone = OraEmit.Instance.CreatePlPragmaUdf
			( 
				this.Pragma, 
				this.Udf 
			);
			this.TrackCopy ( clone, trackerTokenSource );
			return clone;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace ( ReplacerContext ctx )
		{
			return 
			OraEmit.Instance.CreatePlPragmaUdf
			(
				ctx.Apply ( this.Pragma ),
				ctx.Apply ( this.Udf )
			);
		}
		
		[
			ExcludeFromCodeCoverage,
			Export(typeof(ISerializerDelegate))
		]
		internal 
		class 
		Serializer 
			: 
			Compound.CompoundSerializer<OraPlPragmaUdf> 
		{
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// The write order must match the two reads in CreateObject.
			/// </summary>
			protected override void WriteChildren 
			( 
				OraPlPragmaUdf node, 
				SerializerContext ctx 
			)
			{
				ctx.Write ( node.Pragma );
				ctx.Write ( node.Udf );
			}
			
			/// <summary>
			/// Reads both keywords in write order into the overload that skips validation.
			/// </summary>
			protected override OraPlPragmaUdf CreateObject ( SerializerContext ctx )
			{
				return 
				new OraPlPragmaUdf 
				( 
					( OraKeyword ) ctx.Read ( ),
					( OraKeyword ) ctx.Read ( ),
					0 
				);
			}
		}
		
		private const long uniqueKey = 639276723780638777L;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPlPragmaUdf, OraPlPragmaUdf.Builder>
		{
			/// <summary>
			/// Both CreateErrorNode overloads build error nodes whose Udf field is left null.
			/// </summary>
			protected override OraPlPragmaUdf CreateErrorNode(ref LocationInfo location)
			{
				return new OraPlPragmaUdf(ref location);
			}

			protected override OraPlPragmaUdf CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPlPragmaUdf(text);
			}
			public override Builder CreateBuilder(OraPlPragmaUdf node)
			{
				return new Builder(node);
			}
		}
	}
	
}
