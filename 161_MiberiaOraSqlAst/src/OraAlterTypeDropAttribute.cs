/*
 * Immutable node for a DROP ATTRIBUTE action of ALTER TYPE. It holds two required keywords,
 * optional parentheses, a comma-separated name list and an optional dependent-handling child, and
 * exposes them as six slots in source order. It is built the same way as
 * OraAlterTypeDependentHandling: validating constructors check the three required members, and
 * storing constructors skip the check. Copy and the Builder treat the parentheses as bool? flags
 * rather than tokens, and they never change Drop or Attribute. The Builder holds each list or
 * child either as a value or as a nested builder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraAlterTypeDropAttribute : SqlCompound, ISqlAlterStatementAction
	{
		public readonly SqlKeyword Drop;
		public readonly SqlKeyword Attribute;
		public readonly Option<SqlPunctuator> Lpar;
		/// <summary>
		/// Never null after a validating constructor, and SqlComma tokens separate the names.
		/// </summary>
		public readonly Sequence<SqlName, SqlComma> Attributes;
		public readonly Option<SqlPunctuator> Rpar;
		public readonly Option<OraAlterTypeDependentHandling> DependentHandling;

		public const string NodeName = "AlterTypeDropAttribute";

		static readonly Nil InitToken = OraLanguageServices.InitToken;

		/// <summary>
		/// Validation runs before chaining, so the `: null` branch is never taken; 0 selects the
		/// storing overload that has no location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAlterTypeDropAttribute(SqlKeyword drop, SqlKeyword attribute, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> attributes, Option<SqlPunctuator> rpar, Option<OraAlterTypeDependentHandling> dependentHandling)
		: this(MemberValidation(drop, attribute, attributes) ? drop : null, attribute, lpar, attributes, rpar, dependentHandling, 0)
		{ }

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword drop, SqlKeyword attribute, Sequence<SqlName, SqlComma> attributes)
		{
			if (drop == null)
				throw new ArgumentNullException("Drop", "OraAlterTypeDropAttribute must not contain null members."); 
			if (attribute == null)
				throw new ArgumentNullException("Attribute", "OraAlterTypeDropAttribute must not contain null members."); 
			if (attributes == null)
				throw new ArgumentNullException("Attributes", "OraAlterTypeDropAttribute must not contain null members."); 
			return true;
		}

		#region Constructors

		[ExcludeFromCodeCoverage]
		protected OraAlterTypeDropAttribute(SqlKeyword drop, SqlKeyword attribute, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> attributes, Option<SqlPunctuator> rpar, Option<OraAlterTypeDependentHandling> dependentHandling, int __filler)
		: base(0)
		{
			_ = InitToken;

			Drop = drop;
			Attribute = attribute;
			Lpar = lpar;
			Attributes = attributes;
			Rpar = rpar;
			DependentHandling = dependentHandling;
		}

		[ExcludeFromCodeCoverage]
		internal OraAlterTypeDropAttribute(SqlKeyword drop, SqlKeyword attribute, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> attributes, Option<SqlPunctuator> rpar, Option<OraAlterTypeDependentHandling> dependentHandling, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(drop, attribute, attributes) ? drop : null, attribute, lpar, attributes, rpar, dependentHandling)
		{ }

		[ExcludeFromCodeCoverage]
		protected OraAlterTypeDropAttribute(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword attribute, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> attributes, Option<SqlPunctuator> rpar, Option<OraAlterTypeDependentHandling> dependentHandling)
		: base(ref locationInfo, false)
		{
			_ = InitToken;

			Drop = drop;
			Attribute = attribute;
			Lpar = lpar;
			Attributes = attributes;
			Rpar = rpar;
			DependentHandling = dependentHandling;
		}

		[ExcludeFromCodeCoverage]
		protected OraAlterTypeDropAttribute(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal OraAlterTypeDropAttribute(Sequence<PlainAtom> text)
		: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal OraAlterTypeDropAttribute(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraAlterTypeDropAttribute(PlainAtom node)
		: base(node)
		{
			_ = InitToken;
		}

		#endregion

		#region NodeInfo

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.AlterTypeDropAttribute;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// Slot order follows source order: Drop, Attribute, Lpar, Attributes, Rpar,
				// DependentHandling. SlotCount must stay 6 to match.
				case 0: return slot.Fill(Drop);
				case 1: return slot.Fill(Attribute);
				case 2: return Lpar.Fill(ref slot);
				case 3: return Attributes.Fill(ref slot);
				case 4: return Rpar.Fill(ref slot);
				case 5: return DependentHandling.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 6;
			}
		}

		#endregion

		#region Factory

		[ExcludeFromCodeCoverage]
		public static Factory<OraAlterTypeDropAttribute, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		private static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraAlterTypeDropAttribute, Builder>
		{
			protected override OraAlterTypeDropAttribute CreateErrorNode(ref LocationInfo location)
			{
				return new OraAlterTypeDropAttribute(ref location);
			}

			protected override OraAlterTypeDropAttribute CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraAlterTypeDropAttribute(text);
			}

			public override Builder CreateBuilder(OraAlterTypeDropAttribute node)
			{
				return new Builder(node);
			}
		}

		#endregion 

		#region Copy-on-write

		[ExcludeFromCodeCoverage]
		public OraAlterTypeDropAttribute Copy(bool? lpar = default(bool?), Sequence<SqlName, SqlComma> attributes = default(Sequence<SqlName, SqlComma>), bool? rpar = default(bool?), Option<OraAlterTypeDependentHandling>? dependentHandling = default(Option<OraAlterTypeDependentHandling>?), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Drop and Attribute are always taken from this node. For lpar and rpar, null keeps
			// the current Option, true gives Punctuator.Lpar or Punctuator.Rpar, and false gives
			// an empty Option. For example, Copy(lpar: false) on "( a )" removes "(" but keeps
			// ")". A null attributes keeps the list, and a null dependentHandling keeps the child,
			// while any supplied Option, even an empty one, replaces it.
			var instance = OraEmit.Instance.CreateAlterTypeDropAttribute(this.Drop, this.Attribute, lpar == null ? this.Lpar : lpar.Value ? (SqlPunctuator)AnsiSql.AST.Punctuator.Lpar : Option.Empty, attributes == null ? this.Attributes : attributes, rpar == null ? this.Rpar : rpar.Value ? (SqlPunctuator)AnsiSql.AST.Punctuator.Rpar : Option.Empty, dependentHandling == null ? this.DependentHandling : dependentHandling.Value);
			TrackCopy(instance, trackerTokenSource);
			return instance;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node with the replacer applied to each of the six members.
			var instance = OraEmit.Instance.CreateAlterTypeDropAttribute(ctx.Apply<SqlKeyword>(this.Drop), ctx.Apply<SqlKeyword>(this.Attribute), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlName, SqlComma>(this.Attributes), ctx.Apply<SqlPunctuator>(this.Rpar), ctx.Apply<OraAlterTypeDependentHandling>(this.DependentHandling));
			return instance;
		}

		#endregion

		#region ILanguageServicesOwner 

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return OraLanguageServices.Instance;
			}
		} 

		#endregion

		#region ISerializable

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraAlterTypeDropAttribute>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraAlterTypeDropAttribute node, SerializerContext ctx)
			{
				// Writes the members in slot order; CreateObject must read them back in exactly
				// this order.
				ctx.Write(node.Drop);
				ctx.Write(node.Attribute);
				node.Lpar.Serialize(ctx);
				node.Attributes.Serialize(ctx);
				node.Rpar.Serialize(ctx);
				node.DependentHandling.Serialize(ctx);
			}

			protected override OraAlterTypeDropAttribute CreateObject(SerializerContext ctx)
			{
				// Reads the members in the order they were written and uses the filler
				// constructor, so no null validation runs.
				return new OraAlterTypeDropAttribute((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Sequence<SqlName, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<OraAlterTypeDependentHandling>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Returned as this serializer's Key.
		/// </summary>
		const long uniqueKey = 639276723778314349;
		#endregion 

		#region Builder

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraAlterTypeDropAttribute>
		{
			/// <summary>
			/// Null means the flag was not set. Because Copy treats null as keeping the current
			/// value, an untouched flag carries the origin's parenthesis over.
			/// </summary>
			bool? lpar;
			SequenceBuilder<SqlName, SqlComma> attributesBuilder;
			Sequence<SqlName, SqlComma> attributes;
			bool? rpar;
			/// <summary>
			/// Holds the child either as a plain value or as a nested builder, and a builder takes
			/// priority at build time.
			/// </summary>
			Member<OraAlterTypeDependentHandling> dependentHandling;

			public Builder(OraAlterTypeDropAttribute origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					if (origin.Lpar.HasValue)
					{
						// Inside this branch HasValue is true, so lpar becomes true; an origin
						// without "(" leaves lpar null.
						this.lpar = origin.Lpar.HasValue;
					}
					this.attributes = origin.Attributes;
					if (origin.Rpar.HasValue)
					{
						this.rpar = origin.Rpar.HasValue;
					}
					if (origin.DependentHandling.HasValue)
					{
						// Filled only when the origin has a child; otherwise the member stays
						// unset.
						this.dependentHandling.Value = origin.DependentHandling.Value;
					}
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.AlterTypeDropAttribute;
				}
			}

			public bool? Lpar
			{
				get
				{
					return lpar;
				}
				set
				{
					lpar = value;
					SetModified(); 
				}
			}

			public SequenceBuilder<SqlName, SqlComma> AttributesBuilder
			{
				get
				{
					// Created on first use and seeded from the current list. Once it exists, its
					// result replaces attributes in BuildImpl.
					return attributesBuilder ?? (attributesBuilder = CreateSequenceBuilder(attributes));
				}
			}

			public Sequence<SqlName, SqlComma> Attributes
			{
				get
				{
					return attributes;
				}
				set
				{
					attributes = value;
					SetModified();
					// Clearing the sub-builder lets the assigned list win in BuildImpl.
					attributesBuilder = null;
				}
			}

			public bool? Rpar
			{
				get
				{
					return rpar;
				}
				set
				{
					rpar = value;
					SetModified(); 
				}
			}

			public OraAlterTypeDependentHandling DependentHandling
			{
				get
				{
					return dependentHandling.Value;
				}
				set
				{
					// Delegates to Member.SetValue and passes this builder as the owner.
					dependentHandling.SetValue(value, this);
				}
			}

			public TBuilder GetDependentHandlingBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)where TNode:OraAlterTypeDependentHandling where TBuilder:BaseBuilder, IAstBuilder<TNode>
			{
				// The member is passed by reference so that GetBuilder can store the nested
				// builder in this builder's own field.
				return GetBuilder<OraAlterTypeDependentHandling, TNode, TBuilder>(factory, ref dependentHandling);
			}

			public OraAlterTypeDependentHandling.Builder GetDependentHandlingBuilder()
			{
				return GetDependentHandlingBuilder<OraAlterTypeDependentHandling,OraAlterTypeDependentHandling.Builder>(OraAlterTypeDependentHandling.Factory);
			}

			public void SetDependentHandlingBuilder<TNode>(IAstBuilder<TNode> builder)where TNode:OraAlterTypeDependentHandling
			{
				dependentHandling.SetBuilder((IAstBuilder<OraAlterTypeDependentHandling>)builder, this);
			}

			public MemberProxy<OraAlterTypeDependentHandling> GetDependentHandlingSlot()
			{
				// The accessor returns a ref to the field, so the proxy reads and writes this
				// builder's member directly rather than a copy.
				return CreateMemberProxy(this, new MemberAccessor<OraAlterTypeDependentHandling, OraAlterTypeDropAttribute.Builder>(b => ref b.dependentHandling));
			}

			protected override OraAlterTypeDropAttribute BuildImpl()
			{
				if (Origin != null)
				{
					var origin = Origin;
					var copy1 = lpar;
					// Null flags make Copy keep the origin's parentheses, and the list comes from
					// its builder if one exists.
					var copy2 = attributesBuilder?.Build() ?? attributes;
					var copy3 = rpar;
					// copy5 is always supplied, so Copy never falls back to the origin's child.
					// The origin's child carries over only because the constructor loaded it into
					// dependentHandling.
					var copy5 = Option.New<OraAlterTypeDependentHandling>(dependentHandling.Builder?.Build() ?? dependentHandling.Value);
					return origin.Copy( lpar: copy1, attributes: copy2, rpar: copy3, dependentHandling: copy5, trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						var emit = OraEmit.Instance;
						var arg0 = lpar;
						var arg1 = attributesBuilder?.Build() ?? attributes;
						var arg2 = rpar;
						var arg4 = dependentHandling.Builder?.Build() ?? dependentHandling.Value;
						// Drop and Attribute are not passed; emit receives only the flags, the
						// list, the child and the builder's Comments.
						return emit.AlterTypeDropAttribute( lpar: arg0, attributes: arg1, rpar: arg2, dependentHandling: arg4, comments: Comments);
					}
					catch (ArgumentNullException ex)
					{
						// Validation failures from emit are turned into the builder's
						// missing-member exception.
						throw GetMissingMemberException(ex);
					}
				}
			}
		}

		#endregion
	}
}
