/*
 * Represents a CREATE TYPE BODY heading node with seven children in a fixed order: Create, Or,
 * REPLACE, EditionableKeyword, Type, Body and Name. The internal constructors validate the
 * required members, then hand off to protected constructors that pass everything except Body to
 * the base class and set Body themselves. GetSlot, Replace, the Serializer's write and read
 * methods, and the Copy call all walk the children in that same order. Copy and the Builder both
 * rebuild nodes through OraEmit: Create, Type and Body are taken from the source node, and only
 * the OR/REPLACE flags, the editionable keyword and the name can be overridden.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Sequence = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;

namespace Miberia.Ora.Sql.Ast
{
	/**********************************************************************
	 * 
	 * 
	 * USER IS NOT ALLOWED TO CHANGE THIS FILE, 
	 * UPDATES WILL BE LOST
	 * 
	 * 
	 **********************************************************************/
	public partial class OraWrappedTypeBodyHeading
	{
		/// <summary>
		/// MemberValidation runs before the chained call and either throws or returns true, so
		/// create is passed through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraWrappedTypeBodyHeading(Miberia.AnsiSql.AST.SqlKeyword create, Option<Miberia.AnsiSql.AST.SqlOperator> or, Option<Miberia.AnsiSql.AST.SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword type, OraKeyword body, Miberia.AnsiSql.AST.SqlName name)
			: this(MemberValidation(create, type, body, name) ? create : null, or, rEPLACE, editionableKeyword, type, body, name, 0)
		{
		}

		/// <summary>
		/// Performs no validation and is used directly by Serializer.CreateObject; the unused int
		/// only separates this overload from the public one with the same member list.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraWrappedTypeBodyHeading(Miberia.AnsiSql.AST.SqlKeyword create, Option<Miberia.AnsiSql.AST.SqlOperator> or, Option<Miberia.AnsiSql.AST.SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword type, OraKeyword body, Miberia.AnsiSql.AST.SqlName name, int __filler)
			: base(create, or, rEPLACE, editionableKeyword, type, name, 0)
		{
			// Body is assigned here because the base constructor takes every member except Body.
			this.Body = body;
		}

		/// <summary>
		/// Validates the members first, then forwards them with the source location to the
		/// protected located overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraWrappedTypeBodyHeading(Miberia.AnsiSql.AST.SqlKeyword create, Option<Miberia.AnsiSql.AST.SqlOperator> or, Option<Miberia.AnsiSql.AST.SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword type, OraKeyword body, Miberia.AnsiSql.AST.SqlName name, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(create, type, body, name) ? create : null, or, rEPLACE, editionableKeyword, type, body, name)
		{
		}

		/// <summary>
		/// Same split as the unlocated overload: base receives the location and the other members,
		/// and Body is set afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraWrappedTypeBodyHeading(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword create, Option<Miberia.AnsiSql.AST.SqlOperator> or, Option<Miberia.AnsiSql.AST.SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword type, OraKeyword body, Miberia.AnsiSql.AST.SqlName name)
			: base(ref locationInfo, create, or, rEPLACE, editionableKeyword, type, name)
		{
		    this.Body = body;
		}

		/// <summary>
		/// Error-node constructor in which the caller chooses the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraWrappedTypeBodyHeading(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Builds an error node from raw text; NodeFactory uses it for unparsable input.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraWrappedTypeBodyHeading(Sequence text) : base(text)
		{}

		/// <summary>
		/// Location-only error node that always passes true as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraWrappedTypeBodyHeading(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{}

		[ExcludeFromCodeCoverage]
		protected OraWrappedTypeBodyHeading(PlainAtom node): base(node)
		{}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			// Returns the same id as Builder.TypeId, which ties builders to this node type.
			get { return OraConstants.WrappedTypeBodyHeading; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The index order here must stay in step with WriteChildren, CreateObject and Replace;
			// optional members fill the slot through their own Fill method.
			switch (index)
			{
				case 0:
					return slot.Fill(this.Create);
				case 1:
					return this.Or.Fill(ref slot);
				case 2:
					return this.REPLACE.Fill(ref slot);
				case 3:
					return this.EditionableKeyword.Fill(ref slot);
				case 4:
					return slot.Fill(this.Type);
				case 5:
					return slot.Fill(this.Body);
				case 6:
					return slot.Fill(this.Name);
				default:
					// Any index outside 0 to 6 is rejected, matching SlotCount.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Must equal the number of cases in GetSlot.
			get { return 7; }
		}

		[ExcludeFromCodeCoverage]
		static public Factory<OraWrappedTypeBodyHeading, OraWrappedTypeBodyHeading.Builder> Factory
		{
			get
			{
				// Created on first access and cached in the static factory field.
				return factory ?? (factory = new NodeFactory());
			}
		}


		/// <summary>
		/// Copying through either base heading type lands in the typed Copy, so the result keeps
		/// its Body.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override OraWrappedTypeHeading CopyWrappedTypeHeading(bool? or, bool? rEPLACE, Option<OraNonEditionableKeyword>? editionableKeyword, Miberia.AnsiSql.AST.SqlName name, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(or, rEPLACE, editionableKeyword, name, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override OraCreateWrappedElement CopyCreateWrappedElement(bool? or, bool? rEPLACE, Option<OraNonEditionableKeyword>? editionableKeyword, Miberia.AnsiSql.AST.SqlName name, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(or, rEPLACE, editionableKeyword, name, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public OraWrappedTypeBodyHeading Copy(bool? or = default, bool? rEPLACE = default, Option<OraNonEditionableKeyword>? editionableKeyword = default, Miberia.AnsiSql.AST.SqlName name = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each nullable flag works three ways: null keeps the current member, true inserts the
			// operator or keyword, and false empties it. For example, Copy(or: false) on CREATE OR
			// REPLACE TYPE BODY keeps REPLACE but drops OR. A null name keeps the existing Name.
			var copy = OraEmit.Instance.CreateWrappedTypeBodyHeading(
			    this.Create, 
			    or.HasValue ? (or.Value ? (Option<Miberia.AnsiSql.AST.SqlOperator>)(Miberia.AnsiSql.AST.SqlOperator)Miberia.AnsiSql.AST.Operator.Or : Option.Empty) : this.Or, 
			    rEPLACE.HasValue ? (rEPLACE.Value ? (Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.REPLACE : Option.Empty) : this.REPLACE, 
			    editionableKeyword.HasValue ? editionableKeyword.Value : this.EditionableKeyword, 
			    this.Type,
			    this.Body,
				name ?? this.Name);
			// Links the new node to this one through the supplied tracker token source.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			// Every child goes through the replacer context, and a fresh node is emitted from the
			// results, so unchanged children are carried over.
			return OraEmit.Instance.CreateWrappedTypeBodyHeading(
				ctx.Apply(this.Create), 
				ctx.Apply(this.Or), 
				ctx.Apply(this.REPLACE), 
				ctx.Apply(this.EditionableKeyword), 
				ctx.Apply(this.Type), 
				ctx.Apply(this.Body),ctx.Apply(this.Name));
		}

		/// <summary>
		/// Gives the parser error nodes from a location or from raw text, and builders seeded from
		/// an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraWrappedTypeBodyHeading, OraWrappedTypeBodyHeading.Builder>
		{
			protected override OraWrappedTypeBodyHeading CreateErrorNode(ref LocationInfo location)
			{
				return new OraWrappedTypeBodyHeading(ref location);
			}

			protected override OraWrappedTypeBodyHeading CreateErrorNode(Sequence text)
			{
				return new OraWrappedTypeBodyHeading(text);
			}

			public override OraWrappedTypeBodyHeading.Builder CreateBuilder(OraWrappedTypeBodyHeading node)
			{
				return new OraWrappedTypeBodyHeading.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraWrappedTypeBodyHeading>
		{
			public override long Key
			{
				// Identifies this node type in a serialized stream.
				get { return OraWrappedTypeBodyHeading.uniqueKey; }
			}
		
			protected override void WriteChildren(OraWrappedTypeBodyHeading node, SerializerContext ctx)
			{                                 
				// The write order must match the read order in CreateObject exactly, or later
				// reads would be cast to the wrong types.
				ctx.Write(node.Create);
				node.Or.Serialize(ctx);
				node.REPLACE.Serialize(ctx);
				node.EditionableKeyword.Serialize(ctx);
				ctx.Write(node.Type);
				
				ctx.Write(node.Body);
				
				ctx.Write(node.Name);
			}

			protected override OraWrappedTypeBodyHeading CreateObject(SerializerContext ctx)
			{
				// Reads the members back in written order and uses the non-validating constructor,
				// so MemberValidation is skipped on deserialization.
				return new OraWrappedTypeBodyHeading(
					(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
					Option<Miberia.AnsiSql.AST.SqlOperator>.Read(ctx),
					Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
					Option<OraNonEditionableKeyword>.Read(ctx),
					(OraKeyword)ctx.Read(),
					(OraKeyword)ctx.Read(),
					(Miberia.AnsiSql.AST.SqlName)ctx.Read(), 
					0);
			}
		}


		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraWrappedTypeBodyHeading>
		{
			/// <summary>
			/// Only present options are copied. An absent Or or REPLACE leaves the field null,
			/// which Copy treats as keeping the origin's value, so a present flag is always stored
			/// as true.
			/// </summary>
			public Builder(OraWrappedTypeBodyHeading origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					if (origin.Or.HasValue)
					{
						this.or = origin.Or.HasValue;
					}
					if (origin.REPLACE.HasValue)
					{
						this.rEPLACE = origin.REPLACE.HasValue;
					}
					if (origin.EditionableKeyword.HasValue)
					{
						this.editionableKeyword = origin.EditionableKeyword.Value;
					}
					this.name.Value = origin.Name;
				}
			}

			public override int TypeId { get { return OraConstants.WrappedTypeBodyHeading; } }
			/// <summary>
			/// Null means the flag was not set on this builder.
			/// </summary>
			private bool? or;
			private bool? rEPLACE;
			/// <summary>
			/// Stays null when the origin has no editionable keyword.
			/// </summary>
			private OraNonEditionableKeyword editionableKeyword;
			/// <summary>
			/// Holds either a Name node or a nested builder that produces one.
			/// </summary>
			private Member<Miberia.AnsiSql.AST.SqlName> name;
			
			
			
			

			public bool? Or
			{
				get { return or; }
				set
				{
                    or = value;
					SetModified();
				}
			}

			public bool? REPLACE
			{
				get { return rEPLACE; }
				set
				{
                    rEPLACE = value;
					SetModified();
				}
			}

			public OraNonEditionableKeyword EditionableKeyword
			{
				get { return editionableKeyword; }
				set
				{
                    editionableKeyword = value;
					SetModified();
				}
			}

			public Miberia.AnsiSql.AST.SqlName Name
			{
				get { return name.Value; }
				// Null names are refused at assignment rather than at build time.
				set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
			}
			
			/// <summary>
			/// Returns a builder for the Name child, created through the given factory and stored
			/// in the name member.
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.name);
			}
			
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : Miberia.AnsiSql.AST.SqlName
			{
				this.name.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// The proxy reaches the name field by reference, so writes through it change this
			/// builder.
			/// </summary>
			public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot()
			{
				return CreateMemberProxy(this, member => ref member.name);
			}
			

			/// <summary>
			/// With an origin, the node is copied and Create, Type and Body come from the origin.
			/// Without one, OraEmit builds a new node from the name, flags, editionable keyword and
			/// comments.
			/// </summary>
			protected override OraWrappedTypeBodyHeading BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(or, rEPLACE, editionableKeyword, name.GetValue(), base.CopyTrackerToken);

				try
				{
					return OraEmit.Instance.WrappedTypeBodyHeading(this.name.GetValue(), or, rEPLACE, editionableKeyword, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					// A null argument reported by the emitter is rethrown through the base
					// builder's missing-member exception.
					throw base.GetMissingMemberException(ex);
				}
			}
		}
	}
}
