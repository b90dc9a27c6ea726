/*
 * Models a UNIQUE constraint as a SqlUniqueSpecification node holding one keyword child and
 * reporting SqlConstraintType.Unique, which overrides the base default of None. Validating
 * internal constructors reject a null keyword, the serializer builds nodes without that check, and
 * NodeFactory builds childless error nodes. Copy, Replace and the Builder obtain new nodes from
 * SqlEmit instead of changing an existing one.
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
    [AssessmentMode.Attributes.Category("DDL Content")]
    [AssessmentMode.Attributes.GrammarElement("UNIQUE COLUMN")]
    public class SqlUnique: SqlUniqueSpecification
    {
        public override SqlConstraintType ConstraintType => SqlConstraintType.Unique;
		
		
		/// <summary>
		/// Assigned only by constructors; on error or text nodes it stays null.
		/// </summary>
		public readonly SqlKeyword Unique;
		
		public const string NodeName = "Unique";
		
		#region AST factory
		/// <summary>
		/// Filled the first time Factory is read and cached for later reads.
		/// </summary>
		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlUnique, SqlUnique.Builder>
		{
			protected override SqlUnique CreateErrorNode(ref LocationInfo location)
			{
				return new SqlUnique (ref location);
			}
			protected override SqlUnique CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlUnique (text);
			}
			
			public override SqlUnique.Builder CreateBuilder(SqlUnique node)
			{
				return new SqlUnique.Builder(node);
			}
		}
		#endregion
		
        
		#region Constructors
		/// <summary>
		/// The validation is placed in the chained-constructor argument because an initializer
		/// cannot run statements; it throws on null or returns true, so unique passes through
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlUnique (SqlKeyword unique) 
			: this(SqlUnique.MemberValidation(unique) ? unique : null, 0)
        {
        }		
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword unique)
		{ 
			// NodeName holds "Unique", so a null keyword produces an ArgumentNullException whose
			// parameter name matches the field.
			var __other = unique == null ? NodeName :
			 			 null; 
			if (__other != null)
				throw new System.ArgumentNullException(__other,"SqlUnique must not contain null members."); 
			return true;
		}
		/// <summary>
		/// Unchecked assignment; the int only separates this overload from the validating one and
		/// is what deserialization calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlUnique (SqlKeyword unique, int __filler)
			: base( 0)
        {			
			Unique = unique;
        }

		[ExcludeFromCodeCoverage]
        internal SqlUnique (SqlKeyword unique, ref LocationInfo locationInfo) : this(ref locationInfo,MemberValidation(unique) ? unique : null)
        {
        }

		[ExcludeFromCodeCoverage]
		protected SqlUnique (ref LocationInfo locationInfo, SqlKeyword unique) 
			: base(ref locationInfo,  false)
        {			
			Unique = unique;
        }

		[ExcludeFromCodeCoverage]
		protected SqlUnique (ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
        { }

		[ExcludeFromCodeCoverage]
		protected internal SqlUnique(Sequence<PlainAtom> text)
			: base(text)
		{ }
		
		/// <summary>
		/// Error node: records the location with isError true and leaves Unique null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlUnique(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }
		
		[ExcludeFromCodeCoverage]
		protected SqlUnique (PlainAtom node)
            : base( node )
        {}
		
		#endregion
		
		#region Nodes properties
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SqlConstants.Unique; }
		}
        
		/// <summary>
		/// Only index 0 exists; any other index throws, consistent with SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{ 
			if (index == 0) return slot.Fill(Unique);
			
			throw new System.ArgumentException("Index out of bounds");
		}

		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
            get { return 1; }
		}
		#endregion
		
		#region Copies/Replaces

		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public static Zenletia.Common.AST.Factory<SqlUnique, SqlUnique.Builder> Factory
        {
			get { return factory ?? (factory = new SqlUnique.NodeFactory ()); }
        }
        
		/// <summary>
		/// Builds a new node around the same keyword reference through SqlEmit and registers it
		/// with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlUnique Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SqlEmit.Instance.CreateUnique (Unique);
			TrackCopy(result, trackerTokenSource);
			
            return result;
		}
        
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			// The single child is passed through the replacer context and a new node is built from
			// the result.
			return SqlEmit.Instance.CreateUnique(ctx.Apply (this.Unique));
		}
		#endregion
		
		#region Serialization
		[Export(typeof (ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<SqlUnique>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(SqlUnique node, SerializerContext ctx)
			{				
				ctx.Write <SqlKeyword> (node.Unique);
			}				
			protected override SqlUnique CreateObject(SerializerContext ctx)
			{
				// Reads the one keyword that WriteChildren wrote and builds the node through the
				// unchecked constructor.
				return new SqlUnique (ctx.Read <SqlKeyword> (), 0);
			}
		}
		private const long uniqueKey = 639276723486429998L;
		#endregion
		
		#region Builder class
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlUnique> 
		{
			public Builder(SqlUnique origin = null)
				: base (origin)
			{ }

			public override int TypeId { get { return SqlConstants.Unique; } }
			
			/// <summary>
			/// An origin makes the build a copy with the tracker token; otherwise SqlEmit gets only
			/// Comments, and an ArgumentNullException from it becomes the missing-member exception.
			/// </summary>
			protected override SqlUnique BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(this.CopyTrackerToken);
				try
				{
					return SqlEmit.Instance.Unique(Comments);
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
