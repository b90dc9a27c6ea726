/*
 * Holds a syntax-tree node made of an OraKeyword held in Subpartitions, a SqlLiteral held in
 * Integer and an optional OraStoreIn. Nodes come from three routes: the validating internal
 * constructors, the error-node constructors that NodeFactory calls, or the unvalidated constructor
 * that deserialization calls. All members are readonly once set. Tree walkers reach the three
 * members by index through GetSlot, and Copy and Replace rebuild the node through OraEmit.
 * Serializer writes and reads the members in a fixed order, and Builder gathers edits and then
 * yields either a copy of an existing node or a new one.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
	public class OraSubpartitionByHashSubpartitions : OraCompound
	{
		public readonly OraKeyword Subpartitions;
		public readonly SqlLiteral Integer;
		/// <summary>
		/// Held as an Option, so it may be empty; GetSlot, the Serializer and the Builder all deal
		/// with its absence through the Option rather than through null.
		/// </summary>
		public readonly Option<OraStoreIn> StoreInTablespace;
		public const string NodeName = "SubpartitionByHashSubpartitions";
		/// <summary>
		/// Cached NodeFactory, created on the first read of Factory and reused afterwards.
		/// </summary>
		private static OraSubpartitionByHashSubpartitions.NodeFactory factory;
		/// <summary>
		/// A constructor initializer cannot hold statements, so MemberValidation runs inside the
		/// argument expression. It either throws or returns true, so subpartitions is passed on
		/// unchanged. The trailing 0 selects the protected constructor that stores the members.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraSubpartitionByHashSubpartitions(OraKeyword subpartitions, SqlLiteral integer, Option<OraStoreIn> storeInTablespace) : this((!(OraSubpartitionByHashSubpartitions.MemberValidation(subpartitions, integer)) ? null : subpartitions), integer, storeInTablespace, 0)
		{
		}
		/// <summary>
		/// Checks Subpartitions before Integer, so when both are null the exception names
		/// Subpartitions. StoreInTablespace is not checked and may be an empty Option.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword subpartitions, SqlLiteral integer)
		{
			string text = subpartitions == null ? "Subpartitions" : integer == null ? "Integer" : null;
			if (text != null)
			{
				throw new ArgumentNullException(text, "OraSubpartitionByHashSubpartitions must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// Stores the members with no null check. The int parameter only separates this signature
		/// from the validating internal one, and the Serializer calls it directly.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraSubpartitionByHashSubpartitions(OraKeyword subpartitions, SqlLiteral integer, Option<OraStoreIn> storeInTablespace, int __filler) : base(0)
		{
			Subpartitions = subpartitions;
			Integer = integer;
			StoreInTablespace = storeInTablespace;
		}
		/// <summary>
		/// Runs the same validation, then stores the members on the location-based base with
		/// isError false.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraSubpartitionByHashSubpartitions(OraKeyword subpartitions, SqlLiteral integer, Option<OraStoreIn> storeInTablespace, ref LocationInfo locationInfo) : this(ref locationInfo, (!(OraSubpartitionByHashSubpartitions.MemberValidation(subpartitions, integer)) ? null : subpartitions), integer, storeInTablespace)
		{
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraSubpartitionByHashSubpartitions(ref LocationInfo locationInfo, OraKeyword subpartitions, SqlLiteral integer, Option<OraStoreIn> storeInTablespace) : base(ref locationInfo, false)
		{
			Subpartitions = subpartitions;
			Integer = integer;
			StoreInTablespace = storeInTablespace;
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraSubpartitionByHashSubpartitions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		/// <summary>
		/// Error node built from raw text atoms; all three members stay null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraSubpartitionByHashSubpartitions(Sequence<PlainAtom> text) : base(text)
		{
		}
		/// <summary>
		/// Error node at a location: it passes isError true to the base and leaves all three
		/// members null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraSubpartitionByHashSubpartitions(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraSubpartitionByHashSubpartitions(PlainAtom node) : base(node)
		{
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.SubpartitionByHashSubpartitions;
			}
		}
		/// <summary>
		/// Index 0 fills Subpartitions, 1 fills Integer and 2 lets the Option fill the slot itself.
		/// Any other index returns 0 without touching slot, so SlotCount must stay 3 to match.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return (index != 0) ? ((index != 1) ? ((index != 2) ? 0 : StoreInTablespace.Fill(ref slot)) : slot.Fill(Integer)) : slot.Fill(Subpartitions);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraSubpartitionByHashSubpartitions, OraSubpartitionByHashSubpartitions.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new OraSubpartitionByHashSubpartitions.NodeFactory());
			}
		}
		/// <summary>
		/// Subpartitions is always carried over. A null integer keeps the current Integer. A null
		/// storeInTablespace keeps the current Option, while any supplied Option, even an empty
		/// one, replaces it. For example, Copy(integer: lit) gives this node's keyword and store-in
		/// clause with lit as Integer. The new node is then recorded as a copy through TrackCopy.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraSubpartitionByHashSubpartitions Copy(SqlLiteral integer = null, Option<OraStoreIn>? storeInTablespace = default(Option<OraStoreIn>?), global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraSubpartitionByHashSubpartitions oraSubpartitionByHashSubpartitions = OraEmit.Instance.CreateSubpartitionByHashSubpartitions(Subpartitions, integer == null ? Integer : integer, (!storeInTablespace.HasValue) ? StoreInTablespace : storeInTablespace.Value);
			((Compound)(object)this).TrackCopy(oraSubpartitionByHashSubpartitions, trackerTokenSource);
			return oraSubpartitionByHashSubpartitions;
		}
		/// <summary>
		/// Passes each member through ctx in slot order and builds a fresh node from the results;
		/// the Option is handed to Apply as a whole.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateSubpartitionByHashSubpartitions(ctx.Apply<OraKeyword>(Subpartitions), ctx.Apply<SqlLiteral>(Integer), ctx.Apply<OraStoreIn>(StoreInTablespace));
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraSubpartitionByHashSubpartitions, OraSubpartitionByHashSubpartitions.Builder>
		{
			protected override OraSubpartitionByHashSubpartitions CreateErrorNode(ref LocationInfo location)
			{
				return new OraSubpartitionByHashSubpartitions(ref location);
			}
			protected override OraSubpartitionByHashSubpartitions CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraSubpartitionByHashSubpartitions(text);
			}
			public override OraSubpartitionByHashSubpartitions.Builder CreateBuilder(OraSubpartitionByHashSubpartitions node)
			{
				return new OraSubpartitionByHashSubpartitions.Builder(node);
			}
			public NodeFactory()
			{
			}
		}
		/// <summary>
		/// Exported as an ISerializerDelegate; Key ties stored data to this node type.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraSubpartitionByHashSubpartitions>
		{
			public override long Key
			{
				get
				{
					return OraSubpartitionByHashSubpartitions.uniqueKey;
				}
			}
			/// <summary>
			/// This write order must match the read order in CreateObject: keyword, then literal,
			/// then Option.
			/// </summary>
			protected override void WriteChildren(OraSubpartitionByHashSubpartitions node, SerializerContext ctx)
			{
				ctx.Write<OraKeyword>(node.Subpartitions);
				ctx.Write<SqlLiteral>(node.Integer);
				node.StoreInTablespace.Serialize(ctx);
			}
			/// <summary>
			/// C# evaluates arguments left to right, so the three reads happen in the written
			/// order. The 0 picks the unvalidated constructor, so MemberValidation does not run on
			/// deserialized members.
			/// </summary>
			protected override OraSubpartitionByHashSubpartitions CreateObject(SerializerContext ctx)
			{
				return new OraSubpartitionByHashSubpartitions((OraKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), Option<OraStoreIn>.Read(ctx), 0);
			}
			public Serializer()
			{
			}
		}
		/// <summary>
		/// Holds pending edits for Integer and StoreInTablespace. It has no field for
		/// Subpartitions; when there is an origin, Copy carries that keyword over.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraSubpartitionByHashSubpartitions>
		{
			private SqlLiteral integer;
			private BaseBuilder.Member<OraStoreIn> storeInTablespace;
			/// <summary>
			/// Copies the origin's Integer, and its StoreInTablespace only when present; with no
			/// origin both start unset.
			/// </summary>
			public Builder(OraSubpartitionByHashSubpartitions origin = null) : base(origin)
			{
				if (origin != null)
				{
					integer = origin.Integer;
					if (origin.StoreInTablespace.HasValue)
					{
						storeInTablespace.Value = origin.StoreInTablespace.Value;
					}
				}
			}
			public override int TypeId
			{
				get
				{
					return OraConstants.SubpartitionByHashSubpartitions;
				}
			}
			public SqlLiteral Integer
			{
				get
				{
					return integer;
				}
				// Null is refused only when there is no origin. With an origin, null reaches Copy,
				// which keeps the origin's Integer; new Builder(node) { Integer = null } builds a
				// node with node.Integer.
				set
				{
					if (Origin == null && value == null)
					{
						throw new ArgumentNullException("value", "Integer value can't be null.");
					}
					integer = value;
					((BaseBuilder)(object)this).SetModified();
				}
			}
			public OraStoreIn StoreInTablespace
			{
				get
				{
					return storeInTablespace.Value;
				}
				set
				{
					storeInTablespace.SetValue(value, this);
				}
			}
			/// <summary>
			/// Returns a nested builder tied to the store-in member field; BuildImpl prefers that
			/// builder's result over the stored value.
			/// </summary>
			public TBuilder GetStoreInTablespaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraStoreIn where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)(object)this).GetBuilder<OraStoreIn, TNode, TBuilder>(factory, ref storeInTablespace);
			}
			public OraStoreIn.Builder GetStoreInTablespaceBuilder()
			{
				return GetStoreInTablespaceBuilder(OraStoreIn.Factory);
			}
			public void SetStoreInTablespaceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraStoreIn
			{
				storeInTablespace.SetBuilder((IAstBuilder<OraStoreIn>)builder, this);
			}
			/// <summary>
			/// The proxy reaches the member field by reference, so edits through it change this
			/// builder.
			/// </summary>
			public MemberProxy<OraStoreIn> GetStoreInTablespaceSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, (OraSubpartitionByHashSubpartitions.Builder builder) => ref builder.storeInTablespace);
			}
			/// <summary>
			/// With an origin, Option.New always gives Copy a value, so the result takes the
			/// builder's store-in state, not the origin's. Without one, OraEmit builds a new node
			/// with the builder's Comments, and an ArgumentNullException is rethrown as the base
			/// class's missing-member exception.
			/// </summary>
			protected override OraSubpartitionByHashSubpartitions BuildImpl()
			{
				if (Origin != null)
				{
					return base.Origin.Copy(integer, Option.New<OraStoreIn>(((IBuilder<OraStoreIn>)storeInTablespace.Builder)?.Build() ?? storeInTablespace.Value), base.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.SubpartitionByHashSubpartitions(integer, ((IBuilder<OraStoreIn>)storeInTablespace.Builder)?.Build() ?? storeInTablespace.Value, base.Comments);
				}
				catch (ArgumentNullException cause)
				{
					throw base.GetMissingMemberException(cause);
				}
			}
		}
		/// <summary>
		/// Value the Serializer reports as its Key.
		/// </summary>
		private const long uniqueKey = 639276723778901718L;
	}
}
