/*
 * Represents an Oracle PL accessor as a syntax tree node with an optional unit kind keyword in
 * slot 0 and a required unit name in slot 1. The internal constructors check only the name for
 * null before forwarding to protected constructors that store both values. Copy and Replace create
 * their results through OraEmit.Instance.CreatePlAccessor. The Serializer writes the kind and then
 * the name, and reads them back in that order. The Builder keeps the kind as a plain keyword and
 * the name as a member. When the builder has an origin, BuildImpl copies that origin; otherwise it
 * emits a new node through OraEmit.
 */
namespace Miberia.Ora.Sql.Ast
{

// --+----1----+----2----+----3----+----4----+----5----+----6----+----6----+----7

	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;
	using global::Miberia.AnsiSql.AST;

/* DO NOT MODIFY: This file has been generated or customized */


// --+----1----+----2----+----3----+----4----+----5----+----6----+----6----+----7

	public class OraPlAccessor : OraCompound, ISqlDataControlRole
	{


// --+----1----+----2----+----3----+----4----+----5----+----6----+----6----+----7

		public readonly Option<OraUnitKindKeyword> UnitKind;

		/// <summary>
		/// This is the required child, and it is null only in error nodes. UnitKind may hold no
		/// value.
		/// </summary>
		public readonly SqlName UnitName;

		public const string NodeName = "PlAccessor";

		/// <summary>
		/// The Serializer returns this value as its Key.
		/// </summary>
		private const long uniqueKey = 639276723780277152L;

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName unitName)
		{
			// Only the name is checked because UnitKind is an Option. The method throws or returns
			// true, so the calling constructors never use the default branch of their ternary.
			string paramName = unitName == null ? "UnitName" : null;
			if (paramName != null)
			{
				throw new ArgumentNullException(paramName, 
					"OraPlAccessor must not contain null members."
				);
			}
			return true;
		}

   
		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		internal OraPlAccessor(Option<OraUnitKindKeyword> unitKind, SqlName unitName) : this(MemberValidation(unitName) ? unitKind : default, unitName, 0) { }

		/// <summary>
		/// This is the validating overload that also takes a source location, and it forwards to
		/// the protected location constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlAccessor(Option<OraUnitKindKeyword> unitKind, SqlName unitName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(unitName) ? unitKind : default, unitName) { }

		[ExcludeFromCodeCoverage]
		protected OraPlAccessor(Option<OraUnitKindKeyword> unitKind, SqlName unitName, int __filler)
			: base(0)
		{
			// Stores both values unchecked; Serializer.CreateObject calls this overload with the
			// values it has read.
			this.UnitKind = unitKind;
			UnitName = unitName;
		}
		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected OraPlAccessor(ref LocationInfo locationInfo, Option<OraUnitKindKeyword> unitKind, SqlName unitName)
			: base(ref locationInfo, false)
		{
			this.UnitKind = unitKind;
			UnitName = unitName;
		}
		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected OraPlAccessor(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected internal OraPlAccessor(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected internal OraPlAccessor (ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected OraPlAccessor(PlainAtom node)
			: base(node)
		{
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.PlAccessor; }
		}
		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				// Slot 0 is filled through the Option's own Fill rather than through slot.Fill,
				// unlike the name in slot 1.
				return UnitKind.Fill(ref slot);
			}
			if (index == 1)
			{
				return slot.Fill(UnitName);
			}
			throw new ArgumentException ("Index out of bounds");
		}
		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}
		/// <summary>
		/// Provides access to a factory able to create and recognize
		/// a "PlAccessor" node. 
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraPlAccessor, OraPlAccessor.Builder> Factory
		{
			// The factory is created on first access and then cached in the field below.
			get { return factory ?? (factory = new NodeFactory ()); }
		}
		private static NodeFactory factory;
		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<OraPlAccessor, Builder>
		{
			/// <internalonly/>
			protected override OraPlAccessor CreateErrorNode(ref LocationInfo location)
			{
				return new OraPlAccessor(ref location);
			}
			/// <internalonly/>
			protected override OraPlAccessor CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPlAccessor(text);
			}
			/// <internalonly/>
			public override OraPlAccessor.Builder CreateBuilder(OraPlAccessor node)
			{
				return new OraPlAccessor.Builder (node);
			}
		}
		/// <summary>
		/// Creates a new "PlAccessor" node. 
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlAccessor Copy(Option<OraUnitKindKeyword>? unitKind = default, SqlName unitName = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current value. For example, Copy(unitName: n) replaces
			// only the name, while any unitKind that is passed, including an empty one, replaces
			// the kind.
			var result = OraEmit.Instance.CreatePlAccessor(
				unitKind: unitKind != null ? unitKind.Value : UnitKind,
				unitName: unitName ?? UnitName);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both children go through the replacement context, and the result is a new node built
			// by the emitter.
			return OraEmit.Instance.CreatePlAccessor(ctx.Apply(UnitKind), ctx.Apply(UnitName));
		}

		// --+----1----+----2----+----3----+----4----+----5----+----6----+----6----+----7



		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<OraPlAccessor>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OraPlAccessor node, SerializerContext ctx)
			{
				// C# evaluates arguments from left to right, so CreateObject's
				// Option<OraUnitKindKeyword>.Read runs before ctx.Read, which matches this write
				// order.
				node.UnitKind.Serialize(ctx);
				ctx.Write<SqlName>(node.UnitName);
			}
			protected override OraPlAccessor CreateObject(SerializerContext ctx)
			{
				return new OraPlAccessor(Option<OraUnitKindKeyword>.Read(ctx), (SqlName)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<OraPlAccessor>
		{
			/// <summary>
			/// Holds a bare keyword rather than an Option. It stays at its default unless the
			/// origin's UnitKind has a value.
			/// </summary>
			private OraUnitKindKeyword unitKind;
			private Member<SqlName> unitName;
			public Builder(OraPlAccessor origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.UnitKind.HasValue)
					{
						unitKind = origin.UnitKind.Value;
					}
					unitName.Value = origin.UnitName;
				}
			}
			/// <summary>
			/// Gets the id of the associated node type.
			/// </summary>
			public override int TypeId { get { return OraConstants.PlAccessor; } }

			/// <summary>
			/// Setting the kind marks the builder as modified and does no null check, unlike the
			/// UnitName setter.
			/// </summary>
			public OraUnitKindKeyword UnitKind { get { return unitKind; } set { unitKind = value; SetModified(); } }

			public SqlName UnitName
			{
				get { return unitName.Value; }
				set
				{
					unitName.SetValue(value
						?? throw new ArgumentNullException( "value", "UnitName value can't be null."),this);
				}
			}
			
			public TBuilder GetUnitNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlName, TNode, TBuilder>(factory, ref unitName);
			}
			
			// --+----1----+----2----+----3----+----4----+----5----+----6----+----6----+----7
			public void SetUnitNameBuilder<TNode> (IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				unitName.SetBuilder(builder,this);
			}
			public MemberProxy<SqlName> GetUnitNameSlot()
			{
				return CreateMemberProxy(this, new MemberAccessor<SqlName, Builder>(me => ref me.unitName));
			}
			// --+----1----+----2----+----3----+----4----+----5----+----6----+----6----+----7
			protected override OraPlAccessor BuildImpl()
			{
				// With an origin, the node is rebuilt through Copy, which passes the builder's
				// current kind and name and the builder's copy tracker token.
				if (Origin != null)
				{
					return Origin.Copy(unitKind: unitKind, unitName: unitName.GetValue(), trackerTokenSource: CopyTrackerToken);
				}
				try
				{
					// Without an origin, the name goes first and the kind second; an
					// ArgumentNullException for a missing name is turned into the exception from
					// GetMissingMemberException.
					return OraEmit.Instance.PlAccessor(unitName.GetValue(), unitKind);
				}
				catch (ArgumentNullException exc) { throw GetMissingMemberException(exc); }
			}
		}
	}

	// --+----1----+----2----+----3----+----4----+----5----+----6----+----6----+----7

}
