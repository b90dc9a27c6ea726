/*
 * Models a grant node whose three immutable children are the keywords Alter, Any and Outline, as
 * part of an Oracle SQL syntax tree implementing ISqlGrant. Checked constructors throw
 * ArgumentNullException naming the first missing child. The unchecked filler constructor serves
 * the serializer, and the remaining constructors make error nodes. GetSlot, Replace, Copy and the
 * serializer share the order Alter, Any, Outline, which must change everywhere at once. Builder
 * copies an origin or emits a new node through OraEmit.
 */
#region Using directives

using System;
using System.Linq;

using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using MefSerializer = System.ComponentModel.Composition.ExportAttribute;
using ISerializer = Zenletia.Common.Serialization.ISerializerDelegate;

using LexNode = System.UInt32;

#endregion

namespace Miberia.Ora.Sql.Ast
{
	#region Compound OraAlterOutlineGrant : 

	public class OraAlterOutlineGrant : OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Alter;
		public readonly SqlKeyword Any;
		public readonly OraKeyword Outline;

		public const string NodeName = "AlterOutlineGrant";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723779158095L;
		/// <summary>
		/// Validation runs while the first argument is evaluated, so a null child throws before the
		/// storing constructor is entered. The conditional only ever selects alter.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraAlterOutlineGrant(SqlKeyword alter, SqlKeyword any, OraKeyword outline) :
			this(MemberValidation(alter, any, outline) ? alter : null, any, outline, 0)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword alter, SqlKeyword any, OraKeyword outline)
		{
			// Takes the first null in the order alter, any, outline. With only outline null, the
			// exception names Outline.
			var memberName =
				alter == null ? "Alter" :
				any == null ? "Any" :
				outline == null ? "Outline" :
				null;

			if (memberName != null)
				throw new System.ArgumentNullException(memberName, "OraAlterOutlineGrant must not contain null members.");

			return true;
		}
		// fillter is used to get differente methods sigantures
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraAlterOutlineGrant(SqlKeyword alter, SqlKeyword any, OraKeyword outline, int __filler) : base(0)
		{
			// Stores children as given with no check. This is the path used by
			// Serializer.CreateObject.
			this.Alter = alter;
			this.Any = any;
			this.Outline = outline;
		}

		/// <summary>
		/// Checked like the plain constructor, and it also passes the location to the base with the
		/// error flag false.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraAlterOutlineGrant(SqlKeyword alter, SqlKeyword any, OraKeyword outline, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(alter, any, outline) ? alter : null, any, outline)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraAlterOutlineGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword any, OraKeyword outline) : base(ref locationInfo, false)
		{
			this.Alter = alter;
			this.Any = any;
			this.Outline = outline;
		}

		/// <summary>
		/// These constructors leave all three children null. The location-only form marks the node
		/// as an error via the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraAlterOutlineGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraAlterOutlineGrant(Sequence<PlainAtom> text) : base(text) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraAlterOutlineGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraAlterOutlineGrant(PlainAtom node) : base(node) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.AlterOutlineGrant;

		#region Overrides of CompoundNode

		/// <summary>
		/// Positions 0, 1 and 2 return Alter, Any and Outline, matching SlotCount. Other indexes
		/// throw ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) => index switch
		{
			0 => slot.Fill(Alter),
			1 => slot.Fill(Any),
			2 => slot.Fill(Outline),
			_ => throw new ArgumentException("Index out of bounds")
		};

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		#endregion

		#region NodeFactory

		/// <summary>
		/// The factory is created on first use and then reused from the static field.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraAlterOutlineGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

		private class NodeFactory : Factory<OraAlterOutlineGrant, Builder>
		{
			protected override OraAlterOutlineGrant CreateErrorNode(ref LocationInfo location) => new OraAlterOutlineGrant(ref location);

			protected override OraAlterOutlineGrant CreateErrorNode(Sequence<PlainAtom> text) => new OraAlterOutlineGrant(text); 

			public override Builder CreateBuilder(OraAlterOutlineGrant node) => new Builder(node);
		}
		#endregion

		#region Deepest copy

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraAlterOutlineGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Builds a new node from the current children through OraEmit, then records it with
			// TrackCopy using the token source if one is given.
			var n = OraEmit.Instance.CreateAlterOutlineGrant(Alter, Any, Outline);
			TrackCopy(n, trackerTokenSource);
			return n;
		}
		/// <summary>
		/// Applies the replacer context to each child in slot order and emits a new node from the
		/// results.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.
			CreateAlterOutlineGrant(
				ctx.Apply<SqlKeyword>(Alter),
				ctx.Apply<SqlKeyword>(Any),
				ctx.Apply<OraKeyword>(Outline)
				);
		#endregion

		#region MefSerializer

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[MefSerializer(typeof(ISerializer))]
		internal class Serializer : CompoundSerializer<OraAlterOutlineGrant>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// Must mirror the read order in CreateObject. Swapping lines on one side would put the
			/// wrong keyword into each member.
			/// </summary>
			protected override void WriteChildren(OraAlterOutlineGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Alter);
				ctx.Write(node.Any);
				ctx.Write(node.Outline);
			}
			protected override OraAlterOutlineGrant CreateObject(SerializerContext ctx) => new OraAlterOutlineGrant(
				(SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
		}
		#endregion

		#region Builder

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraAlterOutlineGrant>
		{
			public Builder(OraAlterOutlineGrant origin = null) : base(origin) {}

			public override int TypeId => OraConstants.AlterOutlineGrant;

			/// <summary>
			/// Copying an origin takes precedence. Otherwise the node is emitted from Comments, and
			/// ArgumentNullException for an absent member is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override OraAlterOutlineGrant BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(CopyTrackerToken);

				try
				{
					return OraEmit.Instance.AlterOutlineGrant(Comments);
				}
				catch (ArgumentNullException exc)
				{
					throw GetMissingMemberException(exc);
				}
			}
		}
		#endregion

	}

	#endregion

}
