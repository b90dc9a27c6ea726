/*
 * Represents a syntax node with two readonly members, a keyword and an argument list, that serves
 * as both a create-table option and a view specification. Internal constructors check both members
 * for null before delegating to protected constructors that only store them. The Serializer also
 * uses the storing constructor, and NodeFactory creates error nodes that leave the members unset.
 * Generic tree code reads the children through GetSlot and SlotCount, and Replace rebuilds the
 * node from transformed children. The Builder edits only the argument list and creates new nodes
 * through SqlEmit, either as a tracked copy of its origin or from scratch.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.AnsiSql.AST
{
	public class SqlTableProperties : SqlCompound, ISqlCreateTableOption, ISqlViewSpecification
	{
		#region Members
		/// <summary>
		/// Copy always reuses this keyword instance, and the Builder has no setter for it.
		/// </summary>
		public readonly SqlKeyword Tblproperties;
		public readonly SqlArgumentList Arguments;
		#endregion
		public const string NodeName = "TableProperties";
		private static NodeFactory factory = null;
		/// <summary>
		/// Key under which the Serializer is registered; serialized nodes of this type are matched
		/// to it through this value.
		/// </summary>
		private const long uniqueKey = 638526797616050220L;
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword tblproperties,
			SqlArgumentList arguments)
		{
			// Members are checked in declaration order and only the first null one is named, so
			// with both null the exception reports Tblproperties.
			var memberName =
				tblproperties == null ? "Tblproperties" : 
				arguments == null ? "Arguments" : 
				null;
			if (memberName != null)
			{
				throw new ArgumentNullException(memberName, "SqlTableProperties must not contain null members.");
			}
			// Returns true instead of void so the check can run inside a constructor initializer
			// expression.
			return true;
		}
		
		/// <summary>
		/// The ternary always yields tblproperties, because MemberValidation either returns true or
		/// throws, so the null check runs before the storing constructor assigns the fields.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlTableProperties(
			SqlKeyword tblproperties,
			SqlArgumentList arguments)
				: this(
					MemberValidation(
						tblproperties,
						arguments) ? tblproperties : null,
					arguments, 0)
		{
		}
		
		/// <summary>
		/// Stores the members without null checks; the unused int parameter only gives this
		/// overload a signature distinct from the validating one, and the Serializer passes 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlTableProperties(
			SqlKeyword tblproperties,
			SqlArgumentList arguments, int __filler)
				: base(0)
		{
			this.Tblproperties = tblproperties;
			this.Arguments = arguments;
		}
		
		/// <summary>
		/// Same validation as the constructor above, but the source location is passed on to the
		/// location-aware storing constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlTableProperties(
			SqlKeyword tblproperties,
			SqlArgumentList arguments, ref LocationInfo locationInfo)
				: this(ref locationInfo, MemberValidation(
						tblproperties,
						arguments) ? tblproperties : null, arguments)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlTableProperties(
			ref LocationInfo locationInfo,
			SqlKeyword tblproperties,
			SqlArgumentList arguments)
				: base(ref locationInfo, false)
		{
			this.Tblproperties = tblproperties;
			this.Arguments = arguments;
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlTableProperties(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SqlTableProperties(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// Error-node constructor used by NodeFactory: passes true as the base error flag and
		/// leaves both members null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlTableProperties(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlTableProperties(PlainAtom node) : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.TableProperties;
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the keyword and 1 the argument list; this order matches SlotCount and the
			// serializer, and any other index throws.
			switch (index)
			{
				case 0: return slot.Fill(Tblproperties);
				case 1: return slot.Fill(Arguments);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;
		
		/// <summary>
		/// The factory is created on first access and then cached in a static field shared by every
		/// instance.
		/// </summary>
		[ExcludeFromCodeCoverage]

		public static new Zenletia.Common.AST.Factory<SqlTableProperties, Builder> Factory => factory ?? (factory = new NodeFactory());
		
		[ExcludeFromCodeCoverage]
		public SqlTableProperties Copy(SqlArgumentList arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The keyword always comes from this node; a null arguments parameter means keep the
			// current list, so Copy cannot clear it.
			SqlTableProperties ret = SqlEmit.Instance.CreateTableProperties(Tblproperties,  arguments ?? this.Arguments);
			TrackCopy(ret, trackerTokenSource);
			return ret;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacer is applied to both children, including the keyword, and a fresh node is
			// built from the results.
			return SqlEmit.Instance.CreateTableProperties(ctx.Apply(Tblproperties),  ctx.Apply(Arguments));
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<SqlTableProperties, Builder>
		{
			protected override SqlTableProperties CreateErrorNode(ref LocationInfo location)
			{
				return new SqlTableProperties(ref location);
			}
			protected override SqlTableProperties CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlTableProperties(text);
			}
			public override Builder CreateBuilder(SqlTableProperties node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlTableProperties>
		{
			public override long Key => uniqueKey;
			
			protected override void WriteChildren(SqlTableProperties node, SerializerContext ctx)
			{
				// The write order must match the Read order in CreateObject: keyword first, then
				// arguments.
				ctx.Write(node.Tblproperties);
				ctx.Write(node.Arguments);
			}
			
			protected override SqlTableProperties CreateObject(SerializerContext ctx)
			{
				// Uses the non-validating constructor, so the cast children are not checked for
				// null.
				return new SqlTableProperties(
					(SqlKeyword)ctx.Read(),
					(SqlArgumentList)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		
		public new class Builder : CompoundBuilder<SqlTableProperties>
		{
			
			public Builder(SqlTableProperties origin = null) : base(origin)
			{
				// With an origin, the argument list is seeded from it; otherwise it stays unset
				// until assigned.
				if (origin != null)
				{
					arguments.Value = origin.Arguments;
				}
			}
			public override int TypeId => SqlConstants.TableProperties;
			private Member<SqlArgumentList> arguments;
			public SqlArgumentList Arguments
			{ 
				get { return arguments.Value; }
				// Null is rejected at assignment, so the stored value cannot be cleared through
				// this setter.
				set { arguments.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Arguments value can't be null."), this); } 
			}
			public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlArgumentList
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Lets the base builder supply a nested builder for the argument list; BuildImpl
				// later prefers that builder's result over the stored value.
				return ((IBaseBuilder)this).GetBuilder(factory, ref arguments);
			}
			
			public SqlArgumentList.Builder GetArgumentsBuilder()
			{
				return GetArgumentsBuilder(SqlArgumentList.Factory);
			}
			public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlArgumentList
			{
				arguments.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlArgumentList> GetArgumentsSlot()
			{
				// The proxy reaches the member field by reference, so callers work on the
				// builder's own slot.
				return CreateMemberProxy(this, (builder) => ref builder.arguments);
			}
			
			protected override SqlTableProperties BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, the result is a tracked copy that keeps the origin's
					// keyword, and a nested arguments builder takes precedence over the stored
					// value.
					return Origin.Copy(arguments.Builder?.Build() ?? arguments.Value, this.CopyTrackerToken);
				}
				try
				{
					// Without an origin, SqlEmit creates the node together with the builder's
					// comments; if the argument list is missing, the ArgumentNullException is
					// rethrown as a missing-member exception.
					return SqlEmit.Instance.TableProperties(arguments.Builder?.Build() ?? arguments.Value, this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
