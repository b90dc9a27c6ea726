/*
 * Holds an immutable syntax-tree node for a DB2 declaration that pairs a code keyword with a
 * data-type keyword, plus an optional size, an optional DEFAULT keyword and an optional constant
 * expression, exposed as five ordered child slots. Nodes come from constructors that reject a null
 * CodeKeyword or DataTypeKeyword, from the Serializer when read back, or from the nested Builder.
 * The Builder either copies an origin node through Copy or asks Db2Emit to create a new one. Copy
 * and Replace both return new nodes from Db2Emit.Instance.CreateReturnCodesDeclaration, and the
 * readonly fields are never changed after construction. Slot order 0–4, the serializer's write
 * order and its read order must stay identical.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
namespace Miberia.DB2.Sql.Ast
{
	public class Db2ReturnCodesDeclaration : SqlStat, IDb2Ast, ISqlDeclarationItem
	{
		/// <summary>
		/// CodeKeyword and DataTypeKeyword are required: both validating constructors throw
		/// ArgumentNullException if either is null.
		/// </summary>
		public readonly Db2SqlstateSqlcodeKeyword CodeKeyword;
		public readonly Db2CharCharacterIntIntegerKeyword DataTypeKeyword;
		/// <summary>
		/// Size, Default and Constant are optional and are never null-checked; an empty Option is
		/// the absent case.
		/// </summary>
		public readonly Option<SqlDataTypeSize> Size;
		public readonly Option<SqlKeyword> Default;
		public readonly Option<SqlExpr> Constant;
		public const String NodeName = "ReturnCodesDeclaration";
		#pragma warning disable 414, 162
		static readonly Nil InitToken = Db2LanguageServices.InitToken;
		#pragma warning restore 414, 162
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key, which identifies this node type to the serialization
		/// framework.
		/// </summary>
		private const long uniqueKey = 639276723740860416L;
		/// <summary>
		/// MemberValidation runs inside the chained call, so a null member throws before any field
		/// is assigned. When it returns, it returns true, so codeKeyword is passed on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2ReturnCodesDeclaration(Db2SqlstateSqlcodeKeyword codeKeyword, Db2CharCharacterIntIntegerKeyword dataTypeKeyword, Option<SqlDataTypeSize> size, Option<SqlKeyword> @default, Option<SqlExpr> constant) : this(MemberValidation(codeKeyword, dataTypeKeyword) ? codeKeyword : null, dataTypeKeyword, size, @default, constant, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2SqlstateSqlcodeKeyword codeKeyword, Db2CharCharacterIntIntegerKeyword dataTypeKeyword)
		{
			// CodeKeyword is checked first, so when both are null the exception names CodeKeyword.
			string paramName = codeKeyword == null ? "CodeKeyword" : dataTypeKeyword == null ? "DataTypeKeyword" : null;
			if(paramName != null)
			{
				throw new ArgumentNullException(paramName, "Db2ReturnCodesDeclaration must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The __filler argument only gives this unchecked overload a signature distinct from the
		/// validating one. The Serializer calls it with 0, so deserialized nodes skip
		/// MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ReturnCodesDeclaration(Db2SqlstateSqlcodeKeyword codeKeyword, Db2CharCharacterIntIntegerKeyword dataTypeKeyword, Option<SqlDataTypeSize> size, Option<SqlKeyword> @default, Option<SqlExpr> constant, int __filler) : base(0)
		{
			// Reading the static field ensures the class's static initializer, which copies
			// Db2LanguageServices.InitToken, has run before the node is populated.
			_ = InitToken;
			this.CodeKeyword = codeKeyword;
			this.DataTypeKeyword = dataTypeKeyword;
			this.Size = size;
			this.Default = @default;
			this.Constant = constant;
		}
		/// <summary>
		/// Runs the same null check as the first constructor, but also records the source location,
		/// forwarding to the location constructor with isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2ReturnCodesDeclaration(Db2SqlstateSqlcodeKeyword codeKeyword, Db2CharCharacterIntIntegerKeyword dataTypeKeyword, Option<SqlDataTypeSize> size, Option<SqlKeyword> @default, Option<SqlExpr> constant, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(codeKeyword, dataTypeKeyword) ? codeKeyword : null, dataTypeKeyword, size, @default, constant)
		{
		}
		[ExcludeFromCodeCoverage]
		protected Db2ReturnCodesDeclaration(ref LocationInfo locationInfo, Db2SqlstateSqlcodeKeyword codeKeyword, Db2CharCharacterIntIntegerKeyword dataTypeKeyword, Option<SqlDataTypeSize> size, Option<SqlKeyword> @default, Option<SqlExpr> constant) : base(ref locationInfo, false)
		{
			_ = InitToken;
			this.CodeKeyword = codeKeyword;
			this.DataTypeKeyword = dataTypeKeyword;
			this.Size = size;
			this.Default = @default;
			this.Constant = constant;
		}
		/// <summary>
		/// The error-node constructors set none of the five members, so on such nodes CodeKeyword
		/// and DataTypeKeyword are null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ReturnCodesDeclaration(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal Db2ReturnCodesDeclaration(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}
		/// <summary>
		/// NodeFactory.CreateErrorNode(ref LocationInfo) uses this constructor, which passes
		/// isError true to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2ReturnCodesDeclaration(ref LocationInfo locationInfo) : base(ref locationInfo, isError:true)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected Db2ReturnCodesDeclaration(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.ReturnCodesDeclaration;
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indices follow declaration order, matching SlotCount 5 and the Serializer's
			// write order; any other index throws ArgumentException.
			switch (index)
			{
			case  0:
				return slot.Fill(this.CodeKeyword);
			case  1:
				return slot.Fill(this.DataTypeKeyword);
			case  2:
				return this.Size.Fill(ref slot);
			case  3:
				return this.Default.Fill(ref slot);
			case  4:
				return this.Constant.Fill(ref slot);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 5;
			}
		}
		[ExcludeFromCodeCoverage]
		public static Factory<Db2ReturnCodesDeclaration, Builder> Factory
		{
			get
			{
				// The factory is created on first access and cached in the static field for later
				// calls.
				return factory ?? (factory = new NodeFactory());
			}
		}
		[ExcludeFromCodeCoverage]
		public Db2ReturnCodesDeclaration Copy(Db2SqlstateSqlcodeKeyword codeKeyword = null, Db2CharCharacterIntIntegerKeyword dataTypeKeyword = null, Option<SqlDataTypeSize>? size = null, Boolean? @default = null, Option<SqlExpr>? constant = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = Db2Emit.Instance.CreateReturnCodesDeclaration(codeKeyword == null ? this.CodeKeyword : codeKeyword, dataTypeKeyword == null ? this.DataTypeKeyword : dataTypeKeyword, size.HasValue ? size.Value : this.Size, @default.HasValue ?  @default.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Default : (Option<SqlKeyword>)Option.Empty : this.Default, constant.HasValue ? constant.Value : this.Constant);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each member goes through ctx.Apply in slot order, and a new node is built from the
			// results.
			return Db2Emit.Instance.CreateReturnCodesDeclaration(ctx.Apply(this.CodeKeyword), ctx.Apply(this.DataTypeKeyword), ctx.Apply(this.Size), ctx.Apply(this.Default), ctx.Apply(this.Constant));
		}
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return Db2LanguageServices.Instance;
			}
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2ReturnCodesDeclaration, Builder>
		{
			protected override Db2ReturnCodesDeclaration CreateErrorNode(ref LocationInfo location)
			{
				return new Db2ReturnCodesDeclaration(ref location);
			}
			protected override Db2ReturnCodesDeclaration CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2ReturnCodesDeclaration(text);
			}
			public override Builder CreateBuilder(Db2ReturnCodesDeclaration node)
			{
				return new Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<Db2ReturnCodesDeclaration>
		{
			public override Int64 Key
			{
				get
				{
					return uniqueKey;
				}
			}
			protected override void WriteChildren(Db2ReturnCodesDeclaration node, SerializerContext ctx)
			{
				// This order must match the reads in CreateObject; the optional members are
				// written through their Option, paired with Option<T>.Read there.
				ctx.Write(node.CodeKeyword);
				ctx.Write(node.DataTypeKeyword);
				node.Size.Serialize(ctx);
				node.Default.Serialize(ctx);
				node.Constant.Serialize(ctx);
			}
			protected override Db2ReturnCodesDeclaration CreateObject(SerializerContext ctx)
			{
				// Uses the unchecked constructor, so no null check runs on deserialized members.
				return new Db2ReturnCodesDeclaration((Db2SqlstateSqlcodeKeyword)ctx.Read(), (Db2CharCharacterIntIntegerKeyword)ctx.Read(), Option<SqlDataTypeSize>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlExpr>.Read(ctx), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2ReturnCodesDeclaration>
		{
			Db2SqlstateSqlcodeKeyword codeKeyword;
			Db2CharCharacterIntIntegerKeyword dataTypeKeyword;
			BaseBuilder.Member<SqlDataTypeSize> size;
			/// <summary>
			/// Default is held as a flag rather than a keyword: true means DEFAULT is present, and
			/// null means the flag was never set.
			/// </summary>
			Boolean? @default;
			BaseBuilder.Member<SqlExpr> constant;
			public Builder(Db2ReturnCodesDeclaration origin = null): base(origin)
			{
				if(origin != null)
				{
					this.codeKeyword = origin.CodeKeyword;
					this.dataTypeKeyword = origin.DataTypeKeyword;
					if(origin.Size.HasValue)
					{
						this.size.Value = origin.Size.Value;
					}
					if(origin.Default.HasValue)
					{
						// Inside this branch HasValue is true, so the flag becomes true. An origin
						// without Default leaves the flag null, which Copy treats as keeping the
						// origin's value.
						this.@default = origin.Default.HasValue;
					}
					if(origin.Constant.HasValue)
					{
						this.constant.Value = origin.Constant.Value;
					}
				}
			}
			public override int TypeId
			{
				get
				{
					return Db2Constants.ReturnCodesDeclaration;
				}
			}
			public Db2SqlstateSqlcodeKeyword CodeKeyword
			{
				get
				{
					return this.codeKeyword;
				}
				set
				{
					// Null is accepted only when there is an origin, because BuildImpl then passes
					// it to Copy, where null means keep the origin's keyword.
					if(this.Origin == null && value == null)
					{
						throw new ArgumentNullException("value", "CodeKeyword value can't be null.");
					}
					this.codeKeyword = value;
					this.SetModified();
				}
			}
			public Db2CharCharacterIntIntegerKeyword DataTypeKeyword
			{
				get
				{
					return this.dataTypeKeyword;
				}
				set
				{
					if(this.Origin == null && value == null)
					{
						throw new ArgumentNullException("value", "DataTypeKeyword value can't be null.");
					}
					this.dataTypeKeyword = value;
					this.SetModified();
				}
			}
			public SqlDataTypeSize Size
			{
				get
				{
					return size.Value;
				}
				set
				{
					size.SetValue(value, this);
				}
			}
			/// <summary>
			/// Any builder registered here is stored on size; BuildImpl uses that builder's result
			/// in preference to size.Value.
			/// </summary>
			public TBuilder GetSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlDataTypeSize
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataTypeSize, TNode, TBuilder>(factory, ref this.size);
			}
			public void SetSizeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlDataTypeSize
			{
				size.SetBuilder((IAstBuilder<SqlDataTypeSize>)builder, this);
			}
			public MemberProxy<SqlDataTypeSize> GetSizeSlot()
			{
				return CreateMemberProxy(this, target => ref target.size);
			}
			public Boolean? Default
			{
				get
				{
					return this.@default;
				}
				set
				{
					// There is no null check. With an origin, false removes DEFAULT in Copy and
					// null keeps the origin's setting.
					this.@default = value;
					base.SetModified();
				}
			}
			public SqlExpr Constant
			{
				get
				{
					return constant.Value;
				}
				set
				{
					constant.SetValue(value, this);
				}
			}
			public TBuilder GetConstantBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.constant);
			}
			public void SetConstantBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				constant.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
			}
			public MemberProxy<SqlExpr> GetConstantSlot()
			{
				return CreateMemberProxy(this, target => ref target.constant);
			}
			protected override Db2ReturnCodesDeclaration BuildImpl()
			{
				// With an origin, the node is built through Copy. Child builders for Size and
				// Constant take precedence over stored values, and unset keywords fall back to the
				// origin's.
				if(this.Origin != null)
				{
					return this.Origin.Copy(this.codeKeyword, this.dataTypeKeyword, Option.New(((IBuilder<SqlDataTypeSize>)this.size.Builder)?.Build() ?? this.size.Value), @default, Option.New(((IBuilder<SqlExpr>)this.constant.Builder)?.Build() ?? this.constant.Value), this.CopyTrackerToken);
				}
				try
				{
					// Without an origin, the builder's comments are passed too. A required keyword
					// that was never set surfaces as ArgumentNullException and is rethrown as the
					// exception from GetMissingMemberException.
					return Db2Emit.Instance.ReturnCodesDeclaration(this.codeKeyword, this.dataTypeKeyword, ((IBuilder<SqlDataTypeSize>)this.size.Builder)?.Build() ?? this.size.Value, @default, ((IBuilder<SqlExpr>)this.constant.Builder)?.Build() ?? this.constant.Value, this.Comments);
				}					
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
