/*
 * Represents a grant as an immutable syntax node with a single SqlKeyword child, Execute. The
 * internal constructors reject a null Execute before storing it. The error constructors keep only
 * a location or raw text and are used by the nested NodeFactory. Copy and Replace rebuild the node
 * through SqlEmit. GetSlot and SlotCount expose the one child, the Serializer writes and reads it,
 * and the Builder either copies an existing node or asks SqlEmit for a new one from its comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.AnsiSql.AST
{
	public class SqlExecuteGrant : SqlCompound, ISqlGrant
	{
		public const string NodeName = "ExecuteGrant";
		public readonly SqlKeyword Execute;

		#region Constructor(s)

		/// <summary>
		/// MemberValidation runs in the this(...) argument list, so a null execute throws before
		/// the field is set; otherwise the keyword is passed on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlExecuteGrant(SqlKeyword execute)
			: this(MemberValidation(execute) ? execute : null, __filler: 0)
		{
		}
		/// <summary>
		/// Returns true, or throws ArgumentNullException with parameter name "Execute" when execute
		/// is null; returning bool lets it sit inside a conditional expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword execute)
		{
			string nodeName =  execute == null? "Execute" : null;
			if (nodeName != null) throw new System.ArgumentNullException(nodeName, "SqlExecuteGrant must not contain null members.");
			return true;
		}
		/// <summary>
		/// The int parameter is never read and only separates this signature from the internal
		/// one-keyword constructor. It skips validation, and Serializer.CreateObject calls it
		/// directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlExecuteGrant(SqlKeyword execute, int __filler)
			: base(0)
		{
			Execute = execute;
		}

		/// <summary>
		/// Validates like the first constructor and also records locationInfo, building a non-error
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlExecuteGrant(SqlKeyword execute, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(execute) ? execute : null)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SqlExecuteGrant(ref LocationInfo locationInfo, SqlKeyword execute)
			: base(ref locationInfo, isError: false)
		{
			Execute = execute;
		}
		[ExcludeFromCodeCoverage]
		protected SqlExecuteGrant(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		/// <summary>
		/// Text-based error node with Execute left null, created by NodeFactory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlExecuteGrant(Sequence<PlainAtom> text) :
			base(text)
		{
		}
		/// <summary>
		/// Location-based error node with Execute left null, created by NodeFactory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlExecuteGrant(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SqlExecuteGrant(PlainAtom node) :
			base(node)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		///   Gets the AstType.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.ExecuteGrant; } }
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
			// Only index 0 maps to Execute; every other index throws, consistent with a SlotCount
			// of 1.
			switch (index)
			{
				case 0: return slot.Fill(Execute);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		#endregion
		#region Factory
		private static NodeFactory factory;
		/// <summary>
		/// The NodeFactory is built on the first read of this property and then reused from the
		/// static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlExecuteGrant, SqlExecuteGrant.Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlExecuteGrant, SqlExecuteGrant.Builder>
		{
			protected override SqlExecuteGrant CreateErrorNode(ref LocationInfo location)
			{
				return new SqlExecuteGrant(ref location);
			}
			protected override SqlExecuteGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlExecuteGrant(text);
			}
			public override SqlExecuteGrant.Builder CreateBuilder(SqlExecuteGrant node)
			{
				return new SqlExecuteGrant.Builder(node);
			}
		}
		#endregion
		/// <summary> Returns a copy of the current class. And for all its descendants. </summary>
		[ExcludeFromCodeCoverage]
		public SqlExecuteGrant Copy
			( Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Emits a new node through SqlEmit from the same Execute reference, then hands it and
			// the optional token source to TrackCopy.
			var copy = SqlEmit.Instance.CreateExecuteGrant(Execute);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// The single child is passed through ctx.Apply, and the node is rebuilt from the
			// result.
			return SqlEmit.Instance.CreateExecuteGrant(ctx.Apply(Execute));
		}
		#region Serializer
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate, so composition can discover it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlExecuteGrant>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(SqlExecuteGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Execute);
			}

			protected override SqlExecuteGrant CreateObject(SerializerContext ctx)
			{
				// Reads exactly one value, cast to SqlKeyword, matching the single write in
				// WriteChildren.
				return new SqlExecuteGrant
					( (SqlKeyword) ctx.Read()
					, __filler: 0
					);
			}
		}
		private const long uniqueKey = 639276723485908479L;
		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlExecuteGrant>
		{
			public Builder
				( SqlExecuteGrant origin = null)
				: base(origin)
			{
			}
			public override int TypeId { get { return SqlConstants.ExecuteGrant; } }
			protected override SqlExecuteGrant BuildImpl()
			{
				// An existing origin makes the builder return a copy of it, made with
				// CopyTrackerToken.
				if (Origin != null)
				{
					//	I HAVE AN ORIGIN, BUILDER IS USED FOR MODIFICATION.
					return Origin.Copy(CopyTrackerToken);
				}
				// Otherwise a node is requested from SqlEmit with only the builder's Comments; an
				// ArgumentNullException from that call becomes the exception returned by
				// GetMissingMemberException.
				try
				{
					return SqlEmit.Instance.ExecuteGrant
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
