/*
 * Represents one statement node with five child members: a SqlKeyword and two SfKeyword values
 * held as Execute, Dbt and Project, then a name and an arguments clause. The internal constructors
 * reject any null member through MemberValidation, then chain to protected constructors that store
 * the members. The error-node constructors store no members. GetSlot exposes the members in a
 * fixed order 0 to 4, and the Serializer writes and reads them in that same order. Copy, Replace
 * and the nested Builder create new nodes through SfEmit, and the Builder can change only Name and
 * ArgumentsClause.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfExecuteDbtProjectStat : SqlStat, ISqlTopLevelStatement, IScriptTopLevelElement, ISfAst
	{
		#region Constants and Fields

		/// <summary>
		/// Readonly, assigned once in the member-storing constructors; the error-node constructors
		/// leave all five null.
		/// </summary>
		public readonly SqlKeyword Execute;
		public readonly SfKeyword Dbt;
		public readonly SfKeyword Project;
		public readonly ISqlName Name;
		public readonly SfArgumentsClause ArgumentsClause;

		public const string NodeName = "ExecuteDbtProjectStat";

		/// <summary>
		/// The static constructor reads SfLanguageServices.InitToken, so that type is initialized
		/// before any node of this class exists; each instance constructor also reads this field.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// Returned as the Serializer's Key to identify the serializer for this node type.
		/// </summary>
		private const long uniqueKey = 639276724023018712L;

		#endregion

		#region Constructors and Factories

		static SfExecuteDbtProjectStat()
		{
			InitToken = SfLanguageServices.InitToken;
		}

		/// <summary>
		/// The conditional exists only to run MemberValidation before the chained call: it either
		/// throws or returns true, so execute passes through unchanged. The trailing 0 selects the
		/// storing overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfExecuteDbtProjectStat(SqlKeyword execute, SfKeyword dbt, SfKeyword project, ISqlName name, SfArgumentsClause argumentsClause)
			: this(MemberValidation(execute, dbt, project, name, argumentsClause) ? execute : default, dbt, project, name, argumentsClause, 0)
		{
		}

		/// <summary>
		/// Reports only the first null in declaration order; for example, with both dbt and name
		/// null, the exception's parameter name is "Dbt".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword execute, SfKeyword dbt, SfKeyword project, ISqlName name, SfArgumentsClause argumentsClause)
		{
			var parameter =
					execute == null ? "Execute" :
					dbt == null ? "Dbt" :
					project == null ? "Project" :
					name == null ? "Name" :
					argumentsClause == null ? "ArgumentsClause" :
					default;

			if (parameter != null)
			{
				throw new ArgumentNullException(parameter, $"SfExecuteDbtProjectStat must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Stores the members without validation; the __filler argument only tells this overload
		/// apart. Serializer.CreateObject calls it directly, so deserialized nodes skip the null
		/// check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfExecuteDbtProjectStat(SqlKeyword execute, SfKeyword dbt, SfKeyword project, ISqlName name, SfArgumentsClause argumentsClause, int __filler)
			: base(0)
		{
			_ = InitToken;
			this.Execute = execute;
			this.Dbt = dbt;
			this.Project = project;
			this.Name = name;
			this.ArgumentsClause = argumentsClause;
		}
		/// <summary>
		/// Same validate-then-store path as above, but it keeps source location; the base call with
		/// false marks the node as not being an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfExecuteDbtProjectStat(SqlKeyword execute, SfKeyword dbt, SfKeyword project, ISqlName name, SfArgumentsClause argumentsClause, ref LocationInfo locationInfo)
			 : this(ref locationInfo, MemberValidation(execute, dbt, project, name, argumentsClause) ? execute : default, dbt, project, name, argumentsClause)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfExecuteDbtProjectStat(ref LocationInfo locationInfo, SqlKeyword execute, SfKeyword dbt, SfKeyword project, ISqlName name, SfArgumentsClause argumentsClause)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Execute = execute;
			this.Dbt = dbt;
			this.Project = project;
			this.Name = name;
			this.ArgumentsClause = argumentsClause;
		}

		/// <summary>
		/// Builds an error node from a location only, with all members left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfExecuteDbtProjectStat(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Used by NodeFactory to create an error node from raw text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfExecuteDbtProjectStat(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SfExecuteDbtProjectStat(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SfExecuteDbtProjectStat(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		#endregion

		#region AST Implementation

		[ExcludeFromCodeCoverage]
		protected override int AstType => SfConstants.ExecuteDbtProjectStat;

		/// <summary>
		/// Valid indices are 0 to 4, matching SlotCount; any other index throws ArgumentException.
		/// The order must stay the same as in Serializer.WriteChildren.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Execute);
				case 1: return slot.Fill(this.Dbt);
				case 2: return slot.Fill(this.Project);
				case 3: return slot.Fill(this.Name);
				case 4: return slot.Fill(this.ArgumentsClause);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => SfLanguageServices.Instance;

		#endregion

		#region ICopyable Implementation

		/// <summary>
		/// The NodeFactory is created on first access and then cached in the field below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SfExecuteDbtProjectStat, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfExecuteDbtProjectStat, Builder>
		{
			protected override SfExecuteDbtProjectStat CreateErrorNode(ref LocationInfo location)
			{
				return new SfExecuteDbtProjectStat(ref location);
			}
			protected override SfExecuteDbtProjectStat CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfExecuteDbtProjectStat(text);
			}
			public override Builder CreateBuilder(SfExecuteDbtProjectStat node) { return new Builder(node); }
		}

		/// <summary>
		/// The three keywords are always taken from this node. A null argument means "keep the
		/// current value", so Copy cannot clear Name or ArgumentsClause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfExecuteDbtProjectStat Copy(ISqlName name = null, SfArgumentsClause argumentsClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = SfEmit.Instance.CreateExecuteDbtProjectStat (this.Execute, this.Dbt, this.Project, name ?? this.Name, argumentsClause ?? this.ArgumentsClause);
			this.TrackCopy ( newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Passes each member through ctx in slot order and builds the result through SfEmit,
		/// validating it like any new node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SfEmit.Instance.CreateExecuteDbtProjectStat(ctx.Apply<SqlKeyword>(this.Execute), ctx.Apply<SfKeyword>(this.Dbt), ctx.Apply<SfKeyword>(this.Project), ctx.Apply<ISqlName>(this.Name), ctx.Apply<SfArgumentsClause>(this.ArgumentsClause));
		}

		#endregion

		/// <summary>
		/// WriteChildren and CreateObject must use the same order, because CreateObject reads the
		/// values back in sequence and casts each one to the type of that position.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfExecuteDbtProjectStat>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SfExecuteDbtProjectStat node, SerializerContext ctx)
			{
				ctx.Write(node.Execute);
				ctx.Write(node.Dbt);
				ctx.Write(node.Project);
				ctx.Write(node.Name);
				ctx.Write(node.ArgumentsClause);
			}

			protected override SfExecuteDbtProjectStat CreateObject(SerializerContext ctx)
			{
				return new SfExecuteDbtProjectStat((SqlKeyword)ctx.Read(), (SfKeyword)ctx.Read(), (SfKeyword)ctx.Read(), (ISqlName)ctx.Read(), (SfArgumentsClause)ctx.Read(), 0);
			}
		}

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfExecuteDbtProjectStat>
		{
			#region Constructors and Factories

			/// <summary>
			/// Only Name and ArgumentsClause are copied from the origin; the keywords are not held
			/// by the builder.
			/// </summary>
			public Builder(SfExecuteDbtProjectStat origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.name.Value = origin.Name;
					this.argumentsClause.Value = origin.ArgumentsClause;
				}
			}

			#endregion

			public override int TypeId => SfConstants.ExecuteDbtProjectStat;

			#region Slot 'Name'

			private Member<ISqlName> name;

			public ISqlName Name
			{
				get { return this.name.Value; }
				// Rejects null, so a value can be replaced but not cleared through this setter.
				set
				{
					this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
				}
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<ISqlName, TNode, TBuilder>(factory, ref this.name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlName
			{
				this.name.SetBuilder(builder, this);
			}

			public MemberProxy<ISqlName> GetNameSlot()
			{
				return CreateMemberProxy<Builder, ISqlName>(this, it => ref it.name);
			}

			#endregion

			#region Slot 'ArgumentsClause'

			private Member<SfArgumentsClause> argumentsClause;

			public SfArgumentsClause ArgumentsClause
			{
				get { return this.argumentsClause.Value; }
				set
				{
					this.argumentsClause.SetValue(value ?? throw new ArgumentNullException("value", "ArgumentsClause value can't be null."), this);
				}
			}

			public TBuilder GetArgumentsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SfArgumentsClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SfArgumentsClause, TNode, TBuilder>(factory, ref this.argumentsClause);
			}

			public void SetArgumentsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SfArgumentsClause
			{
				this.argumentsClause.SetBuilder(builder, this);
			}

			public MemberProxy<SfArgumentsClause> GetArgumentsClauseSlot()
			{
				return CreateMemberProxy<Builder, SfArgumentsClause>(this, it => ref it.argumentsClause);
			}

			#endregion

			#region Building

			/// <summary>
			/// If there is an origin, the result is a Copy that keeps its keywords. Otherwise a new
			/// node is created from the name, arguments and Comments, and an ArgumentNullException
			/// from that call is turned into the builder's missing-member exception.
			/// </summary>
			protected override SfExecuteDbtProjectStat BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.name.GetValue(), this.argumentsClause.GetValue(), this.CopyTrackerToken);
				}
				try
				{
					return SfEmit.Instance.ExecuteDbtProjectStat(this.name.GetValue(), this.argumentsClause.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}

			#endregion
		}

		#endregion
	}
}
