/*
 * Holds an immutable syntax-tree node with an optional variable name, a required table keyword and
 * an optional table element list. The node exposes these members to the framework through indexed
 * slots, serialization, replacement and copying. Copies, replacements and builder results are
 * produced through TSqlEmit.Instance, while the serializer calls a constructor directly. The
 * nested Builder gathers member values or nested builders. When it is seeded from an existing
 * node, it rebuilds by copying that node, so unchanged members carry over. Slot indexes,
 * serializer write order and read order all list the members in the same sequence and must be kept
 * in step.
 */
#nullable disable
#pragma warning disable CS8019

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using ArgumentNullException = System.ArgumentNullException;

namespace Miberia.Transact.Sql.Ast;

#region Node Definition
#line hidden
[NodeClass]
public partial class TSqlReturnsTableType : SqlReturnsType, ITSqlAst
{
	#region Node members definition
	
	#line hidden 
	
	#line hidden 
    /// <summary>
    /// Optional name, exposed as slot 0 and serialized first.
    /// </summary>
    [SingleAstChild]
    public readonly Option<SqlName> VariableName;
    
	#line hidden 
	
	#line hidden 
    /// <summary>
    /// The only non-Option member, exposed as slot 1; Copy always reuses it as is.
    /// </summary>
    [SingleAstChild]
    public readonly SqlKeyword Table;
    
	#line hidden 
	
	#line hidden 
    [SingleAstChild]
    public readonly Option<SqlTableElementList> TableElementList;
	#endregion
#region Constructors

#line hidden
	/// <summary>
	/// Builds a node without location info by forwarding to the protected overload that takes the
	/// extra int.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TSqlReturnsTableType(Option<SqlName> variableName, SqlKeyword table, Option<SqlTableElementList> tableElementList) : this(variableName, table, tableElementList, 0) { }

	[ExcludeFromCodeCoverage]
	internal TSqlReturnsTableType(Option<SqlName> variableName, SqlKeyword table, Option<SqlTableElementList> tableElementList, ref LocationInfo locationInfo) : this(ref locationInfo, variableName, table, tableElementList) { }

	/// <summary>
	/// The trailing int only tells this overload apart from others with the same member types, and
	/// its value is never read; the base receives 0.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TSqlReturnsTableType(Option<SqlName> variableName, SqlKeyword table, Option<SqlTableElementList> tableElementList, int __filler) : base(0)
	{
		// Reading the static field makes sure its initializer, which reads
		// TSqlLanguageServices.InitToken, has run before any node is built.
		_ = InitToken;
		VariableName = variableName;
		Table = table;
		TableElementList = tableElementList;
	}

	#line hidden
	/// <summary>
	/// Passes false as the base error flag, so nodes built with location info are marked well
	/// formed.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TSqlReturnsTableType(ref LocationInfo locationInfo, Option<SqlName> variableName, SqlKeyword table, Option<SqlTableElementList> tableElementList) : base(ref locationInfo, false)
	{
		_ = InitToken;
		VariableName = variableName;
		Table = table;
		TableElementList = tableElementList;
	}

	#line hidden
	/// <summary>
	/// Members are left at their defaults here: Table stays null and both Options keep their
	/// default value.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TSqlReturnsTableType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
		_ = InitToken;
	}

	#line hidden
	/// <summary>
	/// Error node built from raw text; the factory's CreateErrorNode(Sequence) uses it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal TSqlReturnsTableType(Sequence<PlainAtom> text) : base(text)
	{
		_ = InitToken;
	}

	#line hidden
	/// <summary>
	/// Passes true as the error flag; the factory's CreateErrorNode(ref LocationInfo) uses this
	/// overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal TSqlReturnsTableType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
		_ = InitToken;
	}

	#line hidden
	[ExcludeFromCodeCoverage]
	protected TSqlReturnsTableType(PlainAtom node) : base(node)
	{
		_ = InitToken;
	}
	#endregion
#region Implementation of abstract methods

#line hidden
	[ExcludeFromCodeCoverage]
	protected override int AstType => TSqlConstants.ReturnsTableType;
	[ExcludeFromCodeCoverage]
	
	[SuppressMessage("Usage", "AST0004:The returned slot can''t be modified", Justification = "<Pending>")]
	protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes map 0 to VariableName, 1 to Table and 2 to TableElementList, matching
			// SlotCount; Option members fill the slot through their own Fill, and any other index
			// throws ArgumentException.
			switch (index)
			{
				case 0: return VariableName.Fill(ref slot);
				case 1: return slot.Fill(Table);
				case 2: return TableElementList.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

	#endregion

	[ExcludeFromCodeCoverage]
	protected override int SlotCount
		{
			// Must equal the number of cases GetSlot accepts.
			get { return 3; }
		}

	[ExcludeFromCodeCoverage]
public static Factory<TSqlReturnsTableType, Builder> Factory
		{
			get
			{
				// Created on first access and then cached in the static factory field.
				return factory ?? (factory = new NodeFactory());
			}
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlReturnsTableType, Builder>
		{
			protected override TSqlReturnsTableType CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlReturnsTableType(ref location);
			}
			
			protected override TSqlReturnsTableType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlReturnsTableType(text);
			}

			public override Builder CreateBuilder(TSqlReturnsTableType node)
			{
				return new Builder(node);
			}

		}

#line hidden
	/// <summary>
	/// A null argument keeps the current member, while a supplied Option, even an empty one,
	/// replaces it; for example, Copy(variableName: x) swaps only the name and keeps Table and
	/// TableElementList.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TSqlReturnsTableType Copy(Option<SqlName>? variableName = null, Option<SqlTableElementList>? tableElementList = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TSqlReturnsTableType copy = TSqlEmit.Instance.CreateReturnsTableType(
variableName.HasValue ? variableName.Value : VariableName,
Table,
tableElementList.HasValue ? tableElementList.Value : TableElementList);
			// Registers the new node with the tracker source so the copy stays linked to this
			// node.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}


#line hidden
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Each child, Table included, goes through ctx.Apply in slot order before the node is
			// re-created.
			return TSqlEmit.Instance.CreateReturnsTableType(
				ctx.Apply(this.VariableName),
				ctx.Apply(this.Table),
				ctx.Apply(this.TableElementList));
		}
#region Overrides

#line hidden
	[ExcludeFromCodeCoverage]
	public override LanguageServices Services
		{
			get { return TSqlLanguageServices.Instance; }
		}
	static private readonly Zenletia.Common.Nil InitToken = TSqlLanguageServices.InitToken;
	
	public new const string NodeName = "ReturnsTableType";
	/// <summary>
	/// Returned as Serializer.Key to tag this node type in serialized data, so it must differ from
	/// every other serializer's key.
	/// </summary>
	private const long uniqueKey = 639276723842553758L;
	private static NodeFactory factory;
	#endregion
#region Serializer


	[ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<TSqlReturnsTableType>
	{
		public override long Key
		{
			get { return uniqueKey; }
		}

		/// <summary>
		/// This write order must match the read order in CreateObject.
		/// </summary>
		protected override void WriteChildren(TSqlReturnsTableType node, SerializerContext ctx)
		{
			node.VariableName.Serialize(ctx);
			ctx.Write(node.Table);
			node.TableElementList.Serialize(ctx);
		}

		protected override TSqlReturnsTableType CreateObject(SerializerContext ctx)
		{
			// Uses the int-filler constructor, so deserialized nodes carry no location info.
			return new TSqlReturnsTableType(
			Option<SqlName>.Read(ctx), 
			(SqlKeyword)ctx.Read(), 
			Option<SqlTableElementList>.Read(ctx), 0);
		}
	}
	#endregion
#region Transformation members


#line hidden
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword table)
	{
		var paramWithNull = table == null ? "Table" : null;
		if (paramWithNull != null)
		{
			throw new System.ArgumentNullException(paramWithNull, "TSqlReturnsTableType must not contain null members.");
		}
		return true;
	}

#line hidden
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TSqlReturnsTableType>
	{
		/// <summary>
		/// Each member holds either a direct value or a nested builder; BuildImpl prefers the
		/// builder's result.
		/// </summary>
		private BaseBuilder.Member<SqlName> variableName;
		private BaseBuilder.Member<SqlTableElementList> tableElementList;

		/// <summary>
		/// Only optional members that are present are seeded; Table has no builder member.
		/// </summary>
		public Builder(TSqlReturnsTableType origin = null) : base(origin)
		{
			if (origin != null)
			{
				if (origin.VariableName.HasValue)
				{
					this.variableName.Value = origin.VariableName.Value;	
				}
				if (origin.TableElementList.HasValue)
				{
					this.tableElementList.Value = origin.TableElementList.Value;	
				}
			}
		}
		public override int TypeId { get { return TSqlConstants.ReturnsTableType; } }

		
		public SqlName VariableName 
			{
				get { return this.variableName.Value; } 
				set { this.variableName.SetValue(value, this); }
			} 
		
		public TBuilder GetVariableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlName
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			// The nested builder is created from the factory and stored in the member, so
			// BuildImpl builds it later.
			return this.GetBuilder(factory, ref this.variableName);
		}

		public void SetVariableNameBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlName
		{
			this.variableName.SetBuilder(builder, this);
		}
		
		public MemberProxy<SqlName> GetVariableNameSlot()
		{
			// The proxy works on a ref to this field, so writes through it land on this builder.
			return CreateMemberProxy(this, b => ref b.variableName);
		}
		
		public SqlTableElementList TableElementList 
			{
				get { return this.tableElementList.Value; } 
				set { this.tableElementList.SetValue(value, this); }
			} 
		
		public TBuilder GetTableElementListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlTableElementList
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return this.GetBuilder(factory, ref this.tableElementList);
		}

		public SqlTableElementList.Builder GetTableElementListBuilder()
		{
			// Convenience overload that uses the element list's own default factory.
			return this.GetTableElementListBuilder(SqlTableElementList.Factory);
		}

		public void SetTableElementListBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlTableElementList
		{
			this.tableElementList.SetBuilder(builder, this);
		}
		
		public MemberProxy<SqlTableElementList> GetTableElementListSlot()
		{
			return CreateMemberProxy(this, b => ref b.tableElementList);
		}

		protected override TSqlReturnsTableType BuildImpl()
		{
			// The builder was seeded from Origin, so untouched members reproduce the original
			// values while edited ones replace them.
			if(this.Origin != null)
			{
				return this.Origin.Copy(
					variableName: Option.New<SqlName>(((IBuilder<SqlName>)this.variableName.Builder)?.Build() ?? this.variableName.Value),
					tableElementList: Option.New<SqlTableElementList>(((IBuilder<SqlTableElementList>)this.tableElementList.Builder)?.Build() ?? this.tableElementList.Value),
					trackerTokenSource: this.CopyTrackerToken);
			}
			// An ArgumentNullException from the emitter is rethrown in the framework's
			// missing-member form.
			try
			{
				return TSqlEmit.Instance.ReturnsTableType(((IBuilder<SqlName>)this.variableName.Builder)?.Build() ?? this.variableName.Value,
					((IBuilder<SqlTableElementList>)this.tableElementList.Builder)?.Build() ?? this.tableElementList.Value,
					Comments);
			}
			catch (System.ArgumentNullException e)
			{
				throw GetMissingMemberException(e);
			}
		}
	}
	#endregion
}
#endregion
#pragma warning restore CS8019
