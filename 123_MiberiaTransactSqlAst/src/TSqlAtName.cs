/*
 * TSqlAtName is an immutable syntax-tree node for an @-prefixed name. It holds a required
 * identifier, an optional dot operator and an optional right-hand name. The internal constructors
 * reject a null Name, while the serializer uses a protected constructor that skips that check.
 * Copy, Replace and Builder all create new nodes through TSqlEmit factories. GetSlot and the
 * serializer both handle the members in the order Name, Dot, RightName, and a Builder that starts
 * from an existing node builds by calling Copy, so members it leaves alone keep their values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlAtName : SqlName, ITSqlAst, ISqlParameterOrVariable
	{
		#region Node members

		/// <summary>
		/// Non-null for nodes made through the validating constructors; Dot and RightName may be
		/// empty Options.
		/// </summary>
		public readonly SqlIdent Name;
		public readonly Option<SqlOperator> Dot;
		public readonly Option<SqlName> RightName;

		public const string NodeName = "AtName";

		#endregion

		#region Fields
		/// <summary>
		/// The static constructor copies this from TSqlLanguageServices.InitToken, and every
		/// instance constructor reads it through a discard.
		/// </summary>
		private static readonly Nil InitToken;
		/// <summary>
		/// Returned as Serializer.Key to tag this node type when it is serialized.
		/// </summary>
		private const long uniqueKey = 639276723842351807;

		static TSqlAtName()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}
		#endregion

		/// <summary>
		/// Only the left identifier counts: if format lacks the NameFormat.Name bit, the result is
		/// an empty string, otherwise Name.Text, and RightName never takes part.
		/// </summary>
		public override string GetName(NameFormat format)
        {
			if ((format & NameFormat.Name) == 0) return string.Empty;
			else return Name.Text;
        }
		/// <summary>
		/// Yields exactly one element, Name.Text; RightName is not enumerated.
		/// </summary>
		public override IEnumerable<string> Names
		{
            get
            {
				yield return Name.Text;
			}
        }
		/// <summary>
		/// Dot is not consulted: the result depends only on whether RightName is present, and a
		/// present RightName is converted recursively and qualified by the at-name expression.
		/// </summary>
		public override SqlExprName ToNameExpr()
		{
			if (!RightName.HasValue)
				return TSqlEmit.Instance.AtNameExpr(Name);

			return SqlEmit.Instance.QualifiedNameExpr(
				TSqlEmit.Instance.AtNameExpr(Name),
				RightName.Value.ToNameExpr()
				);
		}

		/// <summary>
		/// Creates a new node with the specified members.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		internal TSqlAtName(SqlIdent name, Option< SqlOperator > dot, Option< SqlName > rightName)
			: this((MemberValidation(name)) ? name : null, dot, rightName, 0)
		{
		}
		/// <summary>
		/// Returns true so it can sit inside a constructor-initializer ternary, which therefore
		/// always passes name through after the null check.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		private static bool MemberValidation(SqlIdent name)
		{
			string nullMember =
				(name == null) ? "Name" :
				null;
			if (nullMember != null)
				throw new ArgumentNullException(nullMember, "TSqlAtName must not contain null members.");
			return true;
		}

		/// <summary>
		/// Creates a new node with the specified members.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		protected TSqlAtName(
			SqlIdent name,
			Option< SqlOperator > dot,
			Option< SqlName > rightName,
			int __filler
			): base(0)
		{
			_ = InitToken;
			this.Name = name;
			this.Dot = dot;
			this.RightName = rightName;
		}
		/// <summary>
		/// Creates a new node with the specified members.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		internal TSqlAtName(
			SqlIdent name,
			Option< SqlOperator > dot,
			Option< SqlName > rightName,
			ref LocationInfo locationInfo
			)
			: this(ref locationInfo, (MemberValidation(name)) ? name : null, dot, rightName)
		{
		}
		/// <summary>
		/// Creates a new node with the specified members.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		protected TSqlAtName(ref LocationInfo locationInfo, SqlIdent name, Option< SqlOperator > dot, Option< SqlName > rightName)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Name = name;
			this.Dot = dot;
			this.RightName = rightName;
		}

		/// <summary>
		/// Leaves all three members at their defaults, so Name is null here.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		protected TSqlAtName(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="TSqlAtName"/> class as an error node.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		protected internal TSqlAtName(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="TSqlAtName"/> class as an error node.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		protected internal TSqlAtName(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TSqlAtName"/> class from a non-error atom.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		protected TSqlAtName(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ ExcludeFromCodeCoverage ]
		protected override int AstType { get { return TSqlConstants.AtName; } }
		/// <summary>
		/// Index 0 is Name, 1 is Dot and 2 is RightName, matching SlotCount 3; the Options fill the
		/// slot themselves, and any other index throws ArgumentException.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill((Atom) Name);
				case 1: return this.Dot.Fill(ref slot);
				case 2: return this.RightName.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ ExcludeFromCodeCoverage ]
		protected override int SlotCount { get { return 3; } }
		/// <summary>
		/// Gets the factory for this node.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		public static Factory< TSqlAtName, Builder > Factory
		{
			// Created on first access and cached in the static field below.
			get { return TSqlAtName.factory ?? (TSqlAtName.factory = new NodeFactory()); }
		}
		/// <summary>
		/// Creates a new node based on this instance replacing any specified member.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		public TSqlAtName Copy(SqlIdent name = null, bool? dot = default(bool?), Option< SqlName > ? rightName = default(Option< SqlName > ?), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current member. dot is tri-state: null keeps Dot, true
			// sets the Dot operator, and false clears it, so Copy(dot: false) drops an existing
			// dot. A non-null rightName, even an empty Option, replaces RightName.
			TSqlAtName replacement = TSqlEmit.Instance.CreateAtName(
				(name != null) ? name : this.Name,
				dot.HasValue ? dot.Value ? (Option< SqlOperator >)(SqlOperator)Miberia.AnsiSql.AST.Operator.Dot : Option.Empty : this.Dot,
				rightName.HasValue ? rightName.Value : this.RightName
				);
			this.TrackCopy(replacement, trackerTokenSource);
			return replacement;
		}

		/// <summary>
		/// Passes every member through ctx and rebuilds the node via CreateAtName.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateAtName(
				ctx.Apply(Name),
				ctx.Apply(this.Dot),
				ctx.Apply(this.RightName)
				)
					;
		}

		[ExcludeFromCodeCoverage ]
		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

		/// <summary>
		/// WriteChildren and CreateObject must keep the same order (Name, Dot, RightName), and
		/// reading uses the filler constructor, which skips MemberValidation.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		[ Export(typeof(ISerializerDelegate)) ]
		internal new class Serializer : CompoundSerializer<TSqlAtName>
		{
			public override long Key { get { return TSqlAtName.uniqueKey; } }
			protected override void WriteChildren(TSqlAtName node, SerializerContext ctx)
			{
				ctx.Write(node.Name);
				node.Dot.Serialize(ctx);
				node.RightName.Serialize(ctx);
			}
			protected override TSqlAtName CreateObject(SerializerContext ctx)
			{
				return new TSqlAtName(
					(SqlIdent) ctx.Read(),
					Option< SqlOperator >.Read(ctx),
					Option< SqlName >.Read(ctx),
					0
					);
			}
		}
		[ ExcludeFromCodeCoverage ]
		private class NodeFactory : Factory< TSqlAtName, Builder >
		{
			protected override TSqlAtName CreateErrorNode(ref LocationInfo location) { return new TSqlAtName(ref location); }
			protected override TSqlAtName CreateErrorNode(Sequence< PlainAtom > text) { return new TSqlAtName(text); }
			public override Builder CreateBuilder(TSqlAtName node) { return new Builder(node); }
		}
		private static NodeFactory factory;

		#region Builder

		[ ExcludeFromCodeCoverage ]
		public new class Builder : CompoundBuilder< TSqlAtName >
		{
			/// <summary>
			/// Creates a new <see cref="Builder"/> object based on the contents of the specified node.
			/// </summary>
			public Builder(TSqlAtName origin = null): base(origin)
			{
				// dot is set to true only when the origin has a Dot; otherwise it stays null,
				// which Copy reads as keeping the origin's value.
				if (origin != null)
				{
					name = origin.Name;
					if (origin.Dot.HasValue)
						dot = origin.Dot.HasValue;
					if (origin.RightName.HasValue)
						rightName.Value = origin.RightName.Value;
				}
			}

			public override int TypeId { get { return TSqlConstants.AtName; } }
			public SqlIdent Name
			{
				get { return this.name; }
				set
				{
					// Null is rejected only when there is no Origin; with an Origin, a null name
					// makes Copy keep the origin's Name.
					if (this.Origin == null && value == null)
						 throw new ArgumentNullException("value", "Name value can't be null.");
					this.name = value;
					SetModified();
				}
			}
			/// <summary>
			/// With an Origin it means the same as Copy's dot: null keeps, true sets, false clears.
			/// </summary>
			public bool? Dot
			{
				get { return this.dot; }
				set
				{
					this.dot = value;
					SetModified();
				}
			}
			public SqlName RightName
			{
				// Returns the stored value, not the output of a pending builder set through
				// SetRightNameBuilder.
				get { return this.rightName.Value; }
				set { this.rightName.SetValue(value, this); }
			}

			[ ExcludeFromCodeCoverage ]
			public TBuilder GetRightNameBuilder< TNode, TBuilder >(IBuilderFactory< TNode, TBuilder > factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder< TNode >
			{
				return base.GetBuilder(
					factory,
					ref this.rightName
					);
			}
			[ ExcludeFromCodeCoverage ]
			public void SetRightNameBuilder< TNode >(IAstBuilder< TNode > builder) where TNode : SqlName
			{
				this.rightName.SetBuilder(builder, this);
			}
			[ ExcludeFromCodeCoverage ]
			public MemberProxy< SqlName > GetRightNameSlot()
			{
				return CreateMemberProxy< Builder, SqlName >(this, delegate(Builder builder)
				{
					return ref builder.rightName;
				});
			}
			/// <summary>
			/// A pending right-name builder wins over the stored value. With an Origin, the result
			/// is always wrapped as a present Option argument, so Copy replaces RightName instead
			/// of keeping the origin's.
			/// </summary>
			protected override TSqlAtName BuildImpl()
			{
				if (base.Origin != null)
				{
					return base.Origin.Copy(
						name,
						dot,
						Option.New(this.rightName.Builder?.Build() ?? this.rightName.Value),
						base.CopyTrackerToken
						);
				}

				try
				{
					return TSqlEmit.Instance.AtName(
						name,
						dot,
						this.rightName.Builder?.Build() ?? this.rightName.Value,
						Comments
						);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
			private SqlIdent name = default(SqlIdent);
			/// <summary>
			/// null means "not set", which Copy treats as keeping the current Dot.
			/// </summary>
			private bool? dot = default(bool?);
			Member< SqlName > rightName = default(Member< SqlName >);
		}

		#endregion

	}
}
