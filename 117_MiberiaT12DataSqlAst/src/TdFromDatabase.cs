/*
 * Defines the syntax node for a FROM clause naming a database, with two children: the FROM keyword
 * and a SqlName. The validating constructors reject a null child and report the first missing one,
 * while the serializer, filler and error constructors skip that check. Slots, serialization and
 * Replace all visit the keyword first and the name second. Copy and the builder expose only the
 * name: Copy carries the keyword over from the existing node, and a builder without an origin
 * leaves it to the emitter call.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>
/// Represents a FromDatabase node in a syntax tree.
/// 
/// Rule name: T12FromDatabase
/// Structure:
///  From=KeywordFROM DatabaseName=SqlName
/// &lt;hr /&gt;
/// Source Sequence:
///  From=KeywordFROM DatabaseName=SqlName
/// </summary>
public class TdFromDatabase : TdCompound
{
	/// <summary>
	/// Must match the builder's TypeId.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return TdConstants.FromDatabase; } }

	/// <summary>
	/// Keyword child in slot 0; no Copy argument or builder member can change it.
	/// </summary>
	public readonly Miberia.AnsiSql.AST.SqlKeyword From;

	public readonly Miberia.AnsiSql.AST.SqlName DatabaseName;

	public const string NodeName = "FromDatabase";

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
	{
		// Index 0 is From and 1 is DatabaseName; any other index throws, in line with a SlotCount
		// of 2.
		if (index == 0)
		{
			return slot.Fill(From);
		}
		else if (index == 1)
		{
			return slot.Fill(DatabaseName);
		}
		else throw new System.ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 2; } }

	/// <summary>
	/// MemberValidation throws or returns true, so the conditional always forwards from unchanged
	/// after both arguments are checked.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdFromDatabase(Miberia.AnsiSql.AST.SqlKeyword from, Miberia.AnsiSql.AST.SqlName databaseName) :
		this(MemberValidation(from, databaseName) ? from : null, databaseName, 0)
	{ }

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword from, Miberia.AnsiSql.AST.SqlName databaseName)
	{
		// From is checked before DatabaseName, so when both are null the exception names From;
		// with from present and databaseName null it names DatabaseName.
		var memberName = (object)from == null ? "From" : (object)databaseName == null ? "DatabaseName" : null;
		if (memberName != null) 
		{
			throw new System.ArgumentNullException(memberName, "TdFromDatabase must not contain null members.");
		}
		else return true;
	}

	/// <summary>
	/// The unused int only separates this signature from the validating one; the serializer uses
	/// it, and no null check runs.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdFromDatabase(Miberia.AnsiSql.AST.SqlKeyword from, Miberia.AnsiSql.AST.SqlName databaseName, int __filler)
		: base(0)
	{
		this.From = from;
		this.DatabaseName = databaseName;
	}

	[ExcludeFromCodeCoverage]
	internal TdFromDatabase(Miberia.AnsiSql.AST.SqlKeyword from, Miberia.AnsiSql.AST.SqlName databaseName, ref Zenletia.Common.AST.LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(from, databaseName) ? from : null, databaseName)
	{ }

	/// <summary>
	/// Non-error location constructor, reached from the internal overload after validation.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdFromDatabase(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword from, Miberia.AnsiSql.AST.SqlName databaseName)
		: base(ref locationInfo, false)
	{
		this.From = from;
		this.DatabaseName = databaseName;
	}

	[ExcludeFromCodeCoverage]
	protected TdFromDatabase(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal TdFromDatabase(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
		: base(text)
	{ }

	/// <summary>
	/// A location-only node is always marked as an error; the factory uses this for childless error
	/// nodes.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal TdFromDatabase(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected TdFromDatabase(Zenletia.Common.AST.PlainAtom node) : base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Zenletia.Common.AST.Factory<TdFromDatabase, TdFromDatabase.Builder>
	{
		protected override TdFromDatabase CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
		{
			return new TdFromDatabase(ref location);
		}

		protected override TdFromDatabase CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
		{
			return new TdFromDatabase(text);
		}

		public override TdFromDatabase.Builder CreateBuilder(TdFromDatabase node)
		{
			return new TdFromDatabase.Builder(node);
		}
	}


	[ExcludeFromCodeCoverage]
	public static Zenletia.Common.AST.Factory<TdFromDatabase, TdFromDatabase.Builder> Factory
	{
		// The factory is created on first access and then reused from the static field below.
		get { return factory ?? (factory = new NodeFactory()); }
	}

	private static NodeFactory factory;

	#region Serializer
	/// <summary>
	/// Returned as the serializer Key to identify this node type in serialized data.
	/// </summary>
	private const long uniqueKey = 639276723624421659L;

	[ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdFromDatabase>
	{
		public override long Key { get { return TdFromDatabase.uniqueKey; } }

		protected override void WriteChildren(TdFromDatabase node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			// Keyword first, then name; CreateObject reads in this same order.
			ctx.Write(node.From);
			ctx.Write(node.DatabaseName);
		}

		protected override TdFromDatabase CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			// C# evaluates arguments left to right, so the first Read yields From and the second
			// DatabaseName; the filler constructor skips validation.
			return new TdFromDatabase((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
		}
	}

	#endregion


	[ExcludeFromCodeCoverage]
	public TdFromDatabase Copy(Miberia.AnsiSql.AST.SqlName databaseName = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// Only the name can be replaced and the keyword is reused from this node; a null name
		// keeps the current one.
		var retValue = TdEmit.Instance.CreateFromDatabase(this.From, databaseName ?? this.DatabaseName);
		this.TrackCopy(retValue, trackerTokenSource);
		return retValue;
	}

	[ExcludeFromCodeCoverage]
	protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		// Both children pass through the replacer, keyword first.
		return TdEmit.Instance.CreateFromDatabase(ctx.Apply(this.From), ctx.Apply(this.DatabaseName));
	}

	/// <summary>
	/// Builds a <see cref="TdFromDatabase" /> instance.
	///	If the instance is built from an existing node, it will function as a copy constructor.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : Zenletia.Common.AST.CompoundBuilder<TdFromDatabase>
	{
		public Builder(TdFromDatabase origin = null) : base(origin)
		{
			if (origin != null)
			{
				// Only the name is seeded from the origin; From has no builder member and reaches
				// the result through Origin.Copy.
				this.databaseName.Value = origin.DatabaseName;
			}
		}

		public override int TypeId => TdConstants.FromDatabase;

		/// <summary> Represents the Builder value of node member DatabaseName</summary>
		public Miberia.AnsiSql.AST.SqlName DatabaseName
		{
			get { return this.databaseName.Value; }
			// Null is rejected at assignment rather than at build time.
			set { this.databaseName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "DatabaseName value can't be null."), this); }
		}

		public TBuilder GetDatabaseNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
			where TNode : Miberia.AnsiSql.AST.SqlName
			where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.databaseName);
		}

		public void SetDatabaseNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
			where TNode : Miberia.AnsiSql.AST.SqlName
		{
			this.databaseName.SetBuilder(builder, this);
		}

		public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetDatabaseNameSlot()
		{
			return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, static builder => ref builder.databaseName);
		}

		private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> databaseName;

		protected override TdFromDatabase BuildImpl()
		{
			if (Origin != null)
			{
				// With an origin the result is a copy that keeps the origin's keyword and carries
				// the builder's CopyTrackerToken.
				return Origin.Copy(this.databaseName.GetValue(), CopyTrackerToken);
			}
			else
			{
				try
				{
					// Without an origin, only the name and the builder's Comments go to the
					// emitter; no keyword is supplied from here.
					return TdEmit.Instance.FromDatabase(this.databaseName.GetValue(), Comments);
				}
				catch (System.ArgumentNullException e)
				{
					// A null-member exception from the emitter is rethrown as the builder's
					// missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}


	}
}
