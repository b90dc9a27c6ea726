/*
 * Represents a grant made of three keyword children, Keep, Date and Time, as a syntax-tree node
 * whose members cannot be changed after construction. The validating constructors reject a null
 * member before any field is set. The filler and error-node constructors build nodes without that
 * check. GetSlot and SlotCount expose the children by index in the same Keep, Date, Time order
 * that the serializer writes and reads them. Copy, Replace and the Builder each return a new node
 * built through OraEmit and leave this one untouched, while the lazily created NodeFactory
 * supplies builders and error nodes.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using TypeId = System.Int32;

namespace Miberia.Ora.Sql.Ast
{
	
	public class OraKeepDatetimeGrant : OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Keep;
		
		public readonly SqlKeyword Date;
		
		public readonly SqlKeyword Time;

		public const string NodeName = "KeepDatetimeGrant";

		[ExcludeFromCodeCoverage]
		internal OraKeepDatetimeGrant(SqlKeyword keep, SqlKeyword date, SqlKeyword time)
			: this(MemberValidation(keep, date, time) ? keep : null, date, time, 0)
		{}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword keep, SqlKeyword date, SqlKeyword time)
		{
			// Only the first null member is reported, checked in Keep, Date, Time order. For
			// example, with keep set and both date and time null, the exception names "Date".
			string error = (keep == null) ? "Keep" : (date == null) ? "Date" : (time == null) ? "Time" : null;
			if (error != null)
			{throw new ArgumentNullException(error, "OraKeepDatetimeGrant must not contain null members.");}
			return true;
		}
		
		/// <summary>
		/// The unused filler argument only tells this overload apart from the validating one. It
		/// performs no null check, which lets the serializer rebuild a node directly from its
		/// stored members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraKeepDatetimeGrant(SqlKeyword keep, SqlKeyword date, SqlKeyword time, int filler) : base(0)
		{
			Keep = keep;
			Date = date;
			Time = time;
		}
		
		[ExcludeFromCodeCoverage]
		internal OraKeepDatetimeGrant(SqlKeyword keep, SqlKeyword date, SqlKeyword time, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(keep, date, time) ? keep : null, date, time)
		{}
		
		/// <summary>
		/// Passes false for the base flag, unlike the location-only constructor below, which passes
		/// true and leaves all three members null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraKeepDatetimeGrant(ref LocationInfo locationInfo, SqlKeyword keep, SqlKeyword date, SqlKeyword time)
			: base(ref locationInfo, false)
		{
			Keep = keep;
			Date = date;
			Time = time;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraKeepDatetimeGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{}


		[ExcludeFromCodeCoverage]
		protected internal OraKeepDatetimeGrant(Sequence<PlainAtom> text)
			: base(text)
		{}

		/// <summary>
		/// NodeFactory.CreateErrorNode uses this constructor, so an error node built from a
		/// location has no Keep, Date or Time.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraKeepDatetimeGrant(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}

		[ExcludeFromCodeCoverage]
		protected OraKeepDatetimeGrant(PlainAtom node)
			: base(node)
		{}

		const long uniqueKey = 639276723779620777L;

		[ExcludeFromCodeCoverage]
		protected override TypeId AstType { get { return OraConstants.@KeepDatetimeGrant; } }

		/// <summary>
		/// Index 0 is Keep, 1 is Date and 2 is Time. Any other index, such as 3, throws, so
		/// SlotCount has to change together with this switch.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Keep);
				case 1: return slot.Fill(Date);
				case 2: return slot.Fill(Time);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static Factory<OraKeepDatetimeGrant, Builder> Factory
		{
			// The factory is created on the first read, and the same instance is returned on every
			// later read.
			get { return (factory == null) ? factory = new NodeFactory() : factory; }
		}

		[ExcludeFromCodeCoverage]
		public new OraKeepDatetimeGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The new node receives the same keyword objects as this one. TrackCopy then relates
			// the copy to the given token source.
			var result = OraEmit.Instance.CreateKeepDatetimeGrant(this.Keep, this.Date, this.Time);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer context separately, and the result is always a
			// new node built from the three outcomes.
			return OraEmit.Instance.CreateKeepDatetimeGrant(ctx.Apply(Keep), ctx.Apply(Date), ctx.Apply(Time));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraKeepDatetimeGrant>
		{
			public override long Key { get { return OraKeepDatetimeGrant.uniqueKey; } }

			protected override void WriteChildren(OraKeepDatetimeGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Keep);
				ctx.Write(node.Date);
				ctx.Write(node.Time);
			}

			protected override OraKeepDatetimeGrant CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the three reads return Keep, Date and
				// Time in the order WriteChildren wrote them.
				return new OraKeepDatetimeGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraKeepDatetimeGrant, Builder>
		{
			protected override OraKeepDatetimeGrant CreateErrorNode(ref LocationInfo location)
			{ return new OraKeepDatetimeGrant(ref location); }

			protected override OraKeepDatetimeGrant CreateErrorNode(Sequence<PlainAtom> text)
			{ return new OraKeepDatetimeGrant(text); }

			public override OraKeepDatetimeGrant.Builder CreateBuilder(OraKeepDatetimeGrant node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraKeepDatetimeGrant>
		{
			public Builder(OraKeepDatetimeGrant origin = null) : base(origin)
			{}

			public override int TypeId { get { return OraConstants.@KeepDatetimeGrant; } }

			protected override OraKeepDatetimeGrant BuildImpl()
			{
				// A builder seeded with an existing node returns a tracked copy of that node
				// instead of emitting a new one.
				if (Origin != null) { return Origin.Copy(CopyTrackerToken); }
				try
				{
					// An ArgumentNullException raised while emitting is rethrown as the exception
					// that GetMissingMemberException produces.
					return OraEmit.Instance.KeepDatetimeGrant(Comments);
				}
				catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
	}
}
