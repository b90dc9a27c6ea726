using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
   #region OraStoreAllVarrays

	[ExcludeFromCodeCoverage]
	[GeneratedCodeAttribute("ASTLanguage", "1.0")]
	public class OraStoreAllVarrays: OraCompound
	{
		#region Data Members
		/// <summary>
		/// Gets the value of 'Store'.
		/// </summary>
		public readonly OraKeyword Store;

		/// <summary>
		/// Gets the value of 'All'.
		/// </summary>
		public readonly SqlKeyword All;

		/// <summary>
		/// Gets the value of 'Varrays'.
		/// </summary>
		public readonly OraKeyword Varrays;

		/// <summary>
		/// Gets the value of 'Aas'.
		/// </summary>
		public readonly SqlKeyword Aas;

		/// <summary>
		/// Gets the value of 'LobsOrTables'.
		/// </summary>
		public readonly OraLobsTablesKeyword LobsOrTables;
		#endregion

		/// <summary>
		///  The node name constant.
		/// </summary>
		public const string NodeName = "StoreAllVarrays";

		private const long uniqueKey = 639276723779093729L;

		#region Constructors
		#region Primary Constructor
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Scope="member", Target="Miberia.Ora.Sql.Ast.OraStoreAllVarrays.#.ctor(Miberia.Ora.Sql.Ast.OraKeyword,Miberia.AnsiSql.AST.SqlKeyword,Miberia.Ora.Sql.Ast.OraKeyword,Miberia.AnsiSql.AST.SqlKeyword,Miberia.Ora.Sql.Ast.OraLobsTablesKeyword)", MessageId="0", Justification="The 'or' expression check makes sure we don't get here.")]
		internal OraStoreAllVarrays(OraKeyword store, SqlKeyword all, OraKeyword varrays, SqlKeyword aas, OraLobsTablesKeyword lobsOrTables)
		: this(MemberValidation(store, all, varrays, aas, lobsOrTables) ? store : null, all, varrays, aas, lobsOrTables, 0)
		{}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Scope = "member", Target = "Miberia.Ora.Sql.Ast.OraStoreAllVarrays.#.ctor(Miberia.Ora.Sql.Ast.OraKeyword,Miberia.AnsiSql.AST.SqlKeyword,Miberia.Ora.Sql.Ast.OraKeyword,Miberia.AnsiSql.AST.SqlKeyword,Miberia.Ora.Sql.Ast.OraLobsTablesKeyword)", MessageId = "0", Justification = "The 'or' expression check makes sure we don't get here.")]
		private static bool MemberValidation(OraKeyword store, SqlKeyword all, OraKeyword varrays, SqlKeyword aas, OraLobsTablesKeyword lobsOrTables)
		{
			var param = store == null ? "Store" : all == null ? "All" : varrays == null ? "Varrays" : aas == null ? "Aas" : lobsOrTables == null ? "LobsOrTables" : null;

			if (param != null)
				throw new ArgumentNullException(param, "OraStoreAllVarrays must not contain null members.");

			return true;
		}

		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Scope="member", Target="Miberia.Ora.Sql.Ast.OraStoreAllVarrays.#.ctor(Miberia.Ora.Sql.Ast.OraKeyword,Miberia.AnsiSql.AST.SqlKeyword,Miberia.Ora.Sql.Ast.OraKeyword,Miberia.AnsiSql.AST.SqlKeyword,Miberia.Ora.Sql.Ast.OraLobsTablesKeyword,System.Int32)", MessageId="0", Justification="The 'or' expression check makes sure we don't get here.")]
		protected OraStoreAllVarrays(OraKeyword store, SqlKeyword all, OraKeyword varrays, SqlKeyword aas, OraLobsTablesKeyword lobsOrTables, int __filler)
		: base(0)
		{
			Store = store;
			All = all;
			Varrays = varrays;
			Aas = aas;
			LobsOrTables = lobsOrTables;
		}
		#endregion

		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Scope="member", Target="Miberia.Ora.Sql.Ast.OraStoreAllVarrays.#.ctor(Miberia.Ora.Sql.Ast.OraKeyword,Miberia.AnsiSql.AST.SqlKeyword,Miberia.Ora.Sql.Ast.OraKeyword,Miberia.AnsiSql.AST.SqlKeyword,Miberia.Ora.Sql.Ast.OraLobsTablesKeyword,Zenletia.Common.AST.LocationInfo@)", MessageId="0", Justification="The 'or' expression check makes sure we don't get here.")]
		internal OraStoreAllVarrays(OraKeyword store, SqlKeyword all, OraKeyword varrays, SqlKeyword aas, OraLobsTablesKeyword lobsOrTables, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(store, all, varrays, aas, lobsOrTables) ? store : null, all, varrays, aas, lobsOrTables)
		{}

		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected OraStoreAllVarrays(ref LocationInfo locationInfo, OraKeyword store, SqlKeyword all, OraKeyword varrays, SqlKeyword aas, OraLobsTablesKeyword lobsOrTables)
		: base(ref locationInfo, false) // isError
		{
			Store = store;
			All = all;
			Varrays = varrays;
			Aas = aas;
			LobsOrTables = lobsOrTables;
		}

		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected OraStoreAllVarrays(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{}

		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected internal OraStoreAllVarrays(Sequence<PlainAtom> text)
		: base(text)
		{}

		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected internal OraStoreAllVarrays(ref LocationInfo locationInfo)
		: base(ref locationInfo, true) // isError
		{}
		
		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected OraStoreAllVarrays(PlainAtom node)
		: base(node)
		{}
		#endregion

		/// <summary>
		/// Gets the value that determines the AST type of this node.
		/// </summary>
		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected override int AstType
		{
			get { return OraConstants.StoreAllVarrays; }
		}

		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Store);
				case 1: return slot.Fill(All);
				case 2: return slot.Fill(Varrays);
				case 3: return slot.Fill(Aas);
				case 4: return slot.Fill(LobsOrTables);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		protected override int SlotCount { get { return 5; } }

		#region Factory
		private static NodeFactory factory;
		public static Factory<OraStoreAllVarrays, OraStoreAllVarrays.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		#endregion

		#region Operations
		/// <summary>
		/// Returns a copy of this node with the changes specified by the nullable parameters unless otherwise specified.
		/// </summary>
		/// <param name="lobsOrTables">Value of the corresponding member in the copied node unless null is passed.</param>
		/// <param name="trackerTokenSource">
		/// Object used to track the copy operation. If provided, this instance is the result of
		/// this copy operation.
		/// </param>
		/// <returns>The copied instance of OraStoreAllVarrays.</returns>
		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public OraStoreAllVarrays Copy(
			OraLobsTablesKeyword lobsOrTables = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OraEmit.Instance.CreateStoreAllVarrays(
				Store,
				All,
				Varrays,
				Aas,
				lobsOrTables == null ? LobsOrTables : lobsOrTables);

			this.TrackCopy(result, trackerTokenSource);

			return result;
		}
		#endregion

		#region Replace
		/// <summary>
		/// Generates a new node with replaced members using the context provided.
		/// </summary>
		/// <param name="ctx">Replacer context with the map of nodes to be replaced.</param>
		/// <returns>A new instance of this node if it was necessary to replace any member.</returns>
		[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateStoreAllVarrays(
				ctx.Apply(Store),
				ctx.Apply(All),
				ctx.Apply(Varrays),
				ctx.Apply(Aas),
				ctx.Apply(LobsOrTables));
		}
		#endregion

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraStoreAllVarrays, OraStoreAllVarrays.Builder>
		{
			protected override OraStoreAllVarrays CreateErrorNode(ref LocationInfo location)
			{
				return new OraStoreAllVarrays(ref location);
			}
			protected override OraStoreAllVarrays CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraStoreAllVarrays(text);
			}
			public override Builder CreateBuilder(OraStoreAllVarrays node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraStoreAllVarrays>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OraStoreAllVarrays node, SerializerContext ctx)
			{
				ctx.Write(node.Store);
				ctx.Write(node.All);
				ctx.Write(node.Varrays);
				ctx.Write(node.Aas);
				ctx.Write(node.LobsOrTables);
			}
			protected override OraStoreAllVarrays CreateObject(SerializerContext ctx)
			{
				return new OraStoreAllVarrays((OraKeyword)(object)ctx.Read(), (SqlKeyword)(object)ctx.Read(), (OraKeyword)(object)ctx.Read(), (SqlKeyword)(object)ctx.Read(), (OraLobsTablesKeyword)(object)ctx.Read(), 0);
			}
		}

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder: Zenletia.Common.AST.CompoundBuilder<OraStoreAllVarrays>
		{
			#region Data Members
			private OraLobsTablesKeyword lobsOrTables;
			#endregion
			#region Constructors
			public Builder(OraStoreAllVarrays origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					lobsOrTables = origin.LobsOrTables;
				}
			}
			#endregion

			#region Source AST Type ID Management
			public override int TypeId { get { return OraConstants.StoreAllVarrays; } }
			#endregion

			#region Properties
			/// <summary>
			/// LobsOrTables member.
			/// </summary>
			public OraLobsTablesKeyword LobsOrTables
			{
				get { return lobsOrTables; }
				set
				{
					if (Origin == null && value == null)
						throw new ArgumentNullException("value", "LobsOrTables value can't be null.");

					lobsOrTables = value;
					SetModified();
				}
			}
			#endregion

			#region Build
			/// <summary>
			/// Implementation of the build function.
			/// </summary>
			/// <returns>A instantiaton of the OraStoreAllVarrays node.</returns>
			[SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This cosntructor is required to allow serialization.")]
			[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
			protected override OraStoreAllVarrays BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(
						lobsOrTables: lobsOrTables,
						trackerTokenSource: CopyTrackerToken);

				try
				{
					return OraEmit.Instance.StoreAllVarrays(
						lobsOrTables: lobsOrTables,
						comments: Comments);
				}
				catch (ArgumentNullException ex)
				{
					// There was a problem because a required member is missing --> throw a missing member exception.
					throw GetMissingMemberException(ex);
				}
			}
			#endregion
		}
		#endregion
	}
	#endregion
}
