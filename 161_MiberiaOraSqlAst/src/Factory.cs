/*
 * Defines an immutable syntax-tree node holding one required storage clause, together with
 * everything around it: validated, unvalidated and error-node constructors, indexed slot access,
 * copying and replacement through the OraEmit emitter, a serializer and a mutable Builder. The
 * public creation paths check that Storage is not null. The serializer rebuilds nodes through the
 * unvalidated filler constructor. The Builder holds either a finished storage clause or a nested
 * builder, and BuildImpl prefers the nested builder's result when one is set.
 */
using System;

namespace Miberia.Ora.Sql.Ast
{
    	public class OraModifyStorageClauseItem : OraModifyLOBParameterItem
	{
		/// <summary>
		/// Sole child of the node, exposed as slot 0 and the only value the serializer writes.
		/// </summary>
		public readonly OraStorageClause @Storage;
		new public const string NodeName = "ModifyStorageClauseItem";

		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer's Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723778266707L;
		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null storage throws
		/// ArgumentNullException before the base constructor runs. The conditional's null branch is
		/// never reached, because validation either returns true or throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraModifyStorageClauseItem(OraStorageClause @storage)
			: this(MemberValidation(@storage) ? @storage : null, 0)
		{
		}

		/// <summary>
		/// Returning a bool instead of void lets the check sit inside an expression in a
		/// constructor initializer.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraStorageClause @storage)
		{
			string name = @storage == null ? "Storage" : null;
			if (name != null)
			{
				throw new ArgumentNullException(name, "OraModifyStorageClauseItem must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Unvalidated path. The int parameter is unused and only keeps this signature apart from
		/// the internal validated constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraModifyStorageClauseItem(OraStorageClause @storage, int __filler)
			: base(0)
		{

			this.@Storage = @storage;
		}
		/// <summary>
		/// Same validation as the first constructor, but it keeps the source location and tells the
		/// base the node is not an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraModifyStorageClauseItem(OraStorageClause @storage, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@storage) ? @storage : null)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraModifyStorageClauseItem(ref Zenletia.Common.AST.LocationInfo locationInfo, OraStorageClause @storage)
			: base(ref locationInfo, false)
		{

			this.@Storage = @storage;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraModifyStorageClauseItem(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw plain atoms. NodeFactory.CreateErrorNode uses it, and Storage
		/// is left null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraModifyStorageClauseItem(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}
		/// <summary>
		/// Error node with a location only: the base receives isError true, and Storage keeps its
		/// default null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraModifyStorageClauseItem(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected  OraModifyStorageClauseItem(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected sealed override int AstType
		{
			get { return OraConstants.ModifyStorageClauseItem; }
		}


		/// <summary>
		/// Index 0 is the only valid slot, matching SlotCount of 1. Any other index throws
		/// ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected sealed override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{

			case 0:
				return slot.Fill(@Storage);

			default:
				throw new ArgumentException("Index out of bounds");
			}
		}


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected sealed override int SlotCount
		{
			get { return 1; }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		new public static Zenletia.Common.AST.Factory<OraModifyStorageClauseItem, Builder> Factory
		{
			// Creates the factory on first access and then reuses the same instance.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Copies the storage clause deeply, passing items on to its Copy, and then hands the new
		/// node and the optional token source to TrackCopy.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraModifyStorageClauseItem Copy(Zenletia.Common.AST.Sequence<OraStorageClauseItem> items = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraModifyStorageClauseItem result = OraEmit.Instance.CreateModifyStorageClauseItem(
				this.@Storage.Copy(items, trackerTokenSource));
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Rebuilds the node from whatever the replacer context returns for Storage.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateModifyStorageClauseItem(
			/* @Storage: OraStorageClause */ ctx.Apply<OraStorageClause>(@Storage));
		}


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraModifyStorageClauseItem, Builder>
		{

			protected override OraModifyStorageClauseItem CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new OraModifyStorageClauseItem(ref location);
			}
			protected override OraModifyStorageClauseItem CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new OraModifyStorageClauseItem(text);
			}
			public override Builder CreateBuilder(OraModifyStorageClauseItem node)
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraModifyStorageClauseItem>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// WriteChildren and CreateObject must agree on order; here there is one child.
			/// </summary>
			protected override void WriteChildren(OraModifyStorageClauseItem node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<OraStorageClause>(node.@Storage);
			}

			/// <summary>
			/// Goes through the filler constructor, so MemberValidation is skipped for a
			/// deserialized storage clause.
			/// </summary>
			protected override OraModifyStorageClauseItem CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraModifyStorageClauseItem(
					(OraStorageClause) ctx.Read(),
					0);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<OraModifyStorageClauseItem>
		{
			/// <summary>
			/// Member holds either a plain value or a nested builder for the storage clause.
			/// </summary>
			Zenletia.Common.AST.BaseBuilder.Member<OraStorageClause> storage;

			public Builder(OraModifyStorageClauseItem origin = null)
				: base(origin)
			{			
				if (origin != null)
				{
					storage.Value = origin.@Storage;
				}
 			}

			public override int TypeId
			{
				get { return OraConstants.ModifyStorageClauseItem; }
			}

			public OraStorageClause Storage
			{
				get { return storage.Value; }
				set
				{
					// Storage is required, so null is rejected here, before the builder is marked
					// as changed through SetValue.
					if (value == null)
						throw new ArgumentNullException("value", "Storage value can't be null.");
					storage.SetValue(value, this);
				}
			}

			public TBuilder GetStorageBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : OraStorageClause
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<OraStorageClause, TNode, TBuilder>(factory, ref storage);
			}

			/// <summary>
			/// Uses OraStorageClause.Factory as the builder factory for the nested storage builder.
			/// </summary>
			public OraStorageClause.Builder GetStorageBuilder()
			{
				return GetStorageBuilder(OraStorageClause.Factory);
			}

			public void SetStorageBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : OraStorageClause
			{
				storage.SetBuilder(builder, this);
			}


			public Zenletia.Common.AST.MemberProxy<OraStorageClause> GetStorageSlot()
			{
				return CreateMemberProxy<Builder, OraStorageClause>(
					this,
					(Builder builder) => ref builder.storage);
			}

			/// <summary>
			/// A nested builder, when set, wins over a stored value, falling back to the value only
			/// if its Build returns null. An ArgumentNullException from the emitter becomes a
			/// missing-member exception.
			/// </summary>
			protected override OraModifyStorageClauseItem BuildImpl()
			{
				try
				{
					return OraEmit.Instance.ModifyStorageClauseItem(
						this.storage.Builder?.Build() ?? this.storage.Value);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
