/*
 * Represents a grant as an immutable syntax node holding two SqlKeyword children, Execute and
 * Procedure. The internal constructors reject a null member before storing either field, and the
 * error constructors keep only a location or raw text for the nested NodeFactory. Copy and Replace
 * rebuild the node through SqlEmit. GetSlot and SlotCount expose the children by index, and the
 * Serializer writes and reads them in the same Execute-then-Procedure order. The Builder either
 * copies an existing node or asks SqlEmit for a new one from its comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.AnsiSql.AST
{
	public class SqlExecuteProcedureGrant : SqlCompound, ISqlGrant
	{
		public const string NodeName = "ExecuteProcedureGrant";
		public readonly SqlKeyword Execute;
		public readonly SqlKeyword Procedure;

		#region Constructor(s)

		/// <summary>
		/// MemberValidation is evaluated in the this(...) argument list, so nulls are caught before
		/// any field is assigned; valid keywords pass through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlExecuteProcedureGrant(SqlKeyword execute, SqlKeyword procedure)
			: this(MemberValidation(execute, procedure) ? execute : null,procedure, __filler: 0)
		{
		}
		/// <summary>
		/// Checks Execute first, then Procedure, and throws ArgumentNullException naming the first
		/// null one: execute present and procedure null gives "Procedure", while both null gives
		/// "Execute". Otherwise it returns true for use in the conditional expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword execute, SqlKeyword procedure)
		{
			string nodeName =  execute == null? "Execute" : procedure == null? "Procedure" : null;
			if (nodeName != null) throw new System.ArgumentNullException(nodeName, "SqlExecuteProcedureGrant must not contain null members.");
			return true;
		}
		/// <summary>
		/// The int parameter is ignored and only makes this signature differ from the internal
		/// two-keyword constructor. No null check happens here, and Serializer.CreateObject calls
		/// it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlExecuteProcedureGrant(SqlKeyword execute, SqlKeyword procedure, int __filler)
			: base(0)
		{
			Execute = execute;
			Procedure = procedure;
		}

		/// <summary>
		/// Validates both members as above and records locationInfo, building a non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlExecuteProcedureGrant(SqlKeyword execute, SqlKeyword procedure, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(execute, procedure) ? execute : null, procedure)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SqlExecuteProcedureGrant(ref LocationInfo locationInfo, SqlKeyword execute, SqlKeyword procedure)
			: base(ref locationInfo, isError: false)
		{
			Execute = execute;
			Procedure = procedure;
		}
		[ExcludeFromCodeCoverage]
		protected SqlExecuteProcedureGrant(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		/// <summary>
		/// Builds a node from raw text with both members left null; NodeFactory uses it for
		/// text-based error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlExecuteProcedureGrant(Sequence<PlainAtom> text) :
			base(text)
		{
		}
		/// <summary>
		/// Error node at the given location with Execute and Procedure left null; NodeFactory uses
		/// it for location-based error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlExecuteProcedureGrant(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SqlExecuteProcedureGrant(PlainAtom node) :
			base(node)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		///   Gets the AstType.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.ExecuteProcedureGrant; } }
		#endregion

		#region Methods

		/// <summary>
		/// Returns a slot by its index.
		/// </summary>
		/// <param name="index">Index of the slot.</param>
		/// <returns>The Slot.</returns>
		/// <exception cref="System.ArgumentException">index is not valid value.</exception>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 returns Execute and 1 returns Procedure; any other index throws, so these
			// cases must match the SlotCount of 2.
			switch (index)
			{
				case 0: return slot.Fill(Execute);
				case 1: return slot.Fill(Procedure);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		#endregion
		#region Factory
		private static NodeFactory factory;
		/// <summary>
		/// The NodeFactory is created on first access and stored in the static field for reuse.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlExecuteProcedureGrant, SqlExecuteProcedureGrant.Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlExecuteProcedureGrant, SqlExecuteProcedureGrant.Builder>
		{
			protected override SqlExecuteProcedureGrant CreateErrorNode(ref LocationInfo location)
			{
				return new SqlExecuteProcedureGrant(ref location);
			}
			protected override SqlExecuteProcedureGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlExecuteProcedureGrant(text);
			}
			public override SqlExecuteProcedureGrant.Builder CreateBuilder(SqlExecuteProcedureGrant node)
			{
				return new SqlExecuteProcedureGrant.Builder(node);
			}
		}
		#endregion
		/// <summary> Returns a copy of the current class. And for all its descendants. </summary>
		[ExcludeFromCodeCoverage]
		public SqlExecuteProcedureGrant Copy
			( Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Emits a new node through SqlEmit with the same Execute and Procedure references,
			// then passes it and the optional token source to TrackCopy.
			var copy = SqlEmit.Instance.CreateExecuteProcedureGrant(Execute, Procedure);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Both children go through ctx.Apply before SqlEmit builds the replacement node, so
			// the result carries whatever the context returns for each.
			return SqlEmit.Instance.CreateExecuteProcedureGrant(ctx.Apply(Execute), ctx.Apply(Procedure));
		}
		#region Serializer
		/// <summary>
		/// MEF exports this class as an ISerializerDelegate, so composition can discover it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlExecuteProcedureGrant>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(SqlExecuteProcedureGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Execute);
				ctx.Write(node.Procedure);
			}

			protected override SqlExecuteProcedureGrant CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the first Read fills Execute and the
				// second fills Procedure, mirroring WriteChildren; reordering either method would
				// swap the keywords.
				return new SqlExecuteProcedureGrant
					( (SqlKeyword) ctx.Read()
					, (SqlKeyword) ctx.Read()
					, __filler: 0
					);
			}
		}
		private const long uniqueKey = 639276723485909558L;
		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlExecuteProcedureGrant>
		{
			public Builder
				( SqlExecuteProcedureGrant origin = null)
				: base(origin)
			{
			}
			public override int TypeId { get { return SqlConstants.ExecuteProcedureGrant; } }
			protected override SqlExecuteProcedureGrant BuildImpl()
			{
				// When an origin is set, the builder returns a copy of it made with
				// CopyTrackerToken.
				if (Origin != null)
				{
					//	I HAVE AN ORIGIN, BUILDER IS USED FOR MODIFICATION.
					return Origin.Copy(CopyTrackerToken);
				}
				// With no origin, SqlEmit is asked for a node using only the builder's Comments;
				// an ArgumentNullException from that call is converted through
				// GetMissingMemberException and rethrown.
				try
				{
					return SqlEmit.Instance.ExecuteProcedureGrant
						( comments: Comments
						);
				}
				catch (System.ArgumentNullException ae)
				{
					throw GetMissingMemberException(ae);
				}
			}
		}
		#endregion
	}
}
