/*
 * Represents a truncate-table option built from an OraPreservePurgeKeyword followed by three SQL
 * keywords, Materialized, View and Log, and can stand wherever ISqlTruncateTableOption is
 * accepted. Validating internal constructors reject null members before chaining to protected
 * constructors that only assign fields, and error constructors build placeholder nodes for
 * NodeFactory. GetSlot, the Serializer and Replace all visit the four children in declaration
 * order. The nested Builder edits only Keyw and produces results through Copy or OraEmit.Instance,
 * so an existing node is never mutated.
 */
namespace Miberia.Ora.Sql.Ast {

public class OraMaterializedViewLog : OraCompound, Miberia.AnsiSql.AST.ISqlTruncateTableOption {

	/// <summary>
	/// Child 0, and the only member Copy and the Builder can change; the three keywords after it
	/// are always carried over unchanged.
	/// </summary>
	public readonly OraPreservePurgeKeyword Keyw;
	public readonly Miberia.AnsiSql.AST.SqlKeyword Materialized;
	public readonly Miberia.AnsiSql.AST.SqlKeyword View;
	public readonly Miberia.AnsiSql.AST.SqlKeyword Log;
	public const string NodeName = "MaterializedViewLog";

	/// <summary>
	/// The ternary always passes keyw on, since MemberValidation either returns true or throws; it
	/// exists to validate all four members before chaining. The 0 selects the unvalidated assigning
	/// constructor.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal OraMaterializedViewLog(OraPreservePurgeKeyword keyw, Miberia.AnsiSql.AST.SqlKeyword materialized, Miberia.AnsiSql.AST.SqlKeyword view, Miberia.AnsiSql.AST.SqlKeyword log) : this (OraMaterializedViewLog.MemberValidation(keyw, materialized, view, log) ? keyw : default, materialized, view, log, 0) {
	}
	/// <summary>
	/// Checks Keyw, Materialized, View and Log in that order and names the first null one; for
	/// example, with View and Log both null the exception names View.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private static bool MemberValidation(OraPreservePurgeKeyword keyw, Miberia.AnsiSql.AST.SqlKeyword materialized, Miberia.AnsiSql.AST.SqlKeyword view, Miberia.AnsiSql.AST.SqlKeyword log) {
		string argName = keyw is null? nameof(Keyw): materialized is null? nameof(Materialized): view is null? nameof(View): log is null? nameof(Log) : null;
		if (argName != null) {
			throw new System.ArgumentNullException(argName, "OraMaterializedViewLog must not contain null members.");
		}
		return true;
	}
	/// <summary>
	/// __filler separates this unvalidated overload from the internal four-argument constructor;
	/// the serializer calls it directly, so read values are not null-checked here.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected OraMaterializedViewLog(OraPreservePurgeKeyword keyw, Miberia.AnsiSql.AST.SqlKeyword materialized, Miberia.AnsiSql.AST.SqlKeyword view, Miberia.AnsiSql.AST.SqlKeyword log, int __filler) : base (0) {
		this.Keyw = keyw;
		this.Materialized = materialized;
		this.View = view;
		this.Log = log;
	}

	/// <summary>
	/// The ref parameter comes last here and first in the protected overload below, which is what
	/// keeps the two signatures distinct.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal OraMaterializedViewLog(OraPreservePurgeKeyword keyw, Miberia.AnsiSql.AST.SqlKeyword materialized, Miberia.AnsiSql.AST.SqlKeyword view, Miberia.AnsiSql.AST.SqlKeyword log, ref Zenletia.Common.AST.LocationInfo locationInfo) 
		: this(ref locationInfo, OraMaterializedViewLog.MemberValidation(keyw, materialized, view, log) ? keyw : default, materialized, view, log)
	{
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected OraMaterializedViewLog(ref Zenletia.Common.AST.LocationInfo locationInfo, OraPreservePurgeKeyword keyw, Miberia.AnsiSql.AST.SqlKeyword materialized, Miberia.AnsiSql.AST.SqlKeyword view, Miberia.AnsiSql.AST.SqlKeyword log) 
		: base(ref locationInfo, false)
	{
		this.Keyw = keyw;
		this.Materialized = materialized;
		this.View = view;
		this.Log = log;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected OraMaterializedViewLog(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) 
		: base(ref locationInfo, isError)
	{
	}
	/// <summary>
	/// Used by NodeFactory to make an error node from raw text; all four members stay null.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal OraMaterializedViewLog(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base (text)
	{
	}
	
	/// <summary>
	/// Error node for a source position; the base receives isError true and no member is assigned.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal OraMaterializedViewLog(ref Zenletia.Common.AST.LocationInfo locationInfo) : base (ref locationInfo, true)
	{
	}
	
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected OraMaterializedViewLog(Zenletia.Common.AST.PlainAtom node) : base(node) 
	{
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType
	{
		get
		{
			return OraConstants.MaterializedViewLog;
		}
	}
	/// <summary>
	/// Indices 0 to 3 map to Keyw, Materialized, View and Log; any other index throws, consistent
	/// with SlotCount of 4.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
	{
		switch (index)
		{
			case 0: return slot.Fill(this.Keyw);
			case 1: return slot.Fill(this.Materialized);
			case 2: return slot.Fill(this.View);
			case 3: return slot.Fill(this.Log);
			default:
				throw new System.ArgumentException("Index out of bounds");
		}
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int SlotCount
	{
		get
		{
			return 4;
		}
	}
	
	private static NodeFactory factory;
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public static Zenletia.Common.AST.Factory<OraMaterializedViewLog, Builder> Factory
	{
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		get
		{
			return factory ?? (factory = new NodeFactory());
		}
	}

	/// <summary>
	/// A null keyw means keep the current one, so Copy cannot give the copy a null Keyw; the other
	/// three keywords are reused as they are.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public OraMaterializedViewLog Copy(OraPreservePurgeKeyword keyw = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
		OraMaterializedViewLog result = Miberia.Ora.Sql.Ast.OraEmit.Instance.CreateMaterializedViewLog((keyw==null) ? Keyw : keyw, this.Materialized, this.View, this.Log);
		TrackCopy(result, trackerTokenSource);
		return result;
	}
	
	/// <summary>
	/// Rebuilds the node from each child after the context has applied any replacement to it.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		return Miberia.Ora.Sql.Ast.OraEmit.Instance.CreateMaterializedViewLog(ctx.Apply<OraPreservePurgeKeyword>(Keyw), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Materialized), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(View), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Log));
	}

	private class NodeFactory : Zenletia.Common.AST.Factory<OraMaterializedViewLog, Builder>
	{
		protected override OraMaterializedViewLog CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
		{
			return new OraMaterializedViewLog(ref location);
		}

		protected override OraMaterializedViewLog CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
		{
			return new OraMaterializedViewLog(text);
		}

		public override Builder CreateBuilder(OraMaterializedViewLog node)
		{
			return new Builder(node);
		}
	}
	/// <summary>
	/// Children are written and read in the same order, Keyw, Materialized, View, Log; CreateObject
	/// casts each read value to the member's type and uses the unvalidated constructor.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraMaterializedViewLog>
	{
		public override long Key { get { return uniqueKey; } }

		const long uniqueKey = 639276723780842673L;

		protected override void WriteChildren(OraMaterializedViewLog node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			ctx.Write(node.Keyw);
			ctx.Write(node.Materialized);
			ctx.Write(node.View);
			ctx.Write(node.Log);
		}

		protected override OraMaterializedViewLog CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			return new OraMaterializedViewLog(((OraPreservePurgeKeyword)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), 0);
		}
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public new class Builder : Zenletia.Common.AST.CompoundBuilder<OraMaterializedViewLog>
	{
		/// <summary>
		/// Copying Keyw from origin means a builder with no edits rebuilds with the same keyword.
		/// </summary>
		public Builder(OraMaterializedViewLog origin = null) : base (origin)
		{
			if (origin != null)
			{
				this.keyw = origin.Keyw;
			}
		}
			
		public override int TypeId
		{
			get
			{
				return (OraConstants.MaterializedViewLog);
			}
		}

		private OraPreservePurgeKeyword keyw;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraPreservePurgeKeyword Keyw
		{
			get
			{
				return this.keyw;
			}
			// Null is refused only for builders without an origin; with an origin a null is
			// accepted, and Copy then keeps the origin's Keyw.
			set
			{
				if (this.Origin == null && value == null)
				{
					throw new System.ArgumentNullException(nameof(value), "Keyw value can't be null.");
				}
				this.keyw = value;
				SetModified();
			}
		}

		/// <summary>
		/// With an origin, the result is a copy carrying the builder's Keyw and copy-tracking
		/// token. Otherwise OraEmit.MaterializedViewLog receives only Keyw and the comments, and an
		/// ArgumentNullException is rethrown via GetMissingMemberException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override OraMaterializedViewLog BuildImpl()
		{
			if (this.Origin != null)
			{
				return this.Origin.Copy(this.keyw, this.CopyTrackerToken);
			}
			try
			{
				return Miberia.Ora.Sql.Ast.OraEmit.Instance.MaterializedViewLog(this.keyw, this.Comments);
			}
			catch (System.ArgumentNullException exception)
			{
				throw GetMissingMemberException(exception);
			}
		}
	}
}
}
