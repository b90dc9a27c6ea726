/*
 * Defines an immutable syntax-tree node for an Oracle constructor spec clause: a left parenthesis,
 * the optional SELF, IN and OUT keywords, an optional data type and comma, a required parameter
 * list and a right parenthesis. The internal constructors reject a null Lpar, ParameterList or
 * Rpar, while the protected constructors build error nodes or take members unchecked during
 * deserialization. GetSlot, Serializer and Replace all visit the eight children in the same fixed
 * order. Builder holds mutable state, and BuildImpl either copies its origin node or asks OraEmit
 * for a new node. NodeFactory, created lazily by Factory, hands out builders and error nodes.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
	public class OraConstructorSpecOutDefinition : SqlCompound
	{
		/// <summary>
		/// Lpar, ParameterList and Rpar are never null on nodes built through the internal
		/// constructors; the Option members may be empty.
		/// </summary>
		public readonly SqlPunctuator Lpar;
		public readonly Option<OraKeyword> Self;
		public readonly Option<SqlKeyword> In;
		public readonly Option<SqlKeyword> Out;
		public readonly Option<SqlDataType> DataType;
		public readonly Option<SqlPunctuator> Comma;
		public readonly SqlParameterList ParameterList;
		public readonly SqlPunctuator Rpar;
		public const string NodeName = "ConstructorSpecOutDefinition";
		private static readonly Nil InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Holds the same value that Serializer.Key returns.
		/// </summary>
		private const long uniqueKey = 639276723778998445L;

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always forwards lpar.
		/// Calling it inside the chained arguments runs the null check before any field is
		/// assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraConstructorSpecOutDefinition(SqlPunctuator lpar, Option<OraKeyword> self, Option<SqlKeyword> @in, Option<SqlKeyword> @out, Option<SqlDataType> dataType, Option<SqlPunctuator> comma, SqlParameterList parameterList, SqlPunctuator rpar)
			: this(MemberValidation(lpar, parameterList, rpar) ? lpar : null, self, @in, @out, dataType, comma, parameterList, rpar, default(int))
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator lpar, SqlParameterList parameterList, SqlPunctuator rpar)
		{
			// The first null member in the order Lpar, ParameterList, Rpar is reported. For
			// example, a non-null lpar with a null parameterList gives "ParameterList", and all
			// three present gives null.
			string text = ((lpar == null) ? "Lpar" : ((parameterList == null) ? "ParameterList" : ((rpar != null) ? null : "Rpar")));
			if (text != null)
			{
				throw new System.ArgumentNullException(text, "OraConstructorSpecOutDefinition must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int parameter only gives this unchecked overload its own signature.
		/// Serializer.CreateObject calls it with default(int).
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraConstructorSpecOutDefinition(SqlPunctuator lpar, Option<OraKeyword> self, Option<SqlKeyword> @in, Option<SqlKeyword> @out, Option<SqlDataType> dataType, Option<SqlPunctuator> comma, SqlParameterList parameterList, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			_ = InitToken;
			Lpar = lpar;
			Self = self;
			In = @in;
			Out = @out;
			DataType = dataType;
			Comma = comma;
			ParameterList = parameterList;
			Rpar = rpar;
		}

		/// <summary>
		/// Same validation as the other internal constructor, but the node also records a source
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraConstructorSpecOutDefinition(SqlPunctuator lpar, Option<OraKeyword> self, Option<SqlKeyword> @in, Option<SqlKeyword> @out, Option<SqlDataType> dataType, Option<SqlPunctuator> comma, SqlParameterList parameterList, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lpar, parameterList, rpar) ? lpar : null, self, @in, @out, dataType, comma, parameterList, rpar)
		{
		}

		/// <summary>
		/// Passes false as the error flag, so the location-carrying node counts as a normal node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraConstructorSpecOutDefinition(ref LocationInfo locationInfo, SqlPunctuator lpar, Option<OraKeyword> self, Option<SqlKeyword> @in, Option<SqlKeyword> @out, Option<SqlDataType> dataType, Option<SqlPunctuator> comma, SqlParameterList parameterList, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Lpar = lpar;
			Self = self;
			In = @in;
			Out = @out;
			DataType = dataType;
			Comma = comma;
			ParameterList = parameterList;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected OraConstructorSpecOutDefinition(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Builds a node from raw text with no members set. NodeFactory uses it for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraConstructorSpecOutDefinition(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Builds an error node at a location. Every member keeps its default value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraConstructorSpecOutDefinition(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraConstructorSpecOutDefinition(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.ConstructorSpecOutDefinition;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index order 0 to 7 matches SlotCount and the order used for serialization. Any other
			// index throws.
			return index switch
			{
				0 => slot.Fill((Atom)Lpar), 
				1 => Self.Fill(ref slot), 
				2 => In.Fill(ref slot), 
				3 => Out.Fill(ref slot), 
				4 => DataType.Fill(ref slot), 
				5 => Comma.Fill(ref slot), 
				6 => slot.Fill((ICompound)ParameterList), 
				7 => slot.Fill((Atom)Rpar), 
				_ => throw new System.ArgumentException("Index out of bounds"), 
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 8;

		[ExcludeFromCodeCoverage]
		public static Factory<OraConstructorSpecOutDefinition, Builder> Factory
		{
			get
			{
				if (factory == null)
				{
					factory = new NodeFactory();
				}
				return factory;
			}
		}

		[ExcludeFromCodeCoverage]
		public OraConstructorSpecOutDefinition Copy(bool? self = null, bool? @in = null, bool? @out = null, Option<SqlDataType>? dataType = null, bool? comma = null, SqlParameterList parameterList = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraConstructorSpecOutDefinition result = OraEmit.Instance.CreateConstructorSpecOutDefinition(Lpar, self.HasValue ? (self.Value ? ((Option<OraKeyword>)(OraKeyword)Keyword.Self) : Option.Empty) : Self, @in.HasValue ? (@in.Value ? ((Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.In) : Option.Empty) : In, @out.HasValue ? (@out.Value ? ((Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Out) : Option.Empty) : Out, dataType.HasValue ? dataType.Value : DataType, comma.HasValue ? (comma.Value ? ((Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Comma) : Option.Empty) : Comma, parameterList ?? ParameterList, Rpar);
			// Records result as a copy of this node, using the optional tracker token source.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child is passed through the context, including empty Options. The node is then
			// emitted again from the results.
			return OraEmit.Instance.CreateConstructorSpecOutDefinition(ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<OraKeyword>(Self), ctx.Apply<SqlKeyword>(In), ctx.Apply<SqlKeyword>(Out), ctx.Apply<SqlDataType>(DataType), ctx.Apply<SqlPunctuator>(Comma), ctx.Apply<SqlParameterList>(ParameterList), ctx.Apply<SqlPunctuator>(Rpar));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => OraLanguageServices.Instance;

		/// <summary>
		/// Every instance constructor reads InitToken, which is set here from
		/// OraLanguageServices.InitToken.
		/// </summary>
		static OraConstructorSpecOutDefinition()
		{
			InitToken = OraLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraConstructorSpecOutDefinition>
		{
			public override long Key => 639276723778998445L;

			/// <summary>
			/// Write order must match the read order in CreateObject. If the two drifted apart,
			/// deserialized members would land in the wrong fields.
			/// </summary>
			protected override void WriteChildren(OraConstructorSpecOutDefinition node, SerializerContext ctx)
			{
				ctx.Write<SqlPunctuator>(node.Lpar);
				node.Self.Serialize(ctx);
				node.In.Serialize(ctx);
				node.Out.Serialize(ctx);
				node.DataType.Serialize(ctx);
				node.Comma.Serialize(ctx);
				ctx.Write<SqlParameterList>(node.ParameterList);
				ctx.Write<SqlPunctuator>(node.Rpar);
			}

			protected override OraConstructorSpecOutDefinition CreateObject(SerializerContext ctx)
			{
				// Uses the unchecked overload, so members are rebuilt exactly as they were read.
				return new OraConstructorSpecOutDefinition((SqlPunctuator)ctx.Read(), Option<OraKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlDataType>.Read(ctx), Option<SqlPunctuator>.Read(ctx), (SqlParameterList)ctx.Read(), (SqlPunctuator)ctx.Read(), default(int));
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraConstructorSpecOutDefinition>
		{
			/// <summary>
			/// For the flag fields, null means "no change". When there is an origin, Copy keeps the
			/// origin's member for a null flag.
			/// </summary>
			private bool? self;

			private bool? @in;

			private bool? @out;

			private Member<SqlDataType> dataType;

			private bool? comma;

			private Member<SqlParameterList> parameterList;

			/// <summary>
			/// Only members the origin actually has are copied in, so absent keywords leave their
			/// flags null. ParameterList is always copied because it is required.
			/// </summary>
			public Builder(OraConstructorSpecOutDefinition origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.Self.HasValue)
					{
						// Stores true, since this branch only runs when the keyword is present.
						self = origin.Self.HasValue;
					}
					if (origin.In.HasValue)
					{
						@in = origin.In.HasValue;
					}
					if (origin.Out.HasValue)
					{
						@out = origin.Out.HasValue;
					}
					if (origin.DataType.HasValue)
					{
						dataType.Value = origin.DataType.Value;
					}
					if (origin.Comma.HasValue)
					{
						comma = origin.Comma.HasValue;
					}
					parameterList.Value = origin.ParameterList;
				}
			}

			public override int TypeId => OraConstants.ConstructorSpecOutDefinition;

			public bool? Self
			{
				get
				{
					return self;
				}
				set
				{
					self = value;
					SetModified();
				}
			}

			public bool? In
			{
				get
				{
					return @in;
				}
				set
				{
					@in = value;
					SetModified();
				}
			}

			public bool? Out
			{
				get
				{
					return @out;
				}
				set
				{
					@out = value;
					SetModified();
				}
			}

			public SqlDataType DataType
			{
				get
				{
					return dataType.Value;
				}
				set
				{
					dataType.SetValue(value, this);
				}
			}

			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref dataType);
			}

			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
			{
				dataType.SetBuilder((IAstBuilder<SqlDataType>)builder, this);
			}

			public MemberProxy<SqlDataType> GetDataTypeSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlDataType>(this, new BaseBuilder.MemberAccessor<SqlDataType, Builder>((Builder builder) => ref builder.dataType));
			}

			public bool? Comma
			{
				get
				{
					return comma;
				}
				set
				{
					comma = value;
					SetModified();
				}
			}

			public SqlParameterList ParameterList
			{
				get
				{
					return parameterList.Value;
				}
				set
				{
					// Rejected early because a built node must always have a parameter list.
					if (value == null)
					{
						throw new ArgumentNullException("value", "ParameterList value can't be null.");
					}
					parameterList.SetValue(value, this);
				}
			}

			public TBuilder GetParameterListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlParameterList where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlParameterList, TNode, TBuilder>(factory, ref parameterList);
			}

			/// <summary>
			/// Shortcut that uses SqlParameterList's own factory.
			/// </summary>
			public SqlParameterList.Builder GetParameterListBuilder()
			{
				return GetParameterListBuilder(SqlParameterList.Factory);
			}

			public void SetParameterListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParameterList
			{
				parameterList.SetBuilder((IAstBuilder<SqlParameterList>)builder, this);
			}

			public MemberProxy<SqlParameterList> GetParameterListSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlParameterList>(this, new BaseBuilder.MemberAccessor<SqlParameterList, Builder>((Builder builder) => ref builder.parameterList));
			}

			/// <summary>
			/// For DataType and ParameterList, a value built by an attached sub-builder takes
			/// priority over a stored value.
			/// </summary>
			protected override OraConstructorSpecOutDefinition BuildImpl()
			{
				if (base.Origin != null)
				{
					// DataType is always wrapped in a non-null Option, so Copy takes this value
					// and not the origin's. The origin's data type still arrives here because the
					// constructor copied it into dataType.
					return base.Origin.Copy(self, @in, @out, Option.New(((IBuilder<SqlDataType>)dataType.Builder)?.Build() ?? dataType.Value), comma, ((IBuilder<SqlParameterList>)parameterList.Builder)?.Build() ?? parameterList.Value, base.CopyTrackerToken);
				}
				try
				{
					// With no origin, OraEmit builds the node from the flags, members and
					// collected comments.
					return OraEmit.Instance.ConstructorSpecOutDefinition(self, @in, @out, ((IBuilder<SqlDataType>)dataType.Builder)?.Build() ?? dataType.Value, comma, ((IBuilder<SqlParameterList>)parameterList.Builder)?.Build() ?? parameterList.Value, base.Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					// A null member reported by the emitter is turned into the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraConstructorSpecOutDefinition, Builder>
		{
			/// <summary>
			/// Error node that carries only a location.
			/// </summary>
			protected override OraConstructorSpecOutDefinition CreateErrorNode(ref LocationInfo location)
			{
				return new OraConstructorSpecOutDefinition(ref location);
			}

			protected override OraConstructorSpecOutDefinition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraConstructorSpecOutDefinition(text);
			}

			/// <summary>
			/// The returned builder treats the node as its origin, so BuildImpl will produce a copy
			/// of it.
			/// </summary>
			public override Builder CreateBuilder(OraConstructorSpecOutDefinition node)
			{
				return new Builder(node);
			}
		}
	}
}
