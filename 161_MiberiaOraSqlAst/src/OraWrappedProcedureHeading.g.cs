using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Sql.Ast
{
	public class OraWrappedProcedureHeading : OraCreateWrappedElement
	{
		
		[After("EditionableKeyword")]
		public readonly SqlKeyword Procedure;
		
		public const string NodeName = "WrappedProcedureHeading";
		
		private static NodeFactory factory;
		private const long uniqueKey = 639276723780917657L;

		/// <summary>
		/// The kind reported for this node comes from its PROCEDURE keyword, not from the CREATE
		/// keyword.
		/// </summary>
		public override Miberia.AnsiSql.AST.Keyword GetKind()
		{
			return Procedure.Kind;
		}

		public override string GetPartialGrammarElement(IElementsContext context)
		{
			return "CREATE PROCEDURE";
		}

		public override ElementKind GetElementKind()
		{
			return ElementKind.CreateProcedure;
		}

		[ExcludeFromCodeCoverage]
		internal OraWrappedProcedureHeading(SqlKeyword create, Option<SqlOperator> or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, SqlKeyword procedure, SqlName name) : this(MemberValidation(create, procedure, name) ? create : default(SqlKeyword), or, rEPLACE, editionableKeyword, procedure, name, 0) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword create, SqlKeyword procedure, SqlName name)
		{
			string message = create == null ? "Create" : procedure == null ? "Procedure" : name == null ? "Name" : null;
			if (message != null)
				throw new ArgumentNullException(message, "OraWrappedProcedureHeading must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused _filler parameter only keeps this overload's signature distinct from the
		/// validating internal constructor; it skips validation, so the deserializer can rebuild
		/// nodes without the null checks.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraWrappedProcedureHeading(SqlKeyword create, Option<SqlOperator> or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, SqlKeyword procedure, SqlName name, int _filler) : base(create, or, rEPLACE, editionableKeyword, name, 0)
		{
			this.Procedure = procedure;
		}
	
		[ExcludeFromCodeCoverage]
		internal OraWrappedProcedureHeading(SqlKeyword create, Option<SqlOperator> or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, SqlKeyword procedure, SqlName name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(create, procedure, name) ? create : default(SqlKeyword), or, rEPLACE, editionableKeyword, procedure, name) {}
		
		[ExcludeFromCodeCoverage]
		protected OraWrappedProcedureHeading(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlOperator> or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, SqlKeyword procedure, SqlName name) : base(ref locationInfo, create, or, rEPLACE, editionableKeyword, name)
		{
			this.Procedure = procedure;
		}
		
		/// <summary>
		/// Error-node constructors bypass member validation, so Procedure stays null on nodes built
		/// this way.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraWrappedProcedureHeading(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		
		[ExcludeFromCodeCoverage]
		protected internal OraWrappedProcedureHeading(Sequence<PlainAtom> text) : base(text) { }
		
		[ExcludeFromCodeCoverage]
		protected internal OraWrappedProcedureHeading(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		
		[ExcludeFromCodeCoverage]
		protected OraWrappedProcedureHeading(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.WrappedProcedureHeading; } }

		/// <summary>
		/// Slot order mirrors the serialization order and must stay in step with SlotCount, which
		/// is 6; any index outside 0..5 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Create);
				case 1: return Or.Fill(ref slot);
				case 2: return REPLACE.Fill(ref slot);
				case 3: return EditionableKeyword.Fill(ref slot);
				case 4: return slot.Fill(Procedure);
				case 5: return slot.Fill(Name);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 6; } }

		/// <summary>
		/// Lazily creates one shared factory; the ?? assignment is not locked, so concurrent first
		/// calls may each create an instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraWrappedProcedureHeading, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraWrappedProcedureHeading, Builder>
		{
			protected override OraWrappedProcedureHeading CreateErrorNode(ref LocationInfo location)
			{
				return new OraWrappedProcedureHeading(ref location);
			}

			protected override OraWrappedProcedureHeading CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraWrappedProcedureHeading(text);
			}

			public override Builder CreateBuilder(OraWrappedProcedureHeading node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraWrappedProcedureHeading>
		{
			/// <summary>
			/// Identifies this node type in serialized streams, so changing uniqueKey makes
			/// previously written data unreadable as this type.
			/// </summary>
			public override long Key { get { return OraWrappedProcedureHeading.uniqueKey; } }

			protected override void WriteChildren(OraWrappedProcedureHeading node, SerializerContext ctx)
			{
				ctx.Write(node.Create);
				node.Or.Serialize(ctx);
				node.REPLACE.Serialize(ctx);
				node.EditionableKeyword.Serialize(ctx);
				ctx.Write(node.Procedure);
				ctx.Write(node.Name);
			}

			protected override OraWrappedProcedureHeading CreateObject(SerializerContext ctx)
			{
                            // Fields are read back in exactly the order WriteChildren writes them
                            // (Create, Or, REPLACE, EditionableKeyword, Procedure, Name);
                            // reordering either side breaks existing serialized data.
                            return new OraWrappedProcedureHeading((SqlKeyword)ctx.Read(), Option<SqlOperator>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<OraNonEditionableKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
                        }
                    }

		/// <summary>
		/// Lets copies made through the base type produce this subtype, keeping the PROCEDURE
		/// keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override OraCreateWrappedElement CopyCreateWrappedElement(bool? or, bool? rEPLACE, Option<OraNonEditionableKeyword>? editionableKeyword, SqlName name, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)    {
			return Copy(or: or, rEPLACE: rEPLACE, editionableKeyword: editionableKeyword, name: name, trackerTokenSource: trackerTokenSource);
		}
            
		[ExcludeFromCodeCoverage]
		public new OraWrappedProcedureHeading Copy(bool? or = default(bool?), bool? rEPLACE = default(bool?), Option<OraNonEditionableKeyword>? editionableKeyword = default(Option<OraNonEditionableKeyword>?), SqlName name = default(SqlName), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource))
		{
			// A null flag keeps the existing Or/REPLACE member, true sets the fixed operator or
			// keyword, and false clears it to Option.Empty; Create and Procedure are always
			// carried over unchanged.
			var result = OraEmit.Instance.CreateWrappedProcedureHeading(create: this.Create, or: or.HasValue ? (Option<SqlOperator>)(or == true ? (Option<SqlOperator>)(SqlOperator)AnsiSql.AST.Operator.Or : Option.Empty) : this.Or, rEPLACE: rEPLACE.HasValue ? (Option<SqlKeyword>)(rEPLACE == true ? Keyword.REPLACE : Option.Empty) : this.REPLACE, editionableKeyword: editionableKeyword.HasValue ? editionableKeyword.Value : this.EditionableKeyword
, procedure: this.Procedure, name: name ?? this.Name);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Every member, including Create and Procedure, goes through the replacer, so a
			// rewrite may substitute any of them.
			return OraEmit.Instance.CreateWrappedProcedureHeading(create: ctx.Apply(this.Create), or: ctx.Apply(this.Or), rEPLACE: ctx.Apply(this.REPLACE), editionableKeyword: ctx.Apply(this.EditionableKeyword), procedure: ctx.Apply(this.Procedure), name: ctx.Apply(this.Name));
		}
		
	[ExcludeFromCodeCoverage]
	public new class Builder : CompoundBuilder<OraWrappedProcedureHeading>
	{
		/// <summary>
		/// When seeded from a node, a present Or or REPLACE becomes true, while an absent one
		/// leaves the flag null, so BuildImpl's Copy keeps the origin's value for it.
		/// </summary>
		public Builder(OraWrappedProcedureHeading origin = null) : base(origin) 
		{
			if(origin != null)
			{
				if(origin.Or.HasValue)
					or = origin.Or.HasValue;
				if(origin.REPLACE.HasValue)
					rEPLACE = origin.REPLACE.HasValue;
				// editionableKeyword is copied only when present; otherwise the field stays null.
				if(origin.EditionableKeyword.HasValue)
					editionableKeyword = origin.EditionableKeyword.Value;
				name.Value = origin.Name;
			}
		}

		public override int TypeId { get { return OraConstants.WrappedProcedureHeading; } }

		private bool? or;
		
		public bool? Or
		{
			get { return this.or; }
			set
			{
				this.or = value;
				SetModified();
			}
		}
		private bool? rEPLACE;
		
		public bool? REPLACE
		{
			get { return this.rEPLACE; }
			set
			{
				this.rEPLACE = value;
				SetModified();
			}
		}
		private OraNonEditionableKeyword editionableKeyword;
		
		public OraNonEditionableKeyword EditionableKeyword
		{
			get { return this.editionableKeyword; }
			set
			{
				this.editionableKeyword = value;
				SetModified();
			}
		}

		private BaseBuilder.Member<SqlName> name;

		public SqlName Name
		{
			get { return this.name.Value; }
			// Name is required, so setting it to null throws at once instead of failing later at
			// build time.
			set { this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
		}

		public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);

		public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => this.name.SetBuilder(builder, this);

		public MemberProxy<SqlName> GetNameSlot() => CreateMemberProxy(this, ((BaseBuilder.MemberAccessor<SqlName, Builder>)(builder => ref builder.name)));

            /// <summary>
            /// With an origin, the build is a tracked copy carrying the builder's changes; without
            /// one, a fresh node is emitted, and a missing Name surfaces as a missing-member error.
            /// </summary>
            protected override OraWrappedProcedureHeading BuildImpl()        {
			if(Origin != null)
				return Origin.Copy(or: this.or, rEPLACE: this.rEPLACE, editionableKeyword: this.editionableKeyword, name: this.name.GetValue(), trackerTokenSource: this.CopyTrackerToken);
			try
			{
				return OraEmit.Instance.WrappedProcedureHeading(name: this.name.GetValue(), or: this.or, rEPLACE: this.rEPLACE, editionableKeyword: this.editionableKeyword, comments: this.Comments);
			}
			catch(ArgumentNullException e)
			{
				throw GetMissingMemberException(e);
			}
		}
	}
	}
}
