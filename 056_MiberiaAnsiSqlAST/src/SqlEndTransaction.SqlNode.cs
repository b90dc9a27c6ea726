/*
 * Represents a parsed END TRANSACTION statement as an immutable tree node with two keyword
 * children, End_ then Transaction. The internal constructors validate both children before
 * assigning them. The protected overloads that take an int filler or a location skip validation
 * and are reached by chaining or by the deserializer. Slots, serialization, copying and
 * replacement all keep the same child order. Copy, Replace and Builder make new nodes through
 * SqlEmit.Instance, and Builder copies its origin node when it has one.
 */
#pragma warning disable 109
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
	[CategoryAttribute("Statement - Transaction", true, false)]
	[GrammarElementAttribute("END TRANSACTION", true, false)]
	public class SqlEndTransaction	: SqlTransaction
	{	
		public readonly SqlKeyword End_;
		public readonly SqlKeyword Transaction;
		public const string NodeName = "EndTransaction";
		private static NodeFactory factory;
		#region Constructors
		/// <summary>
		/// MemberValidation either throws or returns true, so the ternary always passes end_ on,
		/// and the check runs before any field is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlEndTransaction(SqlKeyword end_, SqlKeyword transaction)
			: this(MemberValidation(end_, transaction) ? end_ : null, transaction, 0)
		{
		}		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword end_, SqlKeyword transaction)
		{
			// Checks end_ before transaction, so when both are null the exception names End_.
			var nullMember = end_ == null ? nameof(End_) :
				transaction == null ? nameof(Transaction) : null;
			if(nullMember != null)
			{
				throw new ArgumentNullException(nullMember, "SqlEndTransaction must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The unused int parameter only sets this non-validating overload apart from the internal
		/// one with the same keywords; Serializer.CreateObject calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlEndTransaction(SqlKeyword end_, SqlKeyword transaction, int __filler)
		: base(0)
		{
			this.End_ = end_;
			this.Transaction = transaction;
		}
		[ExcludeFromCodeCoverage]
		internal SqlEndTransaction(SqlKeyword end_, SqlKeyword transaction, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(end_, transaction) ? end_ : null, transaction)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlEndTransaction(ref LocationInfo locationInfo, SqlKeyword end_, SqlKeyword transaction)
			: base(ref locationInfo, false)
		{
			this.End_ = end_;
			this.Transaction = transaction;
		}
		[ExcludeFromCodeCoverage]
		protected SqlEndTransaction(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SqlEndTransaction(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		/// <summary>
		/// Error-node constructor: it passes isError true to the base and leaves both keyword
		/// fields null; NodeFactory.CreateErrorNode uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlEndTransaction(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{		
		}
		[ExcludeFromCodeCoverage]
		protected SqlEndTransaction(PlainAtom node)
			: base(node)
		{		
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.EndTransaction; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is End_ and index 1 is Transaction, matching SlotCount 2; index 2, for
			// example, falls through to the ArgumentException.
			if(index == 0)
			{
				return slot.Fill(End_);
			}
			if(index == 1)
			{
				return slot.Fill(Transaction);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		[ExcludeFromCodeCoverage]
		public static Factory<SqlEndTransaction,Builder> Factory
		{
			// Created on first access and reused on later accesses.
			get { return factory ?? (factory = new NodeFactory());}
		}
		[ExcludeFromCodeCoverage]
		public SqlEndTransaction Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			
			// The copy is built from the same keyword instances, and TrackCopy is then given the
			// result and the optional token source.
			var result = SqlEmit.Instance.CreateEndTransaction(End_, Transaction);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateEndTransaction(ctx.Apply(End_), ctx.Apply(Transaction));
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlEndTransaction,Builder>
		{
			protected override SqlEndTransaction CreateErrorNode(ref LocationInfo location)
			{
				return new SqlEndTransaction(ref location);
			}
			protected override SqlEndTransaction CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlEndTransaction(text);
			}
			public override Builder CreateBuilder(SqlEndTransaction node)
			{
				return new Builder(node);
			}		
		}
		#endregion
		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlEndTransaction>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(SqlEndTransaction node, SerializerContext ctx)
			{
				ctx.Write(node.End_);
				ctx.Write(node.Transaction);
			}
			protected override SqlEndTransaction CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the first Read yields End_ and the
				// second Transaction, matching the write order; swapping the writes would swap the
				// fields.
				return new SqlEndTransaction((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}
		private const long uniqueKey = 639276723486271759L;
		#endregion
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlEndTransaction>
		{
			public Builder(SqlEndTransaction origin = null)
				: base(origin)
			{
			}
			public override int TypeId { get { return SqlConstants.EndTransaction; } }
			protected override SqlEndTransaction BuildImpl()
			{
				// With an origin the builder returns a copy of it; otherwise only Comments is
				// passed to SqlEmit.Instance, and an ArgumentNullException is rethrown as the
				// builder's missing-member error.
				if(Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return SqlEmit.Instance.EndTransaction(Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}
}
