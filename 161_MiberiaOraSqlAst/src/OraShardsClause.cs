/*
 * Builds and holds an AST table-factor node made of a keyword, an opening punctuator, a name, a
 * closing punctuator and the table-factor options kept by SqlTableFactor. The internal
 * constructors reject null members before chaining to protected constructors that store them, and
 * other constructors build error or pre-parsed nodes. GetSlot exposes the members in that order to
 * traversal, and Copy and Replace rebuild the node through OraEmit.Instance.CreateShardsClause.
 * The nested Builder edits only Name and Options and then copies the origin or emits a new node,
 * while the Serializer writes the members in slot order and reads them back in that order.
 */
#pragma warning disable 219, 162, 114, 108, 169

using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast {
	[ExcludeFromCodeCoverage]
	public class OraShardsClause : SqlTableFactor {
		
		/// <summary>
		/// The First and After attributes name each member's predecessor, giving the order Shards,
		/// Lpar, Name, Rpar that GetSlot and the serializer also follow.
		/// </summary>
		[First]
		public readonly OraKeyword Shards;
		[After("Shards")]
		public readonly SqlPunctuator Lpar;
		[After("Lpar")]
		public readonly SqlName Name;
		[After("Name")]
		public readonly SqlPunctuator Rpar;

		public const string NodeName = "ShardsClause";
		/// <summary>
		/// Initializing this field touches OraLanguageServices.InitToken, and each constructor
		/// reads it into a discard so that this static initialization has run before any instance
		/// is built.
		/// </summary>
		static readonly Nil InitToken = OraLanguageServices.InitToken;
		/// <summary>
		/// Returned as the serializer's Key to tell this node type apart in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723780823574L;

		/// <summary>
		/// MemberValidation runs inside the chained-constructor argument, so the check happens
		/// before any field is set; it either throws or returns true, which means shards passes
		/// through unchanged, and the trailing 0 only selects the unvalidated overload.
		/// </summary>
		internal OraShardsClause(OraKeyword shards, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options) : this((MemberValidation(shards, lpar, name, rpar, options)) ? shards : null, lpar, name, rpar, options, 0) {
		}
		
		private static bool MemberValidation(OraKeyword shards, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options) {
			string nullMember;
			// Only the first null member is reported, checked in the order Shards, Lpar, Name,
			// Rpar, Options, so when both Lpar and Name are null the exception names "Lpar".
			nullMember = (shards is null) ? "Shards" : (lpar is null) ? "Lpar" : (name is null) ? "Name" : (rpar is null) ? "Rpar" : (options is null) ? "Options" : null;
			if (nullMember != null) {
				throw new ArgumentNullException(nullMember, "OraShardsClause must not contain null members.");
			}
			return true;
		}

		// Full constructor
		protected OraShardsClause(OraKeyword shards, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options, int __filler) : base(options, 0) {
			// This overload does no null check and is the one the serializer uses when rebuilding
			// a node.
			_ = InitToken;
			Shards = shards;
			Lpar = lpar;
			Name = name;
			Rpar = rpar;
		}

		/// <summary>
		/// Same validation as the overload above, but the location information is kept on the node.
		/// </summary>
		internal OraShardsClause(OraKeyword shards, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(shards, lpar, name, rpar, options)) ? shards : null, lpar, name, rpar, options) {
		}

		protected OraShardsClause(ref LocationInfo locationInfo, OraKeyword shards, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options) : base(ref locationInfo, options) {
			_ = InitToken;
			Shards = shards;
			Lpar = lpar;
			Name = name;
			Rpar = rpar;
		}
		
		// Error constructor
		protected OraShardsClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
			_ = InitToken;
		}
		
		protected internal OraShardsClause(Sequence<PlainAtom> text) : base(text) {
			_ = InitToken;
		}
		
		/// <summary>
		/// Passes true as isError, so this overload and the text overload above build error nodes
		/// whose four members stay null; NodeFactory creates its error nodes through them.
		/// </summary>
		protected internal OraShardsClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
			_ = InitToken;
		}
		
		// PreParsedNode constructor
		protected OraShardsClause(PlainAtom node) : base(node) {
			_ = InitToken;
		}
		
		protected override int AstType { get { return OraConstants.ShardsClause; } }

		/// <summary>
		/// Slots 0 to 3 are the four tokens in order, and slot 4 lets the Options sequence fill the
		/// slot itself; SlotCount must stay at 5 to match these cases.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index)
			{
				case 0:
					return slot.Fill(Shards);
					
				case 1:
					return slot.Fill(Lpar);
					
				case 2:
					return slot.Fill(Name);
					
				case 3:
					return slot.Fill(Rpar);
					
				case 4:
					return this.Options.Fill(ref slot);

				default:
					// Reached for any index outside 0 to 4.
					throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount { get { return 5; } }

		static NodeFactory factory;

		
		/// <summary>
		/// The factory is created on first access and then cached in the static field.
		/// </summary>
		public static new Factory<OraShardsClause, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Passes null as the name, so Copy keeps this node's Name and only the options change.
		/// </summary>
		protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource) {
			return Copy(null, options, trackerTokenSource);
		}

		/// <summary>
		/// A null argument keeps the current value, and Shards, Lpar and Rpar are always reused;
		/// Copy(options: x) therefore gives the same tokens and name with x as the options, after
		/// which the copy is registered through TrackCopy.
		/// </summary>
		public OraShardsClause Copy(SqlName name = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			OraShardsClause copy = OraEmit.Instance.CreateShardsClause(Shards, Lpar, name ?? Name, Rpar, options ?? Options);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Each member, including the options sequence, goes through the replacer context before a
		/// new node is emitted.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx) {
			return OraEmit.Instance.CreateShardsClause(ctx.Apply<OraKeyword>(Shards), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<SqlName>(Name), ctx.Apply<SqlPunctuator>(Rpar), ctx.Apply<ISqlTableFactorOption>(Options));
		}

		public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
		
		private class NodeFactory : Zenletia.Common.AST.Factory<OraShardsClause, Builder> {
			protected override OraShardsClause CreateErrorNode(ref LocationInfo location) {
				return new OraShardsClause(ref location);
			}

			protected override OraShardsClause CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraShardsClause(text);
			}
			
			public override Builder CreateBuilder(OraShardsClause node){
				return new Builder(node);
			}
		}

		public class Builder : CompoundBuilder<OraShardsClause> {
			private BaseBuilder.Member<SqlName> name;
			private Sequence<ISqlTableFactorOption> options;

			/// <summary>
			/// Starting from the origin's Name and Options means a builder left unchanged rebuilds
			/// an equal node.
			/// </summary>
			public Builder(OraShardsClause origin = null) : base(origin) {
				if(origin is not null) {
					name.Value = origin.Name;
					options = origin.Options;
				}
			}
			
			public override int TypeId => OraConstants.ShardsClause;

			public SqlName Name {
				get { return name.Value; }
				set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
			}
			
			/// <summary>Get/create the SqlName value using the provided factory.</summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
			}

			/// <summary>Set the SqlName value with the provided builder. Use if the builder type is not known at compile-time.</summary>
			/// <param name="builder">The builder to set as the Name.</param>
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
				name.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}
			
			/// <summary>Get/create a member proxy that allows you to create/modify the Name SlotNode.</summary>
			public MemberProxy<SqlName> GetNameSlot() {
				return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name);
			}

			private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;
			public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder {
				get 
				{
					// The sequence builder is created lazily from the current options, and
					// assigning Options discards it so later edits start from the new sequence.
					return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));  
				} 
			}
			
			public Sequence<ISqlTableFactorOption> Options
			{
				get
				{
					return options;
				}
				set
				{
					options = value;
					SetModified();
					optionsBuilder = null;
				}
			}

			protected override OraShardsClause BuildImpl() {
				if(Origin != null) {
					// With an origin, a Name that was never set or options left null make Copy
					// fall back to the origin's own values.
					return Origin.Copy(name.GetValue(), optionsBuilder?.Build() ?? options, CopyTrackerToken);
				} else {
					try {
						// Without an origin, OraEmit supplies the node from the name, options and
						// comments alone.
						return OraEmit.Instance.ShardsClause(name.GetValue(), optionsBuilder?.Build() ?? options, Comments);
					} catch (ArgumentNullException ex) {
						// A null argument from emitting is turned into the builder's
						// missing-member exception.
						throw GetMissingMemberException(ex);
					}
				}
			}

		}

		#region Node Serializer
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so the serialization layer can find it.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraShardsClause> {
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject, since the reads are
			/// positional.
			/// </summary>
			protected override void WriteChildren(OraShardsClause node, SerializerContext ctx) {
				ctx.Write(node.Shards);
				ctx.Write(node.Lpar);
				ctx.Write(node.Name);
				ctx.Write(node.Rpar);
				node.Options.Serialize(ctx);
			}

			protected override OraShardsClause CreateObject(SerializerContext ctx) {
				return new OraShardsClause((OraKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
			}
		}
		#endregion
	}
}
