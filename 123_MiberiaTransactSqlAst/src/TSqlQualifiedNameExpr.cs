/*
 * Models a qualified T-SQL name as an immutable AST node with three children: a Left name, a
 * separator punctuator and a single-name Right part. It renders itself as text through GetName and
 * Names. The internal constructors reject null children through MemberValidation before chaining
 * to protected constructors that only assign, while the serializer and the error factory skip that
 * check. Copy, Replace and Builder.BuildImpl create new nodes through TSqlEmit rather than a
 * constructor. Children are exposed, written and read in the same order: Left, Dot, Right.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using SysArgument = System.ArgumentException;
using SysArgumentNull = System.ArgumentNullException;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast {
	public class TSqlQualifiedNameExpr : Miberia.AnsiSql.AST.SqlQualifiedNameExprBase, ITSqlAst, IAst, IVisitable<IAst>, ILocatable
	{
		public readonly SqlExprName Left;
		public readonly TSqlDotDoubleDotPunctuator Dot;
		public readonly TSqlSingleNameExpr Right;
		public const string NodeName = "QualifiedNameExpr";
		private static readonly Nil InitToken;

		/// <summary>
		/// Created on the first read of the Factory property and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned as Serializer.Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723842311805L;

		/// <summary>
		/// Without the Simple bit, the call goes to Right alone, with Simple added when Qualified
		/// is set. For a TSqlSingleNameExpr Right, that gives its identifier text if Qualified is
		/// set and an empty string if not. With Simple set, Qualified recurses into Left with the
		/// same format, so a deeper chain renders every part. Example: Left naming dbo, Right
		/// naming t and Dot.Text '.'; Simple|Qualified gives 'dbo.t' and Simple alone gives 't'.
		/// </summary>
		public override string GetName (NameFormat format)
		{
			if ((format & NameFormat.Simple) == 0) {
				return Right.GetName (((format & NameFormat.Qualified) == 0) ? format : (format | NameFormat.Simple));
			}
			// OverrideSeparator replaces the parsed punctuator's text with a plain '.', so callers
			// get a uniform separator.
			var dotText = ((format & NameFormat.OverrideSeparator) == 0) ? this.Dot.Text : ".";
			if ((format & NameFormat.Qualified) != 0) {
				return Left.GetName (format) + dotText + Right.GetName (format);
			}
			return Right.GetName (format);
		}

		/// <summary>
		/// Left's parts come first, then the Right identifier, so nested qualifiers on the left
		/// yield every part in source order; for dbo.t this is 'dbo', 't'.
		/// </summary>
		public override IEnumerable<string> Names {
			get { 
				foreach (var elem in Left.Names) {
					yield return elem;
				}
				yield return Right.Name.Text;
			}
		}

		public override Miberia.AnsiSql.AST.ISqlName GetLeftPart ()
		{
			return Left;
		}

		public override Miberia.AnsiSql.AST.ISqlName GetRightPart ()
		{
			return Right;
		}

		/// <summary>
		/// MemberValidation runs inside the chained call, so a null child throws before any base
		/// constructor runs. It either throws or returns true, so left is always passed on
		/// unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlQualifiedNameExpr (SqlExprName left, TSqlDotDoubleDotPunctuator dot, TSqlSingleNameExpr right)
			: this (MemberValidation (left, dot, right) ? left : null, dot, right, 0)
		{
		}
		
		/// <summary>
		/// Checks Left, then Dot, then Right, and names the first null one as the exception's
		/// parameter.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExprName left, TSqlDotDoubleDotPunctuator dot, TSqlSingleNameExpr right)
		{
			if (left == null) throw new System.ArgumentNullException("Left",
				"TSqlQualifiedNameExpr must not contain null members.");
			if (dot == null) throw new System.ArgumentNullException("Dot",
				"TSqlQualifiedNameExpr must not contain null members.");
			if (right == null) throw new System.ArgumentNullException("Right",
				"TSqlQualifiedNameExpr must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Assigns the children without checking them. The trailing int only separates this
		/// overload from the validating one; the serializer uses it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlQualifiedNameExpr(SqlExprName left, TSqlDotDoubleDotPunctuator dot, TSqlSingleNameExpr right, int __filler)
			: base(0) 
		{
			_ = InitToken;
			Left = left;
			Dot = dot;
			Right = right;
		} 
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlQualifiedNameExpr (SqlExprName left, TSqlDotDoubleDotPunctuator dot, TSqlSingleNameExpr right, ref LocationInfo locationInfo)
			: this (ref locationInfo, MemberValidation (left, dot, right) ? left : null, dot, right)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlQualifiedNameExpr (ref LocationInfo locationInfo, SqlExprName left, TSqlDotDoubleDotPunctuator dot, TSqlSingleNameExpr right)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Left = left;
			Dot = dot;
			Right = right;
		}
		
		/// <summary>
		/// Leaves Left, Dot and Right null and passes only the error flag to the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlQualifiedNameExpr(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlQualifiedNameExpr(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		
		/// <summary>
		/// Builds an error node at a location by passing true to the base;
		/// NodeFactory.CreateErrorNode uses it, and all children stay null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlQualifiedNameExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlQualifiedNameExpr(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return TSqlConstants.QualifiedNameExpr; }
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes follow the order Left, Dot, Right; any index outside 0..2 throws
			// ArgumentException, matching SlotCount.
			switch (index) {
			case 0: return slot.Fill(Left);
			case 1: return slot.Fill(Dot);
			case 2: return slot.Fill(Right);
			default: throw new SysArgument("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 3; }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TSqlQualifiedNameExpr,Builder> Factory { 
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlQualifiedNameExpr, Builder> {
			protected override TSqlQualifiedNameExpr CreateErrorNode(ref LocationInfo location) {
				return new TSqlQualifiedNameExpr(ref location);
			}
			
			protected override TSqlQualifiedNameExpr CreateErrorNode(Sequence<PlainAtom> text) {
				return new TSqlQualifiedNameExpr(text);
			}
			
			public override Builder CreateBuilder(TSqlQualifiedNameExpr node) {
				return new Builder(node);
			}
		}

		/// <summary>
		/// Null arguments keep this node's current children, so a null can never clear a child.
		/// Copy(right: r) swaps only Right. The result comes from TSqlEmit and is then registered
		/// through TrackCopy.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlQualifiedNameExpr Copy(SqlExprName left = null, TSqlDotDoubleDotPunctuator dot = null, TSqlSingleNameExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TSqlEmit.Instance.CreateQualifiedNameExpr ((left == null)? Left : left, (dot == default)? Dot : dot, (right == null)? Right : right);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateQualifiedNameExpr (
				ctx.Apply<SqlExprName> (Left),
				ctx.Apply<TSqlDotDoubleDotPunctuator> (Dot),
				ctx.Apply<TSqlSingleNameExpr> (Right));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public override LanguageServices Services {
			get { return TSqlLanguageServices.Instance; }
		}

		static TSqlQualifiedNameExpr()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlQualifiedNameExpr>
		{
			public override long Key {
				get { return TSqlQualifiedNameExpr.uniqueKey; }
			} 

			/// <summary>
			/// Must stay in the same order as CreateObject's reads, or children are mismatched on
			/// load.
			/// </summary>
			protected override void WriteChildren(TSqlQualifiedNameExpr node, SerializerContext ctx)
			{
				ctx.Write (node.Left);
				ctx.Write (node.Dot);
				ctx.Write (node.Right);
			}

			protected override TSqlQualifiedNameExpr CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so deserialized children are not null-checked.
				return new TSqlQualifiedNameExpr (
					(SqlExprName)ctx.Read(),
					(TSqlDotDoubleDotPunctuator)ctx.Read(),
					(TSqlSingleNameExpr)ctx.Read(),
					0);
			}

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlQualifiedNameExpr>
		{
			/// <summary>
			/// Left and Right are Member wrappers that can hold a value or a nested builder, which
			/// the Get/Set builder and slot methods rely on. dot is a plain field with no builder
			/// support.
			/// </summary>
			private Member<SqlExprName> left;
			private TSqlDotDoubleDotPunctuator dot;
			private Member<TSqlSingleNameExpr> right;

			public Builder (TSqlQualifiedNameExpr origin = null)
				: base(origin)
			{
				if (origin != null) {
					left.Value = origin.Left;
					dot = origin.Dot;
					right.Value = origin.Right;
				}
			}

			public override int TypeId {
				get { return TSqlConstants.QualifiedNameExpr; }
			}

			public SqlExprName Left {
				get { return left.Value; }
				set { left.SetValue(value ?? throw new System.ArgumentNullException ("value", "Left value can't be null."), this); }
			} 

			public TBuilder GetLeftBuilder<TNode,TBuilder> (IBuilderFactory<TNode,TBuilder> factory)
				where TNode : SqlExprName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlExprName, TNode, TBuilder> (factory, ref left);
			}
			
			public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExprName
			{
				left.SetBuilder (builder, this);
			}
			
			public MemberProxy<SqlExprName> GetLeftSlot()
			{
				return CreateMemberProxy<Builder, SqlExprName> (this, (builder) => ref builder.left);
			}
			
			public TSqlDotDoubleDotPunctuator Dot {
				get { return dot; }
				// Null is refused only on a fresh builder. With an origin, a null dot makes
				// BuildImpl's Copy keep the origin's Dot.
				set {
					if (Origin == null && value == null)
						throw new System.ArgumentNullException ("value", "Dot value can't be null.");
					dot = value; SetModified ();
				}
			}
			
			public TSqlSingleNameExpr Right {
				get { return right.Value; }
				set { right.SetValue(value ?? throw new System.ArgumentNullException ("value", "Right value can't be null."), this); }
			} 

			public TBuilder GetRightBuilder<TNode,TBuilder> (IBuilderFactory<TNode,TBuilder> factory)
				where TNode : TSqlSingleNameExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<TSqlSingleNameExpr, TNode, TBuilder> (factory, ref right);
			}
			
			public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TSqlSingleNameExpr
			{
				right.SetBuilder (builder, this);
			}
			
			public MemberProxy<TSqlSingleNameExpr> GetRightSlot()
			{
				return CreateMemberProxy<Builder, TSqlSingleNameExpr> (this, (builder) => ref builder.right);
			}

			/// <summary>
			/// With an origin, Copy lets null members fall back to the origin's children and tracks
			/// the copy. Otherwise TSqlEmit builds the node from scratch, and a missing member's
			/// ArgumentNullException becomes the builder's missing-member exception.
			/// </summary>
			protected override TSqlQualifiedNameExpr BuildImpl ()
			{
				if (Origin != null) {
					return Origin.Copy (left.GetValue(), dot, right.GetValue(), CopyTrackerToken);
				}
				try {
					return TSqlEmit.Instance.QualifiedNameExpr (left.GetValue(), dot, right.GetValue());
				} catch (System.ArgumentNullException e) {
					throw GetMissingMemberException (e);
				}
			}
		}
	}
}
