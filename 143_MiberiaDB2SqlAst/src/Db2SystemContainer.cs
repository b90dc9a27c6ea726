/*
 * Models a DB2 system container clause as an immutable syntax node: a USING keyword, parentheses
 * around a comma-separated list of container expressions, and an optional ON DB PARTITIONS clause.
 * The internal constructors check that the four required children are non-null before storing
 * them. The protected overloads store without checks and serve the serializer and error nodes.
 * GetSlot, WriteChildren, CreateObject and Replace all walk the children in the same source order.
 * Edits go through Copy or the nested Builder, which produce a new node rather than changing this
 * one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2SystemContainer :
			Db2Compound
	{
		public const string NodeName = "SystemContainer";

		/// <summary>
		/// Created lazily on the first read of Factory and then reused for every later call.
		/// </summary>
		private static NodeFactory factory;

		public readonly SqlKeyword Using;

		public readonly SqlPunctuator Lpar;

		/// <summary>
		/// Container expressions interleaved with their separating comma tokens; required, and
		/// checked for null by MemberValidation.
		/// </summary>
		public readonly Sequence<SqlExpr, SqlComma> Containers;

		public readonly SqlPunctuator Rpar;

		/// <summary>
		/// May be empty; it is the only child the validating constructors do not check for null.
		/// </summary>
		public readonly Option<Db2OnDBPartitionsClause> OnDBPartitions;

		#region AST Necessities

		/// <summary>
		/// Returned by Serializer.Key to identify this node type to the serializer.
		/// </summary>
		private const long uniqueKey = 639276723740814270L;

		[ExcludeFromCodeCoverage]
		internal Db2SystemContainer(SqlKeyword @using, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> containers, SqlPunctuator rpar, Option<Db2OnDBPartitionsClause> onDBPartitions)
			:	this(MemberValidation(@using, lpar, containers, rpar) ? @using : null, lpar, containers, rpar, onDBPartitions, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword @using, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> containers, SqlPunctuator rpar)
		{
			string argName;
			// Checks the children in declaration order and reports only the first null one; for
			// example, with both Lpar and Rpar null the exception names "Lpar".
			argName = null == @using ? "Using" : null == lpar ? "Lpar" : null == containers ? "Containers" : null == rpar ? "Rpar" : null;
			if(null != argName)
				throw new ArgumentNullException(argName, "Db2SystemContainer must not contain null members.");
			// Returns a bool only so the check can sit inside a constructor initializer
			// expression.
			return true;
		}

		/// <summary>
		/// Stores the children without any null checks; the serializer and the first validating
		/// constructor reach it, and __filler only distinguishes its signature.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2SystemContainer(SqlKeyword @using, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> containers, SqlPunctuator rpar, Option<Db2OnDBPartitionsClause> onDBPartitions, int __filler)
			:	base(0)
		{
			this.Using = @using;
			this.Lpar = lpar;
			this.Containers = containers;
			this.Rpar = rpar;
			this.OnDBPartitions = onDBPartitions;
		}

		/// <summary>
		/// Same null check as the first constructor, but keeps the source location passed by
		/// reference.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2SystemContainer(SqlKeyword @using, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> containers, SqlPunctuator rpar, Option<Db2OnDBPartitionsClause> onDBPartitions, ref LocationInfo locationInfo)
			:	this(ref locationInfo, MemberValidation(@using, lpar, containers, rpar) ? @using : null, lpar, containers, rpar, onDBPartitions)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2SystemContainer(ref LocationInfo locationInfo, SqlKeyword @using, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> containers, SqlPunctuator rpar, Option<Db2OnDBPartitionsClause> onDBPartitions)
			:	base(ref locationInfo, false)
		{
			this.Using = @using;
			this.Lpar = lpar;
			this.Containers = containers;
			this.Rpar = rpar;
			this.OnDBPartitions = onDBPartitions;
		}

		/// <summary>
		/// Records only location and error flag; all children stay null, so code reading an error
		/// node must not assume they are set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2SystemContainer(ref LocationInfo locationInfo, bool isError)
			:	base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text tokens; the children of this class are left unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2SystemContainer(Sequence<PlainAtom> text)
			:	base(text)
		{
		}

		/// <summary>
		/// Passes isError as true; this is the location-only error node that NodeFactory creates.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2SystemContainer(ref LocationInfo locationInfo)
			:	base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2SystemContainer(PlainAtom node)
			:	base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.SystemContainer; } }

		/// <summary>
		/// Maps slot indexes 0 to 4 to the children in source order; indexes 2 and 4 delegate to
		/// the sequence and the option, which fill the slot themselves.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
			case 0: return slot.Fill(this.Using);
			case 1: return slot.Fill(this.Lpar);
			case 2: return this.Containers.Fill(ref slot);
			case 3: return slot.Fill(this.Rpar);
			case 4: return this.OnDBPartitions.Fill(ref slot);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must match the number of cases GetSlot handles.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

		[ExcludeFromCodeCoverage]
		public static Factory<Db2SystemContainer, Builder> Factory
		{
			get {	return Db2SystemContainer.factory ?? (Db2SystemContainer.factory = new NodeFactory());	}
		}

		/// <summary>
		/// Only Containers and OnDBPartitions can be replaced; a null argument keeps the current
		/// value, while an Option without a value replaces the clause with an empty one. For
		/// example, Copy(containers: list) keeps the keyword, parentheses and partitions clause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2SystemContainer Copy(Sequence<SqlExpr, SqlComma> containers = default(Sequence<SqlExpr, SqlComma>), Option<Db2OnDBPartitionsClause>? onDBPartitions = default(Option<Db2OnDBPartitionsClause>?), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Built through Db2Emit; the result is then passed to TrackCopy together with the
			// token source.
			var result = Db2Emit.Instance.CreateSystemContainer(this.Using, this.Lpar, containers ?? this.Containers, this.Rpar, onDBPartitions != null ? onDBPartitions.Value : this.OnDBPartitions);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Passes every child, including the optional clause, through ctx.Apply and builds the
		/// result via Db2Emit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateSystemContainer(ctx.Apply(this.Using), ctx.Apply(this.Lpar), ctx.Apply(this.Containers), ctx.Apply(this.Rpar), ctx.Apply(this.OnDBPartitions));
		}

		/// <summary>
		/// Supplies the error nodes and builders behind the static Factory property.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory :
				Factory<Db2SystemContainer, Builder>
		{
			protected override Db2SystemContainer CreateErrorNode(ref LocationInfo location)
			{
				return new Db2SystemContainer(ref location);
			}

			protected override Db2SystemContainer CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2SystemContainer(text);
			}

			public override Builder CreateBuilder(Db2SystemContainer node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The Export attribute makes this serializer discoverable through MEF composition as an
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer :
			Compound.CompoundSerializer<Db2SystemContainer>
		{
			public override long Key { get { return Db2SystemContainer.uniqueKey; } }

			/// <summary>
			/// Writes the children in slot order; CreateObject must read them back in exactly this
			/// order, so a change to one needs the same change to the other.
			/// </summary>
			protected override void WriteChildren(Db2SystemContainer node, SerializerContext ctx)
			{
				ctx.Write(node.Using);
				ctx.Write(node.Lpar);
				node.Containers.Serialize(ctx);
				ctx.Write(node.Rpar);
				node.OnDBPartitions.Serialize(ctx);
			}

			/// <summary>
			/// Uses the unchecked storing constructor, so children are not validated for null and
			/// no source location is attached.
			/// </summary>
			protected override Db2SystemContainer CreateObject(SerializerContext ctx)
			{
				return new Db2SystemContainer((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), Option<Db2OnDBPartitionsClause>.Read(ctx), 0);
			}
		}

		/// <summary>AST builder class for: Db2SystemContainer.</summary>
		[ExcludeFromCodeCoverage]
		public class Builder :
				CompoundBuilder<Db2SystemContainer>
		{
			/// <summary>
			/// Only Containers and the partitions clause are copied from origin; the keyword and
			/// parentheses are not held by the builder and reach the result through Origin.Copy
			/// when an origin exists.
			/// </summary>
			public Builder(Db2SystemContainer origin = null)
				:	base(origin)
			{
				if(null != origin)
				{
					this.containers = origin.Containers;
					if(origin.OnDBPartitions.HasValue)
						this.onDBPartitions.Value = origin.OnDBPartitions.Value;
				}
			}

			public override int TypeId { get { return Db2Constants.SystemContainer; } }

			SequenceBuilder<SqlExpr, SqlComma> containersBuilder;
			/// <summary>
			/// Created on first access from the current containers value and cached; BuildImpl
			/// prefers its output over the containers field.
			/// </summary>
			public SequenceBuilder<SqlExpr, SqlComma> ContainersBuilder { get { return this.containersBuilder == null ? this.containersBuilder = CreateSequenceBuilder<SqlExpr, SqlComma>(this.containers) : this.containersBuilder; } }

			Sequence<SqlExpr, SqlComma> containers;
			public Sequence<SqlExpr, SqlComma> Containers
			{
				get {	return this.containers; }
				// Dropping the cached sequence builder keeps a stale builder from overriding the
				// value just set.
				set {	this.containers = value; SetModified(); this.containersBuilder = null; }
			}

			/// <summary>
			/// Holds either a plain clause or a nested builder; BuildImpl builds the nested builder
			/// when one is set.
			/// </summary>
			Member<Db2OnDBPartitionsClause> onDBPartitions;
			public Db2OnDBPartitionsClause OnDBPartitions
			{
				get {	return this.onDBPartitions.Value; }
				set {	this.onDBPartitions.SetValue(value, this); }
			}
			public TBuilder GetOnDBPartitionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)	where TNode : Db2OnDBPartitionsClause	where TBuilder : BaseBuilder, IAstBuilder<TNode>
				{	return GetBuilder(factory, ref this.onDBPartitions);	}
			public Db2OnDBPartitionsClause.Builder GetOnDBPartitionsBuilder()
				{	return GetOnDBPartitionsBuilder(Db2OnDBPartitionsClause.Factory);	}
			public void SetOnDBPartitionsBuilder<TNode>(IAstBuilder<TNode> builder)	where TNode : Db2OnDBPartitionsClause
				{	this.onDBPartitions.SetBuilder(builder, this);	}

			static MemberAccessor<Db2OnDBPartitionsClause, Builder> onDBPartitionsAccessor;
			/// <summary>
			/// The accessor is shared by all builders of this type and created once, on first use.
			/// </summary>
			public MemberProxy<Db2OnDBPartitionsClause> GetOnDBPartitionsSlot()
				{ return CreateMemberProxy(this, onDBPartitionsAccessor ?? (onDBPartitionsAccessor = new MemberAccessor<Db2OnDBPartitionsClause, Builder>(builder => ref builder.onDBPartitions))); }

			protected override Db2SystemContainer BuildImpl()
			{
				// With an origin, unchanged parts come from it via Copy; a containers value still
				// null keeps the origin's list.
				if(null != this.Origin)
					return this.Origin.Copy(containersBuilder == null ? containers : containersBuilder.Build(), onDBPartitions.Builder == null ? onDBPartitions.Value : onDBPartitions.Builder.Build(), CopyTrackerToken);
				try
				{
					// Without an origin, Db2Emit assembles the node from the containers, the
					// partitions clause and the builder's comments.
					return Db2Emit.Instance.SystemContainer(containersBuilder == null ? containers : containersBuilder.Build(), onDBPartitions.Builder == null ? onDBPartitions.Value : onDBPartitions.Builder.Build(), this.Comments);
				}
				catch(ArgumentNullException ex)
				{
					// Null-member errors raised while building are rethrown through
					// GetMissingMemberException.
					throw GetMissingMemberException(ex);
				}
			}
		}

		#endregion
	}
}
