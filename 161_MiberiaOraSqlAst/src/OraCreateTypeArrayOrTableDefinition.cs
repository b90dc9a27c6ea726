/*
 * Represents a parsed Oracle CREATE TYPE body that starts with a keyword or a VARRAY start, then
 * OF, an element datatype, and optional parentheses and NOT NULL keywords. Public constructors
 * check the required members, while the serializer and the filler overload store values without
 * checks. GetSlot and SlotCount expose the seven members by position to generic tree code, and
 * Replace rebuilds the node through OraEmit. Copy makes variants of a node, and the nested Builder
 * edits a node in steps, then builds it through Copy or through OraEmit.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

using SnowFlake.Common.Script.Ast;
using JetBrains.Annotations;

#region GEN
namespace Miberia.Ora.Sql.Ast
{
	public class OraCreateTypeArrayOrTableDefinition : global::Miberia.AnsiSql.AST.SqlCreateTypeDefinitionBody
	{
		public readonly Choice<global::Miberia.AnsiSql.AST.SqlKeyword,OraCreateTypeVarrayStart> DefinitionStart;
		public readonly global::Miberia.AnsiSql.AST.SqlKeyword Of;
		public readonly Option<global::Miberia.AnsiSql.AST.SqlPunctuator> Lpar;
		public readonly global::Miberia.AnsiSql.AST.SqlTypeAttribute DefinitionDatatype;
		public readonly Option<global::Miberia.AnsiSql.AST.SqlKeyword> Not;
		public readonly Option<global::Miberia.AnsiSql.AST.SqlKeyword> Null;
		public readonly Option<global::Miberia.AnsiSql.AST.SqlPunctuator> Rpar;
		public new const string NodeName = "CreateTypeArrayOrTableDefinition";
		static readonly Nil InitToken = OraLanguageServices.InitToken;
		static NodeFactory factory;
		const long uniqueKey = 639276723779012338L;
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Choice<global::Miberia.AnsiSql.AST.SqlKeyword,OraCreateTypeVarrayStart> definitionStart, global::Miberia.AnsiSql.AST.SqlKeyword of, global::Miberia.AnsiSql.AST.SqlTypeAttribute definitionDatatype)
		{
			// Picks the first null required member in the order DefinitionStart, Of,
			// DefinitionDatatype. For example, if both of and definitionDatatype are null, the
			// exception names only Of. The Option members are not checked, so they may be empty.
			string ____ = definitionStart.Value == null ? nameof(DefinitionStart) : of == null ? nameof(Of) : definitionDatatype == null ? nameof(DefinitionDatatype) : null;
			if (____ != null)
				throw new ArgumentNullException(____, "OraCreateTypeArrayOrTableDefinition must not contain null members.");
			return true;
		}
		/// <summary>
		/// MemberValidation runs while the arguments of this(...) are evaluated, before any field
		/// is set. It either throws or returns true, so definitionStart is passed on unchanged. The
		/// trailing 0 selects the unchecked filler overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCreateTypeArrayOrTableDefinition(Choice<global::Miberia.AnsiSql.AST.SqlKeyword,OraCreateTypeVarrayStart> definitionStart, global::Miberia.AnsiSql.AST.SqlKeyword of, Option<global::Miberia.AnsiSql.AST.SqlPunctuator> lpar, global::Miberia.AnsiSql.AST.SqlTypeAttribute definitionDatatype, Option<global::Miberia.AnsiSql.AST.SqlKeyword> not, Option<global::Miberia.AnsiSql.AST.SqlKeyword> @null, Option<global::Miberia.AnsiSql.AST.SqlPunctuator> rpar) : this(MemberValidation(definitionStart, of, definitionDatatype) ? definitionStart : default, of, lpar, definitionDatatype, not, @null, rpar, 0) { }

		/// <summary>
		/// Same checks as the overload above, but this one keeps the caller's source location by
		/// chaining to the location-based constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCreateTypeArrayOrTableDefinition(Choice<global::Miberia.AnsiSql.AST.SqlKeyword,OraCreateTypeVarrayStart> definitionStart, global::Miberia.AnsiSql.AST.SqlKeyword of, Option<global::Miberia.AnsiSql.AST.SqlPunctuator> lpar, global::Miberia.AnsiSql.AST.SqlTypeAttribute definitionDatatype, Option<global::Miberia.AnsiSql.AST.SqlKeyword> not, Option<global::Miberia.AnsiSql.AST.SqlKeyword> @null, Option<global::Miberia.AnsiSql.AST.SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(definitionStart, of, definitionDatatype) ? definitionStart : default, of, lpar, definitionDatatype, not, @null, rpar) { }

		/// <summary>
		/// The unused __filler parameter gives this unchecked overload a distinct signature from
		/// the checked one. Serializer.CreateObject calls it directly, so deserialized nodes skip
		/// MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCreateTypeArrayOrTableDefinition(Choice<global::Miberia.AnsiSql.AST.SqlKeyword,OraCreateTypeVarrayStart> definitionStart, global::Miberia.AnsiSql.AST.SqlKeyword of, Option<global::Miberia.AnsiSql.AST.SqlPunctuator> lpar, global::Miberia.AnsiSql.AST.SqlTypeAttribute definitionDatatype, Option<global::Miberia.AnsiSql.AST.SqlKeyword> not, Option<global::Miberia.AnsiSql.AST.SqlKeyword> @null, Option<global::Miberia.AnsiSql.AST.SqlPunctuator> rpar, [UsedImplicitly] int __filler) : base(0)
		{
			// Reading InitToken makes sure the static initializer has run, which reads
			// OraLanguageServices.InitToken, before any member is stored.
			_ = InitToken;
			DefinitionStart = definitionStart;
			Of = of;
			Lpar = lpar;
			DefinitionDatatype = definitionDatatype;
			Not = not;
			Null = @null;
			Rpar = rpar;
		}
		/// <summary>
		/// Passes isError false to the base, so a node built here with a location counts as a valid
		/// node and not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCreateTypeArrayOrTableDefinition(ref LocationInfo locationInfo, Choice<global::Miberia.AnsiSql.AST.SqlKeyword,OraCreateTypeVarrayStart> definitionStart, global::Miberia.AnsiSql.AST.SqlKeyword of, Option<global::Miberia.AnsiSql.AST.SqlPunctuator> lpar, global::Miberia.AnsiSql.AST.SqlTypeAttribute definitionDatatype, Option<global::Miberia.AnsiSql.AST.SqlKeyword> not, Option<global::Miberia.AnsiSql.AST.SqlKeyword> @null, Option<global::Miberia.AnsiSql.AST.SqlPunctuator> rpar) : base(ref locationInfo, false)
		{
			_ = InitToken;
			DefinitionStart = definitionStart;
			Of = of;
			Lpar = lpar;
			DefinitionDatatype = definitionDatatype;
			Not = not;
			Null = @null;
			Rpar = rpar;
		}
		/// <summary>
		/// Makes a node with no members, so every member keeps its default value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCreateTypeArrayOrTableDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		/// <summary>
		/// Error-node constructor that keeps the raw text. NodeFactory.CreateErrorNode uses it when
		/// only text is available.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraCreateTypeArrayOrTableDefinition(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}
		/// <summary>
		/// Passes isError true, so this is the location-only error node that NodeFactory builds.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraCreateTypeArrayOrTableDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected OraCreateTypeArrayOrTableDefinition(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.CreateTypeArrayOrTableDefinition; }
		}
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes follow source order: start, OF, (, datatype, NOT, NULL, ). Optional
			// members fill the slot through their Option, so an empty one is handled there.
			switch(index)
			{
				case 0: return DefinitionStart.Fill(ref slot);
				case 1: return slot.Fill(Of);
				case 2: return Lpar.Fill(ref slot);
				case 3: return slot.Fill(DefinitionDatatype);
				case 4: return Not.Fill(ref slot);
				case 5: return Null.Fill(ref slot);
				case 6: return Rpar.Fill(ref slot);
			}
			// Any index outside 0 to 6 throws. SlotCount must stay 7 for callers that loop over
			// all slots.
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 7; }
		}
		[ExcludeFromCodeCoverage]
		public static new Factory<OraCreateTypeArrayOrTableDefinition,Builder> Factory
		{
			// The factory is created on first access and kept in the static field after that.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[ExcludeFromCodeCoverage]
		public OraCreateTypeArrayOrTableDefinition Copy(Choice<global::Miberia.AnsiSql.AST.SqlKeyword,OraCreateTypeVarrayStart> definitionStart = default, bool? lpar = null, global::Miberia.AnsiSql.AST.SqlTypeAttribute definitionDatatype = null, bool? not = null, bool? @null = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A default Choice (Kind 0) keeps the current start. Of is always reused. Each bool?
			// keeps the current member when null, adds a new token when true and removes it when
			// false. For example, Copy(not: false, @null: false) returns the same definition
			// without NOT NULL.
			OraCreateTypeArrayOrTableDefinition copy = OraEmit.Instance.CreateCreateTypeArrayOrTableDefinition(
				definitionStart.Kind == 0 ? DefinitionStart : definitionStart,
				Of,
				lpar.HasValue ? (lpar.Value ? (Option<global::Miberia.AnsiSql.AST.SqlPunctuator>)(global::Miberia.AnsiSql.AST.SqlPunctuator)global::Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty) : Lpar,
				definitionDatatype ?? DefinitionDatatype,
				not.HasValue ? (not.Value ? (Option<global::Miberia.AnsiSql.AST.SqlKeyword>)(global::Miberia.AnsiSql.AST.SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Not : Option.Empty) : Not,
				@null.HasValue ? (@null.Value ? (Option<global::Miberia.AnsiSql.AST.SqlKeyword>)(global::Miberia.AnsiSql.AST.SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Null : Option.Empty) : Null,
				rpar.HasValue ? (rpar.Value ? (Option<global::Miberia.AnsiSql.AST.SqlPunctuator>)(global::Miberia.AnsiSql.AST.SqlPunctuator)global::Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty) : Rpar);
			// Registers the copy with the tracker source before it is returned, so later code can
			// relate the copy to this node.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes each member through ctx.Apply in slot order and builds a new node from the
			// results, so a replacement in any child gives a new parent.
			return OraEmit.Instance.CreateCreateTypeArrayOrTableDefinition(ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword,OraCreateTypeVarrayStart>(DefinitionStart), ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(Of), ctx.Apply<global::Miberia.AnsiSql.AST.SqlPunctuator>(Lpar), ctx.Apply<global::Miberia.AnsiSql.AST.SqlTypeAttribute>(DefinitionDatatype), ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(Not), ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(Null), ctx.Apply<global::Miberia.AnsiSql.AST.SqlPunctuator>(Rpar));
		}
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return OraLanguageServices.Instance; }
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraCreateTypeArrayOrTableDefinition,Builder>
		{
			protected override OraCreateTypeArrayOrTableDefinition CreateErrorNode(ref LocationInfo location)
			{
				return new OraCreateTypeArrayOrTableDefinition(ref location);
			}
			protected override OraCreateTypeArrayOrTableDefinition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCreateTypeArrayOrTableDefinition(text);
			}
			public override Builder CreateBuilder(OraCreateTypeArrayOrTableDefinition node)
			{
				return new Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraCreateTypeArrayOrTableDefinition>
		{
			/// <summary>
			/// Reports the fixed uniqueKey constant to the serialization layer.
			/// </summary>
			public override long Key
			{
				get { return uniqueKey; }
			}
			protected override void WriteChildren(OraCreateTypeArrayOrTableDefinition node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject exactly. Reordering
				// either side would read members into the wrong parameters.
				node.DefinitionStart.Serialize(ctx);
				ctx.Write(node.Of);
				node.Lpar.Serialize(ctx);
				ctx.Write(node.DefinitionDatatype);
				node.Not.Serialize(ctx);
				node.Null.Serialize(ctx);
				node.Rpar.Serialize(ctx);
			}
			protected override OraCreateTypeArrayOrTableDefinition CreateObject(SerializerContext ctx)
			{
				// Reads the members back in the order they were written. The trailing 0 selects
				// the unchecked constructor.
				return new OraCreateTypeArrayOrTableDefinition(Choice<global::Miberia.AnsiSql.AST.SqlKeyword,OraCreateTypeVarrayStart>.Read(ctx), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Option<global::Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), (global::Miberia.AnsiSql.AST.SqlTypeAttribute)ctx.Read(), Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), Option<global::Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraCreateTypeArrayOrTableDefinition>
		{
			/// <summary>
			/// Shared by all builders and created on first use by GetDefinitionDatatypeSlot. It
			/// returns a ref to the definitionDatatype field of a given builder.
			/// </summary>
			static BaseBuilder.MemberAccessor<global::Miberia.AnsiSql.AST.SqlTypeAttribute,Builder> definitionDatatypeAccessor;
			Choice<global::Miberia.AnsiSql.AST.SqlKeyword,OraCreateTypeVarrayStart> definitionStart;
			/// <summary>
			/// When set, this nested builder takes precedence over definitionStart at build time.
			/// </summary>
			ChoiceBuilder<global::Miberia.AnsiSql.AST.SqlKeyword,OraCreateTypeVarrayStart> definitionStartBuilder;
			/// <summary>
			/// For each bool?, null means no change is requested: keep the origin's token, or leave
			/// it out when there is no origin.
			/// </summary>
			bool? lpar;
			BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlTypeAttribute> definitionDatatype;
			bool? not;
			bool? @null;
			bool? rpar;
			public Builder(OraCreateTypeArrayOrTableDefinition origin = null) : base(origin)
			{
				if (origin != null)
				{
					definitionStart = origin.DefinitionStart;
					// Flags are set only for tokens that are present. A missing token stays null,
					// so Copy keeps the origin's empty Option instead of forcing it to false.
					if (origin.Lpar.HasValue)
						lpar = origin.Lpar.HasValue;
					definitionDatatype.Value = origin.DefinitionDatatype;
					if (origin.Not.HasValue)
						not = origin.Not.HasValue;
					if (origin.Null.HasValue)
						@null = origin.Null.HasValue;
					if (origin.Rpar.HasValue)
						rpar = origin.Rpar.HasValue;
				}
			}
			public override int TypeId { get { return OraConstants.CreateTypeArrayOrTableDefinition; } }
			public ChoiceBuilder<global::Miberia.AnsiSql.AST.SqlKeyword,OraCreateTypeVarrayStart> DefinitionStartBuilder
			{
				get { return definitionStartBuilder ?? (definitionStartBuilder = CreateChoiceBuilder<global::Miberia.AnsiSql.AST.SqlKeyword,OraCreateTypeVarrayStart>(definitionStart)); }
			}
			/// <summary>
			/// A null choice is rejected only when there is no Origin. Setting a value drops any
			/// DefinitionStartBuilder, so a stale nested builder cannot overwrite the new value.
			/// </summary>
			public Choice<global::Miberia.AnsiSql.AST.SqlKeyword,OraCreateTypeVarrayStart> DefinitionStart { get { return definitionStart; } set { if (Origin == null && value.Value == null) throw new ArgumentNullException(nameof(value), "DefinitionStart value can't be null."); ; definitionStart = value; SetModified(); ; definitionStartBuilder = null; } }
			public bool? Lpar { get { return lpar; } set { lpar = value; SetModified(); ; } }
			public global::Miberia.AnsiSql.AST.SqlTypeAttribute DefinitionDatatype
			{
				get { return definitionDatatype.Value; }
				// Null is rejected at once, whether or not there is an origin. SetValue also
				// receives this builder.
				set { definitionDatatype.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DefinitionDatatype value can't be null."), this); }
			}
			public TBuilder GetDefinitionDatatypeBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlTypeAttribute where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Returns a typed nested builder for the datatype through the definitionDatatype
				// member, using the given factory.
				return GetBuilder<global::Miberia.AnsiSql.AST.SqlTypeAttribute,TNode,TBuilder>(factory, ref definitionDatatype);
			}
			public void SetDefinitionDatatypeBuilder<TNode>( IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlTypeAttribute
			{
				definitionDatatype.SetBuilder(builder, this);
			}
			public MemberProxy<global::Miberia.AnsiSql.AST.SqlTypeAttribute> GetDefinitionDatatypeSlot()
			{
				return CreateMemberProxy(this, definitionDatatypeAccessor??(definitionDatatypeAccessor=new BaseBuilder.MemberAccessor<global::Miberia.AnsiSql.AST.SqlTypeAttribute,Builder>(builder => ref builder.definitionDatatype)));
			}
			public bool? Not { get { return not; } set { not = value; SetModified(); ; } }
			public bool? Null { get { return @null; } set { @null = value; SetModified(); ; } }
			public bool? Rpar { get { return rpar; } set { rpar = value; SetModified(); ; } }
			protected override OraCreateTypeArrayOrTableDefinition BuildImpl()
			{
				if (Origin != null)
				{
					OraCreateTypeArrayOrTableDefinition origin = Origin;
					// Edits an existing node by delegating to Copy. A built start choice is stored
					// back in definitionStart, so later builds reuse it.
					return origin.Copy(definitionStartBuilder != null ? definitionStart = definitionStartBuilder.Build() : definitionStart, lpar, definitionDatatype.GetValue(), not, @null, rpar, CopyTrackerToken);
				}
				try
				{
					OraEmit emit = OraEmit.Instance;
					// OraEmit takes the datatype before the bool? flags, which is not slot order.
					// Comments collected on the builder are passed along.
					return emit.CreateTypeArrayOrTableDefinition(definitionStartBuilder != null ? definitionStart = definitionStartBuilder.Build() : definitionStart, definitionDatatype.GetValue(), lpar, not, @null, rpar, Comments);
				}
				catch(ArgumentNullException ex)
				{
					// A null required member from OraEmit is reported as a missing-member error
					// for this builder.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
#endregion
