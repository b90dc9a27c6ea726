/*
 * Models the three-keyword grant made of Alter, Any and Index as a syntax-tree node whose fields
 * are readonly. Validating constructors check all three keywords for null and then hand off to
 * constructors that only store them. Other constructors build error nodes from a location or raw
 * text. Position-based access through GetSlot, rebuilding through OraEmit in Copy and Replace, and
 * the Serializer all use the same Alter, Any, Index order.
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
	public class OraAlterAnyIndexGrant : OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Alter;
		public readonly SqlKeyword Any;
		public readonly SqlKeyword Index;
		public const string NodeName = "AlterAnyIndexGrant";

		#region OraAlterAnyIndexGrant () ** Errors
		/// <summary>
		/// The validation call sits in the argument list so it throws before chaining on. Because
		/// MemberValidation either returns true or throws, alter itself is always what gets passed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAlterAnyIndexGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword index) // Validation for parameters
            : this((MemberValidation(alter, any, index) ? alter : null), any, index, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword alter, SqlKeyword any, SqlKeyword index)
		{
			// Checks run in member order and stop at the first null. For example, any and index
			// both null gives the parameter name "Any".
			var paramName = alter == null ? "Alter" 
			               : any == null ? "Any" 
			               : index == null ? "Index" 
			               : null;
			if(paramName != null)
				throw new ArgumentNullException(paramName, "OraAlterAnyIndexGrant must not contain null members.");
			return true;
		}

		/// <summary>
		/// Performs no null check. Serializer.CreateObject uses it to restore members exactly as
		/// they were read back.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterAnyIndexGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword index, int __filler) : base(0) // No validation for fillers (NIL)
		{
			
			this.Alter = alter;
			this.Any = any;
			this.Index = index;

		}

		[ExcludeFromCodeCoverage]
		internal OraAlterAnyIndexGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword index, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(alter, any, index) ? alter : null, any, index)
		{
		}

		/// <summary>
		/// Builds a non-error node, since false is passed as the error flag, and attaches the
		/// location along with the three keywords.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterAnyIndexGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword any, SqlKeyword index)
			: base(ref locationInfo, false)
		{
			this.Alter = alter;
			this.Any = any;
			this.Index = index;

		}

		[ExcludeFromCodeCoverage]
        protected OraAlterAnyIndexGrant(ref LocationInfo locationInfo, bool isError) // Empty error node
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraAlterAnyIndexGrant(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Produces an error node with a location and all three keyword fields left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraAlterAnyIndexGrant(ref LocationInfo locationInfo) // Genuine error node
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraAlterAnyIndexGrant(PlainAtom node) // Mono-member expression
			: base(node)
		{
		}
		#endregion

		#region int AstType ** AST identifier
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.AlterAnyIndexGrant; } }
		#endregion

		#region GetSlot(index, Slot) ** Members recognition
		/// <summary>
		/// Index 0 is Alter, index 1 is Any and index 2 is Index, which matches the SlotCount of 3
		/// and the order WriteChildren uses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Alter);
				case 1: return slot.Fill(this.Any);
				case 2: return slot.Fill(this.Index);
			}
			// Reached for 3 or more and for negative indexes.
			throw new ArgumentException("Index out of bounds");
		}
		#endregion

		#region int SlotCount ** Members count
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		#endregion

		#region Factory
		/// <summary>
		/// The NodeFactory instance is made lazily on the first read and cached in the static
		/// field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraAlterAnyIndexGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraAlterAnyIndexGrant, Builder>
		{
			protected override OraAlterAnyIndexGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraAlterAnyIndexGrant(ref location);
			}
			protected override OraAlterAnyIndexGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraAlterAnyIndexGrant(text);
			}
			public override Builder CreateBuilder(OraAlterAnyIndexGrant node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Data (Copy and Serialization)
		/// <summary>
		/// Re-emits the node from its current keywords and registers the result with TrackCopy,
		/// where the token source may be null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraAlterAnyIndexGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var res = OraEmit.Instance.CreateAlterAnyIndexGrant(Alter, Any, Index);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		/// <summary>
		/// Applies the replacer context to each keyword in slot order and emits a new node from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateAlterAnyIndexGrant(ctx.Apply(this.Alter), ctx.Apply(this.Any), ctx.Apply(this.Index));
		}

		/// <summary>
		/// Returned as the serializer Key to tag data belonging to this node type.
		/// </summary>
		private const long uniqueKey = 639276723779127995;
		/// <summary>
		/// The MEF Export attribute registers this class under the ISerializerDelegate contract.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraAlterAnyIndexGrant>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraAlterAnyIndexGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Alter);
				ctx.Write(node.Any);
				ctx.Write(node.Index);
			}

			protected override OraAlterAnyIndexGrant CreateObject(SerializerContext ctx)
			{
				// The reads run left to right and consume the values in the order they were
				// written. The filler constructor keeps whatever was stored, without validating.
				return new OraAlterAnyIndexGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}
		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraAlterAnyIndexGrant>
		{
			public Builder(OraAlterAnyIndexGrant origin = null)
				: base(origin)
			{
			}

		public override int TypeId { get { return OraConstants.AlterAnyIndexGrant; } }
			/// <summary>
			/// Copies Origin when one was supplied. Otherwise it emits a node from Comments.
			/// </summary>
			protected override OraAlterAnyIndexGrant BuildImpl()
			{
				if(this.Origin != null)	
					return Origin.Copy(CopyTrackerToken);

				try
				{
				return OraEmit.Instance.AlterAnyIndexGrant(Comments);
				}
				catch (ArgumentNullException exc)
				{
					// Turns a null-argument failure during emitting into the builder's
					// missing-member exception.
					throw GetMissingMemberException(exc);
				}
			}
		}
		#endregion
	}
}
