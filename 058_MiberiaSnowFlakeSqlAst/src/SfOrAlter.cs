/*
 * Defines a syntax tree node for a start option made of two keywords, Or followed by Alter. The
 * validating constructors require both keywords, the node exposes them in that order as slots 0
 * and 1, and the serializer writes and reads them back in the same order. Copy and Replace rebuild
 * the node through SfEmit.Instance, and the builder either copies an origin node or emits a fresh
 * one.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using AST = Zenletia.Common.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
#pragma warning disable CS0162
	[ExcludeFromCodeCoverage]
	public class SfOrAlter : SqlStartOption
	{
		public readonly SqlKeyword Or;
		public readonly SqlKeyword Alter;
		public const string NodeName = "OrAlter";
		/// <summary>
		/// MemberValidation checks Or first and then Alter, so when both are null the exception
		/// names "Or"; the chained constructor assigns them only after both checks pass.
		/// </summary>
		internal SfOrAlter(SqlKeyword or, SqlKeyword alter) : this(MemberValidation(or, alter) ? or : null, alter, 0) { }
		static bool MemberValidation(SqlKeyword or, SqlKeyword alter)
		{
			var name = or == null ? "Or" : alter == null ? "Alter" : null;
			if(name != null) throw new System.ArgumentNullException(name, "SfOrAlter must not contain null members.");
			return true;
		}
		/// <summary>
		/// The int argument marks this unvalidated overload, which deserialization calls directly.
		/// </summary>
		protected SfOrAlter(SqlKeyword or, SqlKeyword alter, int __filler) : base(0) { var initToken = InitToken; 
			Or = or; 
			Alter = alter; 
		}

		/// <summary>
		/// Runs the same checks as above, but the node also records the given source location and
		/// is marked as not an error.
		/// </summary>
		internal SfOrAlter(SqlKeyword or, SqlKeyword alter, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(or, alter) ? or : null, alter) { }
		protected SfOrAlter(ref LocationInfo locationInfo, SqlKeyword or, SqlKeyword alter) : base(ref locationInfo, false) { var initToken = InitToken; 
			Or = or; 
			Alter = alter; 
		}
		protected SfOrAlter(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { var initToken = InitToken; }

		protected internal SfOrAlter(Sequence<PlainAtom> text) : base(text) { var initToken = InitToken; }
		protected internal SfOrAlter(ref LocationInfo locationInfo) : base(ref locationInfo, true) { var initToken = InitToken; }
		protected SfOrAlter(PlainAtom node) : base(node) { var initToken = InitToken; }
		protected override int AstType => SfConstants.OrAlter;

		/// <summary>
		/// Slot 0 is Or and slot 1 is Alter; an index of 2 or more throws, in line with the
		/// SlotCount of 2.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot) 
		{
			if(index == 0) return slot.Fill(Or);
			if(index == 1) return slot.Fill(Alter);
			throw new System.ArgumentException("Index out of bounds");
		}

		protected override int SlotCount => 2;


		static NodeFactory factory;
		const long uniqueKey = 639276724022777540L;
		public static AST.Factory<SfOrAlter, Builder> Factory => factory ?? (factory = new NodeFactory());
		class NodeFactory : AST.Factory<SfOrAlter, Builder>
		{
			protected override SfOrAlter CreateErrorNode(ref LocationInfo location) { return new SfOrAlter(ref location); }
			protected override SfOrAlter CreateErrorNode(Sequence<PlainAtom> text) { return new SfOrAlter(text); }
			public override Builder CreateBuilder(SfOrAlter node) { return new Builder(node); }
		}

		public SfOrAlter Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Reuses both keyword children as they are and links the new node to this one through
			// TrackCopy.
			var replacement = SfEmit.Instance.CreateOrAlter(Or, Alter);
			TrackCopy(replacement, trackerTokenSource); 
			return replacement;
		}

		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) 
		{
			// Each child passes through the replacer context in slot order before the node is
			// rebuilt.
			return SfEmit.Instance.CreateOrAlter(
				ctx.Apply(Or),
				ctx.Apply(Alter)
			);
		}

		public override Zenletia.Common.AST.LanguageServices Services => Miberia.SnowFlake.Sql.Ast.SfLanguageServices.Instance;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfOrAlter>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order here must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(SfOrAlter node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Or);
				ctx.Write(node.Alter);
			}

			protected override SfOrAlter CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the first Read supplies Or and the
				// second supplies Alter, which mirrors WriteChildren; swapping the writes would
				// swap the keywords after a round trip.
				return new SfOrAlter((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		static SfOrAlter()
		{
			InitToken = SfLanguageServices.InitToken;
		}
		static readonly Zenletia.Common.Nil InitToken;
		
		[ExcludeFromCodeCoverage]
		public class Builder : AST.CompoundBuilder<SfOrAlter>
		{
			public Builder(SfOrAlter origin = null) : base(origin) 
			{
			}
			public override int TypeId => SfConstants.OrAlter;


		        protected override SfOrAlter BuildImpl() 
			{
				// With an origin, the builder returns a tracked copy of it; otherwise it emits a
				// node from the collected comments, and a missing-argument failure becomes the
				// builder's missing-member exception.
				if(Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return SfEmit.Instance.OrAlter( Comments);
				} catch(System.ArgumentNullException x) { throw GetMissingMemberException(x); }
			}
		}
	}
#pragma warning restore CS0162
}
