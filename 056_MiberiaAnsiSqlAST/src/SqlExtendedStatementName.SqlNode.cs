/*
 * Represents an extended statement name as an immutable node with an optional scope-option keyword
 * and a required simple value specification. Only the value specification is checked for null. The
 * scope option is an Option value that may be empty, and it fills slots, serializes and is read
 * back through Option's own methods. Copy, Replace and Builder create nodes through
 * SqlEmit.Instance. Builder keeps the scope option as a plain keyword field and the value
 * specification as an editable member with nested-builder and slot-proxy access. Slots and
 * serialization both order the scope option before the value specification.
 */
#pragma warning disable 109
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
	public class SqlExtendedStatementName	: SqlCompound
	{	
		public readonly Option<SqlScopeOptionKeyword> ScopeOption;
		public readonly SqlSimpleValueSpecification ValueSpecification;
		public const string NodeName = "ExtendedStatementName";
		private static NodeFactory factory;
		#region Constructors
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlSimpleValueSpecification valueSpecification)
		{
			// Only ValueSpecification can make construction fail; an empty scope option is
			// allowed.
			var nullMember = valueSpecification == null ? nameof(ValueSpecification) : null;
			if(nullMember != null)
			{
				throw new ArgumentNullException(nullMember, "SqlExtendedStatementName must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// MemberValidation runs first and either throws or yields true, so scopeOption always
		/// reaches the filler overload and the default branch is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlExtendedStatementName(Option<SqlScopeOptionKeyword> scopeOption, SqlSimpleValueSpecification valueSpecification) : this(MemberValidation(valueSpecification) ? scopeOption : default, valueSpecification, 0) { }

		[ExcludeFromCodeCoverage]
		internal SqlExtendedStatementName(Option<SqlScopeOptionKeyword> scopeOption, SqlSimpleValueSpecification valueSpecification, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(valueSpecification) ? scopeOption : default, valueSpecification) { }

		/// <summary>
		/// This unvalidated overload is singled out by the int filler; the serializer calls it
		/// directly after reading both children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlExtendedStatementName(Option<SqlScopeOptionKeyword> scopeOption, SqlSimpleValueSpecification valueSpecification, int __filler)
		: base(0)
		{
			this.ScopeOption = scopeOption;
			this.ValueSpecification = valueSpecification;
		}
		[ExcludeFromCodeCoverage]
		protected SqlExtendedStatementName(ref LocationInfo locationInfo, Option<SqlScopeOptionKeyword> scopeOption, SqlSimpleValueSpecification valueSpecification)
			: base(ref locationInfo, false)
		{
			this.ScopeOption = scopeOption;
			this.ValueSpecification = valueSpecification;
		}
		[ExcludeFromCodeCoverage]
		protected SqlExtendedStatementName(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SqlExtendedStatementName(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SqlExtendedStatementName(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{		
		}
		[ExcludeFromCodeCoverage]
		protected SqlExtendedStatementName(PlainAtom node)
			: base(node)
		{		
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.ExtendedStatementName; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0)
			{
				// The option fills the slot itself, so handling an empty scope option is left to
				// Option.Fill; index 1 is the value specification, and any index past 1 throws.
				return ScopeOption.Fill(ref slot);
			}
			if(index == 1)
			{
				return slot.Fill(ValueSpecification);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		[ExcludeFromCodeCoverage]
		public static Factory<SqlExtendedStatementName,Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory());}
		}
		[ExcludeFromCodeCoverage]
		public SqlExtendedStatementName Copy(Option<SqlScopeOptionKeyword>? scopeOption = null, SqlSimpleValueSpecification valueSpecification = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			
			// The nullable wrapper separates "not given" from "given": null keeps this node's
			// scope option, while any supplied Option replaces it, whether or not it holds a
			// keyword.
			var result = SqlEmit.Instance.CreateExtendedStatementName(
				scopeOption != null ? scopeOption.Value : this.ScopeOption, valueSpecification ?? this.ValueSpecification);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both the optional scope option and the value specification pass through ctx.Apply
			// before the replacement node is built.
			return SqlEmit.Instance.CreateExtendedStatementName(ctx.Apply(ScopeOption), ctx.Apply(ValueSpecification));
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlExtendedStatementName,Builder>
		{
			protected override SqlExtendedStatementName CreateErrorNode(ref LocationInfo location)
			{
				return new SqlExtendedStatementName(ref location);
			}
			protected override SqlExtendedStatementName CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlExtendedStatementName(text);
			}
			public override Builder CreateBuilder(SqlExtendedStatementName node)
			{
				return new Builder(node);
			}		
		}
		#endregion
		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlExtendedStatementName>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(SqlExtendedStatementName node, SerializerContext ctx)
			{
				// The scope option writes itself first, and Option<SqlScopeOptionKeyword>.Read in
				// CreateObject consumes it before the value specification is read, so both sides
				// must keep this order.
				node.ScopeOption.Serialize(ctx);
				ctx.Write(node.ValueSpecification);
			}
			protected override SqlExtendedStatementName CreateObject(SerializerContext ctx)
			{
				return new SqlExtendedStatementName(Option<SqlScopeOptionKeyword>.Read(ctx), (SqlSimpleValueSpecification)ctx.Read(), 0);
			}
		}
		private const long uniqueKey = 639276723486274482L;
		#endregion
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlExtendedStatementName>
		{
			/// <summary>
			/// Stores the scope option as a bare keyword; it stays null when there is no origin or
			/// the origin's option was empty.
			/// </summary>
			private SqlScopeOptionKeyword scopeOption;
			Member<SqlSimpleValueSpecification> valueSpecification;
			public Builder(SqlExtendedStatementName origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					// Value is read only after HasValue is checked, so only a present option is
					// copied into the field.
					if(origin.ScopeOption.HasValue) this.scopeOption = origin.ScopeOption.Value;
					this.valueSpecification.Value = origin.ValueSpecification;
				}
			}
			public override int TypeId { get { return SqlConstants.ExtendedStatementName; } }
			public SqlScopeOptionKeyword ScopeOption
			{
				get
				{
					return this.scopeOption;
				}
				set
				{
					this.scopeOption = value;
					// Because this is a plain field, the change is flagged by hand here, whereas
					// the value specification member is updated through SetValue with this
					// builder.
					SetModified();
				}
			}
			public SqlSimpleValueSpecification ValueSpecification
			{
				get
				{
					return this.valueSpecification.Value;
				}
				set
				{
					this.valueSpecification.SetValue(value == null ?
						throw new ArgumentNullException ("value", "ValueSpecification value can't be null.") :
						value, this);
				}
			}
			/// <summary>
			/// Gives a typed builder for the value specification via the factory, so the member can
			/// be edited in place.
			/// </summary>
			public TBuilder GetValueSpecificationBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
			 where TNode : SqlSimpleValueSpecification
			 where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlSimpleValueSpecification,TNode,TBuilder>(factory, ref this.valueSpecification);
			}
			public void SetValueSpecificationBuilder<TNode>(IAstBuilder<TNode> builder)
			 where TNode : SqlSimpleValueSpecification
			{
				((IAstBuilder<SqlSimpleValueSpecification>) builder).SetBuilder(ref this.valueSpecification, this);
			}
			public MemberProxy<SqlSimpleValueSpecification> GetValueSpecificationSlot()
			{
				return CreateMemberProxy<Builder, SqlSimpleValueSpecification>(this, static b => ref b.valueSpecification);
			}
			protected override SqlExtendedStatementName BuildImpl()
			{
				if(Origin != null)
				{
					// The keyword field is passed where Copy expects a nullable Option, so it
					// counts as supplied and replaces the origin's scope option instead of falling
					// back to it.
					return Origin.Copy(this.scopeOption, valueSpecification.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an origin, SqlEmit.Instance receives the value specification first
					// and the scope option second; a missing value specification raises
					// ArgumentNullException, which is rethrown as the builder's missing-member
					// error.
					return SqlEmit.Instance.ExtendedStatementName(valueSpecification.GetValue(), this.scopeOption);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}
}
