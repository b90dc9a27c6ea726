/*
 * Defines a syntax-tree node for a column name that pairs a required SqlName with an optional
 * comment clause, plus the factory, serializer and builder that create it. Public constructors run
 * MemberValidation before chaining to a protected constructor that stores the fields. Error and
 * reconstruction constructors build nodes with no members set. The node exposes its two children
 * as slots 0 and 1, reports its name through the inner Name, and produces new instances through
 * HvEmit in Copy, Replace and the Builder. The Serializer writes and reads the two children in the
 * same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;

#pragma warning disable 1591

namespace Miberia.Hv.Sql.Ast {
	/// <summary>
	/// [INAPPLICABLE]
	/// </summary>
	///<remarks>
	/// ColumnName: HvColumnName = Name:SqlName Comment:SqlCommentClause?;
	/// </remarks>
	public class HvColumnName
		: SqlName
	{
#region Fields
		public readonly SqlName Name;
		/// <summary>
		/// Absent when no comment clause was given.
		/// </summary>
		public readonly Option<SqlCommentClause> Comment;
		public const string NodeName = "ColumnName";
#endregion
#region Constructors

		/// <summary>
		/// A null name makes MemberValidation throw ArgumentNullException with parameter name
		/// "Name" before the chained constructor runs, so new HvColumnName(null, comment) never
		/// reaches the field assignments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvColumnName(
			SqlName name, Option<SqlCommentClause> comment)
			: this(MemberValidation(name) ? name : null, 
			       comment, 0)
		{
		}


		/// <summary>
		/// Returns true or throws, so it can sit inside the constructor initializer's conditional
		/// expression; Comment needs no check because it is an Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlName name)
		{
			string memberName
				= (null == name)  ? "Name" : null;
			if (null != memberName)
				throw new ArgumentNullException(memberName,
					"HvColumnName must not contain null members.");
			return true;
		}


		/// <summary>
		/// The int argument only selects this overload over the internal one. It assigns without
		/// validating, and it is the constructor that Serializer.CreateObject calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvColumnName(
			SqlName name, Option<SqlCommentClause> comment, int __filler)
			: base(0)
		{
			// Reading InitToken ties each construction to the static field that the static
			// constructor loads from HvLanguageServices.InitToken.
			GC.KeepAlive(InitToken);
			this.Name = name;
			this.Comment = comment;
		}


		[ExcludeFromCodeCoverage]
		internal HvColumnName(
			SqlName name, Option<SqlCommentClause> comment, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(name) ? name : null, 
					comment)
		{
		}


		/// <summary>
		/// Assigns the same fields as the filler constructor but also records a source location,
		/// passing false as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage, Obsolete("Do not call: reserved for reconstruction")]
		protected HvColumnName(
			ref LocationInfo locationInfo, SqlName name, Option<SqlCommentClause> comment)
			: base(ref locationInfo, false)
		{
			GC.KeepAlive(InitToken);
			this.Name = name;
			this.Comment = comment;
		}

		/// <summary>
		/// Error-capable constructor: Name and Comment stay at their defaults and base receives the
		/// isError flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvColumnName(
		ref LocationInfo locationInfo,
		bool isError)
		: base(ref locationInfo, isError)
		{
			GC.KeepAlive(InitToken);
		}

		/// <summary>
		/// Error node built from raw text atoms, used by NodeFactory.CreateErrorNode.
		/// </summary>
		[ExcludeFromCodeCoverage, Obsolete("Do not call: reserved for reconstruction")]
		protected internal HvColumnName(Sequence<PlainAtom> text)
		: base(text)
		{
			GC.KeepAlive(InitToken);
		}
		/// <summary>
		/// Location-only error node, used by NodeFactory.CreateErrorNode.
		/// </summary>
		[ExcludeFromCodeCoverage, Obsolete("Do not call: reserved for reconstruction")]
		protected internal HvColumnName(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
		{
			GC.KeepAlive(InitToken);
		}

		[ExcludeFromCodeCoverage]
		protected HvColumnName(PlainAtom node)
			: base(node)
		{
			GC.KeepAlive(InitToken);
		}
#endregion
#region Properties

		/// <summary>
		/// Returns the empty string unless the Simple flag is set in format; when it is set, other
		/// flags are ignored and Name is asked for its Simple form.
		/// </summary>
		public override string GetName(NameFormat format)
		{
			if ((format & NameFormat.Simple) == 0)
				return "";
			return Name.GetName(NameFormat.Simple);
		}

		/// <summary>
		/// Yields exactly one entry, the simple name of Name.
		/// </summary>
		public override IEnumerable<string> Names
		{
			get
			{
				yield return Name.GetName(NameFormat.Simple);
			}
		}

#endregion
#region Methods



		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return HvConstants.ColumnName; }
		}



		/// <summary>
		/// Index 0 maps to Name and 1 to Comment, matching SlotCount of 2; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill(Name);
			case 1: return Comment.Fill(ref slot);
			default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }


		/// <summary>
		/// Creates error nodes through the error constructors and builders seeded from an existing
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<HvColumnName, Builder>
		{
			protected override HvColumnName CreateErrorNode(ref LocationInfo location)
			{
				return new HvColumnName(ref location);
			}
			protected override HvColumnName CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvColumnName(text);
			}

			public override Builder CreateBuilder(HvColumnName node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// Filled on the first read of Factory and reused afterwards.
		/// </summary>
		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<HvColumnName, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}









		/// <summary>
		/// A null argument keeps the current member. For comment, null keeps Comment, while passing
		/// an Option, even an empty one, replaces it. The new node is registered with TrackCopy
		/// before being returned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public HvColumnName Copy(
			SqlName name = null,
			Option<SqlCommentClause>? comment = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy =
				HvEmit.Instance.CreateColumnName(
					name ?? Name, comment != null ? comment.Value : Comment
				);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Runs ctx.Apply over both children and emits a fresh node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return HvEmit.Instance.CreateColumnName(
				ctx.Apply(Name), ctx.Apply(Comment)
			);
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return HvLanguageServices.Instance; }
		}
		static readonly Nil InitToken;
		/// <summary>
		/// The explicit static constructor loads the token before any instance is created.
		/// </summary>
		static HvColumnName()
		{
			InitToken = HvLanguageServices.InitToken;
		}

#endregion
#region Serialization
		/// <summary>
		/// Value reported by Serializer.Key.
		/// </summary>
		const long uniqueKey = 639276723729574334L;

		[Export(typeof(ISerializerDelegate))] [ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<HvColumnName>
		{
			public override long Key { get { return HvColumnName.uniqueKey; } }

			protected override void WriteChildren(HvColumnName node, SerializerContext ctx)
			{
				ctx.Write(node.Name);
				node.Comment.Serialize(ctx);
			}

			/// <summary>
			/// Reads children in the order WriteChildren wrote them: Name first, then the Option
			/// for Comment.
			/// </summary>
			protected override HvColumnName CreateObject
				(SerializerContext ctx)
			{
				return new HvColumnName((SqlName) ctx.Read(), Option<SqlCommentClause>.Read(ctx), 0);
			}

		}

#endregion

		[ExcludeFromCodeCoverage]
		public class Builder
			: CompoundBuilder<HvColumnName>
		{
			BaseBuilder.Member<SqlName> name;
			BaseBuilder.Member<SqlCommentClause> comment;

			/// <summary>
			/// Copies the origin's Name and, only when the Option has a value, its Comment, so an
			/// absent comment leaves the comment member unset.
			/// </summary>
			public Builder(
				HvColumnName origin = null
			) 
				: base(origin)
			{
				if (origin != null)
				{
					this.name.Value = origin.Name;
					if (origin.Comment.HasValue)
						this.comment.Value = origin.Comment.Value;
				}
			}

			public override int TypeId
			{
				get { return HvConstants.ColumnName; }
			}



			public SqlName Name
			{
				get { return this.name.Value; }
				// Null is rejected here, while the Comment setter accepts null.
				set { this.name.SetValue(value 
									?? throw new System.ArgumentNullException(nameof(value),
										"Name value can't be null."), this); }
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.name.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => 
												ref builder.name);
			}

			public SqlCommentClause Comment
			{
				get { return this.comment.Value; }
				set { this.comment.SetValue(value, this); }
			}

			public TBuilder GetCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlCommentClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.comment);
			}

			public void SetCommentBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlCommentClause
			{
				this.comment.SetBuilder(builder, this);
			}

			public MemberProxy<SqlCommentClause> GetCommentSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => 
												ref builder.comment);
			}
			/// <summary>
			/// With an origin, the result goes through Copy so the copy is tracked with
			/// CopyTrackerToken. A nested comment builder, if set and producing a value, takes
			/// priority over the stored comment value.
			/// </summary>
			protected override HvColumnName BuildImpl()
			{
				if (Origin != null)
					return this.Origin.Copy(
						name.GetValue(), Option.New(
						(this.comment.Builder as IBuilder<SqlCommentClause>)?.Build() ?? this.comment.Value)
						, CopyTrackerToken);
				// Without an origin, an ArgumentNullException from HvEmit is rethrown as the
				// exception built by GetMissingMemberException.
				try
				{
					return HvEmit.Instance.ColumnName(
						name.GetValue(),
						 ((this.comment.Builder as IBuilder<SqlCommentClause>)?.Build() ?? this.comment.Value)
					);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
