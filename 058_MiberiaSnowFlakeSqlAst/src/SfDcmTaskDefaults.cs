/*
 * An immutable syntax-tree node made of an identifier, a parenthesised comma-separated sequence of
 * SfDcmAssignment nodes, and the two parenthesis tokens. Nodes come from validating constructors,
 * from error-node constructors used by the nested NodeFactory, or from deserialization. Generic
 * tree walkers reach the four children through ordered slots. Copy, Replace and the mutable
 * Builder all create new nodes through SfEmit.Instance, and the MEF-exported Serializer writes and
 * reads the children in one fixed order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfDcmTaskDefaults : SfDcmClause
	{
		public readonly SqlIdent TaskDefaults;
		public readonly SqlPunctuator Lpar;
		public readonly Sequence<SfDcmAssignment, SqlComma> Assignments;
		public readonly SqlPunctuator Rpar;
		public const string NodeName = "DcmTaskDefaults";
		/// <summary>
		/// Created by the Factory property on first access and reused afterwards.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key so that serialized records can be matched back to this node
		/// type.
		/// </summary>
		const long uniqueKey = 639300328274247529L;

		/// <summary>
		/// Validation has to run inside the constructor initializer. MemberValidation either throws
		/// or returns true, so the conditional always passes taskDefaults through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfDcmTaskDefaults(SqlIdent taskDefaults, SqlPunctuator lpar, Sequence<SfDcmAssignment, SqlComma> assignments, SqlPunctuator rpar) : this((MemberValidation(taskDefaults, lpar, assignments, rpar))? 
			taskDefaults: null,
			lpar,
			assignments,
			rpar,
			0) {
		}
		/// <summary>
		/// Members are checked in declaration order and only the first null one is reported; with
		/// both Lpar and Rpar null, the exception names Lpar.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlIdent taskDefaults, SqlPunctuator lpar, Sequence<SfDcmAssignment, SqlComma> assignments, SqlPunctuator rpar)
		{
			var param = taskDefaults == null? "TaskDefaults": lpar == null? "Lpar": assignments == null? "Assignments": rpar == null? "Rpar": null;
			if (param != null)
				throw new ArgumentNullException(param, "SfDcmTaskDefaults must not contain null members.");
			return true;
		}
		/// <summary>
		/// Stores the children without any null check. The int parameter only selects this
		/// overload, and the deserializer calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfDcmTaskDefaults(SqlIdent taskDefaults, SqlPunctuator lpar, Sequence<SfDcmAssignment, SqlComma> assignments, SqlPunctuator rpar, int __filler): base(0)
		{
			this.TaskDefaults = taskDefaults;
			this.Lpar = lpar;
			this.Assignments = assignments;
			this.Rpar = rpar;
		}
		[ExcludeFromCodeCoverage]
		internal SfDcmTaskDefaults(SqlIdent taskDefaults, SqlPunctuator lpar, Sequence<SfDcmAssignment, SqlComma> assignments, SqlPunctuator rpar, ref LocationInfo locationInfo)
		: this(ref locationInfo, (MemberValidation(taskDefaults,lpar,assignments,rpar)) ? taskDefaults: null,lpar,assignments,rpar)
		{
		}
		/// <summary>
		/// Stores the children like the filler constructor but also records the source location,
		/// passing false so the node is not flagged as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfDcmTaskDefaults(ref LocationInfo locationInfo, SqlIdent taskDefaults, SqlPunctuator lpar, Sequence<SfDcmAssignment, SqlComma> assignments, SqlPunctuator rpar): base(ref locationInfo, false)
		{
			this.TaskDefaults = taskDefaults;
			this.Lpar = lpar;
			this.Assignments = assignments;
			this.Rpar = rpar;
		}
		[ExcludeFromCodeCoverage]
		protected SfDcmTaskDefaults(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SfDcmTaskDefaults(Sequence<PlainAtom> text)
		: base(text)
		{
		}
		/// <summary>
		/// Error node: the true passed to the base flags it, and none of the four child fields is
		/// ever assigned, so they stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfDcmTaskDefaults(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SfDcmTaskDefaults(PlainAtom node)
		: base(node)
		{
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SfConstants.DcmTaskDefaults; } }

		/// <summary>
		/// Maps indexes to children in source order, with the assignment sequence filling the slot
		/// through its own Fill. Any index outside 0 to 3 throws, which matches SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill(this.TaskDefaults);
			case 1: return slot.Fill(this.Lpar);
			case 2: return this.Assignments.Fill<Sequence<SfDcmAssignment, SqlComma>>(ref slot);
			case 3: return slot.Fill(this.Rpar);
			default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }
		[ExcludeFromCodeCoverage]
		public static Factory<SfDcmTaskDefaults, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		/// <summary>
		/// A null argument keeps the current child, so Copy cannot clear a member. The parentheses
		/// are always reused, and the result is registered through TrackCopy before it is returned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfDcmTaskDefaults Copy(SqlIdent taskDefaults = null, Sequence<SfDcmAssignment, SqlComma> assignments = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SfEmit.Instance.CreateDcmTaskDefaults(taskDefaults ?? this.TaskDefaults, this.Lpar, assignments ?? this.Assignments, this.Rpar);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		/// <summary>
		/// Every child, the parentheses included, goes through the context, and a new node is built
		/// from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SfEmit.Instance.CreateDcmTaskDefaults(ctx.Apply(this.TaskDefaults), ctx.Apply(this.Lpar), ctx.Apply(this.Assignments), ctx.Apply(this.Rpar));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : global::Zenletia.Common.AST.Factory<SfDcmTaskDefaults, Builder>
		{
			protected override SfDcmTaskDefaults CreateErrorNode(ref LocationInfo location)
			{
				return new SfDcmTaskDefaults(ref location);
			}
			protected override SfDcmTaskDefaults CreateErrorNode(Sequence<PlainAtom> text) {
				return new SfDcmTaskDefaults(text);
			}
			public override Builder CreateBuilder(SfDcmTaskDefaults node) {
				return new Builder(node);}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SfDcmTaskDefaults>
		{
			public override long Key { get { return SfDcmTaskDefaults.uniqueKey; } }
			/// <summary>
			/// Writes the children in the same order CreateObject reads them; changing one order
			/// without the other breaks reading.
			/// </summary>
			protected override void WriteChildren(SfDcmTaskDefaults node, SerializerContext ctx)
			{
				ctx.Write(node.TaskDefaults);
				ctx.Write(node.Lpar);
				SequenceExt.Serialize(node.Assignments, ctx);
				ctx.Write(node.Rpar);
			}
			/// <summary>
			/// Uses the non-validating filler constructor, so null children read from the stream
			/// are not rejected here.
			/// </summary>
			protected override SfDcmTaskDefaults CreateObject(SerializerContext ctx)
			{
				return new SfDcmTaskDefaults((SqlIdent)ctx.Read(), (SqlPunctuator)ctx.Read(), global::Zenletia.Common.AST.Sequence<SfDcmAssignment, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
			}
		}
		/// <summary>
		/// Holds only the identifier and the assignments, not the parentheses. Without an Origin,
		/// the node comes from SfEmit.Instance.DcmTaskDefaults together with the builder's
		/// Comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<SfDcmTaskDefaults>
		{
			private SqlIdent taskDefaults;
			private Sequence<SfDcmAssignment, SqlComma> assignments;
			private SequenceBuilder<SfDcmAssignment, SqlComma> assignmentsBuilder;
			public Builder(SfDcmTaskDefaults origin = null)
			: base(origin)
			{
				if (origin != null)  {
					this.taskDefaults = origin.TaskDefaults;
					this.assignments = origin.Assignments;
				}
			}
			public override int TypeId { get { return SfConstants.DcmTaskDefaults; } }
			public SqlIdent TaskDefaults {
				get { return this.taskDefaults; }
				// Null is refused only when there is no Origin. With an Origin, a null value lets
				// BuildImpl's Copy keep the origin's identifier.
				set {
					if (this.Origin == null && value == null)
						throw new ArgumentNullException(nameof(value), "TaskDefaults value can't be null.");
					this.taskDefaults = value;
					this.SetModified();
				}
			}
			public SequenceBuilder<SfDcmAssignment, SqlComma> AssignmentsBuilder {
				// Created lazily from the current assignments. Once it exists, its Build result
				// takes precedence over the assignments field in BuildImpl.
				get { return this.assignmentsBuilder ?? (this.assignmentsBuilder = CreateSequenceBuilder(this.assignments)); }
			}
			public Sequence<SfDcmAssignment, SqlComma> Assignments {
				get { return this.assignments; }
				set {
					this.assignments = value;
					this.SetModified();
					// Drops any sequence builder so that BuildImpl uses the newly assigned
					// sequence.
					this.assignmentsBuilder = null;
				}
			}
			protected override SfDcmTaskDefaults BuildImpl()
			{
				// Copying from the origin keeps the origin's parentheses and tracks the copy with
				// CopyTrackerToken.
				if (this.Origin != null)
					return this.Origin.Copy(this.taskDefaults, this.assignmentsBuilder?.Build() ?? this.assignments, this.CopyTrackerToken);
				// A missing member comes back from SfEmit as an ArgumentNullException, which is
				// rethrown as the builder's missing-member exception.
				try{
					return SfEmit.Instance.DcmTaskDefaults(this.taskDefaults, this.assignmentsBuilder?.Build() ?? this.assignments, this.Comments);
				}catch(ArgumentNullException e) { throw this.GetMissingMemberException(e); }
			}
		}
	}
}
