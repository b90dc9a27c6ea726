/*
 * Represents an optional FOR-arguments clause made of a keyword, a parenthesised expression and
 * its two parentheses, as one concrete variant of TSqlForArgumentsMode. Nodes are immutable and
 * hold four optional members that GetSlot, Replace and the Serializer all walk in the order Auto,
 * Lpar, Name, Rpar. Changes go through the nested Builder, which either copies an existing node
 * through Copy or asks TSqlEmit to create a new one. NodeFactory supplies builders and error nodes
 * made from a location or from raw text.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlForArgumentsCallsOptions : TSqlForArgumentsMode
	{
		/// <summary>
		/// Any member may be empty, so a node with no parts at all is still valid here.
		/// </summary>
		public readonly Option<TSqlForOptionsModesKeyword> Auto;
		public readonly Option<SqlPunctuator> Lpar;
		public readonly Option<SqlExpr> Name;
		public readonly Option<SqlPunctuator> Rpar;

		public const string NodeName = "ForArgumentsCallsOptions";
		static NodeFactory factory;
		/// <summary>
		/// Reported as Serializer.Key for this node type.
		/// </summary>
		const long uniqueKey = 639276723842491873L;

		[ExcludeFromCodeCoverage]
		static bool MemberValidation()
		{
			// memberName starts as null, so the throw is not reached and the method returns true,
			// letting the calling constructors pass auto through unchanged.
			string memberName = null;
			if (memberName != null) throw new System.ArgumentNullException(memberName, $"{ nameof(TSqlForArgumentsCallsOptions) } must not contain null members.");
			return true;
		}

		/// <summary>
		/// Runs MemberValidation, then chains to the __filler constructor, whose only job is to
		/// select the base(0) overload that carries no location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlForArgumentsCallsOptions(Option<TSqlForOptionsModesKeyword> auto, Option<SqlPunctuator> lpar, Option<SqlExpr> name, Option<SqlPunctuator> rpar) : this(MemberValidation() ? auto : default, lpar, name, rpar, 0) { }

		/// <summary>
		/// Same as above but records a source location; the false passed to the base marks this as
		/// a normal node, not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlForArgumentsCallsOptions(Option<TSqlForOptionsModesKeyword> auto, Option<SqlPunctuator> lpar, Option<SqlExpr> name, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? auto : default, lpar, name, rpar) { }

		[ExcludeFromCodeCoverage]
		protected TSqlForArgumentsCallsOptions(Option<TSqlForOptionsModesKeyword> auto, Option<SqlPunctuator> lpar, Option<SqlExpr> name, Option<SqlPunctuator> rpar, int __filler)
			: base(0)
		{
			Auto = auto;
			Lpar = lpar;
			Name = name;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlForArgumentsCallsOptions(ref LocationInfo locationInfo, Option<TSqlForOptionsModesKeyword> auto, Option<SqlPunctuator> lpar, Option<SqlExpr> name, Option<SqlPunctuator> rpar)
			: base(ref locationInfo, false)
		{
			Auto = auto;
			Lpar = lpar;
			Name = name;
			Rpar = rpar;
		}

		/// <summary>
		/// Error-node constructors leave all four members at their default empty Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlForArgumentsCallsOptions(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[ExcludeFromCodeCoverage]
		protected internal TSqlForArgumentsCallsOptions(Sequence<PlainAtom> text)
			: base(text)
		{ }

		/// <summary>
		/// Passes true to the base, so a node made here is an error node;
		/// NodeFactory.CreateErrorNode(ref LocationInfo) uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlForArgumentsCallsOptions(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected TSqlForArgumentsCallsOptions(PlainAtom node)
			: base(node)
		{ }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.ForArgumentsCallsOptions; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 to 3 match SlotCount of 4; any other index throws ArgumentException.
			switch(index)
			{
				case 0: return Auto.Fill(ref slot);
				case 1: return Lpar.Fill(ref slot);
				case 2: return Name.Fill(ref slot);
				case 3: return Rpar.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		/// <summary>
		/// Created on first access and then reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<TSqlForArgumentsCallsOptions, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		public TSqlForArgumentsCallsOptions Copy(
			Option<TSqlForOptionsModesKeyword>? auto = null, bool? lpar = null, Option<SqlExpr>? name = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// For each parenthesis, null keeps the current value, true creates a fresh punctuator
			// and false leaves it empty; for example Copy(lpar: false) returns a node with Lpar
			// empty and the other three members unchanged.
			TSqlForArgumentsCallsOptions result = TSqlEmit.Instance.CreateForArgumentsCallsOptions(auto ?? Auto, lpar.HasValue ? lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty : Lpar, name ?? Name, rpar.HasValue ? rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty : Rpar);
			// Links the new node to this one through the given tracker source.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies the replacer to each member in slot order and emits a new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => TSqlEmit.Instance.CreateForArgumentsCallsOptions(ctx.Apply(Auto), ctx.Apply(Lpar), ctx.Apply(Name), ctx.Apply(Rpar));

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TSqlForArgumentsCallsOptions, Builder>
		{
			protected override TSqlForArgumentsCallsOptions CreateErrorNode(ref LocationInfo location) => new TSqlForArgumentsCallsOptions(ref location);
			protected override TSqlForArgumentsCallsOptions CreateErrorNode(Sequence<PlainAtom> text) => new TSqlForArgumentsCallsOptions(text);
			public override Builder CreateBuilder(TSqlForArgumentsCallsOptions node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlForArgumentsCallsOptions>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject, or members would be read
			/// into the wrong fields.
			/// </summary>
			protected override void WriteChildren(TSqlForArgumentsCallsOptions node, SerializerContext ctx)
			{
				node.Auto.Serialize(ctx);
				node.Lpar.Serialize(ctx);
				node.Name.Serialize(ctx);
				node.Rpar.Serialize(ctx);
			}

			/// <summary>
			/// Reads the four members back in the order WriteChildren wrote them and uses the
			/// location-less constructor.
			/// </summary>
			protected override TSqlForArgumentsCallsOptions CreateObject(SerializerContext ctx) => new TSqlForArgumentsCallsOptions(Option<TSqlForOptionsModesKeyword>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<SqlExpr>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TSqlForArgumentsCallsOptions>
		{
			TSqlForOptionsModesKeyword auto;
			bool? lpar;
			Member<SqlExpr> name;
			bool? rpar;

			public Builder(TSqlForArgumentsCallsOptions origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					if(origin.Auto.HasValue) auto = origin.Auto.Value;
					// Only whether the parenthesis exists is kept: true when present, null when
					// absent, which Copy treats as keep-as-is.
					if(origin.Lpar.HasValue) lpar = origin.Lpar.HasValue;
					if(origin.Name.HasValue) name.Value = origin.Name.Value;
					if(origin.Rpar.HasValue) rpar = origin.Rpar.HasValue;
				}
			}


			public override int TypeId => TSqlConstants.ForArgumentsCallsOptions;

			public TSqlForOptionsModesKeyword Auto
			{
				get { return auto; }
				set { auto = value; SetModified(); }
			}

			public bool? Lpar
			{
				get { return lpar; }
				set { lpar = value; SetModified(); }
			}

			public SqlExpr Name
			{
				get { return name.Value; }
				set { name.SetValue(value, this); }
			}
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref name);
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => name.SetBuilder(builder, this);
			public MemberProxy<SqlExpr> GetNameSlot() => CreateMemberProxy(this, ls => ref ls.name);

			public bool? Rpar
			{
				get { return rpar; }
				set { rpar = value; SetModified(); }
			}

			protected override TSqlForArgumentsCallsOptions BuildImpl()
			{
				// With an origin the result is built by Copy, so the copy-tracker token links it
				// to that node; null parenthesis flags keep the origin's punctuators.
				if(this.Origin != null)
				{
					return Origin.Copy(
						auto, lpar, (Option<SqlExpr>?)Option.New(name.Builder?.Build() ?? name.Value), rpar
						, CopyTrackerToken
					);
				}

				try
				{
					// Without an origin a new node is emitted, carrying the builder's comments.
					return TSqlEmit.Instance.ForArgumentsCallsOptions(
						auto, lpar, name.Builder?.Build() ?? name.Value, rpar
						, this.Comments
					);
				}
				catch(System.ArgumentNullException exc)
				{
					// Turns the null-argument error into the builder's missing-member exception.
					throw GetMissingMemberException(exc);
				}
			}
		}
	}
}
