/*
 * Represents the FOR-arguments variant made of an optional keyword followed by an optional mode
 * expression. The immutable node keeps the two members that GetSlot, Replace and the Serializer
 * visit in the order Binary, Mode. The nested Builder edits them and builds either through Copy of
 * an existing node or through TSqlEmit for a new one, and NodeFactory gives builders and error
 * nodes.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlForArgumentsOption : TSqlForArgumentsMode
	{
		public readonly Option<TSqlForOptionsModesKeyword> Binary;
		public readonly Option<SqlExpr> Mode;

		public const string NodeName = "ForArgumentsOption";
		static NodeFactory factory;
		/// <summary>
		/// Reported as Serializer.Key for this node type.
		/// </summary>
		const long uniqueKey = 639276723842493831L;

		[ExcludeFromCodeCoverage]
		static bool MemberValidation()
		{
			// memberName stays null, so no exception is thrown and the constructors receive binary
			// unchanged.
			string memberName = null;
			if (memberName != null) throw new System.ArgumentNullException(memberName, $"{ nameof(TSqlForArgumentsOption) } must not contain null members.");
			return true;
		}

		/// <summary>
		/// Chains to the __filler constructor, which picks the base overload without a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlForArgumentsOption(Option<TSqlForOptionsModesKeyword> binary, Option<SqlExpr> mode) : this(MemberValidation() ? binary : default, mode, 0) { }

		/// <summary>
		/// Records the location and passes false to the base, so the node is not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlForArgumentsOption(Option<TSqlForOptionsModesKeyword> binary, Option<SqlExpr> mode, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? binary : default, mode) { }

		[ExcludeFromCodeCoverage]
		protected TSqlForArgumentsOption(Option<TSqlForOptionsModesKeyword> binary, Option<SqlExpr> mode, int __filler)
			: base(0)
		{
			Binary = binary;
			Mode = mode;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlForArgumentsOption(ref LocationInfo locationInfo, Option<TSqlForOptionsModesKeyword> binary, Option<SqlExpr> mode)
			: base(ref locationInfo, false)
		{
			Binary = binary;
			Mode = mode;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlForArgumentsOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[ExcludeFromCodeCoverage]
		protected internal TSqlForArgumentsOption(Sequence<PlainAtom> text)
			: base(text)
		{ }

		/// <summary>
		/// Builds an error node with both members empty; NodeFactory.CreateErrorNode(ref
		/// LocationInfo) relies on it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlForArgumentsOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected TSqlForArgumentsOption(PlainAtom node)
			: base(node)
		{ }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.ForArgumentsOption; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Only indexes 0 and 1 are valid, matching SlotCount of 2; anything else throws
			// ArgumentException.
			if(index == 0) return Binary.Fill(ref slot);
			if(index == 1) return Mode.Fill(ref slot);
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public new static Factory<TSqlForArgumentsOption, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		public TSqlForArgumentsOption Copy(
			Option<TSqlForOptionsModesKeyword>? binary = null, Option<SqlExpr>? mode = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the existing member, so Copy(mode: Option.Empty) clears only
			// Mode while Binary is carried over.
			TSqlForArgumentsOption result = TSqlEmit.Instance.CreateForArgumentsOption(binary ?? Binary, mode ?? Mode);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => TSqlEmit.Instance.CreateForArgumentsOption(ctx.Apply(Binary), ctx.Apply(Mode));

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TSqlForArgumentsOption, Builder>
		{
			protected override TSqlForArgumentsOption CreateErrorNode(ref LocationInfo location) => new TSqlForArgumentsOption(ref location);
			protected override TSqlForArgumentsOption CreateErrorNode(Sequence<PlainAtom> text) => new TSqlForArgumentsOption(text);
			public override Builder CreateBuilder(TSqlForArgumentsOption node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlForArgumentsOption>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(TSqlForArgumentsOption node, SerializerContext ctx)
			{
				// Write order must stay in step with CreateObject, which reads Binary first and
				// Mode second.
				node.Binary.Serialize(ctx);
				node.Mode.Serialize(ctx);
			}

			protected override TSqlForArgumentsOption CreateObject(SerializerContext ctx) => new TSqlForArgumentsOption(Option<TSqlForOptionsModesKeyword>.Read(ctx), Option<SqlExpr>.Read(ctx), 0);
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TSqlForArgumentsOption>
		{
			TSqlForOptionsModesKeyword binary;
			Member<SqlExpr> mode;

			public Builder(TSqlForArgumentsOption origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					// Empty members in the origin leave the builder fields at their defaults.
					if(origin.Binary.HasValue) binary = origin.Binary.Value;
					if(origin.Mode.HasValue) mode.Value = origin.Mode.Value;
				}
			}


			public override int TypeId => TSqlConstants.ForArgumentsOption;

			public TSqlForOptionsModesKeyword Binary
			{
				get { return binary; }
				set { binary = value; SetModified(); }
			}

			public SqlExpr Mode
			{
				get { return mode.Value; }
				set { mode.SetValue(value, this); }
			}
			public TBuilder GetModeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref mode);
			public void SetModeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => mode.SetBuilder(builder, this);
			public MemberProxy<SqlExpr> GetModeSlot() => CreateMemberProxy(this, ls => ref ls.mode);

			protected override TSqlForArgumentsOption BuildImpl()
			{
				if(this.Origin != null)
				{
					// With an origin, Copy keeps the tracker link; the built Mode comes from a
					// child builder if one was set, otherwise from the stored value.
					return Origin.Copy(
						binary, (Option<SqlExpr>?)Option.New(mode.Builder?.Build() ?? mode.Value)
						, CopyTrackerToken
					);
				}

				try
				{
					// Without an origin a new node is emitted from the current fields; unlike the
					// calls-options builder, no comments are passed.
					return TSqlEmit.Instance.ForArgumentsOption(
						binary, mode.Builder?.Build() ?? mode.Value
					);
				}
				catch(System.ArgumentNullException exc)
				{
					// Converts the null-argument error into the builder's missing-member
					// exception.
					throw GetMissingMemberException(exc);
				}
			}
		}
	}
}
