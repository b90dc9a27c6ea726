/*
 * Represents the four-keyword grant built from Alter, Any, Analytic and View as a syntax-tree node
 * whose members are readonly. The internal constructors reject a null keyword before anything is
 * stored, while the filler and location-only constructors store members as given or build error
 * nodes. GetSlot and SlotCount expose the members by position. Copy and Replace rebuild the node
 * through OraEmit, and the nested Serializer writes and reads the four keywords in one fixed
 * order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Ora.Sql.Ast
{
	public class OraAlterAnalyticViewGrant : OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Alter;
		public readonly SqlKeyword Any;
		public readonly OraKeyword Analytic;
		public readonly SqlKeyword View;
		public const string NodeName = "AlterAnalyticViewGrant";

		#region OraAlterAnalyticViewGrant () ** Errors
		/// <summary>
		/// Runs MemberValidation inside the argument expression, so a null keyword throws before
		/// the unchecked constructor stores anything. The branch that yields null is never taken,
		/// because the check throws instead of returning false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAlterAnalyticViewGrant(SqlKeyword alter, SqlKeyword any, OraKeyword analytic, SqlKeyword view) // Validation for parameters
            : this((MemberValidation(alter, any, analytic, view) ? alter : null), any, analytic, view, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword alter, SqlKeyword any, OraKeyword analytic, SqlKeyword view)
		{
			// Only the first null in declaration order is reported. For example, with alter set
			// but any and view both null, the exception names "Any".
			var paramName = alter == null ? "Alter" 
			               : any == null ? "Any" 
			               : analytic == null ? "Analytic" 
			               : view == null ? "View" 
			               : null;
			if(paramName != null)
				throw new ArgumentNullException(paramName, "OraAlterAnalyticViewGrant must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores the keywords without checking them, and the serializer relies on this to rebuild
		/// a node from the values it reads. The int argument only selects this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterAnalyticViewGrant(SqlKeyword alter, SqlKeyword any, OraKeyword analytic, SqlKeyword view, int __filler) : base(0) // No validation for fillers (NIL)
		{
			
			this.Alter = alter;
			this.Any = any;
			this.Analytic = analytic;
			this.View = view;

		}

		[ExcludeFromCodeCoverage]
		internal OraAlterAnalyticViewGrant(SqlKeyword alter, SqlKeyword any, OraKeyword analytic, SqlKeyword view, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(alter, any, analytic, view) ? alter : null, any, analytic, view)
		{
		}

		/// <summary>
		/// Passes false as the error flag, so a node built with a location and members is a normal
		/// node, not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterAnalyticViewGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword any, OraKeyword analytic, SqlKeyword view)
			: base(ref locationInfo, false)
		{
			this.Alter = alter;
			this.Any = any;
			this.Analytic = analytic;
			this.View = view;

		}

		[ExcludeFromCodeCoverage]
        protected OraAlterAnalyticViewGrant(ref LocationInfo locationInfo, bool isError) // Empty error node
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraAlterAnalyticViewGrant(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// NodeFactory uses this to make an error node that has a location but no keywords, leaving
		/// all four fields null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraAlterAnalyticViewGrant(ref LocationInfo locationInfo) // Genuine error node
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraAlterAnalyticViewGrant(PlainAtom node) // Mono-member expression
			: base(node)
		{
		}
		#endregion

		#region int AstType ** AST identifier
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.AlterAnalyticViewGrant; } }
		#endregion

		#region GetSlot(index, Slot) ** Members recognition
		/// <summary>
		/// Positions 0 to 3 map to Alter, Any, Analytic and View in that order. This order must
		/// stay in step with SlotCount and with WriteChildren.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Alter);
				case 1: return slot.Fill(this.Any);
				case 2: return slot.Fill(this.Analytic);
				case 3: return slot.Fill(this.View);
			}
			// Any index outside 0..3, including a negative one, ends here.
			throw new ArgumentException("Index out of bounds");
		}
		#endregion

		#region int SlotCount ** Members count
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }
		#endregion

		#region Factory
		/// <summary>
		/// The factory is created on the first access and then reused for every later one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraAlterAnalyticViewGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraAlterAnalyticViewGrant, Builder>
		{
			protected override OraAlterAnalyticViewGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraAlterAnalyticViewGrant(ref location);
			}
			protected override OraAlterAnalyticViewGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraAlterAnalyticViewGrant(text);
			}
			public override Builder CreateBuilder(OraAlterAnalyticViewGrant node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Data (Copy and Serialization)
		/// <summary>
		/// Emits a new node from the same keyword objects, then passes it to TrackCopy with the
		/// given token source, which may be null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraAlterAnalyticViewGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var res = OraEmit.Instance.CreateAlterAnalyticViewGrant(Alter, Any, Analytic, View);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		/// <summary>
		/// Each keyword goes through ctx.Apply before a new node is emitted, so a replacement
		/// inside a member yields a new grant node, and this one keeps its readonly fields.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateAlterAnalyticViewGrant(ctx.Apply(this.Alter), ctx.Apply(this.Any), ctx.Apply(this.Analytic), ctx.Apply(this.View));
		}

		/// <summary>
		/// The serializer returns this as its Key, which marks serialized data as belonging to this
		/// node type.
		/// </summary>
		private const long uniqueKey = 639276723779126518;
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate, so a composition container can find it
		/// by contract.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraAlterAnalyticViewGrant>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraAlterAnalyticViewGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Alter);
				ctx.Write(node.Any);
				ctx.Write(node.Analytic);
				ctx.Write(node.View);
			}

			protected override OraAlterAnalyticViewGrant CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the four reads take the values in the
				// order WriteChildren wrote them. The filler constructor then stores them without
				// the null check.
				return new OraAlterAnalyticViewGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}
		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraAlterAnalyticViewGrant>
		{
			public Builder(OraAlterAnalyticViewGrant origin = null)
				: base(origin)
			{
			}

		public override int TypeId { get { return OraConstants.AlterAnalyticViewGrant; } }
			/// <summary>
			/// A builder seeded with an existing node returns a copy of it. Otherwise it emits a
			/// new node from the collected Comments.
			/// </summary>
			protected override OraAlterAnalyticViewGrant BuildImpl()
			{
				if(this.Origin != null)	
					return Origin.Copy(CopyTrackerToken);

				try
				{
				return OraEmit.Instance.AlterAnalyticViewGrant(Comments);
				}
				catch (ArgumentNullException exc)
				{
					// An ArgumentNullException raised while emitting is rethrown as the builder's
					// missing-member exception.
					throw GetMissingMemberException(exc);
				}
			}
		}
		#endregion
	}
}
