/*
 * Defines an immutable syntax-tree node for an ALTER TABLE action made of a set/unset keyword, a
 * location keyword and a location expression. Validating constructors reject null members and
 * report the first missing one. Error-node constructors leave all members null for the nested
 * factory. GetSlot and the serializer both use the order SetUnset, Location, LocationExpr. The
 * Builder edits the set/unset keyword and the expression, either directly or through nested
 * builders. It builds by copying its origin, which keeps the origin's Location keyword, or by
 * emitting a new node through HvEmit.
 */
namespace Miberia.Hv.Sql.Ast
{
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Text;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;
	using System;
	using System.Collections.Immutable;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;

	public partial class HvSetUnsetLocation : SqlAlterTableAction, IHvAst
	{
		/// <summary>
		/// Read by every constructor so the static initializer has run before any node is built.
		/// </summary>
		private static readonly Nil InitToken = HvLanguageServices.InitToken;
		public readonly HvSetUnsetKeyword SetUnset;
		public readonly SqlKeyword Location;
		public readonly SqlExpr LocationExpr;

		public const string NodeName = "SetUnsetLocation";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer's Key to tell this node type apart in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723729549412L;

		#region Constructors

		/// <summary>
		/// Validation runs before chaining; it either throws or returns true, so setUnset passes
		/// through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvSetUnsetLocation(HvSetUnsetKeyword setUnset, SqlKeyword location, SqlExpr locationExpr)
			: this(MemberValidation(setUnset, location, locationExpr) ? setUnset : null, location, locationExpr, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(HvSetUnsetKeyword setUnset, SqlKeyword location, SqlExpr locationExpr)
		{
			// Checked in order SetUnset, Location, LocationExpr; only the first null member is
			// named.
			String name = setUnset == null ? "SetUnset" : location == null ? "Location" : locationExpr == null ? "LocationExpr" : null;
			if (name != null)
			{
				throw new System.ArgumentNullException(name, "HvSetUnsetLocation must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// No validation here; the int parameter only separates the overload, and the serializer
		/// relies on it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvSetUnsetLocation(HvSetUnsetKeyword setUnset, SqlKeyword location, SqlExpr locationExpr, int __filler)
		:
			base(0)
		{
			_ = InitToken;
			SetUnset = setUnset;
			Location = location;
			LocationExpr = locationExpr;
		}

		/// <summary>
		/// Same null checks as the first constructor, plus a recorded source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvSetUnsetLocation(HvSetUnsetKeyword setUnset, SqlKeyword location, SqlExpr locationExpr, ref LocationInfo locationInfo)
		:
			this(ref locationInfo, MemberValidation(setUnset, location, locationExpr) ? setUnset : null, location, locationExpr)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvSetUnsetLocation(ref LocationInfo locationInfo, HvSetUnsetKeyword setUnset, SqlKeyword location, SqlExpr locationExpr)
		:
			base(ref locationInfo, false)
		{
			_ = InitToken;
			SetUnset = setUnset;
			Location = location;
			LocationExpr = locationExpr;
		}

		/// <summary>
		/// This and the following error-node constructors set no members, so all three stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvSetUnsetLocation(ref LocationInfo locationInfo, bool isError)
		:
			base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal HvSetUnsetLocation(Sequence<PlainAtom> text)
		:
			base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal HvSetUnsetLocation(ref LocationInfo locationInfo)
		:
			base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected HvSetUnsetLocation(PlainAtom node)
		:
			base(node)
		{
			_ = InitToken;
		}

		#endregion

		#region Properties

		[ExcludeFromCodeCoverage]
		protected override Int32 AstType => HvConstants.SetUnsetLocation;


		/// <summary>
		/// Slot indexes 0, 1 and 2 match SlotCount; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(SetUnset);
				case 1:
					return slot.Fill(Location);
				case 2:
					return slot.Fill(LocationExpr);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<HvSetUnsetLocation, HvSetUnsetLocation.Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Create a copy of the current node.
		/// Child nodes will be also copied.
		/// </summary>
		/// <param name="setUnset">An optional argument to use in place of the current SetUnset value.</param>
		/// <param name="locationExpr">An optional argument to use in place of the current LocationExpr value.</param>
		/// <param name="trackerTokenSource">An optional tracker token source to handle any copy notification</param>
		[ExcludeFromCodeCoverage]
		public HvSetUnsetLocation Copy(HvSetUnsetKeyword setUnset = null, SqlExpr locationExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Null arguments keep the current SetUnset or LocationExpr. Location is never replaced
			// by Copy, so a Builder cannot change it either.
			var __copy__ = HvEmit.Instance.CreateSetUnsetLocation(setUnset == null ? SetUnset : setUnset, Location, locationExpr ?? LocationExpr);
			TrackCopy(__copy__, trackerTokenSource);
			return __copy__;
		}

		/// <summary>
		/// Recreate the current object replacing components included in the replacer context.
		/// This function is only invoked when the replacer context contains at least one item in 
		/// its collection.
		/// </summary>
		/// <param name="ctx">The replacer context containing replacement information</param>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each member goes through the replacer context, including Location, which Copy cannot
			// change.
			return HvEmit.Instance.CreateSetUnsetLocation(
				ctx.Apply(SetUnset),
				ctx.Apply(Location),
				ctx.Apply(LocationExpr));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => HvLanguageServices.Instance;

		#endregion

		#region Nested classes

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvSetUnsetLocation, Builder>
		{
			protected override HvSetUnsetLocation CreateErrorNode(ref LocationInfo location)
			{
				return new HvSetUnsetLocation(ref location);
			}
			protected override HvSetUnsetLocation CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvSetUnsetLocation(text);
			}

			public override Builder CreateBuilder(HvSetUnsetLocation node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Serializer class
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<HvSetUnsetLocation>
		{
			public override Int64 Key => uniqueKey;
			/// <summary>
			/// Write order must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(HvSetUnsetLocation node, SerializerContext ctx)
			{
				ctx.Write(node.SetUnset);
				ctx.Write(node.Location);
				ctx.Write(node.LocationExpr);
			}
			protected override HvSetUnsetLocation CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips null checks, so whatever was read is stored as is.
				return new HvSetUnsetLocation(
					(HvSetUnsetKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlExpr)ctx.Read(),
					0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvSetUnsetLocation>
		{
			public Builder(HvSetUnsetLocation origin = null)
				:
					base(origin)
			{
				if (origin != null)
				{
					// The expression is stored in the Member wrapper, which can later hold either
					// a node or a nested builder.
					this.setUnset = origin.SetUnset;
					this.locationExpr.Value = origin.LocationExpr;
				}
			}
			public override Int32 TypeId => HvConstants.SetUnsetLocation;
	
			public HvSetUnsetKeyword SetUnset
			{
				get { return setUnset; }
				set
				{
					// Null is rejected only for a builder without an origin. With an origin, a
					// null SetUnset makes Copy fall back to the origin's keyword.
					if (Origin == null && value == null)
					{
						throw new ArgumentNullException(nameof(value), "SetUnset value can't be null.");
					}
						this.setUnset = value;
					SetModified();
				}
			}
			HvSetUnsetKeyword setUnset;
			public SqlExpr LocationExpr
			{
				get { return locationExpr.Value; }
				// Null is rejected even with an origin, unlike SetUnset.
				set { locationExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "LocationExpr value can't be null."), this); }
			}
			/// <summary>
			/// Gets a nested builder for the expression from the given factory through the
			/// locationExpr member.
			/// </summary>
			public TBuilder GetLocationExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref locationExpr);
			}
			public void SetLocationExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
			{
				locationExpr.SetBuilder(builder, this);
			}
			/// <summary>
			/// The proxy reads and writes the locationExpr field by reference, so changes through
			/// it affect this builder.
			/// </summary>
			public MemberProxy<SqlExpr> GetLocationExprSlot()
			{
				return CreateMemberProxy(this, new MemberAccessor<SqlExpr, Builder>(rz => ref rz.locationExpr));
			}
			private Member<SqlExpr> locationExpr;

			protected override HvSetUnsetLocation BuildImpl()
			{
				if (Origin != null)
				{
					// GetValue resolves the expression from a nested builder if one is set. Null
					// setUnset or expression keeps the origin's values inside Copy.
					return Origin.Copy(setUnset, locationExpr.GetValue(), CopyTrackerToken);
				}
				else
				{
					try
					{
						// Without an origin, a missing setUnset or expression surfaces as
						// ArgumentNullException and is rethrown as a missing-member exception.
						return HvEmit.Instance.SetUnsetLocation(setUnset, locationExpr.GetValue(), Comments);
					}
					catch (ArgumentNullException e)
					{
						throw this.GetMissingMemberException(e);
					}
				}
			}
		}
		#endregion
	}
}
