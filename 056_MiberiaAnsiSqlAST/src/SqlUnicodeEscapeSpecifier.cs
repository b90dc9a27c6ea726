/*
 * Models a Unicode escape clause as a node with a Uescape keyword and a literal child. The nested
 * Builder and the Copy method let the literal be replaced while the keyword is always carried over
 * from the existing node. Nodes are built by validating internal constructors, by the serializer
 * without checks, or as childless error nodes through NodeFactory. Slots, serialization and
 * constructors all order the keyword before the literal.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using AssessmentMode=Miberia.Assessment.AssessmentMode;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Using")]
	public class SqlUnicodeEscapeSpecifier: SqlCompound
	{
		
		
		/// <summary>
		/// Assigned only by constructors; error and text constructors leave both fields null.
		/// </summary>
		public readonly SqlKeyword Uescape;
		public readonly SqlLiteral UescapeLiteral;
		
		public const string NodeName = "UnicodeEscapeSpecifier";
		
		#region AST factory
		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlUnicodeEscapeSpecifier, SqlUnicodeEscapeSpecifier.Builder>
		{
			protected override SqlUnicodeEscapeSpecifier CreateErrorNode(ref LocationInfo location)
			{
				return new SqlUnicodeEscapeSpecifier (ref location);
			}
			protected override SqlUnicodeEscapeSpecifier CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlUnicodeEscapeSpecifier (text);
			}
			
			public override SqlUnicodeEscapeSpecifier.Builder CreateBuilder(SqlUnicodeEscapeSpecifier node)
			{
				return new SqlUnicodeEscapeSpecifier.Builder(node);
			}
		}
		#endregion
		
        
		#region Constructors
		/// <summary>
		/// The conditional only lets MemberValidation run before chaining: it throws on a null
		/// member or returns true, so uescape always goes through as given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlUnicodeEscapeSpecifier (SqlKeyword uescape, SqlLiteral uescapeLiteral) 
			: this(SqlUnicodeEscapeSpecifier.MemberValidation(uescape, uescapeLiteral) ? uescape : null, uescapeLiteral, 0)
        {
        }		
		
		/// <summary>
		/// Reports just the first null member in declaration order; if both are null, the exception
		/// names Uescape.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword uescape, SqlLiteral uescapeLiteral)
		{ 
			var __other = uescape == null ? "Uescape" :
						  uescapeLiteral == null ? "UescapeLiteral" :
			 			 null; 
			if (__other != null)
				throw new System.ArgumentNullException(__other,"SqlUnicodeEscapeSpecifier must not contain null members."); 
			return true;
		}
		/// <summary>
		/// No validation here; the int argument only makes the signature distinct, and
		/// Serializer.CreateObject passes 0 to it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlUnicodeEscapeSpecifier (SqlKeyword uescape, SqlLiteral uescapeLiteral, int __filler)
			: base( 0)
        {			
			Uescape = uescape;
			UescapeLiteral = uescapeLiteral;
        }

		[ExcludeFromCodeCoverage]
        internal SqlUnicodeEscapeSpecifier (SqlKeyword uescape, SqlLiteral uescapeLiteral, ref LocationInfo locationInfo) : this(ref locationInfo,MemberValidation(uescape, uescapeLiteral) ? uescape : null, uescapeLiteral)
        {
        }

		[ExcludeFromCodeCoverage]
		protected SqlUnicodeEscapeSpecifier (ref LocationInfo locationInfo, SqlKeyword uescape, SqlLiteral uescapeLiteral) 
			: base(ref locationInfo,  false)
        {			
			Uescape = uescape;
			UescapeLiteral = uescapeLiteral;
        }

		[ExcludeFromCodeCoverage]
		protected SqlUnicodeEscapeSpecifier (ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
        { }

		[ExcludeFromCodeCoverage]
		protected internal SqlUnicodeEscapeSpecifier(Sequence<PlainAtom> text)
			: base(text)
		{ }
		
		/// <summary>
		/// Marks the node as an error at the given location and assigns neither child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlUnicodeEscapeSpecifier(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }
		
		[ExcludeFromCodeCoverage]
		protected SqlUnicodeEscapeSpecifier (PlainAtom node)
            : base( node )
        {}
		
		#endregion
		
		#region Nodes properties
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SqlConstants.UnicodeEscapeSpecifier; }
		}
        
		/// <summary>
		/// Slot 0 is the keyword and slot 1 the literal; other indexes throw, so SlotCount must
		/// match the two cases here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{ 
			if (index == 0) return slot.Fill(Uescape);
			if (index == 1) return slot.Fill(UescapeLiteral);
			
			throw new System.ArgumentException("Index out of bounds");
		}

		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
            get { return 2; }
		}
		#endregion
		
		#region Copies/Replaces

		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public static Zenletia.Common.AST.Factory<SqlUnicodeEscapeSpecifier, SqlUnicodeEscapeSpecifier.Builder> Factory
        {
			get { return factory ?? (factory = new SqlUnicodeEscapeSpecifier.NodeFactory ()); }
        }
        
		/// <summary>
		/// A null uescapeLiteral means keep the current literal; for example Copy() reproduces both
		/// children, while Copy(x) keeps Uescape and substitutes x, and the result is then
		/// registered with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlUnicodeEscapeSpecifier Copy(
				SqlLiteral uescapeLiteral = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SqlEmit.Instance.CreateUnicodeEscapeSpecifier (Uescape, uescapeLiteral == null ? UescapeLiteral : uescapeLiteral);
			TrackCopy(result, trackerTokenSource);
			
            return result;
		}
        
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			// Both children go through the replacer context, keyword first, and a new node is
			// built from whatever ctx.Apply returns.
			return SqlEmit.Instance.CreateUnicodeEscapeSpecifier(ctx.Apply (this.Uescape), ctx.Apply (this.UescapeLiteral));
		}
		#endregion
		
		#region Serialization
		[Export(typeof (ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<SqlUnicodeEscapeSpecifier>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(SqlUnicodeEscapeSpecifier node, SerializerContext ctx)
			{				
				ctx.Write <SqlKeyword> (node.Uescape);
				ctx.Write <SqlLiteral> (node.UescapeLiteral);
			}				
			protected override SqlUnicodeEscapeSpecifier CreateObject(SerializerContext ctx)
			{
				// Left-to-right argument evaluation makes the first Read the keyword and the
				// second the literal, matching WriteChildren.
				return new SqlUnicodeEscapeSpecifier (ctx.Read <SqlKeyword> (), ctx.Read <SqlLiteral> (), 0);
			}
		}
		private const long uniqueKey = 639276723486428896L;
		#endregion
		
		#region Builder class
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlUnicodeEscapeSpecifier> 
		{
			/// <summary>
			/// Starts as the origin's literal when one is given, otherwise null until the
			/// UescapeLiteral setter assigns it.
			/// </summary>
			private SqlLiteral uescapeLiteral;
			public Builder(SqlUnicodeEscapeSpecifier origin = null)
				: base (origin)
			{ if (origin != null) { uescapeLiteral = origin.UescapeLiteral; }
			 }

			public override int TypeId { get { return SqlConstants.UnicodeEscapeSpecifier; } }
			public SqlLiteral UescapeLiteral
			{
				get { return uescapeLiteral; }
				set 
				{ 
					// Null is rejected only when building from scratch; with an origin it is
					// accepted because Copy treats a null literal as keep the origin's one.
					if (Origin == null && value == null)
						throw new ArgumentNullException("value", "UescapeLiteral value can't be null."); 
					uescapeLiteral = value;
					// Marks the builder as changed after every successful set, including setting a
					// value equal to the current one.
					SetModified ();
				}
			}		
			
			
			/// <summary>
			/// With an origin, the result is a copy that swaps in the builder's literal; without
			/// one, SqlEmit gets the literal and Comments, and an ArgumentNullException, such as
			/// when the literal was never set, becomes the missing-member exception.
			/// </summary>
			protected override SqlUnicodeEscapeSpecifier BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(uescapeLiteral
					,this.CopyTrackerToken);
				try
				{
					return SqlEmit.Instance.UnicodeEscapeSpecifier(uescapeLiteral, Comments);
				}
				catch (System.ArgumentNullException __ex)
				{
					throw GetMissingMemberException(__ex);
				}
			}
		}
		#endregion
	}
}
