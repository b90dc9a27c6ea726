/*
 * Defines the syntax-tree node for a trim set-record option: a required trim keyword followed by
 * an optional none keyword, an optional trim-record keyword and an optional literal. Only the trim
 * keyword is checked for null, and the three optional parts are stored as Option values. Slots,
 * copying, replacement and serialization all treat the four parts in the same fixed order. The
 * Builder represents none as a nullable flag and produces the node by copying an origin or by
 * emitting a new one through TdsEmit.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.AST;
	
	public class TdsFLTrimSetRecordOption: TdsFLSetRecordOption, IFLoadAst
	{
		public const string NodeName = "FLTrimSetRecordOption";
		public readonly TdsKeyword Trim;
		public readonly Option<TdsKeyword> None;
		public readonly Option<TdsFLTrimSetRecordKeyword> Keyword;
		public readonly Option<TdsLiteralExpr> P;

		/// <summary>
		/// Only Trim is validated. None, Keyword and P may be empty options.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsFLTrimSetRecordOption(TdsKeyword trim, Option<TdsKeyword> none, Option<TdsFLTrimSetRecordKeyword> keyword, Option<TdsLiteralExpr> p)
			 : this(MemberValidation(trim)? trim : null, none, keyword, p, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword trim)
		{
			string nullMember = 
				( trim == null ) ? "Trim" :
				null;
			if (nullMember != null)
				throw new ArgumentNullException(nullMember, "TdsFLTrimSetRecordOption must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Assigns all four parts without validation and is used by the serializer. The int
		/// argument only distinguishes this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsFLTrimSetRecordOption(TdsKeyword trim, Option<TdsKeyword> none, Option<TdsFLTrimSetRecordKeyword> keyword, Option<TdsLiteralExpr> p, int __filler)
			: base(0)
		{
			this.Trim = trim;
			this.None = none;
			this.Keyword = keyword;
			this.P = p;
		}


		[ExcludeFromCodeCoverage]
		internal TdsFLTrimSetRecordOption(TdsKeyword trim, Option<TdsKeyword> none, Option<TdsFLTrimSetRecordKeyword> keyword, Option<TdsLiteralExpr> p, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(trim)? trim : null, none, keyword, p)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLTrimSetRecordOption(ref LocationInfo locationInfo, TdsKeyword trim, Option<TdsKeyword> none, Option<TdsFLTrimSetRecordKeyword> keyword, Option<TdsLiteralExpr> p)
			: base(ref locationInfo, false)
		{
			this.Trim = trim;
			this.None = none;
			this.Keyword = keyword;
			this.P = p;
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLTrimSetRecordOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsFLTrimSetRecordOption(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TdsFLTrimSetRecordOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLTrimSetRecordOption(PlainAtom node)
			: base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdsConstants.FLTrimSetRecordOption;
			}
		}
		
		/// <summary>
		/// Slot 0 is Trim, filled directly. Slots 1 to 3 let each Option fill the slot itself, so
		/// an empty option is handled by Option.Fill. There are 4 slots in total.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Trim);
				case 1:
					return None.Fill(ref slot);
				case 2:
					return Keyword.Fill(ref slot);
				case 3:
					return P.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TdsFLTrimSetRecordOption, TdsFLTrimSetRecordOption.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public TdsFLTrimSetRecordOption Copy(bool? none = null,Option<TdsFLTrimSetRecordKeyword>? keyword = null,Option<TdsLiteralExpr>? p = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current part. For none, true creates a fresh keyword from
			// Keyword.None and false clears it. For example, Copy(none: false) returns a node with
			// the same Trim, Keyword and P but no None. The type is fully qualified because the
			// Keyword field would otherwise hide it.
			var res = TdsEmit.Instance.CreateFLTrimSetRecordOption(Trim,
				none.HasValue 
					? (none.Value ? (Option<TdsKeyword>)(TdsKeyword)Miberia.T12Data.Script.Ast.Keyword.None : (Option<TdsKeyword>)Option.Empty)
					: None,
				keyword ?? Keyword,
				p ?? P
			);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each part, including the optional ones, passes through the replacer context before
			// the new node is emitted.
			return TdsEmit.Instance.CreateFLTrimSetRecordOption(ctx.Apply<TdsKeyword>(Trim), ctx.Apply<TdsKeyword>(None), ctx.Apply<TdsFLTrimSetRecordKeyword>(Keyword), ctx.Apply<TdsLiteralExpr>(P));
		}






		/// <summary>
		/// Returned as the serializer's Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723738910475L;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsFLTrimSetRecordOption, TdsFLTrimSetRecordOption.Builder>
		{
			protected override TdsFLTrimSetRecordOption CreateErrorNode(ref LocationInfo location)
			{
				return new TdsFLTrimSetRecordOption(ref location);
			}

			protected override TdsFLTrimSetRecordOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsFLTrimSetRecordOption(text);
			}

			public override Builder CreateBuilder(TdsFLTrimSetRecordOption node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsFLTrimSetRecordOption>
		{
			#region ISerializerDelegate interface

			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			#endregion ISerializerDelegate interface

			/// <summary>
			/// Trim is written directly and the options write themselves. CreateObject reads them
			/// back in the same order: Trim, None, Keyword, P.
			/// </summary>
			protected override void WriteChildren(TdsFLTrimSetRecordOption node, SerializerContext ctx)
			{
				ctx.Write<TdsKeyword>(node.Trim);
				node.None.Serialize(ctx);
				node.Keyword.Serialize(ctx);
				node.P.Serialize(ctx);
			}

			protected override TdsFLTrimSetRecordOption CreateObject(SerializerContext ctx)
			{
				return new TdsFLTrimSetRecordOption((TdsKeyword)ctx.Read(), Option<TdsKeyword>.Read(ctx), Option<TdsFLTrimSetRecordKeyword>.Read(ctx), Option<TdsLiteralExpr>.Read(ctx), 0);
			}
		}




		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TdsFLTrimSetRecordOption>
		{
			public Builder(TdsFLTrimSetRecordOption origin = null) : base(origin)
			{
				if (origin != null)
				{
					// A present None is recorded as true. An absent one leaves the flag null, so
					// building keeps the origin's empty None.
					if (origin.None.HasValue)
					{
						this.none = origin.None.HasValue;
					}
					if (origin.Keyword.HasValue)
					{
						this.keyword = origin.Keyword.Value;
					}
					if (origin.P.HasValue)
					{
						this.p.Value = origin.P.Value;
					}

				}
			}


			public override int TypeId
			{
				get
				{
					return TdsConstants.FLTrimSetRecordOption;
				}
			}


			/// <summary>
			/// Null means "leave as is" when copying an origin. True or false adds or removes the
			/// none keyword.
			/// </summary>
			private bool? none;
			public bool? None
			{
				get
				{
					return this.none;
				}
				set
				{
					this.none = value;
					this.SetModified();
				}
			}

			private TdsFLTrimSetRecordKeyword keyword;
			public TdsFLTrimSetRecordKeyword Keyword
			{
				get
				{
					return this.keyword;
				}
				set
				{
					this.keyword = value;
					this.SetModified();
				}
			}
		
			private Member<TdsLiteralExpr> p;
			
			public TdsLiteralExpr P
			{
				get
				{
					return this.p.Value;
				}
				// Unlike Trim-less builders' required members, P accepts null, since the node's
				// literal is optional.
				set
				{
					this.p.SetValue(value, this);
				}
			}
			
			/// <summary>
			/// The nested builder returned or set here takes precedence over the stored P value
			/// when building.
			/// </summary>
			public TBuilder GetPBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref this.p);
			}
			
			public void SetPBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsLiteralExpr
			{
				this.p.SetBuilder(builder, this);
			}
			
			
			public MemberProxy<TdsLiteralExpr> GetPSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, TdsLiteralExpr>(this, 
					builder => ref builder.p);
			}

			/// <summary>
			/// The keyword is always wrapped into an Option, so the builder's keyword replaces the
			/// origin's rather than falling back to it. P uses the nested builder's result when one
			/// is set, else the stored value.
			/// </summary>
			protected override TdsFLTrimSetRecordOption BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						this.none,
						(Option<TdsFLTrimSetRecordKeyword>)this.keyword,
						Option.New<TdsLiteralExpr>(((IBuilder<TdsLiteralExpr>)this.p.Builder)?.Build() ?? this.p.Value),
						trackerTokenSource: base.CopyTrackerToken
					);
				}
				else
				{
					try
					{
						// Trim is not supplied by the builder; TdsEmit creates the node from the
						// flag, keyword, literal and comments. A null-member exception is turned
						// into a missing-member exception.
						return TdsEmit.Instance.FLTrimSetRecordOption(
							this.none,
							this.keyword,
							(((IBuilder<TdsLiteralExpr>)this.p.Builder)?.Build() ?? this.p.Value),
							this.Comments);
					}
					catch (ArgumentNullException e)
					{
						throw GetMissingMemberException(e);
					}
				}
			}
		}
	}

}
