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
		GrammarElement("WARNING PRAGMA", true, false)
	]
	public class OraPlPragmaSuppressesWarning
		:
		OraPlPragma
	{
		/// <summary>
		/// Created on first read and reused after that. The NodeFactory behind it supplies error
		/// nodes and builders for this type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<OraPlPragmaSuppressesWarning, OraPlPragmaSuppressesWarning.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		private static NodeFactory factory;
		public const string NodeName = "PlPragmaSuppressesWarning";
		[ExcludeFromCodeCoverage]
		public class Builder
			: 
			CompoundBuilder<OraPlPragmaSuppressesWarning>
		{
			/// <summary>
			/// The identifier is the only editable member. Keyword and punctuation tokens are never
			/// held here; they come from the origin node or from OraEmit when building.
			/// </summary>
			private BaseBuilder.Member<SqlName> plsIdentifier;

			public Builder(OraPlPragmaSuppressesWarning origin = null) : base ( origin )
			{
				// With an origin, the field starts at that node's identifier, so BuildImpl can
				// copy the origin even when the caller never assigns one.
				if ( origin != null )
				{
					this.plsIdentifier.Value = origin.PlsIdentifier;
				}
			}

			public override int TypeId { get { return OraConstants.PlPragmaSuppressesWarning; } }

			public SqlName PlsIdentifier
			{
				get
				{
					return this.plsIdentifier.Value;
				}

				set
				{
					// Null is refused here, so the setter can never put an empty identifier into
					// the builder.
					this.plsIdentifier.SetValue
					(
						value ?? throw new System.ArgumentNullException ( "value", "PlsIdentifier value can't be null." ),
						this
					);
				}
			}

			public TBuilder GetPlsIdentifierBuilder<TNode, TBuilder> ( IBuilderFactory<TNode, TBuilder> factory )
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Passes the field by ref, so the base helper works on this builder's own member
				// slot rather than a local copy.
				return this.GetBuilder<SqlName, TNode, TBuilder> ( factory, ref this.plsIdentifier );
			}

			public void SetPlsIdentifierBuilder<TNode> ( IAstBuilder<TNode> builder )
				where TNode : SqlName
			{
				this.plsIdentifier.SetBuilder ( builder, this );
			}

			public MemberProxy<SqlName> GetPlsIdentifierSlot ()
			{
				// The lambda returns the field by reference, so the proxy reads and writes the
				// member inside the given builder instance.
				return BaseBuilder.CreateMemberProxy<OraPlPragmaSuppressesWarning.Builder, SqlName>
				(
					this,
					( OraPlPragmaSuppressesWarning.Builder builder ) => ref builder.plsIdentifier
				);
			}

			protected override OraPlPragmaSuppressesWarning BuildImpl()
			{
				// When editing an existing node, Copy keeps the origin's tokens and swaps only the
				// identifier. CopyTrackerToken is handed on for copy tracking.
				if ( this.Origin != null )
				{
					return this.Origin.Copy
					(
						this.plsIdentifier.GetValue(),
						trackerTokenSource: this.CopyTrackerToken
					);
				}
				else
				{
					// A fresh node gets its tokens from OraEmit. An ArgumentNullException, for
					// example from an identifier that was never set, is rethrown as the builder's
					// missing-member error.
					try
					{
						return OraEmit.Instance.PlPragmaSuppressesWarning
						(
							this.plsIdentifier.GetValue(),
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
		internal OraPlPragmaSuppressesWarning
		( 
			OraKeyword pragma,
			OraKeyword suppress_WarningPragma,
			SqlPunctuator lpar,
			SqlName plsIdentifier,
			SqlPunctuator rpar
		) : 
			this
			( 
				OraPlPragmaSuppressesWarning.MemberValidation
				( 
					pragma, 
					suppress_WarningPragma, 
					lpar, 
					plsIdentifier, 
					rpar
				) ? pragma : null, 
				suppress_WarningPragma, 
				lpar, 
				plsIdentifier, 
				rpar, 
				0
			 )
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation
		( 
			OraKeyword pragma,
			OraKeyword suppress_WarningPragma,
			SqlPunctuator lpar,
			SqlName plsIdentifier,
			SqlPunctuator rpar
		)
		{
            // Members are checked in declaration order and only the first null one is reported.
            // For example, if lpar and rpar are both null, only Lpar is named.
            string memberNameOnError = null;
            if ( pragma == null ) memberNameOnError = "Pragma";
            else if ( suppress_WarningPragma == null ) memberNameOnError = "Suppress_WarningPragma";
            else if ( lpar == null ) memberNameOnError = "Lpar";
            else if ( plsIdentifier == null ) memberNameOnError = "PlsIdentifier";
            else if ( rpar == null ) memberNameOnError = "Rpar";
			if ( memberNameOnError != null )
			{
				throw new System.ArgumentNullException ( memberNameOnError, "OraPlPragmaSuppressesWarning must not contain null members." );
			}
			return true;
		}
		
		public readonly OraKeyword Suppress_WarningPragma;
		public readonly SqlPunctuator Lpar;
		public readonly SqlName PlsIdentifier;
		public readonly SqlPunctuator Rpar;
		
		/// <summary>
		/// The unused int only tells this overload apart from the validating one. It sets the
		/// fields with no null check, and it is the overload the serializer's CreateObject calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlPragmaSuppressesWarning
		( 
			OraKeyword pragma,
			OraKeyword suppress_WarningPragma,
			SqlPunctuator lpar,
			SqlName plsIdentifier,
			SqlPunctuator rpar,
			int __filler 
		) : 
			base
			( 
				pragma, 
				0 
			)
		{
			this.Suppress_WarningPragma = suppress_WarningPragma;
			this.Lpar = lpar;
			this.PlsIdentifier = plsIdentifier;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Applies the same validation as the first internal constructor, for nodes that also carry
		/// a source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlPragmaSuppressesWarning
		( 
			OraKeyword pragma,
			OraKeyword suppress_WarningPragma,
			SqlPunctuator lpar,
			SqlName plsIdentifier,
			SqlPunctuator rpar,
			ref LocationInfo locationInfo 
		) 
			: 
			this 
			( 
				ref locationInfo, 
				OraPlPragmaSuppressesWarning.MemberValidation
				( 
					pragma, 
					suppress_WarningPragma, 
					lpar, 
					plsIdentifier, 
					rpar
				) ? pragma : null, 
				suppress_WarningPragma, 
				lpar, 
				plsIdentifier, 
				rpar 
			)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraPlPragmaSuppressesWarning
		( 
			ref LocationInfo locationInfo,
			OraKeyword pragma,
			OraKeyword suppress_WarningPragma,
			SqlPunctuator lpar,
			SqlName plsIdentifier,
			SqlPunctuator rpar 
		) :
			base
			( 
				ref locationInfo, 
				pragma
			)
		{
			this.Suppress_WarningPragma = suppress_WarningPragma;
			this.Lpar = lpar;
			this.PlsIdentifier = plsIdentifier;
			this.Rpar = rpar;
		}
		
		/// <summary>
		/// Sets only the location and error flag, so all four fields declared here stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlPragmaSuppressesWarning
		(
			ref LocationInfo locationInfo,
			bool isError
		)
			:
			base ( ref locationInfo, isError )
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal OraPlPragmaSuppressesWarning ( Sequence<PlainAtom> text ) : base ( text )
		{
		}

		/// <summary>
		/// Builds an error node from a location; NodeFactory.CreateErrorNode uses it, and isError
		/// is always true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraPlPragmaSuppressesWarning ( ref LocationInfo locationInfo ) : base ( ref locationInfo, isError: true )
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlPragmaSuppressesWarning ( PlainAtom node ) : base ( node )
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.PlPragmaSuppressesWarning; } }

		/// <summary>
		/// Indices 0 to 4 follow source order and must agree with SlotCount. PlsIdentifier is
		/// filled as a compound and the rest as atoms. Any other index throws.
		/// </summary>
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
				return slot.Fill ( ( Atom ) this.Suppress_WarningPragma );
			case 2: 
				return slot.Fill ( ( Atom ) this.Lpar );
			case 3: 
				return slot.Fill ( ( ICompound ) this.PlsIdentifier );
			case 4: 
				return slot.Fill ( ( Atom ) this.Rpar );
			default: 
				throw new System.ArgumentException ( "Index out of bounds" ) ;
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }
		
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
		/// A null plsIdentifier keeps the current one, so Copy can replace the identifier but
		/// cannot clear it. The other tokens are passed through from this node, and TrackCopy then
		/// links the clone to this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlPragmaSuppressesWarning Copy
		( 
			SqlName plsIdentifier = null,
			ICopyTrackerTokenSource trackerTokenSource = null 
		)
		{
			var clone = OraEmit.Instance.CreatePlPragmaSuppressesWarning
			( 
				this.Pragma, 
				this.Suppress_WarningPragma, 
				this.Lpar, 
				plsIdentifier ?? this.PlsIdentifier, 
				this.Rpar 
			);
			this.TrackCopy ( clone, trackerTokenSource );
			return clone;
		}

		/// <summary>
		/// Rebuilds the node from ctx.Apply of every child, in the same order as the slots.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace ( ReplacerContext ctx )
		{
			return 
			OraEmit.Instance.CreatePlPragmaSuppressesWarning
			(
				ctx.Apply ( this.Pragma ),
				ctx.Apply ( this.Suppress_WarningPragma ),
				ctx.Apply ( this.Lpar ),
				ctx.Apply ( this.PlsIdentifier ),
				ctx.Apply ( this.Rpar )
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
			Compound.CompoundSerializer<OraPlPragmaSuppressesWarning> 
		{
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// Writes the children in slot order; CreateObject reads them back in exactly this
			/// order and with matching casts.
			/// </summary>
			protected override void WriteChildren 
			( 
				OraPlPragmaSuppressesWarning node, 
				SerializerContext ctx 
			)
			{
				ctx.Write ( node.Pragma );
				ctx.Write ( node.Suppress_WarningPragma );
				ctx.Write ( node.Lpar );
				ctx.Write ( node.PlsIdentifier );
				ctx.Write ( node.Rpar );
			}
			
			/// <summary>
			/// Calls the overload that skips MemberValidation, reading five values in
			/// WriteChildren's order.
			/// </summary>
			protected override OraPlPragmaSuppressesWarning CreateObject ( SerializerContext ctx )
			{
				return 
				new OraPlPragmaSuppressesWarning 
				( 
					( OraKeyword ) ctx.Read ( ),
					( OraKeyword ) ctx.Read ( ),
					( SqlPunctuator ) ctx.Read ( ),
					( SqlName ) ctx.Read ( ),
					( SqlPunctuator ) ctx.Read ( ),
					0 
				);
			}
		}
		
		/// <summary>
		/// Returned by Serializer.Key to identify this node type's serializer.
		/// </summary>
		private const long uniqueKey = 639276723780637394L;

		/// <summary>
		/// Supplies error nodes, built either from a location or from raw text, and builders seeded
		/// with an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPlPragmaSuppressesWarning, OraPlPragmaSuppressesWarning.Builder>
		{
			protected override OraPlPragmaSuppressesWarning CreateErrorNode(ref LocationInfo location)
			{
				return new OraPlPragmaSuppressesWarning(ref location);
			}

			protected override OraPlPragmaSuppressesWarning CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPlPragmaSuppressesWarning(text);
			}
			public override Builder CreateBuilder(OraPlPragmaSuppressesWarning node)
			{
				return new Builder(node);
			}
		}
	}
	
}
