/*
 * Defines the syntax-tree node for a serializable isolation level, which holds a single keyword
 * child. Internal constructors validate that child, and Copy and Replace rebuild the node through
 * SqlEmit. Generic tree walkers see the node as one slot. A serializer, registered by export and
 * identified by a fixed key, writes and reads it. A nested Builder and a lazily created
 * NodeFactory let callers make new nodes, derive nodes from an existing one, or produce error
 * nodes from a location or from raw text.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public class SqlIsolationLevelSerializable
		: SqlIsolationLevel
	{
		
		/// <summary>
		/// Only child of the node; the validating constructors reject null here, while the
		/// protected constructors store whatever they are given.
		/// </summary>
		public readonly SqlKeyword Serializable;
		
		public const string NodeName = "IsolationLevelSerializable";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer Key so that stored data can be matched back to this node
		/// type.
		/// </summary>
		private const long uniqueKey = 639276723486031267L;
		
		/// <exception cref="System.ArgumentNullException" />
		[ExcludeFromCodeCoverage]
		internal SqlIsolationLevelSerializable(
			SqlKeyword serializable)
			: this(
				MemberValidation(serializable) ? serializable : null, 
				0)
		{
		}
		/// <summary>
		/// Throws ArgumentNullException naming the missing member, otherwise returns true; the
		/// constructors call it inside their this(...) argument so the check runs before any field
		/// is set, and since it never returns false the conditional always forwards the original
		/// keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword serializable)
		{
			string missingMemberName =
				(serializable == null) ? "Serializable"
				: null;

			if (missingMemberName != null)
				throw new ArgumentNullException(
					missingMemberName, 
					"SqlIsolationLevelSerializable must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Non-validating constructor; the int parameter only separates this overload from the
		/// validating one, and the serializer's CreateObject uses it, so nodes read back skip the
		/// null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlIsolationLevelSerializable(
			SqlKeyword serializable,
			int __filler)
			: base(0)
		{
			this.Serializable = serializable;
		}
		
		[ExcludeFromCodeCoverage]
		internal SqlIsolationLevelSerializable(
			SqlKeyword serializable, 
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(serializable) ? serializable : null)
		{
		}
		
		/// <summary>
		/// Located counterpart of the filler constructor; passes false to the base so the node is
		/// not marked as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlIsolationLevelSerializable(
			ref LocationInfo locationInfo,
			SqlKeyword serializable)
			: base(ref locationInfo, false)
		{
			this.Serializable = serializable;
		}

		[ExcludeFromCodeCoverage]
		protected SqlIsolationLevelSerializable(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}
		
		/// <summary>
		/// Wraps raw text as a node; NodeFactory uses it for CreateErrorNode.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlIsolationLevelSerializable(Sequence<PlainAtom> text)
			: base(text)
		{}
		
		/// <summary>
		/// Passes true as the base error flag, giving an error node at the location; NodeFactory
		/// uses it for CreateErrorNode.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlIsolationLevelSerializable(
			ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}
		
		[ExcludeFromCodeCoverage]
		protected SqlIsolationLevelSerializable(PlainAtom node)
			: base(node)
		{}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SqlConstants.IsolationLevelSerializable; }
		}

		/// <summary>
		/// Index 0 is the only valid slot, matching SlotCount of 1; any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0)
				return slot.Fill(Serializable);
			throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		/// <summary>
		/// The factory is created on first access and cached in the static field for later calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlIsolationLevelSerializable, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		

		/// <summary>
		/// Rebuilds the node through SqlEmit with the same keyword, then TrackCopy links the result
		/// to this node using the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlIsolationLevelSerializable Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SqlEmit.Instance.CreateIsolationLevelSerializable(Serializable);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Lets the replacer context substitute the keyword child, then builds a fresh node from
		/// whatever it returns.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateIsolationLevelSerializable(
				ctx.Apply<SqlKeyword>(Serializable));
		}
		
		
		[ExcludeFromCodeCoverage]
		class NodeFactory
			: Factory<SqlIsolationLevelSerializable, Builder>
		{

			protected override SqlIsolationLevelSerializable CreateErrorNode(ref LocationInfo location)
			{
				return new SqlIsolationLevelSerializable(ref location);
			}

			protected override SqlIsolationLevelSerializable CreateErrorNode(
				Sequence<PlainAtom> text)
			{
				return new SqlIsolationLevelSerializable(text);
			}
			
			public override Builder CreateBuilder(SqlIsolationLevelSerializable node)
			{
				return new Builder(node);
			}
		}
		
		
		
		/// <summary>
		/// Exported as ISerializerDelegate so MEF composition can discover this serializer.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer
			: Compound.CompoundSerializer<SqlIsolationLevelSerializable>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(
				SqlIsolationLevelSerializable node, 
				SerializerContext ctx)
			{
				ctx.Write(node.Serializable);
			}
			
			/// <summary>
			/// Reads the single child in the order WriteChildren wrote it; the cast throws if the
			/// stream holds another node type at that position.
			/// </summary>
			protected override SqlIsolationLevelSerializable CreateObject(SerializerContext ctx)
			{
				return new SqlIsolationLevelSerializable(
					(SqlKeyword)ctx.Read(), 
					0);
			}
		}
		
		
		[ExcludeFromCodeCoverage]
		public class Builder
			: CompoundBuilder<SqlIsolationLevelSerializable>
		{
			
			public Builder(SqlIsolationLevelSerializable origin = null)
				: base(origin)
			{
			
			}
			
			
			public override int TypeId { get { return SqlConstants.IsolationLevelSerializable; } }
			
			/// <exception cref="MissingMemberException" />
			protected override SqlIsolationLevelSerializable BuildImpl()
			{
				// A builder created from an existing node just copies it and passes the builder's
				// copy-tracker token; the keyword child cannot be edited through this builder.
				if(Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				
				// Without an origin, only the collected Comments are handed to SqlEmit; any
				// ArgumentNullException it raises is rethrown as the MissingMemberException from
				// GetMissingMemberException.
				try
				{
					return SqlEmit.Instance.IsolationLevelSerializable(Comments);
				}
				catch(ArgumentNullException argumentNull)
				{
					throw GetMissingMemberException(argumentNull);
				}
			}
		}
		
	}
}
