/*
 * Represents the opening of a CREATE TABLE statement as a syntax-tree node that adds an optional
 * flexible keyword, placed after the table scope, to the ANSI node. The validating constructors
 * check that Create and Table are non-null before chaining to the base class. The node exposes six
 * child slots in a fixed order: create, or-replace, table scope, flexible keyword, table and
 * if-not-exists. Copy and Replace rebuild nodes through VtEmit. The serializer writes children in
 * that same order. The nested Builder gathers the optional members and then either copies its
 * origin node or emits a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using static Zenletia.Common.AST.Compound;

using AnsiIfNotExists = Miberia.AnsiSql.AST.SqlIfNotExists;
using AnsiOrReplace = Miberia.AnsiSql.AST.SqlOrReplace;
using AnsiTableScope = Miberia.AnsiSql.AST.SqlTableScope;
using AnsiKeyword = Miberia.AnsiSql.AST.SqlKeyword;
using AnsiStartBase = Miberia.AnsiSql.AST.SqlCreateTableStartBase;
using AnsiStart = Miberia.AnsiSql.AST.SqlCreateTableStart;

namespace Miberia.Vt.Sql.Ast
{
	public partial class VtCreateTableStart : AnsiStart
	{
		/// <summary>
		/// Evaluating VtLanguageServices.InitToken here ties that type's static initialization to
		/// this one, and each constructor reads the field so this initialization has run before any
		/// instance exists.
		/// </summary>
		static readonly Nil InitToken = VtLanguageServices.InitToken;

		public const string NodeName = "CreateTableStart";

		/// <summary>
		/// Places the flexible keyword after TableScope, matching its slot index 3 in GetSlot.
		/// </summary>
		[AfterAttribute("TableScope")]
		public readonly Option<VtFlexibleKeyword> FlexibleKeyword;

		#region Constructors

		/// <summary>
		/// Validation runs inside the constructor initializer because it has to happen before the
		/// base constructor. MemberValidation either returns true or throws, so the ternary always
		/// passes create through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal VtCreateTableStart(AnsiKeyword create, Option<AnsiOrReplace> orReplace, Option<AnsiTableScope> tableScope, Option<VtFlexibleKeyword> flexibleKeyword, AnsiKeyword table, Option<AnsiIfNotExists> ifNotExists) 
			: this(MemberValidation(create, table) ? create : null, orReplace, tableScope, flexibleKeyword, table, ifNotExists, 0) { }

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(AnsiKeyword create, AnsiKeyword table)
		{
			// Reports only the first null member found. If both are null, the exception names
			// "Create".
			var name = create is null ? "Create" : table is null ? "Table" : null;

			if (name != null)
			{
				throw new ArgumentNullException(name, "VtCreateTableStart must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The unused int parameter only makes this signature differ from the validating overload.
		/// This path skips MemberValidation, which is what Serializer.CreateObject relies on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected VtCreateTableStart(AnsiKeyword create, Option<AnsiOrReplace> orReplace, Option<AnsiTableScope> tableScope, Option<VtFlexibleKeyword> flexibleKeyword, AnsiKeyword table, Option<AnsiIfNotExists> ifNotExists, int __filler) 
			: base(create, orReplace, tableScope, table, ifNotExists, 0)
		{
			_ = InitToken;
			FlexibleKeyword = flexibleKeyword;
		}

		/// <summary>
		/// Same validation as the plain internal constructor, but it also records source location
		/// through the ref parameter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal VtCreateTableStart(AnsiKeyword create, Option<AnsiOrReplace> orReplace, Option<AnsiTableScope> tableScope, Option<VtFlexibleKeyword> flexibleKeyword, AnsiKeyword table, Option<AnsiIfNotExists> ifNotExists, ref LocationInfo locationInfo) 
			: this(ref locationInfo, MemberValidation(create, table) ? create : null, orReplace, tableScope, flexibleKeyword, table, ifNotExists) { }

		[ExcludeFromCodeCoverage]
		protected VtCreateTableStart(ref LocationInfo locationInfo, AnsiKeyword create, Option<AnsiOrReplace> orReplace, Option<AnsiTableScope> tableScope, Option<VtFlexibleKeyword> flexibleKeyword, AnsiKeyword table, Option<AnsiIfNotExists> ifNotExists) 
			: base(ref locationInfo, create, orReplace, tableScope, table, ifNotExists) 
		{
			_ = InitToken;
			FlexibleKeyword = flexibleKeyword;
		}

		/// <summary>
		/// Builds an error node, so FlexibleKeyword is never assigned and keeps the field's default
		/// value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected VtCreateTableStart(ref LocationInfo locationInfo, bool isError) 
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal VtCreateTableStart(Sequence<PlainAtom> text) 
			: base(text) 
		{
			_ = InitToken;
		}

		/// <summary>
		/// Always flags the base node as an error. NodeFactory.CreateErrorNode(ref LocationInfo)
		/// uses this constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal VtCreateTableStart(ref LocationInfo locationInfo) 
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected VtCreateTableStart(PlainAtom node) 
			: base(node)
		{
			_ = InitToken;
		}
		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType => VtConstants.CreateTableStart;

		/// <summary>
		/// Maps slot indexes 0 to 5 onto the children in source order. Create and Table are
		/// required nodes and fill the slot directly, while the optional members fill it through
		/// their Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Create); 
				case 1:
				{
					var o = OrReplace;
					return o.Fill(ref slot);
				}
				case 2:
				{
					var o = TableScope;
					return o.Fill(ref slot);
				}
				case 3: return FlexibleKeyword.Fill(ref slot); 
				case 4: return slot.Fill(Table); 
				case 5:
				{
					var o = IfNotExists;
					return o.Fill(ref slot);
				}
				// Any index outside 0 to 5, the range given by SlotCount, throws.
				default: throw new ArgumentException("Index out of bounds");
			}
		} 

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 6; 
	
		/// <summary>
		/// Hides the base Factory. The NodeFactory is created on first access and cached in the
		/// backing field below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<VtCreateTableStart, Builder> Factory => factory ?? (factory = new NodeFactory()); 
	
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<VtCreateTableStart, Builder>
		{
 			protected override VtCreateTableStart CreateErrorNode(ref LocationInfo location) => new VtCreateTableStart(ref location); 
 			protected override VtCreateTableStart CreateErrorNode(Sequence<PlainAtom> text) => new VtCreateTableStart(text); 
 
 			public override Builder CreateBuilder(VtCreateTableStart node) => new Builder(node); 
		} 
			
			
		#region Copy methods
		/// <summary>
		/// The base-class copy hooks have no flexible-keyword parameter, so they pass null. Copy
		/// reads that null as "keep the current FlexibleKeyword".
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override AnsiStart CopyCreateTableStart(Option<AnsiOrReplace>? orReplace, Option<AnsiTableScope>? tableScope, Option<AnsiIfNotExists>? ifNotExists, ICopyTrackerTokenSource trackerTokenSource) 
			=> Copy(orReplace, tableScope, null, ifNotExists, trackerTokenSource);

		[ExcludeFromCodeCoverage]
		protected override AnsiStartBase CopyCreateTableStartBase(Option<AnsiOrReplace>? orReplace, Option<AnsiTableScope>? tableScope, Option<AnsiIfNotExists>? ifNotExists, ICopyTrackerTokenSource trackerTokenSource) 
			=> Copy(orReplace, tableScope, null, ifNotExists, trackerTokenSource);

		/// <summary>
		/// A null argument keeps the current member, while a supplied Option, even an empty one,
		/// replaces it. For example, Copy(tableScope: someScope) keeps OrReplace, FlexibleKeyword
		/// and IfNotExists. Create and Table are always carried over unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public VtCreateTableStart Copy(Option<AnsiOrReplace>? orReplace = null, Option<AnsiTableScope>? tableScope = null, Option<VtFlexibleKeyword>? flexibleKeyword = null, Option<AnsiIfNotExists>? ifNotExists = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var tree = VtEmit.Instance.CreateCreateTableStart(Create, orReplace.HasValue ? orReplace.Value : OrReplace, tableScope.HasValue ? tableScope.Value : TableScope, flexibleKeyword.HasValue ? flexibleKeyword.Value : FlexibleKeyword, Table, ifNotExists.HasValue ? ifNotExists.Value : IfNotExists);
			// Records the new tree as a copy of this node, using the supplied token source.
			TrackCopy(tree, trackerTokenSource);
			return tree;
		}

		/// <summary>
		/// Unlike Copy, this runs every child through the replacer, including Create and Table.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) 
			=> VtEmit.Instance.CreateCreateTableStart(ctx.Apply(Create), ctx.Apply(OrReplace), ctx.Apply(TableScope), ctx.Apply(FlexibleKeyword), ctx.Apply(Table), ctx.Apply(IfNotExists)); 
		#endregion 

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => VtLanguageServices.Instance; 


		#region Backing field for Factory 
		static Factory<VtCreateTableStart, Builder> factory; 
		#endregion 
 
		#region Serializer
		/// <summary>
		/// Returned as the serializer's Key so that serialized data can be matched back to this
		/// node type.
		/// </summary>
		const long uniqueKey = 639276723730623400L;

		/// <summary>
		/// Exported as an ISerializerDelegate so that MEF composition can discover it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<VtCreateTableStart>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(VtCreateTableStart node, SerializerContext ctx)
			{
				// Written in the order CreateObject reads them back.
				ctx.Write(node.Create);
				node.OrReplace.Serialize(ctx);
				node.TableScope.Serialize(ctx);
				node.FlexibleKeyword.Serialize(ctx);
				ctx.Write(node.Table);
				node.IfNotExists.Serialize(ctx);
			}

			/// <summary>
			/// Reads the children in the order WriteChildren wrote them. It uses the filler
			/// constructor, so no null check runs on Create or Table.
			/// </summary>
			protected override VtCreateTableStart CreateObject(SerializerContext ctx)
				=> new VtCreateTableStart((AnsiKeyword)ctx.Read(), Option<AnsiOrReplace>.Read(ctx), Option<AnsiTableScope>.Read(ctx), Option<VtFlexibleKeyword>.Read(ctx), (AnsiKeyword)ctx.Read(), Option<AnsiIfNotExists>.Read(ctx), 0);
		}
		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public new partial class Builder : CompoundBuilder<VtCreateTableStart> 
		{ 
			public override int TypeId => VtConstants.CreateTableStart; 

			/// <summary>
			/// Copies only those optional members that are present on the origin. Create and Table
			/// have no builder members, because BuildImpl reuses the origin's values through Copy.
			/// </summary>
			public Builder(VtCreateTableStart origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.OrReplace.HasValue)
					{
						orReplace.Value = origin.OrReplace.Value;
					}
					if (origin.TableScope.HasValue)
					{
						tableScope.Value = origin.TableScope.Value;
					}
					if (origin.FlexibleKeyword.HasValue)
					{
						flexibleKeyword = origin.FlexibleKeyword.Value;
					}
					if (origin.IfNotExists.HasValue)
					{
						ifNotExists.Value = origin.IfNotExists.Value;
					}
				}
			}
 

			#region OrReplace

			BaseBuilder.Member<AnsiOrReplace> orReplace;

			public AnsiOrReplace OrReplace
			{
				get => orReplace.Value;
				set => orReplace.SetValue(value, this);
			}

			public TBuilder GetOrReplaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiOrReplace where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref orReplace);

			public void SetOrReplaceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiOrReplace 
				=> orReplace.SetBuilder(builder, this);

			public MemberProxy<AnsiOrReplace> GetOrReplaceSlot()
				=> CreateMemberProxy(this, static builder => ref builder.orReplace);

			#endregion

			#region TableScope

			BaseBuilder.Member<AnsiTableScope> tableScope;

			public AnsiTableScope TableScope
			{
				get => tableScope.Value;
				set => tableScope.SetValue(value, this);
			}

			public TBuilder GetTableScopeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiTableScope where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref tableScope);

			public void SetTableScopeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiTableScope 
				=> tableScope.SetBuilder(builder, this);

			public MemberProxy<AnsiTableScope> GetTableScopeSlot()
				=> CreateMemberProxy(this, static builder => ref builder.tableScope);

			#endregion

			#region FlexibleKeyword

			/// <summary>
			/// Unlike the other members, this is a plain field with no nested builder. Its setter
			/// calls SetModified directly instead of going through Member.SetValue.
			/// </summary>
			VtFlexibleKeyword flexibleKeyword;

			public VtFlexibleKeyword FlexibleKeyword
			{
				get => flexibleKeyword;
				set
				{
					flexibleKeyword = value;
					SetModified();
				}
			}
			#endregion 

			#region IfNotExists

			BaseBuilder.Member<AnsiIfNotExists> ifNotExists;

			public AnsiIfNotExists IfNotExists
			{
				get => ifNotExists.Value;
				set => ifNotExists.SetValue(value, this);
			}

			public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref ifNotExists);

			public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiIfNotExists 
				=> ifNotExists.SetBuilder(builder, this);

			public MemberProxy<AnsiIfNotExists> GetIfNotExistsSlot()
				=> CreateMemberProxy(this, static builder => ref builder.ifNotExists);
			#endregion

			/// <summary>
			/// Each optional member comes from its nested builder's Build result when a builder has
			/// been set, and otherwise from its stored value.
			/// </summary>
			protected override VtCreateTableStart BuildImpl()
			{
				if (Origin != null)
				{
					// Option.New always yields a non-null Option, so every optional member of the
					// origin is replaced rather than kept.
					return Origin.Copy(Option.New(orReplace.Builder?.Build() ?? orReplace.Value), Option.New(tableScope.Builder?.Build() ?? tableScope.Value), (Option<VtFlexibleKeyword>?)flexibleKeyword, Option.New(ifNotExists.Builder?.Build() ?? ifNotExists.Value), CopyTrackerToken);
				}

				try
				{	
					// With no origin, the node is emitted fresh along with the builder's comments.
					// An ArgumentNullException raised during emission is turned into a
					// missing-member exception.
					return VtEmit.Instance.CreateTableStart(orReplace.Builder?.Build() ?? orReplace.Value, tableScope.Builder?.Build() ?? tableScope.Value, flexibleKeyword, ifNotExists.Builder?.Build() ?? ifNotExists.Value, Comments); 
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			} 
		} 
		#endregion 
	} 
}
