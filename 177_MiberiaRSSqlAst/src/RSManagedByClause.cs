/*
 * Defines a syntax node with four children in order: an optional Set keyword, a ManagedBy keyword,
 * an optional equals operator and an Adx keyword. Through IRSDataShareClause, it can sit in a
 * data-share node's clause sequence. The validating constructors check only the two required
 * keywords and then chain to protected constructors that just assign fields; error-node
 * constructors take a location or raw text. GetSlot, Replace, Copy and the Serializer handle the
 * children in the same order, and Copy turns the builder's nullable flags back into optional
 * children.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast
{
	public partial class RSManagedByClause: RSCompound, IRSDataShareClause
	{
		/// <summary>
		/// Empty when the clause omits the keyword; validation does not check it.
		/// </summary>
		public readonly Option<SqlKeyword> Set;
		public readonly RSKeyword ManagedBy;
		public readonly Option<SqlOperator> Equals;
		public readonly RSKeyword Adx;
	
		public const string NodeName = "ManagedByClause"; 
		/// <summary>
		/// Returned as Serializer.Key to identify this node type's serialized form.
		/// </summary>
		private const long uniqueKey = 639276723832754148L;
		
		/// <summary>
		/// Health check to avoid members be null.
		/// </summary>  
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
		private static bool MemberValidation(RSKeyword managedBy, RSKeyword adx)
		{
			// Only the required keywords are checked, and ManagedBy is reported first when both
			// are null.
			String __null = null;
			if(managedBy == null) __null = "ManagedBy";
			else if(adx == null) __null = "Adx";
			if(__null != null)
				throw new System.ArgumentNullException(__null, "RSManagedByClause must not contain null members.");
			return true;
		}
		
		#region Constructors
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal RSManagedByClause(Option<SqlKeyword> set, RSKeyword managedBy, Option<SqlOperator> equals, RSKeyword adx) : this(MemberValidation(managedBy, adx) ? set : default, managedBy, equals, adx, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal RSManagedByClause(Option<SqlKeyword> set, RSKeyword managedBy, Option<SqlOperator> equals, RSKeyword adx, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(managedBy, adx) ? set : default, managedBy, equals, adx) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1801:RemoveUnusedParameters", MessageId = "__filler")]
	  	protected RSManagedByClause(Option<SqlKeyword> set, RSKeyword managedBy, Option<SqlOperator> equals, RSKeyword adx, int __filler)
			: base(0)
		{
			Set = set;
			ManagedBy = managedBy;
			Equals = equals;
			Adx = adx;
			
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSManagedByClause(ref LocationInfo locationInfo, Option<SqlKeyword> set, RSKeyword managedBy, Option<SqlOperator> equals, RSKeyword adx)
			: base(ref locationInfo, false)
		{
			
			this.Set = set;
			this.ManagedBy = managedBy;
			this.Equals = equals;
			this.Adx = adx;
		}
		
		/// <summary>
		/// Leaves every child unset and forwards isError to the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSManagedByClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	    protected internal RSManagedByClause(Sequence<PlainAtom> text)
			: base(text)
		{
			
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal RSManagedByClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSManagedByClause(PlainAtom node)
			: base(node)
		{
			
		}
		
		
		#endregion
	
	#region IVisitable
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return RSConstants.ManagedByClause; } }
	#endregion
	#region IAstSlots Members
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index) {
				// Optional children fill the slot through their own Fill, so an empty Set or
				// Equals is handled by the option rather than by slot.Fill.
				case 0: return Set.Fill(ref slot);
				case 1: return slot.Fill(ManagedBy);
				case 2: return Equals.Fill(ref slot);
				case 3: return slot.Fill(Adx);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		/// <summary>
		/// Must equal the number of cases in GetSlot.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }
		
	#endregion
	#region IFactorable
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<RSManagedByClause, RSManagedByClause.Builder> Factory
		{
			// The factory is created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<RSManagedByClause, RSManagedByClause.Builder>
		{
			protected override RSManagedByClause CreateErrorNode(ref LocationInfo location)
			{
				return new RSManagedByClause(ref location);
			}

			protected override RSManagedByClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSManagedByClause(text);
			}

			public override RSManagedByClause.Builder CreateBuilder(RSManagedByClause node)
			{
				return new RSManagedByClause.Builder(node);
			}
		}

		private static RSManagedByClause.NodeFactory factory;
	#endregion
	#region Copy
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public RSManagedByClause Copy(bool? set = null, bool? equals = null,    Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each flag picks a child: null keeps this node's, true puts in Keyword.Set or
			// Operator.Equal, and false stores Option.Empty. For example, Copy(equals: false) on a
			// node that has the operator yields one without it. ManagedBy and Adx are always kept.
			RSManagedByClause theCopy = RSEmit.Instance.CreateManagedByClause(set.HasValue?set.Value?(Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Set:(Option<SqlKeyword>)(Option.Empty):(this.Set), ManagedBy, equals.HasValue?equals.Value?(Option<SqlOperator>)(SqlOperator)AnsiSql.AST.Operator.Equal:(Option<SqlOperator>)(Option.Empty):(this.Equals), Adx);
			TrackCopy(theCopy, trackerTokenSource);
			return theCopy;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, optional ones included, passes through the replacer context, so Replace
			// can also change the required keywords that Copy keeps.
			return RSEmit.Instance.CreateManagedByClause(ctx.Apply<SqlKeyword>(Set), ctx.Apply<RSKeyword>(ManagedBy), ctx.Apply<SqlOperator>(Equals), ctx.Apply<RSKeyword>(Adx));
		}
	#endregion
	#region Serialization
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<RSManagedByClause>
		{
			public override long Key { get { return RSManagedByClause.uniqueKey; } }

			protected override void WriteChildren(RSManagedByClause node, SerializerContext ctx)
			{
				// Options serialize themselves and are read back with Option.Read; the write order
				// must match the reads in CreateObject.
				node.Set.Serialize(ctx);
				ctx.Write<RSKeyword>(node.ManagedBy);
				node.Equals.Serialize(ctx);
				ctx.Write<RSKeyword>(node.Adx);
			}

			protected override RSManagedByClause CreateObject(SerializerContext ctx)
			{
				// Arguments evaluate left to right and so match the write order; this overload
				// skips validation.
				return new RSManagedByClause(Option<SqlKeyword>.Read(ctx), (RSKeyword)ctx.Read(), Option<SqlOperator>.Read(ctx), (RSKeyword)ctx.Read(), 0);
			}
		}
	#endregion
	}	
}
