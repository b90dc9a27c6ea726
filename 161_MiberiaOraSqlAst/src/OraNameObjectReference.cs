/*
 * Models an Oracle table reference made of a SqlName and an ordered sequence of table-factor
 * options, such as a correlation alias or a partition extension. The accessors look up options by
 * their type, while WithoutPartitionExtension and Copy make new nodes through OraEmit and record
 * each copy with TrackCopy. Slot access, serialization and Replace all handle Name first and
 * Options second. The nested Builder keeps a mutable name and options and builds either a copy of
 * its origin or a new node.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
    public class OraNameObjectReference : SqlTableFactor, ISqlSingleTableReference, ISqlNamedElement, ISqlReferencedElement, ISqlTableReference
	{
		[Compound.FirstAttribute]
        public readonly SqlName Name;

		public const string NodeName = "NameObjectReference";
		/// <summary>
		/// Every constructor reads this field, so the class's static initialization, which loads
		/// OraLanguageServices.InitToken, has run before any instance exists.
		/// </summary>
		private static readonly Nil InitToken = OraLanguageServices.InitToken;

        public SqlName GetBaseTableName()
        {
            return Name;
        }

        public ISqlName GetName()
        {
            return Name;
        }

        public ISqlName? GetTableAlias()
        {
            // Gives null when there is no correlation-name option; otherwise it returns the inner
            // name value rather than the option node.
            var alias = GetOption<SqlAsCorrelationName>();
            if (alias == null)
                return null;

            return alias.CorrelationName.Value;
        }

        public (OraPartitionExtensionClause partition, ISqlName partitionTarget, ISqlName? tableAlias)?
            GetPartitionTarget()
        {
            // With no partition option the whole tuple is null; otherwise it bundles the clause,
            // this table's name and the alias, which may still be null.
            var partition = GetOption<OraOptionalPartitionExtensionClause>();
            if (partition == null)
                return null;

            return (partition.Partition, GetName(), GetTableAlias());
        }
        public OraNameObjectReference WithoutPartitionExtension(ICopyTrackerTokenSource trackerTokenSource)
        {
            // When there is nothing to strip, the same instance comes back, so no copy is made and
            // no copy tracking happens.
            if (GetOption<OraOptionalPartitionExtensionClause>() == null)
                return this;

            // Every partition option is dropped, not just the first, and the rest keep their
            // order; for example [alias, partition] becomes [alias].
            var opts = new List<ISqlTableFactorOption>();
            foreach (var opt in Options)
                if (!(opt is OraOptionalPartitionExtensionClause))
                    opts.Add(opt);
            return Copy(options: Sequence.Create(opts.ToArray()), trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// MemberValidation runs before the chained call and either throws or returns true, so the
        /// ternary always passes name through; the trailing 0 selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraNameObjectReference(SqlName name, Sequence<ISqlTableFactorOption> options)
            : this(MemberValidation(name, options) ? name : null, options, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlName name, Sequence<ISqlTableFactorOption> options)
        {
            string argumentNull = null;
            if (name == null)
                argumentNull = "Name";
            else if (options == null)
                argumentNull = "Options";
            if (argumentNull != null)
                throw new ArgumentNullException(argumentNull, "OraNameObjectReference must not contain null members.");
            return true;        // To enable using in Debug.Assert
        }

/// <summary>
/// The unused int only tells this signature apart from the internal one; it does no validation
/// itself and stores the given members directly.
/// </summary>
[ExcludeFromCodeCoverage]
protected OraNameObjectReference(SqlName name, Sequence<ISqlTableFactorOption> options, int __filler)
 : base(options, 0)
{
_ = InitToken;
Name = name;
}


		/// <summary>
		/// Same pattern as the first internal constructor, this time also carrying the source
		/// location into the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraNameObjectReference(SqlName name, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(name, options) ? name : null, options) { }

		[ExcludeFromCodeCoverage]
		protected OraNameObjectReference(ref LocationInfo locationInfo, SqlName name, Sequence<ISqlTableFactorOption> options)
			: base(ref locationInfo, options)
		{
			_ = InitToken;
			Name = name;
		}

		/// <summary>
		/// Error-node constructors leave Name unset; the location-only form below always passes
		/// isError as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraNameObjectReference(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal OraNameObjectReference(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal OraNameObjectReference(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraNameObjectReference(PlainAtom node) : base(node) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.NameObjectReference; } }

		/// <summary>
		/// Slot 0 is Name and slot 1 is Options, which matches SlotCount of 2; any other index
		/// throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(Name);
			if (index == 1)
				return Options.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

 
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraNameObjectReference, OraNameObjectReference.Builder>
		{
			protected override OraNameObjectReference CreateErrorNode(ref LocationInfo location)
			{
				return new OraNameObjectReference(ref location);
			}

			protected override OraNameObjectReference CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraNameObjectReference(text);
			}

			public override OraNameObjectReference.Builder CreateBuilder(OraNameObjectReference node)
			{
				return new OraNameObjectReference.Builder(node);
			}

		}

		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<OraNameObjectReference, OraNameObjectReference.Builder> Factory
		{
			get
			{
				if (factory == null)
					factory = new NodeFactory();
				return factory;
			}
		}

		/// <summary>
		/// Lets base-class copy logic change only the options while keeping Name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(options: options, trackerTokenSource: trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public OraNameObjectReference Copy(SqlName name = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument means keep the current member, so Copy(options: x) keeps Name; this
			// also means Copy can't set a member to null.
			var node = OraEmit.Instance.CreateNameObjectReference(name ?? this.Name, options ?? Options);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraNameObjectReference>
		{
			/// <summary>
			/// The fixed uniqueKey constant identifies this node type to the serializer.
			/// </summary>
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OraNameObjectReference node, SerializerContext ctx)
			{
				// Name must be written before Options because CreateObject reads them back in that
				// order.
				ctx.Write(node.Name);
				node.Options.Serialize(ctx);
			}

			protected override OraNameObjectReference CreateObject(SerializerContext ctx)
			{
				// Deserialization goes straight to the protected filler-int constructor, so
				// MemberValidation isn't run here.
				return new OraNameObjectReference((SqlName)ctx.Read(), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
			}
		}

		const long uniqueKey = 639276723780802449L;

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateNameObjectReference(
				ctx.Apply<SqlName>(this.Name),
				ctx.Apply<ISqlTableFactorOption>(this.Options));
		}

          [ExcludeFromCodeCoverage]
          public class Builder : CompoundBuilder<OraNameObjectReference>
        {
            public override int TypeId => OraConstants.NameObjectReference;

            /// <summary>
            /// With an origin, the builder starts from its Name and Options, and BuildImpl then
            /// copies that origin instead of creating a new node.
            /// </summary>
            public Builder(OraNameObjectReference origin = null) : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                    options = origin.Options;
                }
            }

            private BaseBuilder.Member<SqlName> name;
            public SqlName Name
            {
                get { return this.name.Value; }
                // Null is rejected at once, so a missing name can only come from never setting it.
                set { this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy<OraNameObjectReference.Builder, SqlName>(this, b => ref b.name);
            }

            private Sequence<ISqlTableFactorOption> options;
            private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;

            public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder
            {
                // The sequence builder is created lazily from the current options the first time
                // it is asked for.
                get { return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(this.options)); }
            }
            public Sequence<ISqlTableFactorOption> Options
            {
                get { return this.options; }
                set
                {
                    this.options = value;
                    this.SetModified();
                    // Dropping the sequence builder makes a later build use the newly assigned
                    // sequence instead of stale builder contents.
                    this.optionsBuilder = null;
                }
            }

            protected override OraNameObjectReference BuildImpl()
            {
                // A built sequence builder, when one exists, wins over the plain options field in
                // both branches.
                if (Origin != null)
                    return Origin.Copy(
                        name: this.name.GetValue(),
                        options: this.optionsBuilder?.Build() ?? this.options,
                        trackerTokenSource: CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.NameObjectReference(
                        name: this.name.GetValue(),
                        options: this.optionsBuilder?.Build() ?? this.options);
                }
                catch (ArgumentNullException ex)
                {
                    // A null member reported by OraEmit is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
	}
}
