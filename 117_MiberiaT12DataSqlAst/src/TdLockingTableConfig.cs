/*
 * Defines a syntax-tree node with two children: a keyword, Table, and an object name,
 * TableIdentifier. Validating constructors reject a null in either child, checking Table first.
 * Error constructors leave both children null. GetSlot, the serializer and Replace all handle the
 * children in the same order, Table then TableIdentifier. The Builder exposes only
 * TableIdentifier, so when it copies an origin, that origin's Table is carried over by Copy.
 */
namespace Miberia.T12Data.Sql.Ast;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

public class TdLockingTableConfig : TdLockingConfig
{
	public readonly SqlKeyword Table;
	public readonly SqlName TableIdentifier;
	public const string NodeName = "LockingTableConfig";

	private static NodeFactory factory;
	private const long uniqueKey = 639276723624103605L;

	/// <summary>
	/// MemberValidation throws before chaining if either child is null, so table is always passed
	/// through unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdLockingTableConfig(SqlKeyword table, SqlName tableIdentifier)
		: this(MemberValidation(table, tableIdentifier) ? table : null, tableIdentifier, 0)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword table, SqlName tableIdentifier)
	{
		string text = ((table == null) ? "Table" : ((tableIdentifier == null) ? "TableIdentifier" : null));
		if (text != null)
		{
			throw new ArgumentNullException(text, "TdLockingTableConfig must not contain null members.");
		}

		return true;
	}

	[ExcludeFromCodeCoverage]
	protected TdLockingTableConfig(SqlKeyword table, SqlName tableIdentifier, int __filler)
		: base(0)
	{
		Table = table;
		TableIdentifier = tableIdentifier;
	}

	[ExcludeFromCodeCoverage]
	internal TdLockingTableConfig(SqlKeyword table, SqlName tableIdentifier, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(table, tableIdentifier) ? table : null, tableIdentifier)
	{
	}

	[ExcludeFromCodeCoverage]
	protected TdLockingTableConfig(ref LocationInfo locationInfo, SqlKeyword table, SqlName tableIdentifier)
		: base(ref locationInfo, isError: false)
	{
		Table = table;
		TableIdentifier = tableIdentifier;
	}

	[ExcludeFromCodeCoverage]
	protected TdLockingTableConfig(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal TdLockingTableConfig(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	/// <summary>
	/// Error node at a location; both children stay null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal TdLockingTableConfig(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected TdLockingTableConfig(PlainAtom node)
		: base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => TdConstants.LockingTableConfig;

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		if (index == 0)
		{
			return slot.Fill(Table);
		}

		if (index == 1)
		{
			return slot.Fill(TableIdentifier);
		}

		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 2;

	[ExcludeFromCodeCoverage]
	public static Factory<TdLockingTableConfig, Builder> Factory => factory ?? (factory = new NodeFactory());

	[ExcludeFromCodeCoverage]
	public TdLockingTableConfig Copy(SqlName tableIdentifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		TdLockingTableConfig tdLockingTableConfig = (TdEmit.Instance.CreateLockingTableConfig(Table, tableIdentifier ?? TableIdentifier));
        this.TrackCopy((Compound)(object)tdLockingTableConfig, trackerTokenSource);
		return tdLockingTableConfig;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return TdEmit.Instance.CreateLockingTableConfig(ctx.Apply(Table), ctx.Apply(TableIdentifier));
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdLockingTableConfig, Builder>
	{
		protected override TdLockingTableConfig CreateErrorNode(ref LocationInfo location)
		{
			return new TdLockingTableConfig(ref location);
		}

		protected override TdLockingTableConfig CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TdLockingTableConfig(text);
		}

		public override Builder CreateBuilder(TdLockingTableConfig node)
		{
			return new Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<TdLockingTableConfig>
	{
		public override long Key
		{
			get
			{
				return uniqueKey;
			}
		}

		/// <summary>
		/// Write order Table then TableIdentifier must match the Read order in CreateObject.
		/// </summary>
		protected override void WriteChildren(TdLockingTableConfig node, SerializerContext ctx)
		{
			ctx.Write(node.Table);
			ctx.Write(node.TableIdentifier);
		}

		protected override TdLockingTableConfig CreateObject(SerializerContext ctx)
		{
			// C# evaluates arguments left to right, so the first Read fills Table and the second
			// fills TableIdentifier; the non-validating constructor is used.
			return new TdLockingTableConfig((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TdLockingTableConfig>
	{
		/// <summary>
		/// Only the name is editable through this builder; the keyword comes from the origin via
		/// Copy.
		/// </summary>
		private Member<SqlName> tableIdentifier;

		public Builder(TdLockingTableConfig origin = null)
			: base(origin)
		{
			// Seeds the member from the origin so an untouched builder rebuilds the same name.
			if (origin != null)
			{
				tableIdentifier.Value = origin.TableIdentifier;
			}
		}

		public override int TypeId => TdConstants.LockingTableConfig;

		public SqlName TableIdentifier
		{
			get
			{
				return tableIdentifier.Value;
			}
			set
			{
				// Null is refused, so the name cannot be cleared through this property.
				tableIdentifier.SetValue(value ?? throw new ArgumentNullException("value", "TableIdentifier value can't be null."), this);
			}
		}

		/// <summary>
		/// Returns a nested builder for the name, made by the given factory, so the name can be
		/// built in place.
		/// </summary>
		public TBuilder GetTableIdentifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref tableIdentifier);
		}

		public void SetTableIdentifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
		{
			((IAstBuilder<SqlName>)(object)builder).SetBuilder((BaseBuilder)(object)this, ref tableIdentifier);
		}

		/// <summary>
		/// The ref-returning lambda gives the proxy direct access to this builder's member.
		/// </summary>
		public MemberProxy<SqlName> GetTableIdentifierSlot()
		{
			return CreateMemberProxy(this, (Builder builder) => ref builder.tableIdentifier);
		}

		/// <summary>
		/// With an origin, Copy keeps its Table and takes the member's name, falling back to the
		/// origin's name when that value is null. Without an origin, TdEmit gets the name and
		/// comments, and any ArgumentNullException becomes the missing-member exception.
		/// </summary>
		protected override TdLockingTableConfig BuildImpl()
		{
			if (base.Origin != null)
			{
				return base.Origin.Copy(tableIdentifier.GetValue(), base.CopyTrackerToken);
			}

			try
			{
				return TdEmit.Instance.LockingTableConfig(tableIdentifier.GetValue(), base.Comments);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
}
