/*
 * Represents a grant as an immutable syntax node holding two SqlKeyword children, Execute and
 * Function. Nodes come from constructors that null-check both members, from location-based or
 * text-based error constructors used by the nested NodeFactory, or from Copy and Replace, which
 * rebuild through SqlEmit. GetSlot and SlotCount expose the two children by index. The Serializer
 * writes and reads them in the same Execute-then-Function order. The Builder either copies an
 * existing node or asks SqlEmit for a new one built from its comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.AnsiSql.AST
{
	public class SqlExecuteFunctionGrant : SqlCompound, ISqlGrant
	{
		public const string NodeName = "ExecuteFunctionGrant";
		public readonly SqlKeyword Execute;
		public readonly SqlKeyword Function;

		#region Constructor(s)

		/// <summary>
		/// Runs MemberValidation inside the this(...) argument list, so the null check happens
		/// before any field is assigned; if it passes, both keywords go unchanged to the __filler
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlExecuteFunctionGrant(SqlKeyword execute, SqlKeyword function)
			: this(MemberValidation(execute, function) ? execute : null,function, __filler: 0)
		{
		}
		/// <summary>
		/// Throws ArgumentNullException naming the first null member, checking Execute before
		/// Function: execute set and function null gives parameter name "Function", while both null
		/// gives "Execute". Otherwise it returns true so it can sit inside a conditional
		/// expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword execute, SqlKeyword function)
		{
			string nodeName =  execute == null? "Execute" : function == null? "Function" : null;
			if (nodeName != null) throw new System.ArgumentNullException(nodeName, "SqlExecuteFunctionGrant must not contain null members.");
			return true;
		}
		/// <summary>
		/// The int parameter is never read; it only gives this constructor a signature distinct
		/// from the internal two-keyword one. It stores the members without validation, and
		/// Serializer.CreateObject calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlExecuteFunctionGrant(SqlKeyword execute, SqlKeyword function, int __filler)
			: base(0)
		{
			Execute = execute;
			Function = function;
		}

		/// <summary>
		/// Same null check as the first constructor, but the node also records locationInfo and is
		/// built as a non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlExecuteFunctionGrant(SqlKeyword execute, SqlKeyword function, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(execute, function) ? execute : null, function)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SqlExecuteFunctionGrant(ref LocationInfo locationInfo, SqlKeyword execute, SqlKeyword function)
			: base(ref locationInfo, isError: false)
		{
			Execute = execute;
			Function = function;
		}
		[ExcludeFromCodeCoverage]
		protected SqlExecuteFunctionGrant(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		/// <summary>
		/// Builds a node from raw text with both members left null; NodeFactory uses it for
		/// text-based error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlExecuteFunctionGrant(Sequence<PlainAtom> text) :
			base(text)
		{
		}
		/// <summary>
		/// Builds an error node at the given location with Execute and Function left null;
		/// NodeFactory uses it for location-based error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlExecuteFunctionGrant(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SqlExecuteFunctionGrant(PlainAtom node) :
			base(node)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		///   Gets the AstType.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.ExecuteFunctionGrant; } }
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
			// Index 0 is Execute and 1 is Function; any other index, including a negative one,
			// throws, so the cases must stay in step with SlotCount.
			switch (index)
			{
				case 0: return slot.Fill(Execute);
				case 1: return slot.Fill(Function);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		#endregion
		#region Factory
		private static NodeFactory factory;
		/// <summary>
		/// The NodeFactory is created on first access and cached in the static field for later
		/// calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlExecuteFunctionGrant, SqlExecuteFunctionGrant.Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlExecuteFunctionGrant, SqlExecuteFunctionGrant.Builder>
		{
			protected override SqlExecuteFunctionGrant CreateErrorNode(ref LocationInfo location)
			{
				return new SqlExecuteFunctionGrant(ref location);
			}
			protected override SqlExecuteFunctionGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlExecuteFunctionGrant(text);
			}
			public override SqlExecuteFunctionGrant.Builder CreateBuilder(SqlExecuteFunctionGrant node)
			{
				return new SqlExecuteFunctionGrant.Builder(node);
			}
		}
		#endregion
		/// <summary> Returns a copy of the current class. And for all its descendants. </summary>
		[ExcludeFromCodeCoverage]
		public SqlExecuteFunctionGrant Copy
			( Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Rebuilds the node from the same Execute and Function references through SqlEmit,
			// then passes the copy and the optional token source to TrackCopy.
			var copy = SqlEmit.Instance.CreateExecuteFunctionGrant(Execute, Function);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Each child goes through ctx.Apply before a new node is emitted, so the result
			// carries whatever the context returns for Execute and Function.
			return SqlEmit.Instance.CreateExecuteFunctionGrant(ctx.Apply(Execute), ctx.Apply(Function));
		}
		#region Serializer
		/// <summary>
		/// The MEF Export attribute publishes this class as an ISerializerDelegate, so composition
		/// can discover it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlExecuteFunctionGrant>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(SqlExecuteFunctionGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Execute);
				ctx.Write(node.Function);
			}

			protected override SqlExecuteFunctionGrant CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the first Read yields Execute and the
				// second yields Function, matching WriteChildren; changing either order would swap
				// the two keywords.
				return new SqlExecuteFunctionGrant
					( (SqlKeyword) ctx.Read()
					, (SqlKeyword) ctx.Read()
					, __filler: 0
					);
			}
		}
		private const long uniqueKey = 639276723485907485L;
		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlExecuteFunctionGrant>
		{
			public Builder
				( SqlExecuteFunctionGrant origin = null)
				: base(origin)
			{
			}
			public override int TypeId { get { return SqlConstants.ExecuteFunctionGrant; } }
			protected override SqlExecuteFunctionGrant BuildImpl()
			{
				// With an origin, the builder returns a copy of it made with the builder's
				// CopyTrackerToken.
				if (Origin != null)
				{
					//	I HAVE AN ORIGIN, BUILDER IS USED FOR MODIFICATION.
					return Origin.Copy(CopyTrackerToken);
				}
				// Without an origin, a node is requested from SqlEmit with only the builder's
				// Comments; an ArgumentNullException from that call is rethrown as the exception
				// built by GetMissingMemberException.
				try
				{
					return SqlEmit.Instance.ExecuteFunctionGrant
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
