/*
 * Models the IGNORE EXTERNAL PARTITIONS option of a Greenplum COPY statement as an AST node with
 * three keyword children. The children keep one order everywhere: Ignore, External, Partitions.
 * That order is shared by the slot index, by Replace, and by the serializer's write and read
 * calls. The Builder has no members of its own to set. It either copies its origin or asks GPEmit
 * for a new node carrying the pending comments.
 */
#nullable enable
namespace Miberia.GP.Sql.Ast
{
	using Zenletia.Common.AST;
	using Miberia.AnsiSql.AST;
	using Miberia.Pg.Sql.Ast;

	/// <summary>
	/// Represents an AST node of
	/// the IGNORE EXTERNAL PARTITIONS COPY option statement in the Greenplum grammar.
	/// </summary>
	public class GPCopyWithIgnoreExternal : GPCompound, IPgCopyWithOption
	{
		public readonly SqlKeyword Ignore;

		public readonly SqlKeyword External;

		public readonly SqlKeyword Partitions;

		/// <summary>
		/// The name that is given to graph nodes of type <see cref="GPCopyWithIgnoreExternal"/>.
		/// </summary>
		/// <remarks>
		/// See also <seealso cref="INode.NodeName"/>.
		/// </remarks>
		public const string NodeName = "CopyWithIgnoreExternal";

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static GPCopyWithIgnoreExternal.NodeFactory factory;

		#region Construction

		/// <summary>
		/// MemberValidation runs before the chained constructor does, so a null keyword throws
		/// here. Because it returns true whenever it returns, the ternary always passes ignore
		/// through unchanged.
		/// </summary>
		internal GPCopyWithIgnoreExternal(SqlKeyword ignore,
					     SqlKeyword external,
					     SqlKeyword partitions)
		    : this(MemberValidation(ignore, external, partitions) ? ignore : null,
			   external, partitions, 0)
		{ }

		private static bool MemberValidation(SqlKeyword ignore,
					  SqlKeyword external,
					  SqlKeyword partitions)
		{
			// Only the first null is reported, checked in member order. For example, if both
			// ignore and partitions are null, the exception names "Ignore".
			var message = (ignore == null ?    "Ignore"
				    : external == null ?      "External"
				    : partitions == null ?   "Partitions" : null);
			if (message != null)
				throw new System.ArgumentNullException(message,
					"GPCopyWithIgnoreExternal must not contain null members.");

			return true;
		}

		/// <summary>
		/// The unused int only gives this overload a distinct signature from the validating one. It
		/// assigns the children without any null check. The serializer's CreateObject builds nodes
		/// through this path.
		/// </summary>
		protected GPCopyWithIgnoreExternal(SqlKeyword ignore,
					      SqlKeyword external,
					      SqlKeyword partitions, int __filler)
		    : base(0)
		{
			Ignore = ignore;
			External = external;
			Partitions = partitions;
		}

		internal GPCopyWithIgnoreExternal(SqlKeyword ignore,
					     SqlKeyword external,
					     SqlKeyword partitions,
					     ref LocationInfo locationInfo)
		    : this(ref locationInfo,
			   MemberValidation(ignore, external, partitions) ? ignore : null,
			   external, partitions)
		{ }

		/// <summary>
		/// Passing false marks the node as a normal, non-error node that carries location info.
		/// </summary>
		protected GPCopyWithIgnoreExternal(ref LocationInfo locationInfo,
					      SqlKeyword ignore,
					      SqlKeyword external, SqlKeyword partitions)
		    : base(ref locationInfo, false)
		{
			Ignore = ignore;
			External = external;
			Partitions = partitions;
		}

		protected GPCopyWithIgnoreExternal(ref LocationInfo locationInfo, bool isError)
		    : base(ref locationInfo, isError)
		{ }

		protected internal GPCopyWithIgnoreExternal(Sequence<PlainAtom> text)
		    : base(text)
		{ }

		/// <summary>
		/// Error-node constructor, with isError set to true. NodeFactory.CreateErrorNode reaches it
		/// when given a location.
		/// </summary>
		protected internal GPCopyWithIgnoreExternal(ref LocationInfo locationInfo)
		    : base(ref locationInfo, true)
		{ }

		protected GPCopyWithIgnoreExternal(PlainAtom node)
		    : base(node)
		{ }
		
		#endregion

		protected override int AstType => GPConstants.CopyWithIgnoreExternal;

		/// <summary>
		/// Indices 0 to 2 must stay in step with SlotCount of 3. Any other index throws
		/// ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Ignore);
				case 1: return slot.Fill(External);
				case 2: return slot.Fill(Partitions);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		protected override int SlotCount => 3;

		/// <summary>
		/// Returns a factory of type <see cref="Factory&lt;TNode,
		/// TBuilder&gt;"/>, that can create <see cref="GPCopyWithIgnoreExternal"/>
		/// nodes with type parameters
		/// <see cref="GPCopyWithIgnoreExternal"/> and
		/// <see cref="GPCopyWithIgnoreExternal.Builder"/>.
		/// </summary>
		/// <remarks>
		/// The returned factory is unique, in the sense that it always
		/// returns the same object reference when accessed.
		/// </remarks>
		public new static Factory<GPCopyWithIgnoreExternal, GPCopyWithIgnoreExternal.Builder>
		Factory => factory
			?? (factory = new GPCopyWithIgnoreExternal.NodeFactory());


		/// <summary>
		/// Returns a copy of this node, except for the child nodes
		/// specified in the parameters (which should not be given in general).
		/// </summary>
		public GPCopyWithIgnoreExternal Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Goes through GPEmit with the same three keywords instead of calling a constructor
			// directly. TrackCopy then links the new node to this one through the optional token
			// source.
			var node = GPEmit.Instance.CreateCopyWithIgnoreExternal(Ignore, External, Partitions);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		

		/// <summary>
		/// Each child is passed through the replacer context in slot order. The results are sent
		/// back through GPEmit, so the replaced node is built the same way as a copy.
		/// </summary>
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return GPEmit.Instance.CreateCopyWithIgnoreExternal(
				ctx.Apply(Ignore),
				ctx.Apply(External),
				ctx.Apply(Partitions)
			);
		}

		#region Factory

		private class NodeFactory : Zenletia.Common.AST.Factory<GPCopyWithIgnoreExternal, GPCopyWithIgnoreExternal.Builder>
		{
			protected override GPCopyWithIgnoreExternal CreateErrorNode(ref LocationInfo location) 
			    => new GPCopyWithIgnoreExternal(ref location);

			protected override GPCopyWithIgnoreExternal CreateErrorNode(Sequence<PlainAtom> text) 
			    => new GPCopyWithIgnoreExternal(text);

			public override GPCopyWithIgnoreExternal.Builder CreateBuilder(GPCopyWithIgnoreExternal node) 
			    => new GPCopyWithIgnoreExternal.Builder(node);

		}

		#endregion

		#region Serialization

		#pragma warning disable 1591 // Ignore missing XML comment warnings

		/// <summary>
		/// Exported as an ISerializerDelegate so a composition container can find this serializer.
		/// </summary>
		[System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<GPCopyWithIgnoreExternal>
		{
			public override long Key
			    => uniqueKey;

			/// <summary>
			/// Write order must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(GPCopyWithIgnoreExternal node, 
					 Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Ignore);
				ctx.Write(node.External);
				ctx.Write(node.Partitions);
			}

			/// <summary>
			/// C# evaluates arguments left to right. The first Read therefore yields Ignore, the
			/// second External, and the third Partitions.
			/// </summary>
			protected override GPCopyWithIgnoreExternal CreateObject(
					    Zenletia.Common.Serialization.SerializerContext ctx)
			    => new GPCopyWithIgnoreExternal((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(), 0);
		}

		private const long uniqueKey = 639276723827871421L;

		#endregion

		#region Builder

		/// <summary>
		/// Provides a mutable builder for the <see cref="GPCopyWithIgnoreExternal"/> node type.
		/// </summary>
		public class Builder : CompoundBuilder<GPCopyWithIgnoreExternal>
		{
			public Builder(GPCopyWithIgnoreExternal origin = null)
				: base(origin) 
			{
			}

			/// <see cref="INode.TypeId"/>
			public override int TypeId => GPConstants.CopyWithIgnoreExternal;


			/// <summary>
			/// With an origin, the builder just copies it under the current copy-tracker token.
			/// Without one, it only passes Comments to GPEmit. Any ArgumentNullException raised
			/// there is rethrown as a missing-member exception.
			/// </summary>
			protected override GPCopyWithIgnoreExternal BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return GPEmit.Instance.CopyWithIgnoreExternal(
						Comments
					);
				}
				catch (System.ArgumentNullException mne)
				{
					throw GetMissingMemberException(mne);
				}
			}
		}

		#endregion

		#pragma warning restore
	}
}
#nullable restore
