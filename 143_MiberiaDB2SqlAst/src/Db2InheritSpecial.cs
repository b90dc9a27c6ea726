/*
 * Builds the DB2 routine option INHERIT SPECIAL REGISTERS as an immutable syntax-tree node with
 * three keyword children. The validating constructors reject any null keyword. The filler and
 * error constructors skip that check. Slot access, serialization, copying and replacement all
 * visit the keywords in one fixed order. Copies and replacements are created through
 * Db2Emit.Instance. The nested factory supplies error nodes and builders, and a builder either
 * copies its origin node or asks the emitter for a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2InheritSpecial : SqlCompound, IDb2Ast, ISqlRoutineCharacteristic, ISqlDdlOption
	{
		public readonly Db2Keyword INHERIT;
		public readonly Db2Keyword SPECIAL;
		public readonly Db2Keyword REGISTERS;
		new public const string NodeName = "InheritSpecial";
		/// <summary>
		/// Every constructor reads this field and discards the value, so its initializer, and with
		/// it Db2LanguageServices.InitToken, has been evaluated before any node exists.
		/// </summary>
		static readonly Nil InitToken = Db2LanguageServices.InitToken;
		/// <summary>
		/// Returned by Serializer.Key; each node type in this document uses a different value.
		/// </summary>
		private const long uniqueKey = 639276723740721659L;

		/// <summary>
		/// A constructor initializer cannot hold statements, so MemberValidation runs inside the
		/// ternary. It either throws or returns true, which means iNHERIT always passes through
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2InheritSpecial(Db2Keyword iNHERIT, Db2Keyword sPECIAL, Db2Keyword rEGISTERS)
			: this(MemberValidation(iNHERIT, sPECIAL, rEGISTERS) ? iNHERIT : null, sPECIAL, rEGISTERS, default(int))
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword iNHERIT, Db2Keyword sPECIAL, Db2Keyword rEGISTERS)
		{
			// Only the first null is reported, checked in the order INHERIT, SPECIAL, REGISTERS.
			// For example, if SPECIAL and REGISTERS are both null, the exception names SPECIAL.
			string message = null;
			if (iNHERIT == null)
				message = nameof(INHERIT);
			else if (sPECIAL == null)
				message = nameof(SPECIAL);
			else if (rEGISTERS == null)
				message = nameof(REGISTERS);
			if (message != null)
				throw new ArgumentNullException(message, "Db2InheritSpecial must not contain null members.");

			return true;
		}

		/// <summary>
		/// Stores the members with no null check. The int parameter only keeps this signature apart
		/// from the validating one, and the serializer calls this constructor directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2InheritSpecial(Db2Keyword iNHERIT, Db2Keyword sPECIAL, Db2Keyword rEGISTERS, int __filler)
			: base(default(int))
		{
			_ = InitToken;
			this.INHERIT = iNHERIT;
			this.SPECIAL = sPECIAL;
			this.REGISTERS = rEGISTERS;
		}

		[ExcludeFromCodeCoverage]
		internal Db2InheritSpecial(Db2Keyword iNHERIT, Db2Keyword sPECIAL, Db2Keyword rEGISTERS, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(iNHERIT, sPECIAL, rEGISTERS) ? iNHERIT : null, sPECIAL, rEGISTERS)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2InheritSpecial(ref LocationInfo locationInfo, Db2Keyword iNHERIT, Db2Keyword sPECIAL, Db2Keyword rEGISTERS)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.INHERIT = iNHERIT;
			this.SPECIAL = sPECIAL;
			this.REGISTERS = rEGISTERS;
		}

		/// <summary>
		/// This and the following constructors assign no keywords, so the three fields stay null on
		/// nodes built this way.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2InheritSpecial(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2InheritSpecial(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2InheritSpecial(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2InheritSpecial(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.InheritSpecial;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is INHERIT, 1 is SPECIAL and 2 is REGISTERS, matching SlotCount and the
			// serializer's order; any other index throws.
			switch (index)
			{
				case 0: return slot.Fill(this.INHERIT);
				case 1: return slot.Fill(this.SPECIAL);
				case 2: return slot.Fill(this.REGISTERS);
			}

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// The factory is created on first access and reused afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2InheritSpecial, Builder> Factory => factory ?? (factory = new NodeFactory());

		private static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2InheritSpecial, Builder>
		{
			protected override Db2InheritSpecial CreateErrorNode(ref LocationInfo location)
			{
				return new Db2InheritSpecial(ref location);
			}

			protected override Db2InheritSpecial CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2InheritSpecial(text);
			}

			public override Builder CreateBuilder(Db2InheritSpecial node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2InheritSpecial>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2InheritSpecial node, SerializerContext ctx)
			{
				// CreateObject reads the children back in exactly this order, so the two methods
				// must change together.
				ctx.Write(node.INHERIT);
				ctx.Write(node.SPECIAL);
				ctx.Write(node.REGISTERS);
			}

			protected override Db2InheritSpecial CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so deserialized keywords do not go through
				// MemberValidation.
				return new Db2InheritSpecial(
					(Db2Keyword)ctx.Read(),
					(Db2Keyword)ctx.Read(),
					(Db2Keyword)ctx.Read(),
					__filler: default(int)
				);
			}
		}

		[ExcludeFromCodeCoverage]
		public Db2InheritSpecial Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Reuses the same three keyword instances, then TrackCopy records the new node as a
			// copy of this one under the optional tracker source.
			var newNode = Db2Emit.Instance.CreateInheritSpecial(INHERIT, SPECIAL, REGISTERS);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) =>
			Db2Emit.Instance.CreateInheritSpecial(ctx.Apply(this.INHERIT), ctx.Apply(this.SPECIAL), ctx.Apply(this.REGISTERS));

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2InheritSpecial>
		{
			public Builder(Db2InheritSpecial origin = null)
				: base(origin)
			{
			}

			public override int TypeId => Db2Constants.InheritSpecial;

			protected override Db2InheritSpecial BuildImpl()
			{
				// With an origin, the result is a tracked copy of it. Otherwise the emitter builds
				// the node from the collected comments only. Any ArgumentNullException it raises
				// is rethrown as the exception returned by GetMissingMemberException.
				if (Origin != null)
					return Origin.Copy(CopyTrackerToken);

				try
				{
					return Db2Emit.Instance.InheritSpecial(
						Comments
					);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
