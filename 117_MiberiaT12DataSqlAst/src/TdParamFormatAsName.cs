/*
 * Defines the syntax-tree node for a parameter followed by optional parentheses, an optional
 * format attribute and an optional AS clause, where the parameter is either a data type or an
 * expression. Nodes are created through the validating internal constructors, the TdEmit factory
 * methods or the nested Builder, and they are never changed afterwards. The five members are
 * exposed in grammar order through GetSlot, Replace and the Serializer, and all three must keep
 * that order. Copy and Builder.BuildImpl both rebuild the node through TdEmit, and the builder
 * falls back to Copy when it was started from an existing node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;


namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// ParamFormatAsName := Param Lpar? Format Rpar? AsClause? ;
	///  where Param := SqlDataType | SqlExpr
	///  Format := TdFormatDataTypeAttribute 
	///  AsClause := 'AS' FormatDataTypeAttribute
	/// </summary>
	public class TdParamFormatAsName : SqlCompound, IT12DataAst
	{
		public const string NodeName = "ParamFormatAsName";

		/// <summary>
		/// Copied from TdLanguageServices.InitToken by the static constructor, so
		/// TdLanguageServices is initialized before the first node of this type exists; each
		/// constructor reads it with a discard for the same reason.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// Only Param is required; the other four members may be Option.Empty.
		/// </summary>
		public readonly Choice<SqlDataType, SqlExpr> Param;
		public readonly Option<SqlPunctuator> Lpar;
		public readonly Option<TdFormatDataTypeAttribute> Format;
		public readonly Option<SqlPunctuator> Rpar;
		public readonly Option<SqlAsClause> AsClause;

		static TdParamFormatAsName()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		/// <summary>
		/// Checks only Param, because the four Option members carry their own empty state. It
		/// either throws ArgumentNullException naming Param or returns true, so it can be used
		/// inside a constructor-chaining expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<SqlDataType, SqlExpr> param)
		{
			string? nullMember =
				param.Value == null ? nameof(Param) : null
				;

			if (nullMember != null)
				throw new ArgumentNullException(nullMember, $"{nameof(TdParamFormatAsName)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// The ternary is only a way to run MemberValidation before chaining; because validation
		/// throws rather than returning false, the default branch is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdParamFormatAsName(Choice<SqlDataType, SqlExpr> param, Option<SqlPunctuator> lpar, Option<TdFormatDataTypeAttribute> format, Option<SqlPunctuator> rpar, Option<SqlAsClause> asClause) : this(MemberValidation(param) ? param : default, lpar, format, rpar, asClause, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdParamFormatAsName(Choice<SqlDataType, SqlExpr> param, Option<SqlPunctuator> lpar, Option<TdFormatDataTypeAttribute> format, Option<SqlPunctuator> rpar, Option<SqlAsClause> asClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(param) ? param : default, lpar, format, rpar, asClause) { }

		/// <summary>
		/// Stores the members without validation and passes 0 to the base. The Serializer reads the
		/// members and then calls this constructor, so it builds nodes from stored data without
		/// checking Param.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdParamFormatAsName(Choice<SqlDataType, SqlExpr> param, Option<SqlPunctuator> lpar, Option<TdFormatDataTypeAttribute> format, Option<SqlPunctuator> rpar, Option<SqlAsClause> asClause, int __filler)
			: base(0)
		{
			_ = InitToken;
			Param = param;
			Lpar = lpar;
			Format = format;
			Rpar = rpar;
			AsClause = asClause;
		}


		/// <summary>
		/// ParamFormatAsName := Param Lpar? Format Rpar? AsClause? ;
		///  where Param := SqlDataType | SqlExpr
		///  Format := TdFormatDataTypeAttribute 
		///  AsClause := 'AS' FormatDataTypeAttribute
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdParamFormatAsName(ref LocationInfo locationInfo, Choice<SqlDataType, SqlExpr> param, Option<SqlPunctuator> lpar, Option<TdFormatDataTypeAttribute> format, Option<SqlPunctuator> rpar, Option<SqlAsClause> asClause)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Param = param;
			Lpar = lpar;
			Format = format;
			Rpar = rpar;
			AsClause = asClause;

			
		}

		/// <summary>
		/// This constructor and the ones below build error nodes that keep a location or raw text
		/// but leave every member at its default; NodeFactory uses the location and text forms.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdParamFormatAsName(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdParamFormatAsName(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdParamFormatAsName(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdParamFormatAsName(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.ParamFormatAsName; }
		}

		/// <summary>
		/// Slot indices follow grammar order: 0 Param, 1 Lpar, 2 Format, 3 Rpar, 4 AsClause. Any
		/// index outside 0 to 4 throws, which matches SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: 
				{
					return Param.Fill(ref slot);
				}
				case 1: 
				{
					return Lpar.Fill(ref slot);
				}
				case 2: 
				{
					return Format.Fill(ref slot);
				}
				case 3: 
				{
					return Rpar.Fill(ref slot);
				}
				case 4: 
				{
					return AsClause.Fill(ref slot);
				}
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 5; }
		}

		private static NodeFactory? factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TdParamFormatAsName, TdParamFormatAsName.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Each argument left at its default keeps the current member. A Param whose Kind is 0
		/// means "keep". For lpar and rpar, true makes a new punctuator, false removes it, and null
		/// keeps it. For example, Copy(lpar: false) on a node written with "(" drops the Lpar and
		/// keeps Rpar as it was. The new node is then registered with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdParamFormatAsName Copy(Choice<SqlDataType, SqlExpr> param = default(Choice<SqlDataType, SqlExpr>), bool? lpar = null, Option<TdFormatDataTypeAttribute>? format = null, bool? rpar = null, Option<SqlAsClause>? asClause = null, ICopyTrackerTokenSource? trackerTokenSource = null)
		{
			var result = TdEmit.Instance.CreateParamFormatAsName(param.Kind == 0 ? Param : param, lpar.HasValue ? lpar.Value ? Option.New<SqlPunctuator>((SqlPunctuator)Punctuator.Lpar) : Option.Empty : Lpar, format.HasValue ? format.Value : Format, rpar.HasValue ? rpar.Value ? Option.New<SqlPunctuator>((SqlPunctuator)Punctuator.Rpar) : Option.Empty : Rpar, asClause.HasValue ? asClause.Value : AsClause);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Every member goes through ctx.Apply, and the node is rebuilt through TdEmit rather than
		/// copied.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound? Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateParamFormatAsName(ctx.Apply(Param), ctx.Apply(Lpar), ctx.Apply(Format), ctx.Apply(Rpar), ctx.Apply(AsClause));
		}

		[ExcludeFromCodeCoverage]
		private class
			NodeFactory : Factory<TdParamFormatAsName, TdParamFormatAsName.Builder>
		{
			protected override TdParamFormatAsName CreateErrorNode(ref LocationInfo location)
			{
				
				return new TdParamFormatAsName(ref location);
			}

			protected override TdParamFormatAsName CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdParamFormatAsName(text);
			}

			public override Builder CreateBuilder(TdParamFormatAsName node)
			{
				return new Builder(node);
			}
		}

		public override LanguageServices Services
		{
			[ExcludeFromCodeCoverage]
			get
			{
				return TdLanguageServices.Instance;
			}
		}

		/// <summary>
		/// WriteChildren and CreateObject must read and write the members in the same order; if
		/// either side is reordered, stored trees are read into the wrong members.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class
			Serializer : CompoundSerializer<TdParamFormatAsName>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(TdParamFormatAsName node, SerializerContext ctx)
			{
				node.Param.Serialize(ctx);
				node.Lpar.Serialize(ctx);
				node.Format.Serialize(ctx);
				node.Rpar.Serialize(ctx);
				node.AsClause.Serialize(ctx);
			}

			protected override TdParamFormatAsName CreateObject(SerializerContext ctx)
			{
				return new TdParamFormatAsName(Choice<SqlDataType, SqlExpr>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<TdFormatDataTypeAttribute>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<SqlAsClause>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Returned as the serializer Key, so this type's stored data is identified by this value.
		/// </summary>
		const long uniqueKey = 639276723624225348L;

		#region Builder
		[ExcludeFromCodeCoverage]
		public class
			Builder : CompoundBuilder<TdParamFormatAsName>
		{
			/// <summary>
			/// paramBuilder, when present, takes precedence over param at build time. lpar and rpar
			/// store only whether the parenthesis is present, not a punctuator node.
			/// </summary>
			Choice<SqlDataType, SqlExpr> param;
			ChoiceBuilder<SqlDataType, SqlExpr>? paramBuilder;
			bool? lpar;
			Member<TdFormatDataTypeAttribute> format;
			bool? rpar;
			Member<SqlAsClause> asClause;
			/// <summary>
			/// When started from an origin, lpar and rpar become true only if the origin has that
			/// parenthesis and otherwise stay null. In BuildImpl, a null is passed to Copy, which
			/// then keeps the origin's empty value.
			/// </summary>
			public Builder(TdParamFormatAsName? origin = null):base(origin)
			{
				if(origin != null)
				{
					param = origin.Param;
					if(origin.Lpar.HasValue)
					{
						lpar = origin.Lpar.HasValue;
					}
					if(origin.Format.HasValue)
					{
						format.Value = origin.Format.Value;
					}
					if(origin.Rpar.HasValue)
					{
						rpar = origin.Rpar.HasValue;
					}
					if(origin.AsClause.HasValue)
					{
						asClause.Value = origin.AsClause.Value;
					}
				}
			}

			public override int TypeId
			{
				[ExcludeFromCodeCoverage]
				get
				{
					return TdConstants.ParamFormatAsName;
				}
			}

			/// <summary>
			/// The first call creates a choice builder seeded from the current param and caches it
			/// until Param is set again.
			/// </summary>
			public ChoiceBuilder<SqlDataType, SqlExpr> ParamBuilder
			{
				[ExcludeFromCodeCoverage]
				get
				{
					return paramBuilder ?? (paramBuilder = CreateChoiceBuilder(param));
				}
			}

			public Choice<SqlDataType, SqlExpr> Param
			{
				[ExcludeFromCodeCoverage]
				get
				{
					return param;
				}
				// A null value is rejected only when there is no Origin. Setting a value also
				// discards any cached paramBuilder, so a stale builder cannot override the new
				// value in BuildImpl.
				set
				{
					if(this.Origin == null && value.Value == null)
						throw new System.ArgumentNullException(nameof(value), "Param value can't be null.");
					param = value;
					SetModified();
					paramBuilder = null;
				}
			}

			public bool? Lpar
			{
				[ExcludeFromCodeCoverage]
				get
				{
					return lpar;
				}

				[ExcludeFromCodeCoverage]
				set
				{
					lpar = value;
					SetModified();
				}
			}

			public TdFormatDataTypeAttribute? Format
			{
				[ExcludeFromCodeCoverage]
				get
				{
					return format.Value;
				}
				// format and asClause are Member slots that hold either a value or a builder;
				// SetValue receives the builder itself as its second argument.
				set
				{
					format.SetValue(value, this);
				}
			}

			[ExcludeFromCodeCoverage]
			public TBuilder GetFormatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
							where TNode : TdFormatDataTypeAttribute
							where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
					return GetBuilder(factory, ref format);
			}

			[ExcludeFromCodeCoverage]
			public void SetFormatBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : TdFormatDataTypeAttribute
			{
				format.SetBuilder(builder, this);
			}

			[ExcludeFromCodeCoverage]
			public MemberProxy<TdFormatDataTypeAttribute?> GetFormatSlot()
			{
				return CreateMemberProxy<Builder, TdFormatDataTypeAttribute>(this, builder => ref builder.format);
			}


					
			public bool? Rpar
			{
				[ExcludeFromCodeCoverage]
				get
				{
					return rpar;
				}

				[ExcludeFromCodeCoverage]
				set
				{
					rpar = value;
					SetModified();
				}
			}

			public SqlAsClause? AsClause
			{
				[ExcludeFromCodeCoverage]
				get
				{
					return asClause.Value;
				}
				set
				{
					asClause.SetValue(value, this);
				}
			}

			[ExcludeFromCodeCoverage]
			public TBuilder GetAsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
							where TNode : SqlAsClause
							where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
					return GetBuilder(factory, ref asClause);
			}

			[ExcludeFromCodeCoverage]
			public void SetAsClauseBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlAsClause
			{
				asClause.SetBuilder(builder, this);
			}

			[ExcludeFromCodeCoverage]
			public MemberProxy<SqlAsClause?> GetAsClauseSlot()
			{
				return CreateMemberProxy<Builder, SqlAsClause>(this, builder => ref builder.asClause);
			}


					
			/// <summary>
			/// With an Origin, the result comes from Origin.Copy, so unchanged members are reused.
			/// Without one, TdEmit builds a new node and also receives Comments.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override TdParamFormatAsName? BuildImpl()
			{
				if(Origin != null)
				{
					var origin = Origin;
					// If paramBuilder exists, its result is also written back into param. For
					// format and asClause, a built sub-builder wins over a stored value.
					return origin.Copy(paramBuilder != null ? param = paramBuilder.Build() : param, lpar, format.Builder?.Build() ?? format.Value, rpar, asClause.Builder?.Build() ?? asClause.Value, CopyTrackerToken);
				}

				try
				{
					return TdEmit.Instance.ParamFormatAsName(paramBuilder != null ? param = paramBuilder.Build() : param, lpar, format.Builder?.Build() ?? format.Value, rpar, asClause.Builder?.Build() ?? asClause.Value, Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion Builder
	}
}
