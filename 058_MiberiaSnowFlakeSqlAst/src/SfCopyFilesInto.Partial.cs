/*
 * Holds a mutable builder for SfCopyFilesInto in which only the Destination and Source expressions
 * can be edited. Each of those members holds either a direct value or a nested child builder.
 * BuildImpl does one of two things. With an origin node, it copies that node and keeps the
 * origin's keywords. Without one, it emits a fresh node through SfEmit and turns an
 * ArgumentNullException into the builder's missing-member error.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;

namespace Miberia.SnowFlake.Sql.Ast;

public partial class SfCopyFilesInto : SqlStat, ISqlTopLevelStatement, global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement, ISfAst
{
	[ExcludeFromCodeCoverage()]
	public class Builder : CompoundBuilder<SfCopyFilesInto>
	{
		/// <summary>
		/// Only the two expression members are stored here. The four keywords are never held by the
		/// builder, and they come from the origin or from SfEmit.
		/// </summary>
		private BaseBuilder.Member<SqlExpr> destination;
		private BaseBuilder.Member<SqlExpr> source;

		public SqlExpr Destination
		{
			get { return destination.Value; }
			// Null is rejected at assignment time, so an explicit null can never reach BuildImpl
			// through this setter.
			set { destination.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Destination value can't be null."), this); }
		}

		public TBuilder GetDestinationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			// The member is passed by ref, so the shared helper updates this builder's own field
			// and not a copy.
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref destination);
		}

		public void SetDestinationBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
		{
			destination.SetBuilder(builder, this);
		}

		public MemberProxy<SqlExpr> GetDestinationSlot()
		{
			// The static lambda returns a ref to the field. The proxy therefore reads and writes
			// this builder's destination member directly.
			return CreateMemberProxy(this, static builder => ref builder.destination);
		}

		public SqlExpr Source
		{
			get { return source.Value; }
			set { source.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Source value can't be null."), this); }
		}

		public TBuilder GetSourceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref source);
		}

		public void SetSourceBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
		{
			source.SetBuilder(builder, this);
		}

		public MemberProxy<SqlExpr> GetSourceSlot()
		{
			return CreateMemberProxy(this, static builder => ref builder.source);
		}

		public Builder(SfCopyFilesInto origin = null)
			: base(origin)
		{
			// An existing node seeds both members from its expressions. With no origin, both start
			// unset and must be filled before building.
			if (origin != null)
			{
				destination.Value = origin.Destination;
				source.Value = origin.Source;
			}
		}

		public override int TypeId { get { return SfConstants.CopyFilesInto; } }

		protected override SfCopyFilesInto BuildImpl()
		{
			// The origin path keeps the origin's keywords, swaps in the current expressions, and
			// records the copy under CopyTrackerToken.
			if (Origin != null)
				return Origin.Copy(destination.GetValue(), source.GetValue(), CopyTrackerToken);

			// An ArgumentNullException from the emit call is rethrown through
			// GetMissingMemberException, so callers see which builder member was missing rather
			// than a raw parameter error.
			try {
				return SfEmit.Instance.CopyFilesInto(destination.GetValue(), source.GetValue(), comments: Comments);
			} catch (ArgumentNullException ex) {
				throw GetMissingMemberException(ex);
			}
		}
	}
}
