/*
 * An immutable SQL syntax-tree node for an external routine body, holding five children: an
 * external-name literal, a language keyword with its name literal, and a user keyword with its
 * name literal. The internal constructors reject any null child before storing them, while the
 * protected constructors store children unchecked or build error nodes from a location or raw
 * text. Slot access, the serializer's write order and its read order all use the same child order.
 * New nodes come from VtEmit through Copy, through Replace during tree rewriting, or through the
 * nested Builder, which tracks only the three literal children.
 */
#pragma warning disable 108 // 'XXX' hides inherited member 'YYY'.
#pragma warning disable 114 // 'XXX' hides inherited member 'YYY'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword.
#pragma warning disable 162 // Unreachable code
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
	public class VtExternalRoutineBody : SqlRoutineBodyOptions
	{
		public readonly SqlLiteralExpr ExternalName;
		public readonly SqlKeyword Language;
		public readonly SqlLiteralExpr LanguageName;
		public readonly SqlKeyword User;
		public readonly SqlLiteralExpr UserName;

		public const string NodeName = "ExternalRoutineBody";

		/// <summary>
		/// Each constructor reads this field and discards the value, which makes sure this type's
		/// static fields are initialized, and VtLanguageServices.InitToken fetched, before any
		/// instance exists.
		/// </summary>
		private new static readonly Nil InitToken = VtLanguageServices.InitToken;
		/// <summary>
		/// Created on the first read of the Factory property and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned as Serializer.Key to identify this node type in serialized data.
		/// </summary>
		const long uniqueKey = 639276723730553495L;

		#region Constructors

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes
		/// externalName through; it lets validation run inside the constructor initializer before
		/// the unchecked constructor stores anything.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal VtExternalRoutineBody(SqlLiteralExpr externalName, SqlKeyword language, SqlLiteralExpr languageName, SqlKeyword user, SqlLiteralExpr userName) : this(MemberValidation(externalName, language, languageName, user, userName)?externalName:null, language, languageName, user, userName, 0)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlLiteralExpr externalName, SqlKeyword language, SqlLiteralExpr languageName, SqlKeyword user, SqlLiteralExpr userName)
		{
			// Checks the children in declaration order and reports only the first null one; for
			// example, with languageName and user both null the exception names "LanguageName".
			string argName = 
			externalName == null ? "ExternalName" :
			language == null ? "Language" :
			languageName == null ? "LanguageName" :
			user == null ? "User" :
			userName == null ? "UserName" :
			null;
			if (argName != null) throw new System.ArgumentNullException(argName, "VtExternalRoutineBody must not contain null members.");
			return true;
		} 

		/// <summary>
		/// The unused int only separates this overload from the validating one with the same five
		/// leading parameters; it performs no null checks and is also what the serializer calls.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected VtExternalRoutineBody(SqlLiteralExpr externalName, SqlKeyword language, SqlLiteralExpr languageName, SqlKeyword user, SqlLiteralExpr userName, 
#pragma warning disable 168
			int __filler
#pragma warning restore 168
		) : base(0)
		{
			_ = InitToken;
			ExternalName = externalName;
			Language = language;
			LanguageName = languageName;
			User = user;
			UserName = userName;
		}
		
		/// <summary>
		/// Same validation as the five-argument constructor, but the location is passed by
		/// reference to the protected constructor and from there to the base.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal VtExternalRoutineBody(SqlLiteralExpr externalName, SqlKeyword language, SqlLiteralExpr languageName, SqlKeyword user, SqlLiteralExpr userName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(externalName, language, languageName, user, userName)?externalName:null, language, languageName, user, userName)
		{
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected VtExternalRoutineBody(ref LocationInfo locationInfo, SqlLiteralExpr externalName, SqlKeyword language, SqlLiteralExpr languageName, SqlKeyword user, SqlLiteralExpr userName) : base(ref locationInfo, false)
		{
			_ = InitToken;
			ExternalName = externalName;
			Language = language;
			LanguageName = languageName;
			User = user;
			UserName = userName;
		}
		
		/// <summary>
		/// With isError set, the node is built without children, so all five fields stay null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected VtExternalRoutineBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node built from raw text; NodeFactory uses it for unparsable input.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal VtExternalRoutineBody(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Always builds an error node at the given location; the children stay null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal VtExternalRoutineBody(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected VtExternalRoutineBody(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		#endregion

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return VtConstants.ExternalRoutineBody;
			}
		}

		/// <summary>
		/// Index 0 to 4 maps to the children in declaration order, and any other index throws; this
		/// order must match SlotCount and the serializer.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(this.ExternalName);
				case 1: return slot.Fill(this.Language);
				case 2: return slot.Fill(this.LanguageName);
				case 3: return slot.Fill(this.User);
				case 4: return slot.Fill(this.UserName);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 5;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return VtLanguageServices.Instance;
			}
		}

		#region Factory
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<VtExternalRoutineBody, Builder>
		{
			protected override VtExternalRoutineBody CreateErrorNode(ref LocationInfo location)
			{
				return new VtExternalRoutineBody(ref location);
			}
			protected override VtExternalRoutineBody CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new VtExternalRoutineBody(text);
			}
			public override global::Miberia.Vt.Sql.Ast.VtExternalRoutineBody.Builder CreateBuilder(VtExternalRoutineBody node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Hides the base type's static Factory so callers get a factory typed for this node and
		/// its Builder.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new static Factory<VtExternalRoutineBody, Builder> Factory
		{
			get {
				return factory ?? (factory = new NodeFactory());
			}
		}
		#endregion

		#region Copy

		/// <summary>
		/// A null argument keeps this node's current value, so Copy cannot clear a literal;
		/// Language and User are always taken from this node. TrackCopy then links the result to
		/// this node, using the optional token source.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public VtExternalRoutineBody Copy(SqlLiteralExpr externalName = null, SqlLiteralExpr languageName = null, SqlLiteralExpr userName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{		
			var result = VtEmit.Instance.CreateExternalRoutineBody(
				externalName ?? this.ExternalName, 
				this.Language, 
				languageName ?? this.LanguageName, 
				this.User, 
				userName ?? this.UserName);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Unlike Copy, the replacer is applied to all five children, the keywords included, and
		/// the node is rebuilt through VtEmit.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return VtEmit.Instance.CreateExternalRoutineBody(ctx.Apply<SqlLiteralExpr>(this.ExternalName), ctx.Apply<SqlKeyword>(this.Language), ctx.Apply<SqlLiteralExpr>(this.LanguageName), ctx.Apply<SqlKeyword>(this.User), ctx.Apply<SqlLiteralExpr>(this.UserName));
		}

		#endregion

		#region Serializer
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<VtExternalRoutineBody>
		{
			public override long Key {
				get {
					return uniqueKey;
				}
			} 
			/// <summary>
			/// The order here must match CreateObject, where C# evaluates arguments left to right,
			/// so the reads return ExternalName, Language, LanguageName, User and UserName in turn.
			/// </summary>
			protected override void WriteChildren(VtExternalRoutineBody node, SerializerContext ctx)
			{
				ctx.Write(node.ExternalName);
				ctx.Write(node.Language);
				ctx.Write(node.LanguageName);
				ctx.Write(node.User);
				ctx.Write(node.UserName);
			}
			protected override VtExternalRoutineBody CreateObject(SerializerContext ctx)
			{
				// Goes through the unchecked constructor, so the deserialized children are stored
				// without the null checks.
				return new VtExternalRoutineBody((SqlLiteralExpr)ctx.Read(),(SqlKeyword)ctx.Read(),(SqlLiteralExpr)ctx.Read(),(SqlKeyword)ctx.Read(),(SqlLiteralExpr)ctx.Read(), 0);
			}
		}
		#endregion 

		#region Builder 
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<VtExternalRoutineBody>
		{
			Member<SqlLiteralExpr> externalName;
			Member<SqlLiteralExpr> languageName;
			Member<SqlLiteralExpr> userName;
			/// <summary>
			/// Only the three literals are copied from the origin; the keywords are not held, and
			/// BuildImpl takes them from the origin's Copy.
			/// </summary>
			public Builder(VtExternalRoutineBody origin = null) : base(origin)
			{
				if (origin != null)
				{
					externalName.Value = origin.ExternalName;
					languageName.Value = origin.LanguageName;
					userName.Value = origin.UserName;
				}
			}

			public override int TypeId { get { return VtConstants.ExternalRoutineBody; } }

			public SqlLiteralExpr ExternalName
			{
				get { return this.externalName.Value; }
				// Rejects null before storing, so a member can only become empty if it was never
				// set.
				set { this.externalName.SetValue(value ?? throw new System.ArgumentNullException("value", "ExternalName value can't be null."), this); }
			}
			
			/// <summary>
			/// Gives a nested builder for the external name through the base GetBuilder, with this
			/// member field passed by reference.
			/// </summary>
			public TBuilder GetExternalNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.externalName);
			}

			public void SetExternalNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlLiteralExpr
			{
				this.externalName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlLiteralExpr> GetExternalNameSlot()
			{
				// The ref-returning lambda lets the proxy read and write the builder's own field
				// in place instead of a copy of it.
				return CreateMemberProxy<Builder, SqlLiteralExpr>(this, (builder) => ref builder.externalName);
			}
			public SqlLiteralExpr LanguageName
			{
				get { return this.languageName.Value; }
				// Same null rule as ExternalName.
				set { this.languageName.SetValue(value ?? throw new System.ArgumentNullException("value", "LanguageName value can't be null."), this); }
			}
			
			public TBuilder GetLanguageNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.languageName);
			}

			public void SetLanguageNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlLiteralExpr
			{
				this.languageName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlLiteralExpr> GetLanguageNameSlot()
			{
				// Same in-place access as GetExternalNameSlot, for the language name.
				return CreateMemberProxy<Builder, SqlLiteralExpr>(this, (builder) => ref builder.languageName);
			}
			public SqlLiteralExpr UserName
			{
				get { return this.userName.Value; }
				// Same null rule as ExternalName.
				set { this.userName.SetValue(value ?? throw new System.ArgumentNullException("value", "UserName value can't be null."), this); }
			}
			
			public TBuilder GetUserNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.userName);
			}

			public void SetUserNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlLiteralExpr
			{
				this.userName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlLiteralExpr> GetUserNameSlot()
			{
				// Same in-place access as GetExternalNameSlot, for the user name.
				return CreateMemberProxy<Builder, SqlLiteralExpr>(this, (builder) => ref builder.userName);
			}

			/// <summary>
			/// With an origin, unset members come back null from GetValue, and Copy then keeps the
			/// origin's values for them. Without an origin, the three literals and the comments go
			/// to VtEmit, and a null-argument failure is rethrown as a missing-member exception
			/// built from it.
			/// </summary>
			protected override VtExternalRoutineBody BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.externalName.GetValue(), this.languageName.GetValue(), this.userName.GetValue(), CopyTrackerToken);
				}
				else
				{
					try
					{
						return VtEmit.Instance.ExternalRoutineBody(this.externalName.GetValue(), this.languageName.GetValue(), this.userName.GetValue(), this.Comments);
					}
					catch(System.ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
		#endregion
	}
}
