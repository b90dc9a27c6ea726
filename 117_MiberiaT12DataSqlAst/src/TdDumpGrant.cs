/*
 * Defines the syntax node for a grant holding the single keyword Dump. That keyword is typed
 * TdKeyword rather than the shared SqlKeyword. Construction, copying, replacement, building and
 * serialization follow one pattern: validating constructors reject a null keyword, while the
 * filler and error constructors do not check. SlotCount and GetSlot expose the one child to
 * generic tree code.
 */
namespace Miberia.T12Data.Sql.Ast
{
	public class TdDumpGrant :TdCompound, Miberia.AnsiSql.AST.ISqlGrant
	{
		public readonly TdKeyword Dump;
		public const string NodeName = "DumpGrant";
		/// <summary>
		/// Holds the NodeFactory after the Factory property first creates it.
		/// </summary>
		private static Miberia.T12Data.Sql.Ast.TdDumpGrant.NodeFactory factory;

		protected internal TdDumpGrant(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
		}
		protected internal TdDumpGrant(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		protected TdDumpGrant(Zenletia.Common.AST.PlainAtom node):base(node)
		{
		}
		protected override int AstType 
		{
			get
			{
				return TdConstants.DumpGrant;
			}
		}
		/// <summary>
		/// Only index 0 is valid, matching SlotCount of 1. Index 1 or any other value throws
		/// ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			if (index == 0)
				return slot.Fill(Dump);

			throw new System.ArgumentException("Index out of bounds");
		}

		protected override int SlotCount 
		{
			get
			{
				return 1;
			}
		}
		/// <summary>
		/// MemberValidation throws on a null keyword before the chained constructor runs. Otherwise
		/// it returns true, so dump is passed on as is.
		/// </summary>
		internal TdDumpGrant(Miberia.T12Data.Sql.Ast.TdKeyword dump):this((TdDumpGrant.MemberValidation(dump) ? dump : null), 0)
		{
		}
		/// <summary>
		/// With a single member, the only possible parameter name in the exception is "Dump".
		/// </summary>
		private static bool MemberValidation(Miberia.T12Data.Sql.Ast.TdKeyword dump)
		{
			{
				string message = dump == default(Miberia.T12Data.Sql.Ast.TdKeyword) ? "Dump" : default(string);
				if (message != default(string))
				{
					throw new System.ArgumentNullException(message, "TdDumpGrant must not contain null members.");
				}
				return true;
			}
		}
		/// <summary>
		/// The int exists only to pick this overload. It stores the keyword without a null check,
		/// and deserialization reaches it that way.
		/// </summary>
		protected TdDumpGrant(Miberia.T12Data.Sql.Ast.TdKeyword dump, int __filler):base(0)
		{
			this.Dump = dump;
		}
		/// <summary>
		/// Checks for null, then keeps the supplied source location and marks the node as not an
		/// error.
		/// </summary>
		internal TdDumpGrant(Miberia.T12Data.Sql.Ast.TdKeyword dump, ref Zenletia.Common.AST.LocationInfo locationInfo):this(ref locationInfo, (TdDumpGrant.MemberValidation(dump) ? dump : null))
		{
		}
		protected TdDumpGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.T12Data.Sql.Ast.TdKeyword dump):base(ref locationInfo, false)
		{
			this.Dump = dump;
		}
		/// <summary>
		/// Leaves Dump null; whether the node counts as an error is whatever isError says.
		/// </summary>
		protected TdDumpGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError):base(ref locationInfo, isError)
		{
		}
		public static Zenletia.Common.AST.Factory<TdDumpGrant, Miberia.T12Data.Sql.Ast.TdDumpGrant.Builder> Factory 
		{
			get
			{
				return factory == default(Miberia.T12Data.Sql.Ast.TdDumpGrant.NodeFactory) ? factory = new Miberia.T12Data.Sql.Ast.TdDumpGrant.NodeFactory() : factory;
			}
		}
		/// <summary>
		/// Emits a new node holding the same Dump keyword and registers it as a copy through
		/// TrackCopy.
		/// </summary>
		public TdDumpGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newAst = TdEmit.Instance.CreateDumpGrant(Dump);
			TrackCopy(newAst, trackerTokenSource);
			return newAst;
		}
		/// <summary>
		/// Applies the replacer context to Dump and emits a new node from the result.
		/// </summary>
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateDumpGrant(ctx.Apply(Dump));
		}
		public override Zenletia.Common.AST.LanguageServices Services 
		{
			get
			{
				return TdLanguageServices.Instance;
			}
		}
		private class NodeFactory : Zenletia.Common.AST.Factory<Miberia.T12Data.Sql.Ast.TdDumpGrant, Miberia.T12Data.Sql.Ast.TdDumpGrant.Builder>
		{
			protected override Miberia.T12Data.Sql.Ast.TdDumpGrant CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new Miberia.T12Data.Sql.Ast.TdDumpGrant(ref location);
			}
			protected override Miberia.T12Data.Sql.Ast.TdDumpGrant CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new Miberia.T12Data.Sql.Ast.TdDumpGrant(text);
			}
			public override Miberia.T12Data.Sql.Ast.TdDumpGrant.Builder CreateBuilder(Miberia.T12Data.Sql.Ast.TdDumpGrant node)
			{
				return new Miberia.T12Data.Sql.Ast.TdDumpGrant.Builder(node);
			}
		}
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.T12Data.Sql.Ast.TdDumpGrant>
		{
			public override long Key 
			{
				get
				{
					return uniqueKey;
				}
			}
			protected override void WriteChildren(Miberia.T12Data.Sql.Ast.TdDumpGrant node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Dump);
			}
			/// <summary>
			/// Reads back the single value written by WriteChildren and casts it to TdKeyword.
			/// Because it uses the filler constructor, a null value is not rejected here.
			/// </summary>
			protected override Miberia.T12Data.Sql.Ast.TdDumpGrant CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new Miberia.T12Data.Sql.Ast.TdDumpGrant((Miberia.T12Data.Sql.Ast.TdKeyword)ctx.Read(), 0);
			}
		}
		private const long uniqueKey = 639276723623694066L;
		/// <summary>
		/// Pulling TdLanguageServices.InitToken into a static field links this type's static
		/// initialization to TdLanguageServices.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = Miberia.T12Data.Sql.Ast.TdLanguageServices.InitToken;
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Miberia.T12Data.Sql.Ast.TdDumpGrant>
		{
			public Builder(Miberia.T12Data.Sql.Ast.TdDumpGrant origin = default(Miberia.T12Data.Sql.Ast.TdDumpGrant)) : base(origin)
			{
			}
			public override int TypeId 
			{
				get
				{
					return TdConstants.DumpGrant;
				}
			}
			/// <summary>
			/// An origin node is copied with the builder's tracker token. Without one, TdEmit
			/// builds the node, and a missing argument surfaces through GetMissingMemberException.
			/// </summary>
			protected override Miberia.T12Data.Sql.Ast.TdDumpGrant BuildImpl()
			{
				if (Origin != default(Miberia.T12Data.Sql.Ast.TdDumpGrant))
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.DumpGrant(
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
