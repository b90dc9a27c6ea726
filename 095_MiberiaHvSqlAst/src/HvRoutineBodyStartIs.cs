// Added: the first commit uses this node class (HvEmit.CreateRoutineBodyStartIs, HvConstants.RoutineBodyStartIs, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
	/// <summary>
	/// IS opening a routine body.
	/// </summary>
	public class HvRoutineBodyStartIs : SqlRoutineBodyStart, IHvAst
	{
		public readonly SqlKeyword Is;

		public const string NodeName = "RoutineBodyStartIs";

		private static readonly Zenletia.Common.Nil InitToken = HvLanguageServices.InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723799000028L;

		[ExcludeFromCodeCoverage]
		internal HvRoutineBodyStartIs(SqlKeyword @is)
			: this(MemberValidation(@is) ? @is : null, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @is)
		{
			string missing =
				@is == null ? "Is" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "HvRoutineBodyStartIs must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected HvRoutineBodyStartIs(SqlKeyword @is, int __filler)
			: base(0)
		{
			_ = InitToken;
			Is = @is;
		}

		[ExcludeFromCodeCoverage]
		internal HvRoutineBodyStartIs(SqlKeyword @is, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@is) ? @is : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvRoutineBodyStartIs(ref LocationInfo locationInfo, SqlKeyword @is)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Is = @is;
		}

		[ExcludeFromCodeCoverage]
		protected HvRoutineBodyStartIs(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvRoutineBodyStartIs(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvRoutineBodyStartIs(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvRoutineBodyStartIs(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.RoutineBodyStartIs;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => HvLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 1.
			switch (index)
			{
				case 0:
					return slot.Fill(Is);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<HvRoutineBodyStartIs, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public HvRoutineBodyStartIs Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = HvEmit.Instance.CreateRoutineBodyStartIs(Is);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return HvEmit.Instance.CreateRoutineBodyStartIs(ctx.Apply(Is));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvRoutineBodyStartIs, Builder>
		{
			protected override HvRoutineBodyStartIs CreateErrorNode(ref LocationInfo location)
			{
				return new HvRoutineBodyStartIs(ref location);
			}

			protected override HvRoutineBodyStartIs CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvRoutineBodyStartIs(text);
			}

			public override Builder CreateBuilder(HvRoutineBodyStartIs node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<HvRoutineBodyStartIs>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(HvRoutineBodyStartIs node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Is);
			}

			protected override HvRoutineBodyStartIs CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new HvRoutineBodyStartIs((SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvRoutineBodyStartIs>
		{

			public Builder(HvRoutineBodyStartIs origin = null) : base(origin)
			{
				if (origin != null)
				{
				}
			}

			public override int TypeId => HvConstants.RoutineBodyStartIs;

			protected override HvRoutineBodyStartIs BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return HvEmit.Instance.RoutineBodyStartIs(Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
