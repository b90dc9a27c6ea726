namespace Miberia.SnowFlake.Sql.Ast
{
	#region Using Directives

	using System.Collections.Immutable;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using System.Diagnostics.CodeAnalysis;
	using Miberia.AnsiSql.AST;
	using System;

	#endregion Using Directives

	/// <content>
	/// Contains nested <see cref="Builder" />.
	/// </content>
	public partial class SfDcmDefine
	{
		#region Public Class Exceptions / Structs / Enums

		/// <summary>
		/// Provides an iterative implementation to generically build an instance of
		/// class <see cref="SfDcmDefine" />.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfDcmDefine>
		{
			#region Private Fields

			/// <summary>
			/// Kind and Clauses are held twice: as a plain sequence and as a lazily created
			/// sequence builder. When the builder exists it takes priority at build time.
			/// </summary>
			private SqlIdent define;
			private Sequence<SqlIdent> kind;
			private SequenceBuilder<SqlIdent> kindBuilder;
			private BaseBuilder.Member<SqlName> name;
			private BaseBuilder.Member<SfDcmSignature> signature;
			private Sequence<SfDcmClause> clauses;
			private SequenceBuilder<SfDcmClause> clausesBuilder;

			#endregion Private Fields

			#region Constructors

			/// <summary>
			/// Initializes a new <see cref="Builder" />.
			/// </summary>
			/// <param name="origin">The origin node to start with.</param>
			public Builder(SfDcmDefine origin = default(SfDcmDefine))
				: base(origin)
			{
				// With no origin every member starts unset, and BuildImpl turns a missing required
				// member into a MissingMemberException.
				if (origin != null)
				{
					define = origin.Define;
					kind = origin.Kind;
					name.Value = origin.Name;
					// The signature member is left unset when the origin has no signature, so an
					// absent Option stays absent in the rebuilt node.
					if (origin.Signature.HasValue)
						signature.Value = origin.Signature.Value;
					clauses = origin.Clauses;
				}
			}

			#endregion Constructors

			#region Public Properties

			/// <summary>
			/// Gets the id number of the syntactic category to which this <see cref="IAstNode" />
			/// belongs.
			/// </summary>
			public override int TypeId => SfConstants.DcmDefine;

			/// <summary>
			/// Gets/sets the value for <see cref="SfDcmDefine.Define" />.
			/// </summary>
			public SqlIdent Define
			{
				get { return define; }
				set
				{
					// Null is rejected only for a builder without an origin. With an origin, a
					// null value later makes Copy fall back to the origin's Define.
					if (Origin == null && value == null)
						throw new ArgumentNullException("value", "Define value can't be null.");
					define = value;
					SetModified();
				}
			}

			/// <summary>
			/// Gets the <see cref="Sequence{SqlIdent}" /> builder for
			/// <see cref="SfDcmDefine.Kind" />.
			/// </summary>
			public SequenceBuilder<SqlIdent> KindBuilder => kindBuilder ?? (kindBuilder = CreateSequenceBuilder<SqlIdent>(kind));

			/// <summary>
			/// Gets/sets the value for <see cref="SfDcmDefine.Kind" />.
			/// </summary>
			public Sequence<SqlIdent> Kind
			{
				get { return kind; }
				set
				{
					kind = value;
					SetModified();
					// Drops any sequence builder so the assigned sequence is what gets built;
					// otherwise the stale builder's result would take precedence in BuildImpl.
					kindBuilder = null;
				}
			}

			/// <summary>
			/// Gets/sets the value for <see cref="SfDcmDefine.Name" />.
			/// </summary>
			public SqlName Name
			{
				get { return name.Value; }
				set
				{
					if (value == null)
						throw new ArgumentNullException("value", "Name value can't be null.");
					// SetValue also marks the builder as modified, so this setter does not call
					// SetModified itself.
					name.SetValue(value, this);
				}
			}

			/// <summary>
			/// Gets the <see cref="SqlName" /> [sub]builder for <see cref="SfDcmDefine.Name" />,
			/// possibly instantiating it with the given factory, if necessary.
			/// </summary>
			/// <typeparam name="TNode">The type of the nodes built by the given
			/// builder-<paramref name="factory" />.</typeparam>
			/// <typeparam name="TBuilder">The type of the builder to be returned.</typeparam>
			/// <param name="factory">The factory of the [sub]builder to return/instantiate, if
			/// necessary.</param>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
			}

			/// <summary>
			/// Sets (and adopts) a mutable [sub]builder that will build <see cref="SfDcmDefine.Name" />.
			/// </summary>
			/// <typeparam name="TNode">The type of the node built by the given builder.</typeparam>
			/// <param name="builder">The [sub]builder to set.</param>
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				name.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets a proxy that provides direct, low-level access to the generic member value
			/// identified by <see cref="Name" />.
			/// </summary>
			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name);
			}

			/// <summary>
			/// Gets/sets the value for <see cref="SfDcmDefine.Signature" />.
			/// </summary>
			public SfDcmSignature Signature
			{
				get { return signature.Value; }
				set { signature.SetValue(value, this); }
			}

			/// <summary>
			/// Gets the [sub]builder for an optional <see cref="SfDcmSignature" /> node,
			/// creating one if necessary and possible with the given factory.
			/// </summary>
			/// <typeparam name="TNode">The type of the nodes built by the given
			/// builder-<paramref name="factory" />.</typeparam>
			/// <typeparam name="TBuilder">The type of the builder to be returned.</typeparam>
			/// <param name="factory">Used only if the <see cref="SfDcmSignature" /> member
			/// does not already have a builder, and the factory is not null, to use to
			/// instantiate a builder.</param>
			public TBuilder GetSignatureBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SfDcmSignature
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SfDcmSignature, TNode, TBuilder>(factory, ref signature);
			}

			/// <summary>
			/// Sets (and adopts) a mutable [sub]builder that will build <see cref="SfDcmDefine.Signature" />.
			/// </summary>
			/// <typeparam name="TNode">The type of the node built by the given builder.</typeparam>
			/// <param name="builder">The [sub]builder to set.</param>
			public void SetSignatureBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SfDcmSignature
			{
				signature.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets a proxy that provides direct, low-level access to the generic member value
			/// identified by <see cref="Signature" />.
			/// </summary>
			public MemberProxy<SfDcmSignature> GetSignatureSlot()
			{
				return CreateMemberProxy<Builder, SfDcmSignature>(this, builder => ref builder.signature);
			}

			/// <summary>
			/// Gets the <see cref="Sequence{SfDcmClause}" /> builder for
			/// <see cref="SfDcmDefine.Clauses" />.
			/// </summary>
			public SequenceBuilder<SfDcmClause> ClausesBuilder => clausesBuilder ?? (clausesBuilder = CreateSequenceBuilder<SfDcmClause>(clauses));

			/// <summary>
			/// Gets/sets the value for <see cref="SfDcmDefine.Clauses" />.
			/// </summary>
			public Sequence<SfDcmClause> Clauses
			{
				get { return clauses; }
				set
				{
					clauses = value;
					SetModified();
					// Drops any sequence builder so the assigned sequence is not overridden by an
					// older builder's result.
					clausesBuilder = null;
				}
			}
			#endregion Public Properties

			#region Protected/Internal Methods

			/// <summary>
			/// Builds the node's immutable value.
			/// </summary>
			/// <returns>the built immutable node.</returns>
			/// <exception cref="MissingMemberException">This builder has a missing required
			/// member.</exception>
			protected override SfDcmDefine BuildImpl()
			{
				// An edited origin goes through Copy, so unchanged null members fall back to the
				// origin's values and the copy is tracked through CopyTrackerToken.
				if (Origin != null)
				{
					// An unset signature gives Option.New(null), which Copy treats as given, not
					// as "keep the origin's signature".
					return Origin.Copy(
						define,
						(kindBuilder as BaseBuilder<Sequence<SqlIdent>>)?.Build() ?? kind,
						name.GetValue(),
						Option.New(((IBuilder<SfDcmSignature>)signature.Builder)?.Build() ?? signature.Value),
						(clausesBuilder as BaseBuilder<Sequence<SfDcmClause>>)?.Build() ?? clauses,
						CopyTrackerToken);
				}

				// A fresh node has nothing to fall back on, so a null required member makes the
				// node's validation throw ArgumentNullException. This is reported as a
				// missing-member error instead.
				try
				{
					// DcmDefine takes name before kind, which is the reverse of Copy and of the
					// constructors.
					return SfEmit.Instance.DcmDefine(
						define,
						name.GetValue(),
						(kindBuilder as BaseBuilder<Sequence<SqlIdent>>)?.Build() ?? kind,
						((IBuilder<SfDcmSignature>)signature.Builder)?.Build() ?? signature.Value,
						(clausesBuilder as BaseBuilder<Sequence<SfDcmClause>>)?.Build() ?? clauses);
				}
				catch (ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}

			#endregion Protected/Internal Methods
		}

		#endregion Public Class Exceptions / Structs / Enums
	}
}
