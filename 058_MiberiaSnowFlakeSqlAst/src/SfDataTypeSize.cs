/*
 * SfDataTypeSize is a syntax-tree node with one child, a SqlDataTypeSizeArgument held in
 * Precision. Public-facing constructors reject a null child, while the error constructors build a
 * node with Precision unset. Traversal reads the child through slot 0. The Serializer writes that
 * child and reads it back through the unvalidated constructor. Copy and Replace produce new nodes
 * through SfEmit, and Builder keeps a mutable Precision that BuildImpl turns back into a node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.AST.Compound;
using BaseBuilder = Zenletia.Common.AST.BaseBuilder;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfDataTypeSize: SqlArgumentBase
	{
		protected override Precedence Precedence => Precedence.Primary;
		[ExcludeFromCodeCoverage]
		internal SfDataTypeSize(global::Miberia.AnsiSql.AST.SqlDataTypeSizeArgument precision)
			: this(MemberValidation(precision) ? precision : default, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlDataTypeSizeArgument precision)
		{
			// memberName is non-null only when precision is null; that name becomes the ParamName
			// of the ArgumentNullException.
			String memberName = precision == null ? "Precision" : null;
			if (memberName != null)
			{
				throw new ArgumentNullException(memberName, $"{nameof(SfDataTypeSize)} must not contain null members.");
			}
			return true;
		}
		[ExcludeFromCodeCoverage]
		protected SfDataTypeSize(global::Miberia.AnsiSql.AST.SqlDataTypeSizeArgument precision, Int32 __filler)
			: base(0)
		{
			_ = InitToken;
			Precision = precision;
		}
		public readonly global::Miberia.AnsiSql.AST.SqlDataTypeSizeArgument Precision;

		[ExcludeFromCodeCoverage]
		internal SfDataTypeSize(global::Miberia.AnsiSql.AST.SqlDataTypeSizeArgument precision, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(precision) ? precision : default)
		{
		}
		[ExcludeFromCodeCoverage]
		 protected SfDataTypeSize(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlDataTypeSizeArgument precision)
			: base(ref locationInfo, false)
		{
			// The InitToken read is discarded; by now the static constructor has copied
			// SfLanguageServices.InitToken.
			_ = InitToken;
			Precision = precision;
		}
		[ExcludeFromCodeCoverage]
		protected SfDataTypeSize(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal SfDataTypeSize(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal SfDataTypeSize(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected SfDataTypeSize(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		public const String NodeName = "DataTypeSize";
		/// <summary>
		/// Returned as Serializer.Key to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276724022915677L;
		[ExcludeFromCodeCoverage]
		protected override Int32 AstType => SfConstants.DataTypeSize;

		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			// Index 0 is the only valid slot, matching SlotCount = 1; any other index, for example
			// 1, falls through to the ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(Precision);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount => 1;

		private static readonly Zenletia.Common.Nil InitToken;
		static SfDataTypeSize()
		{
			// Reading SfLanguageServices.InitToken here means SfLanguageServices is initialized
			// before any SfDataTypeSize instance exists.
			InitToken = SfLanguageServices.InitToken;
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfDataTypeSize, Builder>
		{
			protected override SfDataTypeSize CreateErrorNode(ref LocationInfo location)
			{
				return new SfDataTypeSize(ref location);
			}
			protected override SfDataTypeSize CreateErrorNode(global::Zenletia.Common.AST.Sequence<PlainAtom> text)
			{
				return new SfDataTypeSize(text);
			}
			public override Builder CreateBuilder(SfDataTypeSize node)
			{
				return new Builder(node);
			}
		}
		private static SfDataTypeSize.NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<SfDataTypeSize, Builder> Factory => factory ?? (factory = new SfDataTypeSize.NodeFactory());

		[ExcludeFromCodeCoverage]
		public SfDataTypeSize Copy(global::Miberia.AnsiSql.AST.SqlDataTypeSizeArgument precision = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// A null argument keeps the current child: Copy() with no arguments yields a new node
			// with the same Precision, so Copy cannot clear it.
			var newNode = SfEmit.Instance.CreateDataTypeSize(precision ?? Precision);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The context maps the child first, then a new node is emitted around the result.
			return SfEmit.Instance.CreateDataTypeSize(ctx.Apply<global::Miberia.AnsiSql.AST.SqlDataTypeSizeArgument>(Precision));
		}


		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return SfLanguageServices.Instance;
			}
		}

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<SfDataTypeSize>
		{
			public override long Key
			{
				get
				{
					return SfDataTypeSize.uniqueKey;
				}
			}
			protected override void WriteChildren(SfDataTypeSize node, SerializerContext ctx)
			{
				// Write order must match the Read order in CreateObject; there is one child here.
				ctx.Write(node.Precision);
			}
			protected override SfDataTypeSize CreateObject(SerializerContext ctx)
			{
				// The cast fails if the stream holds something other than a
				// SqlDataTypeSizeArgument at this point.
				return new SfDataTypeSize((global::Miberia.AnsiSql.AST.SqlDataTypeSizeArgument)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfDataTypeSize>
		{
			public Builder(SfDataTypeSize origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Starting from an existing node, the builder is seeded with its child so
					// unchanged members carry over.
					this.precision.Value = origin.Precision;
				}
			}
			public override int TypeId
			{
				get
				{
					return SfConstants.DataTypeSize;
				}
			}
			private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlDataTypeSizeArgument> precision;
			public global::Miberia.AnsiSql.AST.SqlDataTypeSizeArgument Precision
			{
				get
				{
					return this.precision.Value;
				}
				set
				{
					// A null value throws here, so the builder never stores a null Precision
					// through this setter.
					this.precision.SetValue(value ?? throw new System.ArgumentNullException("value", "Precision value can't be null."), this);
				}
			}
			public TBuilder GetPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlDataTypeSizeArgument where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.AnsiSql.AST.SqlDataTypeSizeArgument, TNode, TBuilder>(factory, ref this.precision);
			}
			public void SetPrecisionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlDataTypeSizeArgument
			{
				this.precision.SetBuilder(builder, this);
			}
			public MemberProxy<global::Miberia.AnsiSql.AST.SqlDataTypeSizeArgument> GetPrecisionSlot()
			{
				// The proxy reaches the member field by reference, so writes through it change
				// this builder.
				return CreateMemberProxy(this, static builder => ref builder.precision);
			}
			protected override SfDataTypeSize BuildImpl()
			{
				// With an origin, the result is a Copy of it, which keeps the origin's Precision
				// if the member yields null.
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.precision.GetValue(), CopyTrackerToken);
				}
				try
				{
					return SfEmit.Instance.DataTypeSize(this.precision.GetValue());
				}
				catch (System.ArgumentNullException ex)
				{
					// An ArgumentNullException from SfEmit is rethrown as the builder's
					// missing-member exception.
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
