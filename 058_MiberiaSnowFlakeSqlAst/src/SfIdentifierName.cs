/*
 * Represents a name written as a keyword and a parenthesized argument expression, as an immutable
 * syntax node with four children: Identifier, Lpar, Argument and Rpar. The internal constructors
 * reject null children and then chain to protected constructors that only store the fields. The
 * serializer and the error-node paths call those protected constructors directly. GetSlot, Replace
 * and the serializer all walk the children in the same fixed order. Changes go through Copy or the
 * nested Builder, which tracks only Argument, rebuilds through SfEmit.Instance and records the
 * link to the source node with TrackCopy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfIdentifierName : SqlName, ISfAst, ISqlRunTimeName
	{
		public readonly SfKeyword Identifier;
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
		public readonly Miberia.AnsiSql.AST.SqlExpr Argument;
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
		/// <summary>
		/// Each constructor reads this field so that the class's static initialization has run
		/// before a node exists, and with it the read of SfLanguageServices.InitToken.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = SfLanguageServices.InitToken;
		public const string NodeName = "IdentifierName";

		/// <summary>
		/// Indicates if the value for this node is resolved at runtime.
		/// If the argument is a literal, the value is known at compile time and this returns false.
		/// </summary>
		public bool IsResolvedAtRunTime
		{
#line 99 "Miberia.SnowFlake/SnowFlake.Core.AST/SfIdentifierName.cs"

			// Any Argument that is not a SqlLiteralExpr counts as runtime-resolved, including a
			// null Argument, because a null reference never matches the is test.
			get {
				return 
#line 101 "Miberia.SnowFlake/SnowFlake.Core.AST/SfIdentifierName.cs"

				!(this.Argument is SqlLiteralExpr
#line 102 "Miberia.SnowFlake/SnowFlake.Core.AST/SfIdentifierName.cs"

					);
#line 103 "Miberia.SnowFlake/SnowFlake.Core.AST/SfIdentifierName.cs"

			}
#line 104 "Miberia.SnowFlake/SnowFlake.Core.AST/SfIdentifierName.cs"

#line default
#line hidden
#line 105 "Miberia.SnowFlake/SnowFlake.Core.AST/SfIdentifierName.cs"

		}
#line 106 "Miberia.SnowFlake/SnowFlake.Core.AST/SfIdentifierName.cs"

#line default
#line hidden

		public override IEnumerable<string> Names
		{
			get
			{
				// Yields a single entry built from the keyword's text rather than from Argument,
				// so two nodes with the same keyword text report the same name.
				yield return "IDENTIFIER(" + Identifier.Text + ")";
			}
		}

		public override string GetName(Miberia.AnsiSql.AST.NameFormat format)
		{
#line 114 "Miberia.SnowFlake/SnowFlake.Core.AST/SfIdentifierName.cs"

			// NameFormat is used as flags. A format without the Simple bit gets "", and any format
			// containing Simple gets the same string that Names yields.
			if ((format & Miberia.AnsiSql.AST.NameFormat.Simple) == 0) return "";
#line 115 "Miberia.SnowFlake/SnowFlake.Core.AST/SfIdentifierName.cs"

			return "IDENTIFIER(" + Identifier.Text + ")";
#line 116 "Miberia.SnowFlake/SnowFlake.Core.AST/SfIdentifierName.cs"

		}
#line 117 "Miberia.SnowFlake/SnowFlake.Core.AST/SfIdentifierName.cs"

#line default
#line hidden

		/// <summary>
		/// MemberValidation runs inside the initializer, so a null child throws before any base
		/// constructor runs. On success it returns true, so the conditional passes identifier
		/// through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfIdentifierName(SfKeyword identifier, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr argument, Miberia.AnsiSql.AST.SqlPunctuator rpar)
			: this((MemberValidation(identifier, lpar, argument, rpar)) ? identifier : null, lpar, argument, rpar, /*token for overloading*/0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SfKeyword identifier, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr argument, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			// Checks run in child order and only the first null is reported. For example, with
			// both Lpar and Rpar null, the parameter name is "Lpar".
			var paramName =
				(identifier == null) ? "Identifier" :
				(lpar == null) ? "Lpar" :
				(argument == null) ? "Argument" :
				(rpar == null) ? "Rpar" :
			null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, "SfIdentifierName must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores the children without null checks, on a base that has no location. The trailing
		/// int only separates this overload from the validating one. The serializer builds through
		/// here, so deserialized nodes skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfIdentifierName(SfKeyword identifier, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr argument, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler) :
			base(0)

		{
#line 35 "Canvas/Added/Miberia.SnowFlake/SnowFlake.Core.AST/Generated/SfIdentifierName.Custom.cs"
			_ = InitToken;
#line default
#line hidden
			this.Identifier = identifier;
			this.Lpar = lpar;
			this.Argument = argument;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Applies the same validation as the location-free constructor, then forwards to the
		/// located overload, passing locationInfo by ref to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfIdentifierName(SfKeyword identifier, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr argument, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(identifier, lpar, argument, rpar) ? identifier : null, lpar, argument, rpar) {}

		/// <summary>
		/// Stores the children unchecked on a located base node whose error flag is false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfIdentifierName(ref LocationInfo locationInfo, SfKeyword identifier, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr argument, Miberia.AnsiSql.AST.SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
#line 38 "Canvas/Added/Miberia.SnowFlake/SnowFlake.Core.AST/Generated/SfIdentifierName.Custom.cs"
			_ = InitToken;
#line default
#line hidden
			this.Identifier = identifier;
			this.Lpar = lpar;
			this.Argument = argument;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Never assigns the four child fields, so they stay null on error nodes. The located error
		/// constructor below and NodeFactory.CreateErrorNode go through these forms.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfIdentifierName(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { _ = InitToken; }

		/// <summary>
		/// Builds a node from raw text atoms for NodeFactory's text error nodes. The children stay
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfIdentifierName(Sequence<PlainAtom> text)
			: base(text) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal SfIdentifierName(ref LocationInfo locationInfo)
			: this(ref locationInfo, isError: true) {}

		/// <summary>
		/// Wraps a single PlainAtom and sets no children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfIdentifierName(PlainAtom node)
			: base(node)
		{
#line 56 "Canvas/Added/Miberia.SnowFlake/SnowFlake.Core.AST/Generated/SfIdentifierName.Custom.cs"
			_ = InitToken;
#line default
#line hidden
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SfConstants.IdentifierName; } }

		/// <summary>
		/// Slot indices follow constructor order, from 0 for Identifier to 3 for Rpar, matching
		/// SlotCount of 4. Index 4 or a negative index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
			case 0: return slot.Fill(this.Identifier);
			case 1: return slot.Fill(this.Lpar);
			case 2: return slot.Fill(this.Argument);
			case 3: return slot.Fill(this.Rpar);
				default: throw new System.ArgumentException("Index out of bounds");			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		/// <summary>
		/// NodeFactory is created on first access and cached in the static factory field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<SfIdentifierName, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfIdentifierName, Builder>
		{
			protected override SfIdentifierName CreateErrorNode(ref LocationInfo location) { return new SfIdentifierName(ref location); }
			protected override SfIdentifierName CreateErrorNode(Sequence<PlainAtom> text) { return new SfIdentifierName(text); }

			public override Builder CreateBuilder(SfIdentifierName node) { return new Builder(node); }
		}

		/// <summary>
		/// Only Argument can be replaced, while Identifier, Lpar and Rpar are reused from this
		/// node. Passing null keeps the current Argument, so Copy() with no arguments rebuilds an
		/// equal node through SfEmit.Instance.CreateIdentifierName, and TrackCopy links it to this
		/// one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfIdentifierName Copy(
			Miberia.AnsiSql.AST.SqlExpr argument = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var nnode = SfEmit.Instance.CreateIdentifierName(
				Identifier,
				Lpar,
				argument ?? this.Argument,
				Rpar);
			this.TrackCopy(nnode, trackerTokenSource);
			return nnode;
		}

		/// <summary>
		/// Applies the replacer context to each child in slot order and builds a new node from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) { return SfEmit.Instance.CreateIdentifierName(ctx.Apply(this.Identifier), ctx.Apply(this.Lpar), ctx.Apply(this.Argument), ctx.Apply(this.Rpar)); }
		// Language Service integration code.
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return SfLanguageServices.Instance; } }
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so composition can find it. Key
		/// identifies this node type in serialized data.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfIdentifierName>
		{
			internal const long uniqueKey = 639276724023041538L;
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// Writes the children in slot order. CreateObject reads them back by position with
			/// casts, so both must keep the same order or reading fails with an
			/// InvalidCastException or assigns children to the wrong members.
			/// </summary>
			protected override void WriteChildren(SfIdentifierName node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Identifier);
				ctx.Write(node.Lpar);
				ctx.Write(node.Argument);
				ctx.Write(node.Rpar);
			}

			protected override SfIdentifierName CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new SfIdentifierName((SfKeyword)(ctx.Read()), (Miberia.AnsiSql.AST.SqlPunctuator)(ctx.Read()), (Miberia.AnsiSql.AST.SqlExpr)(ctx.Read()), (Miberia.AnsiSql.AST.SqlPunctuator)(ctx.Read()), /*token for overloading*/0);
			}
		}

		private static  NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SfIdentifierName>
		{
			/// <summary>
			/// Only Argument is editable here. When building from an Origin, the other three
			/// children come from that node.
			/// </summary>
			private Member<Miberia.AnsiSql.AST.SqlExpr> argument;

			public Builder(SfIdentifierName origin = null) : base(origin)
			{
				if (origin != null) {
					argument.Value = origin.Argument;
				}
			}

			public override int TypeId { get { return SfConstants.IdentifierName; } }
			public Miberia.AnsiSql.AST.SqlExpr Argument
			{
				get { return argument.Value; }
				// Null is rejected with ArgumentNullException here. An Argument that was never set
				// is reported by BuildImpl instead.
				set { argument.SetValue(value ?? throw new ArgumentNullException("value", "Argument value can't be null."), this); }
			}

			/// <summary>
			/// Retrieve the builder for Argument, creating it if necessary.
			/// </summary>
			public TBuilder GetArgumentBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) 
				where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref argument);
			}

			/// <summary>
			/// Replace Argument value with the result of a builder.
			/// </summary>
			public void SetArgumentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
			{
				this.argument.SetBuilder(builder, this);
			}

			/// <summary>
			/// Retrieve a object that exposes the Argument member as a position that can be filled in the future.
			/// </summary>
			/// <returns>A slot for the Argument member.</returns>
			public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetArgumentSlot()
			{
				// The lambda returns the field by ref, so the proxy later writes into this
				// builder's own argument member.
				return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, builder => ref builder.argument);
			}

			/// <summary>
			/// With an Origin, builds a copy that substitutes the current Argument value, and a
			/// null value keeps the origin's because Copy treats null as keep. Without one, it asks
			/// SfEmit.Instance.IdentifierName for a node from Argument and Comments, turning an
			/// ArgumentNullException into the builder's missing-member exception.
			/// </summary>
			protected override SfIdentifierName BuildImpl()
			{
				if (Origin != null) {
					return Origin.Copy(argument: argument.GetValue(), trackerTokenSource: CopyTrackerToken);
				}

				try {
					return SfEmit.Instance.IdentifierName(
						argument.GetValue(),
						Comments
						);
				} catch (ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
