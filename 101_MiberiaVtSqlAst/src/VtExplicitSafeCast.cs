/*
 * Models a safe-cast node on top of SqlCast with three children: the expression, the SAFECAST
 * operator token and the target data type. The internal constructors reject a null child and then
 * chain to protected overloads that assign the fields. Error-node and deserialization paths use
 * overloads that skip that check. GetSlot, WriteChildren and CreateObject all use the same child
 * order (Expr, SAFECAST, DataType), so changing one means changing all three. Edits go through the
 * nested Builder, which tracks only Expr and DataType and either copies an origin node or asks
 * VtEmit.Instance for a new one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Vt.Sql.Ast
{

	/// <summary>
    /// Represents explicit safe cast when source format has not equivalent type
    /// </summary>
	public partial class VtExplicitSafeCast : SqlCast 
	{

		public readonly SqlExpr Expr;

		/// <summary>
		/// Operator token of the cast. Copy and the Builder carry it over unchanged, and only
		/// Replace can substitute it.
		/// </summary>
		public readonly VtOperator SAFECAST;

		public readonly SqlDataType DataType;

		/// <summary>
        /// Node name constant.    
        /// </summary>
			public const string NodeName = "ExplicitSafeCast";

		/// <summary>
		/// Reading this field in each constructor forces this type's static field initializer to
		/// run, which in turn reads VtLanguageServices.InitToken and so triggers that type's static
		/// initialization first.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = VtLanguageServices.InitToken;

		/// <exclude/>
		protected override Precedence Precedence { get { return (Precedence)11; } }

		/// <summary>
		/// A constructor initializer cannot hold statements, so MemberValidation runs inside the
		/// ternary. It throws on any null child and otherwise returns true, so expr is always
		/// passed through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal VtExplicitSafeCast(SqlExpr expr, VtOperator sAFECAST, SqlDataType dataType)
            : this(MemberValidation(expr, sAFECAST, dataType) ? expr : default, sAFECAST, dataType, 0)
		{
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr expr, VtOperator sAFECAST, SqlDataType dataType)
		{
			// Only the first null is reported, checked in the order Expr, SAFECAST, DataType. For
			// example, if both SAFECAST and DataType are null, the exception's parameter name is
			// "SAFECAST".
			string error = expr is null? "Expr" : sAFECAST is null? "SAFECAST" : dataType is null? "DataType" : null;
			if (error != null) { throw new System.ArgumentNullException(error, "VtExplicitSafeCast must not contain null members."); }
			return true;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected VtExplicitSafeCast(SqlExpr expr, VtOperator sAFECAST, SqlDataType dataType, int __filler) : base(0)
		{
			// The trailing int parameter only separates this overload from the validating one.
			// This path assigns children without null checks, and CreateObject depends on that.
			var throwawayub = InitToken;
			Expr = expr;
			SAFECAST = sAFECAST;
			DataType = dataType;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		internal VtExplicitSafeCast(SqlExpr expr, VtOperator sAFECAST, SqlDataType dataType, ref LocationInfo locationInfo)
		 : this(ref locationInfo, MemberValidation(expr, sAFECAST, dataType) ? expr : default, sAFECAST, dataType)
		{
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected VtExplicitSafeCast(ref LocationInfo locationInfo, SqlExpr expr, VtOperator sAFECAST, SqlDataType dataType) : base(ref locationInfo, false)
		{
			var throwawayub = InitToken;
			Expr = expr;
			SAFECAST = sAFECAST;
			DataType = dataType;
		}


		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected VtExplicitSafeCast(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			var throwawayub = InitToken;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected internal VtExplicitSafeCast(Sequence<PlainAtom> text) : base(text)
		{
			var throwawayub = InitToken;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected internal VtExplicitSafeCast(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			var throwawayub = InitToken;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected VtExplicitSafeCast(PlainAtom node) : base(node)
		{
			var throwawayub = InitToken;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return VtConstants.ExplicitSafeCast; } }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is Expr, 1 is SAFECAST and 2 is DataType, matching SlotCount of 3 and the
			// serializer's write order.
			switch(index)
			{
				case 0: return slot.Fill(Expr);
				case 1: return slot.Fill(SAFECAST);
				case 2: return slot.Fill(DataType);
			}
			// Any index outside 0 to 2 ends here, for example index 3 or -1.
			throw new System.ArgumentException("Index out of bounds");
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		/// <exclude/>
		private static NodeFactory factory;
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public static Factory<VtExplicitSafeCast, Builder> Factory
		{
			// Created on first access and reused after that.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public VtExplicitSafeCast Copy(SqlExpr expr = null, SqlDataType dataType = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current child, so Copy cannot clear a child. For example,
			// Copy(dataType: t) keeps Expr and SAFECAST and swaps only the type.
			var result = (VtEmit.Instance).CreateExplicitSafeCast(expr ?? Expr, SAFECAST, dataType ?? DataType);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, the replacer is applied to all three children, including the operator
			// token.
			return (VtEmit.Instance).CreateExplicitSafeCast(ctx.Apply<SqlExpr>(Expr), ctx.Apply<VtOperator>(SAFECAST), ctx.Apply<SqlDataType>(DataType));
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return VtLanguageServices.Instance; } }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<VtExplicitSafeCast, Builder>
		{
			/// <summary>
			/// Error nodes leave all three children null. This overload passes isError true to the
			/// base.
			/// </summary>
			protected override VtExplicitSafeCast CreateErrorNode(ref LocationInfo location)
			{
				return new VtExplicitSafeCast(ref location);
			}

			protected override VtExplicitSafeCast CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new VtExplicitSafeCast(text);
			}

			public override Builder CreateBuilder(VtExplicitSafeCast node)
			{
				return new Builder(node);
			}
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		[Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<VtExplicitSafeCast>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(VtExplicitSafeCast node, SerializerContext ctx)
			{
				// The write order must match the three reads in CreateObject.
				ctx.Write<SqlExpr>(node.Expr);
				ctx.Write<VtOperator>(node.SAFECAST);
				ctx.Write<SqlDataType>(node.DataType);
			}

			protected override VtExplicitSafeCast CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the reads consume children in the order
				// they were written. The filler overload skips MemberValidation.
				return new VtExplicitSafeCast((SqlExpr)ctx.Read(), (VtOperator)ctx.Read(), (SqlDataType)ctx.Read(), 0);
			}
		}
		/// <exclude/>
		private const long uniqueKey = 639276723730668738L;
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<VtExplicitSafeCast> 
		{
			private Member<SqlExpr> expr;
			private Member<SqlDataType> dataType;

			/// <summary>
			/// Seeds Expr and DataType from the origin. SAFECAST is not held here and comes from
			/// the origin in BuildImpl.
			/// </summary>
			public Builder(VtExplicitSafeCast origin = null) : base(origin)
			{
				if (origin is not null)
				{
					expr.Value = origin.Expr;
					dataType.Value = origin.DataType;
				}
			} 

			public override int TypeId { get { return VtConstants.ExplicitSafeCast; } }

			public SqlExpr Expr
			{
				get { return expr.Value; }
				// The setter rejects null, so a child can be replaced but never removed through
				// the builder.
				set { expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
			}

			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
			}

			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				expr.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetExprSlot()
			{
				// The static lambda returns a ref to this builder's expr field, so the proxy reads
				// and writes the member in place without capturing state.
				return CreateMemberProxy<VtExplicitSafeCast.Builder, SqlExpr>(this, static builder => ref builder.expr);
			}


			public SqlDataType DataType
			{
				get { return dataType.Value; }
				set { dataType.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "DataType value can't be null."), this); }
			}

			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref dataType);
			}

			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
			{
				dataType.SetBuilder(builder, this);
			}

			public MemberProxy<SqlDataType> GetDataTypeSlot()
			{
				return CreateMemberProxy<VtExplicitSafeCast.Builder, SqlDataType>(this, static builder => ref builder.dataType);
			}

		protected override VtExplicitSafeCast BuildImpl()
		{
			// With an origin, building is a Copy with the builder's values plus the copy-tracker
			// token, so the origin's SAFECAST is reused.
			if (Origin is not null)
			{
				return Origin.Copy(expr.GetValue(), dataType.GetValue(), CopyTrackerToken);
			}

			try {
				// Without an origin, VtEmit.Instance builds the node from the two members and the
				// builder's Comments. A missing member's ArgumentNullException is turned into the
				// builder's missing-member exception.
				return VtEmit.Instance.ExplicitSafeCast(expr.GetValue(), dataType.GetValue(), Comments);
			} catch (System.ArgumentNullException ane) {
				throw GetMissingMemberException(ane);
			}
		}
	}
	}
}
