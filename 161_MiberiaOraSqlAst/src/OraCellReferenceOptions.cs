/*
 * Defines a syntax-tree node that holds three optional parts of a cell reference: an ignore/keep
 * keyword, a navigation keyword and a unique-option child, each wrapped in Option so that any of
 * them may be absent. Internal constructors chain to protected ones that store the three options;
 * error-node constructors keep only a location or raw text. The generic walker sees the parts as
 * slots 0, 1 and 2, and Copy, Replace and the Serializer handle them in that same order. The
 * Builder holds the navigation part as a nullable bool, and Copy turns that flag back into a
 * keyword option.
 */
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	[ExcludeFromCodeCoverage]
	public class OraCellReferenceOptions : OraCompound
	{
		/// <summary>
		/// Each part may be empty; HasValue tells whether it is present, as the Builder constructor
		/// checks.
		/// </summary>
		public readonly Option<OraIgnoreKeepKeyword> IgnoreKeep;
		public readonly Option<OraKeyword> Nav;
		public readonly Option<OraCellUniqueOption> CellUniqueOption;
		
		public const string NodeName = "CellReferenceOptions";
		
		private const long uniqueKey = 639276723780655410L;
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation()
		{
			string __missingMember = null;
			if (__missingMember != null)
				throw new ArgumentNullException(__missingMember, "OraCellReferenceOptions must not contain null members.");
			return true;
		}
		
		#pragma warning disable 169,1591
		/// <summary>
		/// MemberValidation never throws here, so every combination of options is accepted,
		/// including all three empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCellReferenceOptions(Option<OraIgnoreKeepKeyword> ignoreKeep, Option<OraKeyword> nav, Option<OraCellUniqueOption> cellUniqueOption) : this(MemberValidation() ? ignoreKeep : default, nav, cellUniqueOption, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraCellReferenceOptions(Option<OraIgnoreKeepKeyword> ignoreKeep, Option<OraKeyword> nav, Option<OraCellUniqueOption> cellUniqueOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? ignoreKeep : default, nav, cellUniqueOption) { }

		/// <summary>
		/// The unused int only keeps this signature apart from the internal overload; the
		/// serializer passes 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCellReferenceOptions(Option<OraIgnoreKeepKeyword> ignoreKeep, Option<OraKeyword> nav, Option<OraCellUniqueOption> cellUniqueOption, int __filler)
			: base(0)
		{
			IgnoreKeep = ignoreKeep;
			Nav = nav;
			CellUniqueOption = cellUniqueOption;
		}
		#pragma warning restore 169,1591
		
		[ExcludeFromCodeCoverage]
		protected OraCellReferenceOptions(ref LocationInfo locationInfo, Option<OraIgnoreKeepKeyword> ignoreKeep, Option<OraKeyword> nav, Option<OraCellUniqueOption> cellUniqueOption)
			: base(ref locationInfo, false)
		{
			IgnoreKeep = ignoreKeep;
			Nav = nav;
			CellUniqueOption = cellUniqueOption;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraCellReferenceOptions(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}
		
		[ExcludeFromCodeCoverage]
		protected internal OraCellReferenceOptions(Sequence<PlainAtom> text)
			: base(text) { }
		
		[ExcludeFromCodeCoverage]
		protected internal OraCellReferenceOptions(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}
		
		[ExcludeFromCodeCoverage]
		protected OraCellReferenceOptions(PlainAtom node)
			: base(node) { }
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.CellReferenceOptions; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order 0 IgnoreKeep, 1 Nav, 2 CellUniqueOption matches SlotCount of 3 and
			// the serializer's order. An empty option still keeps its index.
			switch (index)
			{
				case 0:
					return IgnoreKeep.Fill(ref slot);
				case 1:
					return Nav.Fill(ref slot);
				case 2:
					return CellUniqueOption.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		
		static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static new Factory<OraCellReferenceOptions, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraCellReferenceOptions, Builder>
		{
			protected override OraCellReferenceOptions CreateErrorNode(ref LocationInfo location)
			{
				return new OraCellReferenceOptions(ref location);
			}
			
			protected override OraCellReferenceOptions CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCellReferenceOptions(text);
			}
			
			public override Builder CreateBuilder(OraCellReferenceOptions node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// Any nullable argument left null keeps the current value. nav is a flag, not a keyword:
		/// true gives an option holding the Nav keyword, false gives an empty option, and null
		/// keeps this.Nav. For example, Copy(nav: false) on a node that has Nav returns a node with
		/// the same IgnoreKeep and CellUniqueOption but no Nav.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCellReferenceOptions Copy(Option<OraIgnoreKeepKeyword>? ignoreKeep = null, bool? nav = null, Option<OraCellUniqueOption>? cellUniqueOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var r_ = OraEmit.Instance.CreateCellReferenceOptions(ignoreKeep.HasValue ? ignoreKeep.Value : this.IgnoreKeep, nav.HasValue ? (nav.Value ? Zenletia.Common.AST.Option.New<OraKeyword>((OraKeyword)Keyword.Nav) : Zenletia.Common.AST.Option.Empty) : this.Nav, cellUniqueOption.HasValue ? cellUniqueOption.Value : this.CellUniqueOption);
			TrackCopy(r_, trackerTokenSource);
			return r_;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Applies the context to each option in slot order and rebuilds the node from the
			// results.
			return OraEmit.Instance.CreateCellReferenceOptions(ctx.Apply(this.IgnoreKeep), ctx.Apply(Nav), ctx.Apply(this.CellUniqueOption));
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraCellReferenceOptions>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(OraCellReferenceOptions node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Writes the parts in slot order; CreateObject reads the three options back in
				// exactly this order, so the two methods must change together.
				node.IgnoreKeep.Serialize(ctx);
				node.Nav.Serialize(ctx);
				node.CellUniqueOption.Serialize(ctx);
			}
			
			protected override OraCellReferenceOptions CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraCellReferenceOptions(Option<OraIgnoreKeepKeyword>.Read(ctx), Option<OraKeyword>.Read(ctx), Option<OraCellUniqueOption>.Read(ctx), 0);
			}
		}
				
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraCellReferenceOptions>
		{
			/// <summary>
			/// Copies only the parts the origin has. nav becomes true when the origin has a Nav
			/// keyword and otherwise stays null, and an empty IgnoreKeep leaves ignoreKeep at its
			/// default.
			/// </summary>
			public Builder(OraCellReferenceOptions origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.IgnoreKeep.HasValue)
					{
						ignoreKeep = origin.IgnoreKeep.Value;
					}
					if (origin.Nav.HasValue)
					{
						nav = origin.Nav.HasValue;
					}
					if (origin.CellUniqueOption.HasValue)
					{
						cellUniqueOption.Value = origin.CellUniqueOption.Value;
					}
				}
			}
			public override int TypeId { get { return OraConstants.CellReferenceOptions; } }
			
			/// <summary>
			/// Plain fields are marked as changed through SetModified, while CellUniqueOption goes
			/// through Member.SetValue.
			/// </summary>
			public OraIgnoreKeepKeyword IgnoreKeep
			{
				get { return this.ignoreKeep; }
				set { this.ignoreKeep = value; SetModified(); }
			}
			
			/// <summary>
			/// Null means unset, true asks for the Nav keyword and false asks for none; Copy maps
			/// these three states.
			/// </summary>
			public bool? Nav
			{
				get { return this.nav; }
				set { this.nav = value; SetModified(); }
			}
			
			/// <summary>
			/// The setter accepts null, since this part is optional.
			/// </summary>
			public OraCellUniqueOption CellUniqueOption
			{
				get { return this.cellUniqueOption.Value; }
				set { this.cellUniqueOption.SetValue(value, this); }
			}
			
			public TBuilder GetCellUniqueOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraCellUniqueOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref cellUniqueOption);
			}
			
			public void SetCellUniqueOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraCellUniqueOption
			{
				this.cellUniqueOption.SetBuilder(builder, this);
			}
			
			public MemberProxy<OraCellUniqueOption> GetCellUniqueOptionSlot()
			{
				// The accessor is static, shared by all builders and created on first use; it
				// returns a reference to the cellUniqueOption field of the given builder.
				return CreateMemberProxy(this, cellUniqueOptionAccessor ?? (cellUniqueOptionAccessor = new MemberAccessor<OraCellUniqueOption, Builder>(bld => ref bld.cellUniqueOption)));
			}
			
			private OraIgnoreKeepKeyword ignoreKeep;
			private bool? nav;
			private Member<OraCellUniqueOption> cellUniqueOption;
			private static MemberAccessor<OraCellUniqueOption, Builder> cellUniqueOptionAccessor;
		
			/// <summary>
			/// With an origin, every part goes to Copy: ignoreKeep and the unique option are
			/// wrapped with Option.New, and when a child builder is set, its Build result is used
			/// unless it is null, in which case the stored value is used. Without an origin, a new
			/// node is emitted with the builder's Comments, and an ArgumentNullException becomes a
			/// missing-member exception.
			/// </summary>
			protected override OraCellReferenceOptions BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(Zenletia.Common.AST.Option.New(ignoreKeep), nav, Zenletia.Common.AST.Option.New(cellUniqueOption.Builder?.Build() ?? cellUniqueOption.Value), this.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.CellReferenceOptions(ignoreKeep, nav, cellUniqueOption.Builder?.Build() ?? cellUniqueOption.Value, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
			
		}
	}
}
