/*
 * Models a T-SQL RESUME alter-index action as an immutable syntax node with a RESUME keyword and
 * an optional WITH index option. Public constructors validate their input and then hand off to
 * protected ones that store the fields, and further protected constructors build error nodes for
 * the shared NodeFactory. GetSlot and the Serializer both walk the children in the same order,
 * Resume then With. The Builder holds only a changed With. It builds through Copy when it started
 * from an existing node, and through TSqlEmit otherwise.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlResumeAlterAction : SqlAlterIndexAction, ITSqlAst
	{

		public readonly TSqlKeyword Resume;
		public readonly Option<TSqlWithIndexOption> With;

		public const string NodeName = "ResumeAlterAction";
		private static readonly Nil InitToken;

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes resume
		/// through. The trailing 0 only selects the protected overload that takes the filler
		/// parameter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlResumeAlterAction(TSqlKeyword resume, Option<TSqlWithIndexOption> with)
			: this(MemberValidation(resume) ? resume : null, with, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TSqlKeyword resume)
		{
			// Only Resume is checked, and With is never validated here. The name of the null
			// member becomes the ParamName of the exception.
			string nullMember = null;
			if (resume == null) nullMember = "Resume";
			if (nullMember != null)
			{
				throw new ArgumentNullException(nullMember, "TSqlResumeAlterAction must not contain null members.");
			}
			return true;
		}
		[ExcludeFromCodeCoverage]
		protected TSqlResumeAlterAction(
			TSqlKeyword resume, Option<TSqlWithIndexOption> with,
			int __filler)
			: base(0)
		{
			_ = InitToken;
			this.Resume = resume;
			this.With = with;
		}

		/// <summary>
		/// Runs the same validation as the plain constructor, but passes the source location to the
		/// base with isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlResumeAlterAction(TSqlKeyword resume, Option<TSqlWithIndexOption> with, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(resume) ? resume : null, with)
		{ }
		[ExcludeFromCodeCoverage]
		protected TSqlResumeAlterAction(ref LocationInfo locationInfo, TSqlKeyword resume, Option<TSqlWithIndexOption> with)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Resume = resume;
			this.With = with;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlResumeAlterAction(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlResumeAlterAction(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Used by NodeFactory for error nodes: the base gets isError true, and Resume and With are
		/// left at their defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlResumeAlterAction(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected TSqlResumeAlterAction(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.ResumeAlterAction; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is Resume and slot 1 is the optional With, which matches SlotCount 2. Any
			// other index, such as 2 or -1, throws.
			if (index == 0) return slot.Fill(Resume);
			if (index == 1) return With.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlResumeAlterAction, Builder> Factory
		{
			// The NodeFactory is created on the first read of Factory and reused by every later
			// read.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlResumeAlterAction, Builder>
		{
			protected override TSqlResumeAlterAction CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlResumeAlterAction(ref location);
			}

			protected override TSqlResumeAlterAction CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlResumeAlterAction(text);
			}
			public override Builder CreateBuilder(TSqlResumeAlterAction node)
			{
				return new Builder(node);
			}

		}
		[ExcludeFromCodeCoverage]
		public TSqlResumeAlterAction Copy(Option<TSqlWithIndexOption>? with = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps this.With, while any supplied Option, even an empty one,
			// replaces it. Resume is always carried over from this node.
			TSqlResumeAlterAction result = TSqlEmit.Instance.CreateResumeAlterAction(Resume, with.HasValue ? with.Value : this.With);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		const long uniqueKey = 639276723841896139L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer
			: CompoundSerializer<TSqlResumeAlterAction>
		{
			public override long Key { get { return TSqlResumeAlterAction.uniqueKey; } }

			protected override void WriteChildren(TSqlResumeAlterAction node, SerializerContext ctx)
			{
				// CreateObject reads the children back in this order, so the two methods must
				// change together.
				ctx.Write(node.Resume);
				node.With.Serialize(ctx);
			}

			protected override TSqlResumeAlterAction CreateObject(SerializerContext ctx)
			{
				// This calls the filler constructor, so deserialized nodes bypass
				// MemberValidation.
				return new TSqlResumeAlterAction((TSqlKeyword)ctx.Read(), Option<TSqlWithIndexOption>.Read(ctx), 0);
			}
		}
		#region ExtensionBase

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer and a new node is emitted, because the fields
			// are readonly and cannot be changed in place.
			return TSqlEmit.Instance.CreateResumeAlterAction(ctx.Apply(this.Resume), ctx.Apply(this.With));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

		static TSqlResumeAlterAction()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlResumeAlterAction>
		{
			public Builder(TSqlResumeAlterAction origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Only With is loaded into the builder. Resume is never editable and comes
					// from the origin through Copy.
					if (origin.With.HasValue) this.@with.Value = origin.With.Value;
				}
			}
			public override int TypeId { get { return TSqlConstants.ResumeAlterAction; } }

			[ExcludeFromCodeCoverage]

			public TSqlWithIndexOption With
			{
				get { return @with.Value; }
				set { @with.SetValue(value, this); }
			}
			private BaseBuilder.Member<TSqlWithIndexOption> with;
			public TBuilder GetWithBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: TSqlWithIndexOption
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlWithIndexOption, TNode, TBuilder>(factory, ref @with);
			}

			public TSqlWithIndexOption.Builder GetWithBuilder()
			{
				return GetWithBuilder(TSqlWithIndexOption.Factory);
			}

			public void SetWithBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TSqlWithIndexOption
			{
				this.@with.SetBuilder(builder, this);
			}
			public MemberProxy<TSqlWithIndexOption> GetWithSlot()
			{
				// The lambda returns the with field by ref, so the proxy reads and writes the
				// builder's own member.
				return CreateMemberProxy<Builder, TSqlWithIndexOption>(this, (Builder builder) => ref builder.@with);
			}
			protected override TSqlResumeAlterAction BuildImpl()
			{
				if (this.Origin != null)
				{
					// A pending nested With builder takes priority over the stored value. The
					// result is always wrapped by Option.New into a non-null argument, so Copy
					// never falls back to origin.With.
					return this.Origin.Copy(
						with: Option.New<TSqlWithIndexOption>(this.@with.Builder?.Build() ?? this.@with.Value),
						trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						// Without an origin, the node comes from TSqlEmit along with the builder's
						// Comments. An ArgumentNullException from that call is turned into a
						// missing-member exception.
						return TSqlEmit.Instance.ResumeAlterAction(
							this.@with.Builder?.Build() ?? this.@with.Value,
							this.Comments);
					}
					catch (ArgumentNullException exception)
					{
						throw GetMissingMemberException(exception);
					}
				}
			}
		}
		#endregion
	}
}
