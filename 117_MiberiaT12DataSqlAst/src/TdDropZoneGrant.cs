/*
 * Defines the syntax node for a grant made of two keywords stored as Drop and Zone. Instances come
 * from the validating constructors, the cached Factory, the Builder, Copy, Replace or
 * deserialization. GetSlot gives generic tree walkers indexed access to the pair. Error nodes are
 * built without members.
 */
namespace Miberia.T12Data.Sql.Ast
{
	public class TdDropZoneGrant :TdCompound, Miberia.AnsiSql.AST.ISqlGrant
	{
		public readonly Miberia.AnsiSql.AST.SqlKeyword Drop;
		public readonly Miberia.AnsiSql.AST.SqlKeyword Zone;
		public const string NodeName = "DropZoneGrant";
		/// <summary>
		/// Lazily filled by the Factory getter and then reused.
		/// </summary>
		private static Miberia.T12Data.Sql.Ast.TdDropZoneGrant.NodeFactory factory;

		protected internal TdDropZoneGrant(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
		}
		protected internal TdDropZoneGrant(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		protected TdDropZoneGrant(Zenletia.Common.AST.PlainAtom node):base(node)
		{
		}
		protected override int AstType 
		{
			get
			{
				return TdConstants.DropZoneGrant;
			}
		}
		/// <summary>
		/// Index 0 maps to Drop and 1 to Zone, in step with SlotCount returning 2. Every other
		/// index throws ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			if (index == 0)
				return slot.Fill(Drop);
			if (index == 1)
				return slot.Fill(Zone);

			throw new System.ArgumentException("Index out of bounds");
		}

		protected override int SlotCount 
		{
			get
			{
				return 2;
			}
		}
		/// <summary>
		/// Validation happens in the initializer, so a null keyword throws before any field is set.
		/// The ternary never yields null, because MemberValidation returns true or throws.
		/// </summary>
		internal TdDropZoneGrant(Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword zone):this((TdDropZoneGrant.MemberValidation(drop, zone) ? drop : null), zone, 0)
		{
		}
		/// <summary>
		/// Drop is tested first. With Drop present and Zone null, the parameter name is "Zone".
		/// With both null, it is "Drop".
		/// </summary>
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword zone)
		{
			{
				string message = drop == default(Miberia.AnsiSql.AST.SqlKeyword) ? "Drop" : (zone == default(Miberia.AnsiSql.AST.SqlKeyword) ? "Zone" : default(string));
				if (message != default(string))
				{
					throw new System.ArgumentNullException(message, "TdDropZoneGrant must not contain null members.");
				}
				return true;
			}
		}
		/// <summary>
		/// The int parameter only distinguishes this overload and is never read. It assigns without
		/// validation, which the Serializer relies on.
		/// </summary>
		protected TdDropZoneGrant(Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword zone, int __filler):base(0)
		{
			this.Drop = drop;
			this.Zone = zone;
		}
		/// <summary>
		/// Validates like the two-argument constructor but keeps the supplied location, with the
		/// error flag false.
		/// </summary>
		internal TdDropZoneGrant(Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword zone, ref Zenletia.Common.AST.LocationInfo locationInfo):this(ref locationInfo, (TdDropZoneGrant.MemberValidation(drop, zone) ? drop : null), zone)
		{
		}
		protected TdDropZoneGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword zone):base(ref locationInfo, false)
		{
			this.Drop = drop;
			this.Zone = zone;
		}
		protected TdDropZoneGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError):base(ref locationInfo, isError)
		{
		}
		public static Zenletia.Common.AST.Factory<TdDropZoneGrant, Miberia.T12Data.Sql.Ast.TdDropZoneGrant.Builder> Factory 
		{
			get
			{
				// The first call stores a new NodeFactory; later calls get the same one.
				return factory == default(Miberia.T12Data.Sql.Ast.TdDropZoneGrant.NodeFactory) ? factory = new Miberia.T12Data.Sql.Ast.TdDropZoneGrant.NodeFactory() : factory;
			}
		}
		/// <summary>
		/// Reuses the current Drop and Zone objects in a node made by TdEmit, then records the copy
		/// with TrackCopy.
		/// </summary>
		public TdDropZoneGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newAst = TdEmit.Instance.CreateDropZoneGrant(Drop, Zone);
			TrackCopy(newAst, trackerTokenSource);
			return newAst;
		}
		/// <summary>
		/// Each keyword is passed through ctx.Apply before a new node is emitted; the original
		/// stays intact.
		/// </summary>
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateDropZoneGrant(ctx.Apply(Drop), ctx.Apply(Zone));
		}
		public override Zenletia.Common.AST.LanguageServices Services 
		{
			get
			{
				return TdLanguageServices.Instance;
			}
		}
		private class NodeFactory : Zenletia.Common.AST.Factory<Miberia.T12Data.Sql.Ast.TdDropZoneGrant, Miberia.T12Data.Sql.Ast.TdDropZoneGrant.Builder>
		{
			protected override Miberia.T12Data.Sql.Ast.TdDropZoneGrant CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new Miberia.T12Data.Sql.Ast.TdDropZoneGrant(ref location);
			}
			protected override Miberia.T12Data.Sql.Ast.TdDropZoneGrant CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new Miberia.T12Data.Sql.Ast.TdDropZoneGrant(text);
			}
			public override Miberia.T12Data.Sql.Ast.TdDropZoneGrant.Builder CreateBuilder(Miberia.T12Data.Sql.Ast.TdDropZoneGrant node)
			{
				return new Miberia.T12Data.Sql.Ast.TdDropZoneGrant.Builder(node);
			}
		}
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so the serialization system can discover
		/// it.
		/// </summary>
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.T12Data.Sql.Ast.TdDropZoneGrant>
		{
			public override long Key 
			{
				get
				{
					return uniqueKey;
				}
			}
			protected override void WriteChildren(Miberia.T12Data.Sql.Ast.TdDropZoneGrant node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Drop);
				ctx.Write(node.Zone);
			}
			/// <summary>
			/// Left-to-right argument evaluation makes the first Read become Drop and the second
			/// become Zone, matching WriteChildren.
			/// </summary>
			protected override Miberia.T12Data.Sql.Ast.TdDropZoneGrant CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new Miberia.T12Data.Sql.Ast.TdDropZoneGrant((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
			}
		}
		private const long uniqueKey = 639276723623693128L;
		/// <summary>
		/// Initializing from TdLanguageServices.InitToken makes this type's static setup touch
		/// TdLanguageServices.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = Miberia.T12Data.Sql.Ast.TdLanguageServices.InitToken;
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Miberia.T12Data.Sql.Ast.TdDropZoneGrant>
		{
			public Builder(Miberia.T12Data.Sql.Ast.TdDropZoneGrant origin = default(Miberia.T12Data.Sql.Ast.TdDropZoneGrant)) : base(origin)
			{
			}
			public override int TypeId 
			{
				get
				{
					return TdConstants.DropZoneGrant;
				}
			}
			/// <summary>
			/// If the builder wraps an existing node, that node is copied with the builder's
			/// tracker token. Otherwise TdEmit builds it, and an ArgumentNullException becomes the
			/// builder's missing-member exception.
			/// </summary>
			protected override Miberia.T12Data.Sql.Ast.TdDropZoneGrant BuildImpl()
			{
				if (Origin != default(Miberia.T12Data.Sql.Ast.TdDropZoneGrant))
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.DropZoneGrant(
						Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
