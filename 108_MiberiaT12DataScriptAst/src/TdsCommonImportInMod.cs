/*
 * Represents an in-module import node: an Inmod keyword, a module name, an optional Using keyword,
 * optional parentheses and a sequence of using parameters. Nodes come from validating internal
 * constructors, from TdsEmit, or from the nested Builder, which calls Copy when it starts from an
 * existing node. GetSlot exposes the six children in a fixed order, and the nested Serializer
 * writes and reads them in that same order. The child fields are readonly, so Copy, Replace and
 * the Builder each produce a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Script.Ast
{
	using TdsAst = IAst;

	[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
	[SuppressMessage("Microsoft.Usage", "CA2216:DisposableTypesShouldDeclareFinalizer")]
	public class TdsCommonImportInMod : TdsCommonImportInModOrHoldFree
	{
		/// <summary>
		/// The children are listed in source order. GetSlot indexes them, WriteChildren writes them
		/// and CreateObject reads them in this same order, so a reorder must be made in all three
		/// places.
		/// </summary>
		public readonly TdsKeyword Inmod;
		public readonly TdsIdent ModuleName;
		public readonly Option<TdsKeyword> Using;
		public readonly Option<TdsPunctuator> Lpar;
		public readonly Sequence<ITdsUsingParameter> Params;
		public readonly Option<TdsPunctuator> Rpar;
		
		public const string NodeName = "CommonImportInMod";
		
		#region Factory
		/// <summary>
		/// Created on the first read of the Factory property and reused after that.
		/// </summary>
		private static NodeFactory factory = null;
		#endregion
		
		/// <summary>
		/// Returned by Serializer.Key as this node type's serialization key.
		/// </summary>
		private const long uniqueKey = 639276723738852912L;
		
		#region .ctors
		/// <summary>
		/// MemberValidation runs inside the chained-constructor argument, so it throws before any
		/// field is set. It either returns true or throws, so inmod is always passed on. The
		/// trailing 0 selects the protected overload, which does no checking.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsCommonImportInMod(TdsKeyword inmod, TdsIdent moduleName, Option<TdsKeyword> @using, Option<TdsPunctuator> lpar, Sequence<ITdsUsingParameter> @params, Option<TdsPunctuator> rpar)
			: this(MemberValidation(inmod, moduleName, @params) ? inmod : null, moduleName, @using, lpar, @params, rpar, 0) {}

		/// <summary>
		/// Checks Inmod, ModuleName and Params in that order and names the first null one in the
		/// exception. For example, if inmod is set and both others are null, the reported name is
		/// ModuleName. Using, Lpar and Rpar are not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword inmod, TdsIdent moduleName, Sequence<ITdsUsingParameter> @params)
		{
			string argNullName = inmod==null ? "Inmod" : moduleName==null ? "ModuleName" : (@params==null ? "Params" : null);
			if(argNullName!=null)
				throw new ArgumentNullException(argNullName, "TdsCommonImportInMod must not contain null members.");
			
			return true;
		}
		
		/// <summary>
		/// Assigns the members without any checks. The unused __filler only keeps this signature
		/// distinct from the internal one, and the Serializer reads nodes back through it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsCommonImportInMod(TdsKeyword inmod, TdsIdent moduleName, Option<TdsKeyword> @using, Option<TdsPunctuator> lpar, Sequence<ITdsUsingParameter> @params, Option<TdsPunctuator> rpar, int __filler)
			: base(0)
		{
			this.Inmod = inmod;
			this.ModuleName = moduleName;
			this.Using = @using;
			this.Lpar = lpar;
			this.Params = @params;
			this.Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		internal TdsCommonImportInMod(TdsKeyword inmod, TdsIdent moduleName, Option<TdsKeyword> @using, Option<TdsPunctuator> lpar, Sequence<ITdsUsingParameter> @params, Option<TdsPunctuator> rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(inmod, moduleName, @params) ? inmod : null, moduleName, @using, lpar, @params, rpar) {}

		[ExcludeFromCodeCoverage]
		protected TdsCommonImportInMod(ref LocationInfo locationInfo, TdsKeyword inmod, TdsIdent moduleName, Option<TdsKeyword> @using, Option<TdsPunctuator> lpar, Sequence<ITdsUsingParameter> @params, Option<TdsPunctuator> rpar)
			: base(ref locationInfo, false)
		{
			this.Inmod = inmod;
			this.ModuleName = moduleName;
			this.Using = @using;
			this.Lpar = lpar;
			this.Params = @params;
			this.Rpar = rpar;
		}

		/// <summary>
		/// These constructors set no members, so all six fields stay null. The overload taking only
		/// a location passes true as the error flag. NodeFactory builds error nodes from it and
		/// from the text overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsCommonImportInMod(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal TdsCommonImportInMod(Sequence<PlainAtom> text)
			: base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal TdsCommonImportInMod(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected TdsCommonImportInMod(PlainAtom node)
			: base(node) {}
		#endregion
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.CommonImportInMod; }
		}

		/// <summary>
		/// Indexes 0 to 5 map to the children in field order, matching SlotCount. Option and
		/// Sequence children fill the slot themselves, and any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index) {
				case 0: return slot.Fill(Inmod);
				case 1: return slot.Fill(ModuleName);
				case 2: return Using.Fill(ref slot);
				case 3: return Lpar.Fill(ref slot);
				case 4: return Params.Fill(ref slot);
				case 5: return Rpar.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 6; }
		}		
		
		#region Factory
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdsCommonImportInMod, TdsCommonImportInMod.Builder>
		{
			protected override TdsCommonImportInMod CreateErrorNode(ref LocationInfo location)
			{
				return new TdsCommonImportInMod(ref location);
			}

			protected override TdsCommonImportInMod CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsCommonImportInMod(text);
			}

			public override TdsCommonImportInMod.Builder CreateBuilder(TdsCommonImportInMod node)
			{
				return new TdsCommonImportInMod.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdsCommonImportInMod, TdsCommonImportInMod.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		#endregion
		#region Copy methods
	
		/// <summary>
		/// An argument left null keeps this node's value. For the optional parts, true inserts the
		/// standard keyword or punctuator and false empties the part. For example, Copy(lpar:
		/// false, rpar: false) keeps Inmod, ModuleName, Using and Params but drops both
		/// parentheses. Inmod itself cannot be replaced here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsCommonImportInMod Copy(TdsIdent moduleName = null, bool? @using = null, bool? lpar = null, Sequence<ITdsUsingParameter> @params = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsCommonImportInMod result = TdsEmit.Instance.CreateCommonImportInMod(
				this.Inmod,
				moduleName==null ? this.ModuleName : moduleName,
				(@using==null) ? this.Using : (@using.Value ? Keyword.Using : Option.Empty),
				(lpar==null) ? this.Lpar : (lpar.Value ? Punctuator.Lpar : Option.Empty),
				@params==null ? this.Params : @params,
				(rpar==null) ? this.Rpar : (rpar.Value ? Punctuator.Rpar : Option.Empty)
			);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateCommonImportInMod(
				ctx.Apply(this.Inmod),
				ctx.Apply(this.ModuleName),
				ctx.Apply(this.Using),
				ctx.Apply(this.Lpar),
				ctx.Apply(this.Params),
				ctx.Apply(this.Rpar)
			);
		}
		#endregion

		#region Serializer
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate. CreateObject goes through the filler
		/// constructor, so deserialized members are not null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal
		class Serializer : CompoundSerializer<TdsCommonImportInMod>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(TdsCommonImportInMod node, SerializerContext ctx)
			{
				ctx.Write(node.Inmod);
				ctx.Write(node.ModuleName);
				node.Using.Serialize(ctx);
				node.Lpar.Serialize(ctx);
				node.Params.Serialize(ctx);
				node.Rpar.Serialize(ctx);
			}
			
			protected override TdsCommonImportInMod CreateObject(SerializerContext ctx)
			{
				return new TdsCommonImportInMod(
					(TdsKeyword) ctx.Read(),
					(TdsIdent) ctx.Read(),
					Option<TdsKeyword>.Read(ctx),
					Option<TdsPunctuator>.Read(ctx),
					Sequence<ITdsUsingParameter>.Read(ctx),
					Option<TdsPunctuator>.Read(ctx),
					0
				);
			}
		}
		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdsCommonImportInMod>
		{
			/// <summary>
			/// ModuleName and Params are copied from origin. Each optional flag becomes true only
			/// when origin has that part; otherwise it stays null, which Copy reads as keeping the
			/// origin's value.
			/// </summary>
			public Builder(TdsCommonImportInMod origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					this.moduleName = origin.ModuleName;
					if(origin.Using.HasValue) this.@using = origin.Using.HasValue;
					if(origin.Lpar.HasValue) this.lpar = origin.Lpar.HasValue;
					this.@params = origin.Params;
					if(origin.Rpar.HasValue) this.rpar = origin.Rpar.HasValue;
				}
			}

			public override int TypeId { get { return TdsConstants.CommonImportInMod; } }

			#region ModuleName
			private TdsIdent moduleName;
			
			public TdsIdent ModuleName
			{
				get { return moduleName; }
				set
				{
					// Null is rejected only on a fresh builder. With an origin, null reaches Copy
					// and keeps the origin's module name.
					if(Origin==null && value==null)
						throw new ArgumentNullException("value", "ModuleName value can't be null.");
					moduleName = value;
					SetModified();
				}
			}
			#endregion
			
			#region Using
			private bool? @using = null;
			public bool? Using
			{
				get { return @using; }
				set
				{
					@using = value;
					SetModified();
				}
			}
			#endregion
			
			#region Lpar
			private bool? lpar = null;
			public bool? Lpar
			{
				get { return lpar; }
				set
				{
					lpar = value;
					SetModified();
				}
			}
			#endregion
			
			#region Params
			private Sequence<ITdsUsingParameter> @params;
			private SequenceBuilder<ITdsUsingParameter> paramsBuilder;
			/// <summary>
			/// Created lazily from the current Params. Once it exists, BuildImpl builds the
			/// sequence from it instead of using Params.
			/// </summary>
			public SequenceBuilder<ITdsUsingParameter> ParamsBuilder
			{
				get { return paramsBuilder ?? (paramsBuilder = CreateSequenceBuilder(@params)); }
			}
			
			public Sequence<ITdsUsingParameter> Params
			{
				get { return @params; }
				set
				{
					@params = value;
					SetModified();
					// Drops the old sequence builder so its contents cannot override the newly set
					// sequence in BuildImpl.
					paramsBuilder = null;
				}
			}
			#endregion
			
			#region Rpar
			private bool? rpar = null;
			public bool? Rpar
			{
				get { return rpar; }
				set
				{
					rpar = value;
					SetModified();
				}
			}
			#endregion

			/// <summary>
			/// With an origin, the result is a Copy that carries CopyTrackerToken. Otherwise
			/// TdsEmit creates a new node with the builder's Comments, and a missing required
			/// member is rethrown as the exception from GetMissingMemberException.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override TdsCommonImportInMod BuildImpl()
			{
				if (Origin != null) {
					return Origin.Copy(
						moduleName,
						@using,
						lpar,
						((BaseBuilder<Sequence<ITdsUsingParameter>>) paramsBuilder)?.Build() ?? @params,
						rpar,
						CopyTrackerToken
					);
				}
				try {
					return TdsEmit.Instance.CommonImportInMod(
						moduleName,
						@using,
						lpar,
						((BaseBuilder<Sequence<ITdsUsingParameter>>) paramsBuilder)?.Build() ?? @params,
						rpar,
						Comments
					);
				}
				catch(ArgumentNullException exc) { throw GetMissingMemberException(exc); }
			}
		}
		#endregion
	}
}
