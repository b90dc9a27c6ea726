/*
 * Models a DB2 index option made of three keywords, an allow-or-disallow keyword followed by
 * Reverse and SCANS, as an immutable syntax-tree node. The internal constructors reject null
 * members before storing them; the protected ones store members unchecked and serve
 * deserialization and error nodes. GetSlot, the Serializer and Replace all visit the children in
 * the same order, and Copy, Replace and the Builder create new nodes through Db2Emit.Instance
 * instead of changing this one.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2ReverseScans : Db2Compound, ISqlCreateIndexOption
	{
		public readonly Db2AllowDisallowKeyword AllowDisallow;
		
		public readonly SqlKeyword Reverse;

		public readonly Db2Keyword SCANS;

		public const string NodeName = "ReverseScans";

		/// <summary>
		/// MemberValidation runs inside the this(...) initializer because no statement can come
		/// before a chained constructor call. It either throws or returns true, so the null branch
		/// of the conditional is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2ReverseScans(Db2AllowDisallowKeyword allowDisallow, SqlKeyword reverse, Db2Keyword sCANS)
			: this(MemberValidation(allowDisallow, reverse, sCANS)? allowDisallow: null
				                                , reverse, sCANS, 0)
		{
		}

		/// <summary>
		/// Only the first null member in declaration order is named. For example, with Reverse and
		/// SCANS both null, the exception names Reverse.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Db2AllowDisallowKeyword allowDisallow, SqlKeyword reverse, Db2Keyword sCANS) {
			var invalidArg =
				(allowDisallow==null)? "AllowDisallow" :
				(reverse==null)? "Reverse" :
				(sCANS==null)? "SCANS" :
				null;
			if(invalidArg != null)
				throw new ArgumentNullException(invalidArg, "Db2ReverseScans must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused __filler argument only gives this overload a signature distinct from the
		/// validating one. The Serializer calls it, so deserialized members are stored without null
		/// checks.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ReverseScans(Db2AllowDisallowKeyword allowDisallow, SqlKeyword reverse, Db2Keyword sCANS, int __filler) : base(0)
		{
			AllowDisallow = allowDisallow;
			Reverse = reverse;
			SCANS = sCANS;
		}

		[ExcludeFromCodeCoverage]
		internal Db2ReverseScans(Db2AllowDisallowKeyword allowDisallow, SqlKeyword reverse, Db2Keyword sCANS, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(allowDisallow, reverse, sCANS)? allowDisallow : null
				                   , reverse, sCANS)
		{
		}
		[ExcludeFromCodeCoverage]
		protected Db2ReverseScans(ref LocationInfo locationInfo, Db2AllowDisallowKeyword allowDisallow, SqlKeyword reverse, Db2Keyword sCANS) : base(ref locationInfo, false)
		{
			AllowDisallow = allowDisallow;
			Reverse = reverse;
			SCANS = sCANS;
		}

		/// <summary>
		/// These constructors leave all three members null. The NodeFactory uses the location-only
		/// and text-only ones to make error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ReverseScans(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal Db2ReverseScans(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
		{ }
		[ExcludeFromCodeCoverage]
		protected internal Db2ReverseScans(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{ }
		[ExcludeFromCodeCoverage]
		protected Db2ReverseScans(PlainAtom node) : base(node)
		{ }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.ReverseScans; } }
		/// <summary>
		/// Index 0, 1 and 2 map to AllowDisallow, Reverse and SCANS, and any other index throws.
		/// SlotCount must therefore stay equal to the number of cases.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(AllowDisallow);
				case 1:
					return slot.Fill(Reverse);
				case 2:
					return slot.Fill(SCANS);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		
		static Factory<Db2ReverseScans, Db2ReverseScans.Builder> factory;
		
		[ExcludeFromCodeCoverage]
		public static Factory<Db2ReverseScans, Db2ReverseScans.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2ReverseScans, Db2ReverseScans.Builder>
		{
			protected override Db2ReverseScans CreateErrorNode(ref LocationInfo location)
			{
				return new Db2ReverseScans(ref location);
			}
			protected override Db2ReverseScans CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
			{
				return new Db2ReverseScans(text);
			}
			public override Db2ReverseScans.Builder CreateBuilder(Db2ReverseScans node)
			{
				return new Db2ReverseScans.Builder(node);
			}
		}

		const long uniqueKey = 639276723740069864L;
		
		/// <summary>
		/// The Export attribute lets MEF composition find this serializer as an
		/// ISerializerDelegate, and its Key comes from uniqueKey.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2ReverseScans>
		{
			public override long Key { get { return Db2ReverseScans.uniqueKey; } }

			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(Db2ReverseScans node, SerializerContext ctx)
			{
				ctx.Write<Db2AllowDisallowKeyword>(node.AllowDisallow);
				ctx.Write<SqlKeyword>(node.Reverse);
				ctx.Write<Db2Keyword>(node.SCANS);
			}

			/// <summary>
			/// Reads must follow the order WriteChildren writes in: AllowDisallow, Reverse, SCANS.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override Db2ReverseScans CreateObject(SerializerContext ctx)
			{
				return new Db2ReverseScans((Db2AllowDisallowKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(Db2Keyword)ctx.Read(),
				0
				);
			}
		}
		
		/// <summary>
		/// Passing a null allowDisallow keeps the current value, so Copy cannot clear that member.
		/// Reverse and SCANS are always reused from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2ReverseScans Copy(
			Db2AllowDisallowKeyword allowDisallow = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2ReverseScans result = Db2Emit.Instance.CreateReverseScans(allowDisallow ?? AllowDisallow, Reverse, SCANS);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateReverseScans(
				ctx.Apply<Db2AllowDisallowKeyword>(AllowDisallow),
				ctx.Apply<SqlKeyword>(Reverse),
				ctx.Apply<Db2Keyword>(SCANS));
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2ReverseScans>
		{
			/// <summary>
			/// Only AllowDisallow can be edited here.
			/// </summary>
			Db2AllowDisallowKeyword allowDisallow;
			
			public Builder(Db2ReverseScans origin = null) : base(origin)
			{
				if(origin != null)
				{
					allowDisallow = origin.AllowDisallow;
				}
			}

			[ExcludeFromCodeCoverage]
			public override int TypeId { get { return Db2Constants.ReverseScans; } }

			public Db2AllowDisallowKeyword AllowDisallow { 
				get { return allowDisallow; }
				set
				{
					// Null is rejected only when the builder has no Origin. With an Origin, null
					// is accepted and BuildImpl's Copy falls back to the origin's AllowDisallow.
					if(Origin == null && value == null)
						throw new System.ArgumentNullException("value", "AllowDisallow value can't be null.");
					allowDisallow = value;
					SetModified();
				}
			}

			[ExcludeFromCodeCoverage]
			protected override Db2ReverseScans BuildImpl()
			{
				// With an Origin, building is a copy that substitutes allowDisallow. Without one,
				// a node is emitted from allowDisallow and Comments only, and an
				// ArgumentNullException is rethrown as the exception GetMissingMemberException
				// builds from it.
				if(Origin != null)
					return Origin.Copy(allowDisallow, CopyTrackerToken);

				try
				{
					return Db2Emit.Instance.ReverseScans(
						allowDisallow
				, Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
