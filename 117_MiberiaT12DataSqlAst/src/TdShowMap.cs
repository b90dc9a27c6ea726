/*
 * A data-definition node made of two keyword nodes, Show and Map, around an optional
 * TdInXmlOption, followed by a name. It has the same construction, slot, serialization, builder
 * and copy plumbing as TdSetVariablesDotName. The in-XML clause is held as an Option, so it is
 * exempt from null validation, fills its own slot in GetSlot, and is written and read by Option's
 * own serializer methods. Builder edits only the clause and the name; the two keywords come from
 * an origin node or from TdEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.T12Data.Sql.Ast;

public class TdShowMap: SqlDataDefinitionLanguage, IT12DataAst
{
	public readonly SqlKeyword Show;
	/// <summary>
	/// Optional child; it is the only member that MemberValidation does not check.
	/// </summary>
	public readonly Option<TdInXmlOption> InXml;
	public readonly SqlKeyword Map;
	public readonly SqlName Name;
	
	public const string NodeName = "ShowMap";
	
	private static readonly Nil InitToken;
	
	static TdShowMap()
	{
		InitToken = TdLanguageServices.InitToken;
	}
	
	[ExcludeFromCodeCoverage]
	private class NodeFactory: Factory<TdShowMap, TdShowMap.Builder>
	{
		protected override TdShowMap CreateErrorNode(ref LocationInfo location)
		{
			return new TdShowMap(ref location);
		}
		
		protected override TdShowMap CreateErrorNode(Sequence<PlainAtom> text) 
		{
			return new TdShowMap(text);
		}
		
		public override TdShowMap.Builder CreateBuilder(TdShowMap node) 
		{
			return new TdShowMap.Builder(node);
		}
	}
	
	private static NodeFactory factory;
	
	/// <summary>Creates a new instance from the specified arguments</summary>
	[ExcludeFromCodeCoverage]
	internal TdShowMap(SqlKeyword show, Option<TdInXmlOption> inXml, SqlKeyword map, SqlName name) : 
			this(TdShowMap.MemberValidation(show, map, name) ? show : null, inXml, map, name, 0) { }

	/// <summary>Validates that arguments are not null</summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword show, SqlKeyword map, SqlName name) 
	{
		// InXml is not checked; with show and name both null, only Show is reported.
		var argumentNullExceptionName = 
			show == null ? "Show" :
			map == null ? "Map" :
			name == null ? "Name" :
			null;
		if (argumentNullExceptionName != null) 
		{
			throw new ArgumentNullException(argumentNullExceptionName, "TdShowMap must not contain null members.");
		}
		return true;
	}
	
	/// <summary>Initializes a new instance</summary>
	[ExcludeFromCodeCoverage]
	protected TdShowMap(SqlKeyword show, Option<TdInXmlOption> inXml, SqlKeyword map, SqlName name, int __filler) : base(0) 
	{
		// Assigns members without validation; Serializer.CreateObject reaches this constructor
		// through the filler argument.
		_ = InitToken;
		this.Show = show;
		this.InXml = inXml;
		this.Map = map;
		this.Name = name;
		
	}
	
	/// <summary>Creates a new instance from the specified arguments and with the indicated location information</summary>
	[ExcludeFromCodeCoverage]
	internal TdShowMap(SqlKeyword show, Option<TdInXmlOption> inXml, SqlKeyword map, SqlName name, ref LocationInfo locationInfo) : 
			this(ref locationInfo, TdShowMap.MemberValidation(show, map, name) ? show : null, inXml, map, name) { }
	
	/// <summary>Initializes a new instance with the indicated location information</summary>
	[ExcludeFromCodeCoverage]
	protected TdShowMap(ref LocationInfo locationInfo, SqlKeyword show, Option<TdInXmlOption> inXml, SqlKeyword map, SqlName name) : 
			base(ref locationInfo, false) 
	{
		_ = InitToken;
		this.Show = show;
		this.InXml = inXml;
		this.Map = map;
		this.Name = name;
	}
	
	/// <summary>Initializes an Error instance with the indicated location information</summary>
	[ExcludeFromCodeCoverage]
	protected TdShowMap(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
	
	/// <summary>Initializes an Error instance from the given unmatched Text</summary>
	[ExcludeFromCodeCoverage]
	protected internal TdShowMap(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
	
	/// <summary>Initializes an uninitialized Error instance with the indicated location information</summary>
	[ExcludeFromCodeCoverage]
	protected internal TdShowMap(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
	
	[ExcludeFromCodeCoverage]
	protected TdShowMap(PlainAtom node) : base(node) { _ = InitToken; }
	
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return TdConstants.ShowMap; } }
	
	/// Get the slot with specified index.
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) 
	{ 
		switch (index) 
		{
			case 0: return slot.Fill(Show);
			// Index 1 is delegated to the Option, which decides how the slot is filled when no
			// clause is present; SlotCount stays 4 either way.
			case 1: return InXml.Fill(ref slot);
			case 2: return slot.Fill(Map);
			case 3: return slot.Fill(Name);
			default: throw new ArgumentException("Index out of bounds");
		}
	}
	
	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 4; } }
	
	/// <summary>Gets a factory object that can be used to construct nodes of this type</summary>
	[ExcludeFromCodeCoverage]
	public static Factory<TdShowMap, TdShowMap.Builder> Factory
	{
		get 
		{
			// Created on first access and cached in the static field.
			return factory ?? (factory = new TdShowMap.NodeFactory());
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer: CompoundSerializer<TdShowMap> 
	{
		public override long Key { get { return uniqueKey; } }
		protected override void WriteChildren(TdShowMap node, SerializerContext ctx) 
		{
			ctx.Write<SqlKeyword>(node.Show);
			// The Option serializes itself between the two keywords, and CreateObject must read it
			// back at the same position with Option.Read.
			node.InXml.Serialize(ctx);
			ctx.Write<SqlKeyword>(node.Map);
			ctx.Write<SqlName>(node.Name);
		}
		protected override TdShowMap CreateObject(SerializerContext ctx) {
			return new TdShowMap(
				(SqlKeyword)ctx.Read(),
				Option<TdInXmlOption>.Read(ctx),
				(SqlKeyword)ctx.Read(),
				(SqlName)ctx.Read(), 0
			);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder: CompoundBuilder<TdShowMap>
	{
		public Builder(TdShowMap origin = null) 
			: base(origin)
		{
			if (origin != null)
			{
				// Copies the clause only when the origin has one; the keywords have no builder
				// members.
				if (origin.InXml.HasValue)
					inXml.Value = origin.InXml.Value;
				name.Value = origin.Name;
			}
		}
		
		public override int TypeId { get { return TdConstants.ShowMap; } }

		private BaseBuilder.Member<TdInXmlOption> inXml;
		public TdInXmlOption InXml
		{
			get { return inXml.Value; }
			// Unlike the Name setter, this one accepts null, which fits an optional clause.
			set { inXml.SetValue(value, this); }
		}
		
		public TBuilder GetInXmlBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdInXmlOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
			=> GetBuilder(factory, ref inXml);
		
		public void SetInXmlBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdInXmlOption
			=> inXml.SetBuilder(builder, this);
		
		public MemberProxy<TdInXmlOption> GetInXmlSlot()
			=> CreateMemberProxy(this, static builder => ref builder.inXml);
		
		private BaseBuilder.Member<SqlName> name;
		public SqlName Name
		{
			get { return name.Value; }
			// Null is rejected because Name is a required member.
			set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
		}
		
		public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			=> GetBuilder(factory, ref name);
		
		public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			=> name.SetBuilder(builder, this);
		
		public MemberProxy<SqlName> GetNameSlot()
			=> CreateMemberProxy(this, static builder => ref builder.name);
		
		protected override TdShowMap BuildImpl() 
		{
			// A nested builder's result takes precedence over the stored value. The Option is
			// always passed, so Copy replaces the origin's clause instead of keeping it, while
			// Name comes from its slot.
			if (Origin != null)
				return Origin.Copy(
			
					Option.New(inXml.Builder?.Build() ?? inXml.Value),
					name.GetValue(), this.CopyTrackerToken);
		
			try 
			{
				// The emitter takes the name before the clause and supplies both keywords itself.
				return TdEmit.Instance.ShowMap(
					name.GetValue(),
					inXml.Builder?.Build() ?? inXml.Value,
					Comments
				);
			} 
			catch (ArgumentNullException e) 
			{
				// A null member reported by the emitter is rethrown as the builder's
				// missing-member error.
				throw GetMissingMemberException(e);
			}
		}
	}

	[ExcludeFromCodeCoverage]
	public TdShowMap Copy(Option<TdInXmlOption>? inXml = null, SqlName name = null,  ICopyTrackerTokenSource trackerTokenSource = null) 
	{
		// A null inXml keeps the current clause, while any supplied Option replaces it, even an
		// empty one. A null name keeps the current Name, and Show and Map are always reused.
		var copy = TdEmit.Instance.CreateShowMap(this.Show, inXml != null ? inXml.Value : this.InXml, this.Map, name ?? this.Name);
		this.TrackCopy(copy, trackerTokenSource);
		return copy;
	}
	
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) 
	{
		// All four children pass through the replacer context in slot order.
		return TdEmit.Instance.CreateShowMap(ctx.Apply<SqlKeyword>(Show), ctx.Apply<TdInXmlOption>(InXml), ctx.Apply<SqlKeyword>(Map), ctx.Apply<SqlName>(Name));
	}

	[ExcludeFromCodeCoverage]
	public override LanguageServices Services 
	{
		get { return TdLanguageServices.Instance; }
	}

	/// <summary>
	/// Returned by Serializer.Key to identify this node type's serialized records.
	/// </summary>
	const long uniqueKey = 639276723624271741;
}
