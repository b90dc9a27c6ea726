/*
 * Defines a syntax-tree node for a select-body clause with a keyword, three optional parts and a
 * required main model, all kept in readonly fields. The public-facing constructors reject a null
 * keyword or main model before any field is set, while the error constructors carry only a
 * location, text or atom and leave every child at its default. Tree walkers read the five children
 * through slot indexes 0 to 4, and the serializer, Replace and GetSlot all use that same order.
 * Copy and Replace rebuild through OraEmit, and the nested Builder keeps one mutable member per
 * child and either copies an origin node or asks OraEmit.Instance.ModelClause for a new one.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Children are exposed in a fixed order (Model, CellReferenceOptions, ReturnRowClause,
	/// ReferenceModel, MainModel), and that order is shared by GetSlot, Replace and the Serializer,
	/// so reordering one of them means reordering all of them.
	/// </summary>
	public class OraModelClause : SqlSelectBodyClause, IOraAst
	{
		/// <summary>
		/// Required; Copy always reuses this value and the Builder has no member for it, so only
		/// Replace can change it on a rebuilt node.
		/// </summary>
		public readonly OraKeyword Model;
		/// <summary>
		/// Optional children are wrapped in Option, so an absent part is still filled into its slot
		/// and serialized through the Option's own methods.
		/// </summary>
		public readonly Option<OraCellReferenceOptions> CellReferenceOptions;
		public readonly Option<OraReturnRowClause> ReturnRowClause;
		public readonly Option<OraReferenceModel> ReferenceModel;
		/// <summary>
		/// Required; null is rejected both by MemberValidation and by the Builder's MainModel
		/// setter.
		/// </summary>
		public readonly OraMainModel MainModel;

		public const string NodeName = "ModelClause";

		/// <summary>
		/// Set once in the static constructor from OraLanguageServices; each instance constructor
		/// reads it, tying node creation to that initialization.
		/// </summary>
		private static readonly Nil InitToken;
		/// <summary>
		/// Created on first use by the Factory getter; the null check is not locked, so two threads
		/// may each create one, which only costs an extra NodeFactory since it holds no fields.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key, so each stored node can be matched back to this class.
		/// </summary>
		private const long uniqueKey = 639276723780663248L;

		static OraModelClause()
		{
			InitToken = OraLanguageServices.InitToken;
		}

		#region Constructors
		/// <summary>Use OraEmit.CreateModelClause to create node instances.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraModelClause(OraKeyword model, Option<OraCellReferenceOptions> cellReferenceOptions, Option<OraReturnRowClause> returnRowClause, Option<OraReferenceModel> referenceModel, OraMainModel mainModel) : this(MemberValidation(model, mainModel) ? model : default, cellReferenceOptions, returnRowClause, referenceModel, mainModel, 0) 
		{
			
		}

		/// <summary>
		/// Checks Model before MainModel, so if both are null the exception names only "Model". It
		/// returns true so it can sit inside the constructor-chaining expression and throw before
		/// the base constructor runs.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword model, OraMainModel mainModel)
		{
			var error = (model == null ? "Model" : mainModel == null ? "MainModel" : null);
			if (error != null)
			{
				throw new ArgumentNullException(error, "OraModelClause must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unvalidated path: the trailing int only gives this overload a signature distinct from
		/// the internal validating one, and the Serializer's CreateObject calls it with 0.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraModelClause(OraKeyword model, Option<OraCellReferenceOptions> cellReferenceOptions, Option<OraReturnRowClause> returnRowClause, Option<OraReferenceModel> referenceModel, OraMainModel mainModel, int __filler)
			: base(0)
		{
			_ = InitToken;
			{
				this.Model = model;
				this.CellReferenceOptions = cellReferenceOptions;
				this.ReturnRowClause = returnRowClause;
				this.ReferenceModel = referenceModel;
				this.MainModel = mainModel;
			}
		}
		/// <summary>Use OraEmit.CreateModelClause to create node instances.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraModelClause(OraKeyword model, Option<OraCellReferenceOptions> cellReferenceOptions, Option<OraReturnRowClause> returnRowClause, Option<OraReferenceModel> referenceModel, OraMainModel mainModel, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(model, mainModel) ? model : default, cellReferenceOptions, returnRowClause, referenceModel, mainModel)
		{
			
		}

		/// <summary>
		/// Location-carrying counterpart of the constructor above; it passes false so the base
		/// records the node as not being an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraModelClause(ref LocationInfo locationInfo, OraKeyword model, Option<OraCellReferenceOptions> cellReferenceOptions, Option<OraReturnRowClause> returnRowClause, Option<OraReferenceModel> referenceModel, OraMainModel mainModel) : base(ref locationInfo, false)
		{
			_ = InitToken;
			{
				this.Model = model;
				this.CellReferenceOptions = cellReferenceOptions;
				this.ReturnRowClause = returnRowClause;
				this.ReferenceModel = referenceModel;
				this.MainModel = mainModel;
			}
		}
		/// <summary>
		/// Error-capable constructor; all five children stay at their defaults (null or an empty
		/// Option).
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraModelClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
			{
			}
		}
		/// <summary>
		/// Builds a node from raw text only; NodeFactory uses it for text-based error nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraModelClause(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
			{
			}
		}
		/// <summary>
		/// Passes true as the error flag; NodeFactory uses it for location-based error nodes, so
		/// such nodes have no children set.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraModelClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
			{
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraModelClause(PlainAtom node) : base(node)
		{
			_ = InitToken;
			{
			}
		}
		#endregion
		

		#region Properties
		/// <summary>
		/// Type code shared with Builder.TypeId, so a node and its builder report the same kind.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.ModelClause; }
		}

		/// <summary>
		/// Index 0 and 4 fill the slot directly, while 1 to 3 let the Option decide how an absent
		/// child is reported; any index outside 0 to 4, such as 5 or -1, throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Model);
				case 1: return this.CellReferenceOptions.Fill(ref slot);
				case 2: return this.ReturnRowClause.Fill(ref slot);
				case 3: return this.ReferenceModel.Fill(ref slot);
				case 4: return slot.Fill(this.MainModel);
			}
			throw new ArgumentException("Index out of bounds");
		}

		/// <summary>
		/// Must equal the number of cases handled in GetSlot.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 5; }
		}
		#endregion

		#region Factory
		/// <summary>
		/// Supplies error nodes and builders for this type; both error paths go through the
		/// error-marking constructors above.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraModelClause, Builder>
		{
			protected override OraModelClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraModelClause(ref location);
			}
			protected override OraModelClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraModelClause(text);
			}
			public override Builder CreateBuilder(OraModelClause node)
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraModelClause, Builder> Factory
		{
			get => factory ?? (factory = new NodeFactory());
		}

		#endregion

		#region Methods
		/// <summary>Returns a copy of this OraModelClause.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new OraModelClause Copy(Option<OraCellReferenceOptions>? cellReferenceOptions = default, Option<OraReturnRowClause>? returnRowClause = default, Option<OraReferenceModel>? referenceModel = default, OraMainModel mainModel = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// The nullable Option parameters separate "not passed" (null, so the current child is
			// kept) from "passed": for example, handing in an Option with no value clears
			// ReferenceModel, while omitting the argument keeps this.ReferenceModel. A null
			// mainModel keeps the current one.
			var newNode = OraEmit.Instance.CreateModelClause(this.Model, cellReferenceOptions.HasValue ? cellReferenceOptions.Value : this.CellReferenceOptions, returnRowClause.HasValue ? returnRowClause.Value : this.ReturnRowClause, referenceModel.HasValue ? referenceModel.Value : this.ReferenceModel, mainModel ?? this.MainModel);
			// Tracking happens after the new node exists, so the recorded copy is the finished
			// node.
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Unlike Copy, this runs every child through the context, including Model, in slot order.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateModelClause(ctx.Apply(this.Model), ctx.Apply(this.CellReferenceOptions), ctx.Apply(this.ReturnRowClause), ctx.Apply(this.ReferenceModel), ctx.Apply(this.MainModel));
		}
		#endregion
		#region Services
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return OraLanguageServices.Instance; }
		}
		#endregion

		#region Serializer
		/// <summary>
		/// Exported as an ISerializerDelegate so a composition container can discover it alongside
		/// the other node serializers.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraModelClause>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Write order must match the read order in CreateObject exactly, or children will be
			/// read into the wrong places.
			/// </summary>
			protected override void WriteChildren(OraModelClause node, SerializerContext ctx)
			{
				ctx.Write(node.Model);
				node.CellReferenceOptions.Serialize(ctx);
				node.ReturnRowClause.Serialize(ctx);
				node.ReferenceModel.Serialize(ctx);
				ctx.Write(node.MainModel);
			}

			/// <summary>
			/// Uses the unvalidated filler constructor, so stored nulls are not rejected when a
			/// node is read back.
			/// </summary>
			protected override OraModelClause CreateObject(SerializerContext ctx)
			{
				return new OraModelClause((OraKeyword)ctx.Read(), Option<OraCellReferenceOptions>.Read(ctx), Option<OraReturnRowClause>.Read(ctx), Option<OraReferenceModel>.Read(ctx), (OraMainModel)ctx.Read(), 0);
			}
		}
		#endregion

		#region Builder
		/// <summary>
		/// Holds one Member per child except Model, which only arrives through an origin node and
		/// Copy.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraModelClause>
		{
			/// <summary>
			/// Each Member holds either a finished child value or a child builder; BuildImpl
			/// prefers the builder's output when one is set.
			/// </summary>
			private Member<OraCellReferenceOptions> cellReferenceOptions;
			private Member<OraReturnRowClause> returnRowClause;
			private Member<OraReferenceModel> referenceModel;
			private Member<OraMainModel> mainModel;

			/// <summary>
			/// Accessors are cached statically on first use and shared by every Builder instance.
			/// </summary>
			private static MemberAccessor<OraCellReferenceOptions, Builder> GetCellReferenceOptionsAccesor;
			private static MemberAccessor<OraReturnRowClause, Builder> GetReturnRowClauseAccesor;
			private static MemberAccessor<OraReferenceModel, Builder> GetReferenceModelAccesor;
			private static MemberAccessor<OraMainModel, Builder> GetMainModelAccesor;

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public Builder(OraModelClause origin = default) : base(origin)
			{
				// Optional values are copied only when present, so absent ones leave the member at
				// its default. MainModel is copied as is, because the node constructors already
				// require it.
				if (origin != null)
				{
					if (origin.CellReferenceOptions.HasValue) this.cellReferenceOptions.Value = origin.CellReferenceOptions.Value;
					if (origin.ReturnRowClause.HasValue) this.returnRowClause.Value = origin.ReturnRowClause.Value;
					if (origin.ReferenceModel.HasValue) this.referenceModel.Value = origin.ReferenceModel.Value;
					this.mainModel.Value = origin.MainModel;
				}
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public override int TypeId { get { return OraConstants.ModelClause; } }

			#region Properties
			///<summary>Gets or sets the CellReferenceOptions property. See <see cref="OraModelClause.CellReferenceOptions"/> for more information.</summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public OraCellReferenceOptions CellReferenceOptions
			{
				get { return this.cellReferenceOptions.Value; }
				set { this.cellReferenceOptions.SetValue(value, this); }
			}
			///<summary>Gets or sets the <see cref="IBuilder{OraCellReferenceOptions}"/> that build the CellReferenceOptions node</summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public TBuilder GetCellReferenceOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraCellReferenceOptions where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Hands the member by reference so GetBuilder can store the builder it creates in
				// that member.
				return GetBuilder(factory, ref this.cellReferenceOptions);
			}
			public void SetCellReferenceOptionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraCellReferenceOptions
			{
				this.cellReferenceOptions.SetBuilder(builder, this);
			}
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public MemberProxy<OraCellReferenceOptions> GetCellReferenceOptionsSlot()
			{
				// The static ref lambda captures nothing, so one cached accessor works for any
				// Builder passed to it.
				return CreateMemberProxy(this, GetCellReferenceOptionsAccesor ?? (GetCellReferenceOptionsAccesor = new MemberAccessor<OraCellReferenceOptions, Builder>(static (Builder builder) => ref builder.cellReferenceOptions)));
			}
			///<summary>Gets or sets the ReturnRowClause property. See <see cref="OraModelClause.ReturnRowClause"/> for more information.</summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public OraReturnRowClause ReturnRowClause
			{
				get { return this.returnRowClause.Value; }
				set { this.returnRowClause.SetValue(value, this); }
			}
			///<summary>Gets or sets the <see cref="IBuilder{OraReturnRowClause}"/> that build the ReturnRowClause node</summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public TBuilder GetReturnRowClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraReturnRowClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.returnRowClause);
			}
			public void SetReturnRowClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraReturnRowClause
			{
				this.returnRowClause.SetBuilder(builder, this);
			}
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public MemberProxy<OraReturnRowClause> GetReturnRowClauseSlot()
			{
				return CreateMemberProxy(this, GetReturnRowClauseAccesor ?? (GetReturnRowClauseAccesor = new MemberAccessor<OraReturnRowClause, Builder>(static (Builder builder) => ref builder.returnRowClause)));
			}
			///<summary>Gets or sets the ReferenceModel property. See <see cref="OraModelClause.ReferenceModel"/> for more information.</summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public OraReferenceModel ReferenceModel
			{
				get { return this.referenceModel.Value; }
				set { this.referenceModel.SetValue(value, this); }
			}
			///<summary>Gets or sets the <see cref="IBuilder{OraReferenceModel}"/> that build the ReferenceModel node</summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public TBuilder GetReferenceModelBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraReferenceModel where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.referenceModel);
			}
			public void SetReferenceModelBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraReferenceModel
			{
				this.referenceModel.SetBuilder(builder, this);
			}
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public MemberProxy<OraReferenceModel> GetReferenceModelSlot()
			{
				return CreateMemberProxy(this, GetReferenceModelAccesor ?? (GetReferenceModelAccesor = new MemberAccessor<OraReferenceModel, Builder>(static (Builder builder) => ref builder.referenceModel)));
			}
			///<summary>Gets or sets the MainModel property. See <see cref="OraModelClause.MainModel"/> for more information.</summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public OraMainModel MainModel
			{
				get { return this.mainModel.Value; }
				// Rejects null here, unlike the optional setters, which accept null to clear a
				// child.
				set { this.mainModel.SetValue(value ?? throw new ArgumentNullException("value", "MainModel value can't be null."), this); }
			}
			///<summary>Gets or sets the <see cref="IBuilder{OraMainModel}"/> that build the MainModel node</summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public TBuilder GetMainModelBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraMainModel where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.mainModel);
			}
			/// <summary>
			/// Shortcut that uses OraMainModel's own factory for the builder types.
			/// </summary>
			public Miberia.Ora.Sql.Ast.OraMainModel.Builder GetMainModelBuilder()
			{
				return this.GetMainModelBuilder<OraMainModel, OraMainModel.Builder>(OraMainModel.Factory);
			}
			public void SetMainModelBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraMainModel
			{
				this.mainModel.SetBuilder(builder, this);
			}
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public MemberProxy<OraMainModel> GetMainModelSlot()
			{
				return CreateMemberProxy(this, GetMainModelAccesor ?? (GetMainModelAccesor = new MemberAccessor<OraMainModel, Builder>(static (Builder builder) => ref builder.mainModel)));
			}
			#endregion //Properties

			#region Methods
			/// <summary>
			/// Has two paths: with an origin it copies that node, and without one it builds a fresh
			/// node through OraEmit.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override OraModelClause BuildImpl()
			{

				// The origin's Model is kept by Copy; if the main-model member yields null, Copy's
				// null fallback keeps the origin's MainModel.
				if (this.Origin != null) return this.Origin.Copy(cellReferenceOptions.Builder?.Build() ?? this.cellReferenceOptions.Value, returnRowClause.Builder?.Build() ?? this.returnRowClause.Value, referenceModel.Builder?.Build() ?? this.referenceModel.Value, this.mainModel.GetValue(), this.CopyTrackerToken);
				try
				{
					// No keyword is passed on this path, and the builder's Comments are attached
					// to the new node.
					return OraEmit.Instance.ModelClause(this.mainModel.GetValue(), cellReferenceOptions.Builder?.Build() ?? this.cellReferenceOptions.Value, returnRowClause.Builder?.Build() ?? this.returnRowClause.Value, referenceModel.Builder?.Build() ?? this.referenceModel.Value, this.Comments);
				}
				catch (ArgumentNullException x)
				{
					// A null-argument failure, such as MainModel never being set, is turned into
					// the builder's missing-member exception.
					throw this.GetMissingMemberException(x);
				}
			}
		}
		#endregion //Methods
		#endregion //Builder
	}
}
