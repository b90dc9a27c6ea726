/*
 * Defines an immutable syntax tree node for varray column properties: a keyword-or-opaque-type
 * choice, a name optionally wrapped in parentheses, and a description choice. The constructors
 * that take the members run a null check first and then chain to plain storing constructors.
 * GetSlot lists the five children in a fixed order, and Replace and the nested Serializer walk
 * them in the same order. Copy and Replace rebuild the node through OraEmit. The nested Builder
 * collects edits and builds either by copying its origin node or by asking OraEmit for a new node.
 */
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using SqlName = Miberia.AnsiSql.AST.SqlName;
using SqlPunctuator = Miberia.AnsiSql.AST.SqlPunctuator;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;


namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Only Lpar and Rpar may be empty Options; the other three members are required by
	/// MemberValidation. All five are readonly and set once by a constructor.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class OraVarrayColProperties : OraCompound
	{
		/// <summary>
		/// Field order matches the GetSlot indices and the order the Serializer writes them.
		/// </summary>
		public readonly Choice<OraKeyword, OraOpaqueType> VarrayOrOpaqueType;
		public readonly Option<SqlPunctuator> Lpar;
		public readonly SqlName VarrayName;
		public readonly Option<SqlPunctuator> Rpar;
		public readonly Choice<OraVarrayColumnPropertyDescription, OraSubstitutableColumnClause> VarrayColumDescription;

		public const string NodeName = "VarrayColProperties";
		
		/// <summary>
		/// Created on first read of the Factory property.
		/// </summary>
		private static NodeFactory factory;
		
		/// <summary>
		/// Key that tags this node type in serialized data; the Serializer returns it.
		/// </summary>
		private const long uniqueKey = 639276723778414415L;
		
		/// <summary>
		/// Checks the three required members in a fixed order and names only the first null one. If
		/// both VarrayName and VarrayColumDescription are null, the exception names "VarrayName". A
		/// Choice counts as null when its Value is null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<OraKeyword, OraOpaqueType> varrayOrOpaqueType, SqlName varrayName, Choice<OraVarrayColumnPropertyDescription, OraSubstitutableColumnClause> varrayColumDescription)
		{
			string memberName =
				varrayOrOpaqueType.Value == null ? "VarrayOrOpaqueType" :
				varrayName == null ? "VarrayName" :
				varrayColumDescription.Value == null ? "VarrayColumDescription" :
				null
			;
			if ( memberName != null ) 
				throw new ArgumentNullException(memberName, "OraVarrayColProperties must not contain null members.");
			// Returning true lets the check sit inside a constructor initializer, so it runs
			// before the chained constructor stores anything.
			return true;
		}

		/// <summary>
		/// The default branch of the ternary is never reached, because MemberValidation either
		/// returns true or throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraVarrayColProperties(Choice<OraKeyword, OraOpaqueType> varrayOrOpaqueType, Option<SqlPunctuator> lpar, SqlName varrayName, Option<SqlPunctuator> rpar, Choice<OraVarrayColumnPropertyDescription, OraSubstitutableColumnClause> varrayColumDescription) : this(MemberValidation(varrayOrOpaqueType, varrayName, varrayColumDescription) ? varrayOrOpaqueType : default, lpar, varrayName, rpar, varrayColumDescription, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraVarrayColProperties(Choice<OraKeyword, OraOpaqueType> varrayOrOpaqueType, Option<SqlPunctuator> lpar, SqlName varrayName, Option<SqlPunctuator> rpar, Choice<OraVarrayColumnPropertyDescription, OraSubstitutableColumnClause> varrayColumDescription, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(varrayOrOpaqueType, varrayName, varrayColumDescription) ? varrayOrOpaqueType : default, lpar, varrayName, rpar, varrayColumDescription) { }

		/// <summary>
		/// The unused int only makes this overload's signature distinct. It stores the members
		/// without validation, which is why the Serializer uses it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraVarrayColProperties( Choice<OraKeyword, OraOpaqueType> varrayOrOpaqueType, Option<SqlPunctuator> lpar, SqlName varrayName, Option<SqlPunctuator> rpar, Choice<OraVarrayColumnPropertyDescription, OraSubstitutableColumnClause> varrayColumDescription, int __filler ) : base( 0 )
		{
			this.VarrayOrOpaqueType = varrayOrOpaqueType;
			this.Lpar = lpar;
			this.VarrayName = varrayName;
			this.Rpar = rpar;
			this.VarrayColumDescription = varrayColumDescription;
		}

		/// <summary>
		/// Same storing as the filler constructor, but it passes location info and marks the base
		/// as not an error.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraVarrayColProperties(ref LocationInfo locationInfo, Choice<OraKeyword, OraOpaqueType> varrayOrOpaqueType, Option<SqlPunctuator> lpar, SqlName varrayName, Option<SqlPunctuator> rpar, Choice<OraVarrayColumnPropertyDescription, OraSubstitutableColumnClause> varrayColumDescription) : base(ref locationInfo, false)
		{
			this.VarrayOrOpaqueType = varrayOrOpaqueType;
			this.Lpar = lpar;
			this.VarrayName = varrayName;
			this.Rpar = rpar;
			this.VarrayColumDescription = varrayColumDescription;
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraVarrayColProperties(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraVarrayColProperties(Sequence<PlainAtom> text): base(text) { }

		/// <summary>
		/// Passes true as the error flag; NodeFactory uses this for error nodes built from a
		/// location.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraVarrayColProperties(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraVarrayColProperties(PlainAtom node) : base(node) { }
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.VarrayColProperties; } }

		/// <summary>
		/// Choice and Option members fill the slot themselves, while the plain name goes through
		/// slot.Fill. Any index outside 0 to 4 throws.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return VarrayOrOpaqueType.Fill(ref slot);
				case 1: return Lpar.Fill(ref slot);
				case 2: return slot.Fill(VarrayName);
				case 3: return Rpar.Fill(ref slot);
				case 4: return VarrayColumDescription.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		
		/// <summary>
		/// Must equal the number of cases in GetSlot.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraVarrayColProperties, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		/// <summary>
		/// Each argument left at its default keeps the current member: Choices by an Empty Kind,
		/// the name by null. lpar and rpar have three states: null keeps the current one, true puts
		/// in a new Lpar or Rpar punctuator, and false removes it. Copy(lpar: false, rpar: false)
		/// drops both parentheses and keeps everything else.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraVarrayColProperties Copy(Choice<OraKeyword, OraOpaqueType> varrayOrOpaqueType = default(Choice<OraKeyword, OraOpaqueType>), bool? lpar = default(bool?), SqlName varrayName = null, bool? rpar = default(bool?), Choice<OraVarrayColumnPropertyDescription, OraSubstitutableColumnClause> varrayColumDescription = default(Choice<OraVarrayColumnPropertyDescription, OraSubstitutableColumnClause>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateVarrayColProperties
			(
				varrayOrOpaqueType.Kind == ChoiceKind.Empty ? this.VarrayOrOpaqueType : varrayOrOpaqueType,
				lpar is bool lparValue ? lparValue ? new Option<SqlPunctuator>((AnsiSql.AST.Punctuator.Lpar)) : Option.Empty : this.Lpar,
				(varrayName ?? this.VarrayName),
				rpar is bool rparValue ? rparValue ? new Option<SqlPunctuator>((AnsiSql.AST.Punctuator.Rpar)) : Option.Empty : this.Rpar,
				varrayColumDescription.Kind == ChoiceKind.Empty ? this.VarrayColumDescription : varrayColumDescription
			);
			// Hands the copy and the optional token source to TrackCopy before returning.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Passes every child through the context in slot order and builds a new node from the
		/// results.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateVarrayColProperties
			(
				ctx.Apply(this.VarrayOrOpaqueType),
				ctx.Apply(this.Lpar),
				ctx.Apply(this.VarrayName),
				ctx.Apply(this.Rpar),
				ctx.Apply(this.VarrayColumDescription)
			);
		}
		
		/// <summary>
		/// Supplies error nodes, from a location or from raw text, and builders over existing
		/// nodes.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraVarrayColProperties, Builder>
		{

			protected override OraVarrayColProperties CreateErrorNode(ref LocationInfo location)
			{
				return new OraVarrayColProperties(ref location);
			}

			protected override OraVarrayColProperties CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraVarrayColProperties(text);
			}
			
			public override Builder CreateBuilder(OraVarrayColProperties node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The MEF Export attribute lets composition find this class as an ISerializerDelegate.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraVarrayColProperties>
		{
			public override long Key { get { return OraVarrayColProperties.uniqueKey; } }

			/// <summary>
			/// This write order must match the read order in CreateObject, or members would be read
			/// into the wrong fields.
			/// </summary>
			protected override void WriteChildren(OraVarrayColProperties node, SerializerContext ctx)
			{
				 node.VarrayOrOpaqueType.Serialize(ctx);
				 node.Lpar.Serialize(ctx);
				 ctx.Write(node.VarrayName);
				 node.Rpar.Serialize(ctx);
				 node.VarrayColumDescription.Serialize(ctx);
			}
			/// <summary>
			/// Uses the filler constructor, so deserialized nodes skip MemberValidation.
			/// </summary>
			protected override OraVarrayColProperties CreateObject(SerializerContext ctx)
			{
				return new OraVarrayColProperties
				(
					Choice<OraKeyword, OraOpaqueType>.Read(ctx),
					Option<SqlPunctuator>.Read(ctx),
					((SqlName)ctx.Read()),
					Option<SqlPunctuator>.Read(ctx),
					Choice<OraVarrayColumnPropertyDescription, OraSubstitutableColumnClause>.Read(ctx),
					0
				);
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraVarrayColProperties>
		{
			/// <summary>
			/// For each choice member, a value field and a lazily made ChoiceBuilder sit side by
			/// side; at build time the builder wins if it exists.
			/// </summary>
			private Choice<OraKeyword, OraOpaqueType> varrayOrOpaqueType;

			private ChoiceBuilder<OraKeyword, OraOpaqueType> varrayOrOpaqueTypeBuilder;
			/// <summary>
			/// Stays null unless set, or set to true from an origin that has the parenthesis. With
			/// an origin, null makes Copy keep the origin's Option.
			/// </summary>
			private bool? lpar;
			private Member<SqlName> varrayName;

			private bool? rpar;
			private Choice<OraVarrayColumnPropertyDescription, OraSubstitutableColumnClause> varrayColumDescription;

			private ChoiceBuilder<OraVarrayColumnPropertyDescription, OraSubstitutableColumnClause> varrayColumDescriptionBuilder;

			public Builder(OraVarrayColProperties origin = null) : base(origin)
			{
				if (origin != null)
				{
					varrayOrOpaqueType = origin.VarrayOrOpaqueType;
					if (origin.Lpar.HasValue) lpar = true;
					varrayName.Value = origin.VarrayName;
					if (origin.Rpar.HasValue) rpar = true;
					varrayColumDescription = origin.VarrayColumDescription;
				}
			}
			
			public override int TypeId { get { return OraConstants.VarrayColProperties; } }

			/// <summary>
			/// Made from the current value on first access; the VarrayOrOpaqueType setter discards
			/// it.
			/// </summary>
			public ChoiceBuilder<OraKeyword, OraOpaqueType> VarrayOrOpaqueTypeBuilder { get { return varrayOrOpaqueTypeBuilder ?? (varrayOrOpaqueTypeBuilder = CreateChoiceBuilder(varrayOrOpaqueType)); } }
			public Choice<OraKeyword, OraOpaqueType> VarrayOrOpaqueType
			{
				get { return this.varrayOrOpaqueType; }
				set
				{
					// A null value is only refused when there is no origin. With an origin, Copy
					// keeps the origin's member for an empty choice.
					if (Origin == null && value.Value == null)
						throw new ArgumentNullException("value", "VarrayOrOpaqueType value can't be null.");

					varrayOrOpaqueType = value;
					SetModified();
					// Dropping the builder stops a stale one from overriding the newly assigned
					// value in BuildImpl.
					varrayOrOpaqueTypeBuilder = null;
				}
			}
			public bool? Lpar { get { return this.lpar; } set { lpar = value; SetModified(); } }
			public SqlName VarrayName
			{
				get { return this.varrayName.Value; }
				set
				{
					// Unlike the choice setters, this rejects null even when there is an origin.
					this.varrayName.SetValue(value ?? throw new ArgumentNullException("value", "VarrayName value can't be null."), this);
				}
			}

			public TBuilder GetVarrayNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref varrayName);
			}

			public void SetVarrayNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				varrayName.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}
			public MemberProxy<SqlName> GetVarrayNameSlot()
			{
				// The delegate returns the field by reference, so the proxy reads and writes the
				// builder's own member.
				return CreateMemberProxy(this, delegate (Builder builder) { return ref builder.varrayName; });
			}
			public bool? Rpar { get { return this.rpar; } set { rpar = value; SetModified(); } }

			public ChoiceBuilder<OraVarrayColumnPropertyDescription, OraSubstitutableColumnClause> VarrayColumDescriptionBuilder { get { return varrayColumDescriptionBuilder ?? (varrayColumDescriptionBuilder = CreateChoiceBuilder(varrayColumDescription)); } }
			public Choice<OraVarrayColumnPropertyDescription, OraSubstitutableColumnClause> VarrayColumDescription
			{
				get { return this.varrayColumDescription; }
				set
				{
					if (Origin == null && value.Value == null)
						throw new ArgumentNullException("value", "VarrayColumDescription value can't be null.");

					varrayColumDescription = value;
					SetModified();
					varrayColumDescriptionBuilder = null;
				}
			}

			/// <summary>
			/// Where a choice builder exists, its built result is written back into the value
			/// field. Later reads of the property then see the built choice.
			/// </summary>
			protected override OraVarrayColProperties BuildImpl()
			{
				if (Origin != null)
				{
					var origin = Origin;
					return origin.Copy(varrayOrOpaqueTypeBuilder != null ? varrayOrOpaqueType = varrayOrOpaqueTypeBuilder.Build() : varrayOrOpaqueType, lpar, varrayName.GetValue(), rpar, varrayColumDescriptionBuilder != null ? varrayColumDescription = varrayColumDescriptionBuilder.Build() : varrayColumDescription, CopyTrackerToken);
				}
				
				// Without an origin, OraEmit gets the members in a different order (name and
				// description before lpar and rpar) plus the collected Comments.
				try
				{
					var factory = OraEmit.Instance;
					return factory.VarrayColProperties
					(
						varrayOrOpaqueTypeBuilder != null ? varrayOrOpaqueType = varrayOrOpaqueTypeBuilder.Build() : varrayOrOpaqueType,
						varrayName.GetValue(),
						varrayColumDescriptionBuilder != null ? varrayColumDescription = varrayColumDescriptionBuilder.Build() : varrayColumDescription,
						lpar,
						rpar,
						Comments
					);
				}
				catch (ArgumentNullException e)
				{
					// Turns a null-member failure into the base class's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
