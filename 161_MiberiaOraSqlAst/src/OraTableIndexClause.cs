/*
 * An Oracle SQL syntax-tree node for a table index clause. It holds a table name, an optional
 * alias, optional parentheses around a comma-separated list of index elements, and optional index
 * properties. The internal constructors check that the table name and element list are non-null,
 * then chain to protected constructors that store the fields; the error-node constructors leave
 * the fields unset. GetSlot exposes the six children in a fixed order, and Serializer, Replace and
 * Copy follow that same order. The fields are readonly, so Copy, Replace and Builder each produce
 * a new node through OraEmit instead of changing this one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast {

	public class OraTableIndexClause : SqlTableIndexDefinition {
		public const string NodeName = "TableIndexClause";

		/// <summary>
		/// Assigned from OraLanguageServices in the static constructor, which forces that type to
		/// initialize before any node exists; each constructor also reads it into an unused local.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// Returned by Serializer.Key to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723779937727L;

		/// <summary>
		/// Alias is slot 1, directly after TableName in slot 0, as the attribute states.
		/// </summary>
		[AfterAttribute("TableName")]
		public readonly Option<SqlAsCorrelationName> Alias;
		/// <summary>
		/// Properties is slot 5, directly after Rpar in slot 4.
		/// </summary>
		[AfterAttribute("Rpar")]
		public readonly Option<OraIndexProperties> Properties;

		static OraTableIndexClause() {
			InitToken = OraLanguageServices.InitToken;
		}

		/// <summary>
		/// MemberValidation runs inside the chaining argument, so the null check throws before the
		/// base constructor runs. The ternary always yields tableName, because validation either
		/// returns true or throws; the trailing 0 only selects the protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraTableIndexClause(SqlName tableName, Option<SqlAsCorrelationName> alias, Option<SqlPunctuator> lpar, Sequence<SqlIndexElement, SqlComma> elementList, Option<SqlPunctuator> rpar, Option<OraIndexProperties> properties) :
			this((MemberValidation(tableName, elementList)) ? tableName : null, alias, lpar, elementList, rpar, properties, 0) {
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName tableName, Sequence<SqlIndexElement, SqlComma> elementList) {
			// TableName is tested first, so when both members are null the exception names
			// TableName.
			string member = (tableName==null) ? "TableName" : (elementList==null) ? "ElementList" : null;
			if (member!=null) {
				throw new ArgumentNullException(member, "OraTableIndexClause must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Performs no null validation; Serializer.CreateObject uses this overload, so deserialized
		/// nodes are not re-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraTableIndexClause(SqlName tableName, Option<SqlAsCorrelationName> alias, Option<SqlPunctuator> lpar, Sequence<SqlIndexElement, SqlComma> elementList, Option<SqlPunctuator> rpar, Option<OraIndexProperties> properties, Int32 __filler) : base(tableName, lpar, elementList, rpar, 0) {
			var initToken = InitToken;

			Alias = alias;
			Properties = properties;
		}

		/// <summary>
		/// Same validation-then-chain pattern as the first constructor, with source location
		/// information passed through by reference.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraTableIndexClause(SqlName tableName, Option<SqlAsCorrelationName> alias, Option<SqlPunctuator> lpar, Sequence<SqlIndexElement, SqlComma> elementList, Option<SqlPunctuator> rpar, Option<OraIndexProperties> properties, ref LocationInfo locationInfo) :
			this(ref locationInfo, (MemberValidation(tableName, elementList)) ? tableName : null, alias, lpar, elementList, rpar, properties) {
		}

		[ExcludeFromCodeCoverage]
		protected OraTableIndexClause(ref LocationInfo locationInfo, SqlName tableName, Option<SqlAsCorrelationName> alias, Option<SqlPunctuator> lpar, Sequence<SqlIndexElement, SqlComma> elementList, Option<SqlPunctuator> rpar, Option<OraIndexProperties> properties) : base(ref locationInfo, tableName, lpar, elementList, rpar) {
			var initToken = InitToken;

			Alias = alias;
			Properties = properties;
		}

		/// <summary>
		/// Builds an error node; Alias and Properties keep their default Option values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraTableIndexClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
			var initToken = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal OraTableIndexClause(Sequence<PlainAtom> text) : base(text) {
			var initToken = InitToken;
		}

		/// <summary>
		/// Always marks the node as an error; NodeFactory.CreateErrorNode(ref location) uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraTableIndexClause(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) {
			var initToken = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraTableIndexClause(PlainAtom node) : base(node) {
			var initToken = InitToken;
		}

		#region Overriden methods

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.TableIndexClause;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// The index order 0 to 5 must stay in step with SlotCount, Serializer.WriteChildren
			// and Replace. TableName is a plain reference, so it fills the slot directly, while
			// the Option and Sequence members fill it themselves.
			switch (index) {
				case 0: return slot.Fill(TableName);
				case 1: return Alias.Fill(ref slot);
				case 2: return Lpar.Fill(ref slot);
				case 3: return ElementList.Fill(ref slot);
				case 4: return Rpar.Fill(ref slot);
				case 5: return Properties.Fill(ref slot);
				// Any index other than 0 to 5 throws, matching SlotCount of 6.
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => OraLanguageServices.Instance;

		#endregion

		#region Factory

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraTableIndexClause, Builder> {

			protected override OraTableIndexClause CreateErrorNode(ref LocationInfo location) {
				return new OraTableIndexClause(ref location);
			}

			protected override OraTableIndexClause CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraTableIndexClause(text);
			}

			public override Builder CreateBuilder(OraTableIndexClause node) {
				return new Builder(node);
			}
		}

		private static NodeFactory factory;

		/// <summary>
		/// The factory instance is created on first access and reused after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraTableIndexClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		#endregion
		#region Copy/Replace

		[ExcludeFromCodeCoverage]
		public OraTableIndexClause Copy(SqlName tableName = null, Option<SqlAsCorrelationName>? alias = null, bool? lpar = null, Sequence<SqlIndexElement, SqlComma> elementList = null, bool? rpar = null, Option<OraIndexProperties>? properties = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			// A null argument keeps the current value. For the nullable Option parameters,
			// HasValue separates "not given" from an explicit Option, so passing an empty Option
			// clears the alias or properties. A lpar or rpar of true inserts the standard
			// punctuator, false removes it, and null keeps it. For example, Copy(lpar: false)
			// drops the left parenthesis and keeps everything else. TableName and ElementList
			// cannot be cleared this way, because null means keep.
			var result = OraEmit.Instance.CreateTableIndexClause(tableName ?? TableName, alias.HasValue ? alias.Value : Alias, lpar.HasValue ? (lpar.Value ? AnsiSql.AST.Punctuator.Lpar : Option.Empty) : Lpar, elementList ?? ElementList, rpar.HasValue ? (rpar.Value ? AnsiSql.AST.Punctuator.Rpar : Option.Empty) : Rpar, properties.HasValue ? properties.Value : Properties);
			// Associates the new node with this one, using the tracker token source when one is
			// supplied.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Applies the replacer to every child in slot order and emits a new node from the
			// results.
			return OraEmit.Instance.CreateTableIndexClause(ctx.Apply(TableName), ctx.Apply(Alias), ctx.Apply(Lpar), ctx.Apply(ElementList), ctx.Apply(Rpar), ctx.Apply(Properties));
		}

		#endregion

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Serializer System.")]
		internal class Serializer : CompoundSerializer<OraTableIndexClause> {
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order must match the read order in CreateObject, or children would be read
			/// into the wrong members.
			/// </summary>
			protected override void WriteChildren(OraTableIndexClause node, SerializerContext ctx) {
				ctx.Write(node.TableName);
				node.Alias.Serialize(ctx);
				node.Lpar.Serialize(ctx);
				node.ElementList.Serialize(ctx);
				node.Rpar.Serialize(ctx);
				node.Properties.Serialize(ctx);
			}

			/// <summary>
			/// Uses the protected overload with the filler argument, so MemberValidation is
			/// skipped.
			/// </summary>
			protected override OraTableIndexClause CreateObject(SerializerContext ctx) {
				return new OraTableIndexClause((SqlName) ctx.Read(),
										Option<SqlAsCorrelationName>.Read(ctx),
										Option<SqlPunctuator>.Read(ctx),
										Sequence<SqlIndexElement, SqlComma>.Read(ctx),
										Option<SqlPunctuator>.Read(ctx),
										Option<OraIndexProperties>.Read(ctx),
										0);
			}
		}

		[ExcludeFromCodeCoverage]
		new public class Builder : CompoundBuilder<OraTableIndexClause> {
			BaseBuilder.Member<SqlName> tableName;
			BaseBuilder.Member<SqlAsCorrelationName> alias;
			Boolean? lpar;
			Sequence<SqlIndexElement, SqlComma> elementList;
			SequenceBuilder<SqlIndexElement, SqlComma> elementListBuilder;
			Boolean? rpar;
			BaseBuilder.Member<OraIndexProperties> properties;

			/// <summary>
			/// Lpar and Rpar are set to true only when the origin has them; otherwise they stay
			/// null, which Copy treats as keeping the origin's missing punctuator.
			/// </summary>
			public Builder(OraTableIndexClause origin = null) : base(origin) {
				if (origin!=null) {
					tableName.Value = origin.TableName;
					if (origin.Alias.HasValue) {
						alias.Value = origin.Alias.Value;
					}
					if (origin.Lpar.HasValue) {
						lpar = origin.Lpar.HasValue;
					}
					elementList = origin.ElementList;
					if (origin.Rpar.HasValue) {
						rpar = origin.Rpar.HasValue;
					}
					if (origin.Properties.HasValue) {
						properties.Value = origin.Properties.Value;
					}
				}
			}

			public override int TypeId => OraConstants.TableIndexClause;

			public SqlName TableName {
				get { return tableName.Value; }
				// Only TableName rejects null here; the Alias and Properties setters accept it.
				set { tableName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "TableName value can't be null."), this); }
			}

			public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref tableName);
			}

			public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
				tableName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetTableNameSlot() {
				return CreateMemberProxy(this, (builder) => ref builder.tableName);
			}

			public SqlAsCorrelationName Alias {
				get { return alias.Value; }
				set { alias.SetValue(value, this); }
			}

			public TBuilder GetAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAsCorrelationName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref alias);
			}

			public void SetAliasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsCorrelationName {
				alias.SetBuilder(builder, this);
			}

			public MemberProxy<SqlAsCorrelationName> GetAliasSlot() {
				return CreateMemberProxy(this, (builder) => ref builder.alias);
			}

			public Boolean? Lpar {
				get { return lpar; }
				set { lpar = value; SetModified(); }
			}

			/// <summary>
			/// Created lazily from the current elementList. If this builder exists, BuildImpl uses
			/// its built result instead of elementList.
			/// </summary>
			public SequenceBuilder<SqlIndexElement, SqlComma> ElementListBuilder {
				get { return elementListBuilder ?? (elementListBuilder = CreateSequenceBuilder(elementList)); }
			}

			public Sequence<SqlIndexElement, SqlComma> ElementList {
				get { return elementList; }
				// Discards any existing element-list builder, so the assigned sequence is what
				// BuildImpl uses.
				set { elementList = value; SetModified(); elementListBuilder = null; }
			}

			public Boolean? Rpar {
				get { return rpar; }
				set { rpar = value; SetModified(); }
			}

			public OraIndexProperties Properties {
				get { return properties.Value; }
				set { properties.SetValue(value, this); }
			}

			public TBuilder GetPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraIndexProperties where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref properties);
			}

			public void SetPropertiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraIndexProperties {
				properties.SetBuilder(builder, this);
			}

			public MemberProxy<OraIndexProperties> GetPropertiesSlot() {
				return CreateMemberProxy(this, (builder) => ref builder.properties);
			}

			/// <summary>
			/// With an origin, the result comes from Origin.Copy, so members left unset keep the
			/// origin's values, and the alias and properties are wrapped as Options through the
			/// supplied converters. Without an origin, the node is emitted directly together with
			/// the collected comments.
			/// </summary>
			protected override OraTableIndexClause BuildImpl() {
				if (Origin != null) {
					return Origin.Copy(tableName.GetValue(),
										alias.GetValue(e => new Option<SqlAsCorrelationName>(e)),
										lpar,
										elementListBuilder?.Build() ?? elementList,
										rpar,
										properties.GetValue(e => new Option<OraIndexProperties>(e)),
										CopyTrackerToken);
				} else {
					try {
						return OraEmit.Instance.TableIndexClause(tableName.GetValue(),
										alias.GetValue(),
										lpar,
										elementListBuilder?.Build() ?? elementList,
										rpar,
										properties.GetValue(),
										Comments);
					} catch (ArgumentNullException ex) {
						// A missing required member, such as a TableName that was never set,
						// surfaces here as a missing-member exception instead of the raw
						// ArgumentNullException.
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
