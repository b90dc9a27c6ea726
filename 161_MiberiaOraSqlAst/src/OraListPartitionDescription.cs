/*
 * Represents an Oracle list partition description as an immutable syntax-tree node. It holds a
 * required PARTITION keyword and values clause, and an optional name, table partition description
 * and partition options. The internal constructors check the two required members, then hand off
 * to protected constructors that only store the fields; the error-node constructors take a
 * location or raw text instead. GetSlot, Serializer.WriteChildren and Serializer.CreateObject all
 * walk the members in the same order, so changing one order means changing all three. Copy,
 * Replace and Builder.BuildImpl never mutate a node: each produces a new one through OraEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Node class with one field per grammar member, a lazily created factory, a serializer and a
    /// builder that gathers member values or nested builders until BuildImpl runs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class OraListPartitionDescription : OraCompound
    {
        /// <summary>
        /// Required member: the internal constructors throw ArgumentNullException when it is null,
        /// and Copy always carries the current keyword over unchanged.
        /// </summary>
        public readonly SqlKeyword Partition;
        /// <summary>
        /// Optional member held as an Option, so an absent name is an Option without a value rather
        /// than a null field.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<SqlName> Name;
        /// <summary>
        /// Required member checked with Partition; the builder setter also rejects null for it.
        /// </summary>
        public readonly OraListValuesClause Values;
        public readonly Zenletia.Common.AST.Option<OraTablePartitionDescription> Description;
        /// <summary>
        /// Fifth slot (index 4), written and read last by the serializer.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<OraPartitionDescOptions> RangePartitionDescOption;

        public const string NodeName = "ListPartitionDescription";
        /// <summary>
        /// Stays null until the Factory getter first runs, which then creates and keeps one
        /// NodeFactory.
        /// </summary>
        private static NodeFactory factory = null;

        /// <summary>
        /// The ternary exists only so MemberValidation can run inside the constructor initializer;
        /// it either throws or returns true, so partition passes through unchanged. The trailing 0
        /// selects the protected storing overload.
        /// </summary>
        internal OraListPartitionDescription(SqlKeyword partition, Zenletia.Common.AST.Option<SqlName> name, OraListValuesClause values, Zenletia.Common.AST.Option<OraTablePartitionDescription> description, Zenletia.Common.AST.Option<OraPartitionDescOptions> rangePartitionDescOption)
            : this(MemberValidation(partition, values) ? partition : null, name, values, description, rangePartitionDescOption, 0)
        {
        }
        /// <summary>
        /// Reports only the first missing member, checking Partition before Values; if both are
        /// null the exception names "Partition".
        /// </summary>
        private static bool MemberValidation(SqlKeyword partition, OraListValuesClause values)
        {
            string missingMember = null;
            if (partition == null) missingMember = "Partition";
            else if (values == null) missingMember = "Values";
            if (missingMember != null)
            {
                throw new System.ArgumentNullException(missingMember, "OraListPartitionDescription must not contain null members.");
            }

            return true;

        }

        /// <summary>
        /// The unused __filler parameter only makes this signature distinct from the internal one.
        /// This constructor does no null checks, and Serializer.CreateObject calls it, so
        /// deserialized nodes skip MemberValidation.
        /// </summary>
        protected OraListPartitionDescription(SqlKeyword partition, Zenletia.Common.AST.Option<SqlName> name, OraListValuesClause values, Zenletia.Common.AST.Option<OraTablePartitionDescription> description, Zenletia.Common.AST.Option<OraPartitionDescOptions> rangePartitionDescOption, int __filler)
            : base(0)
        {
            Partition = partition;
            Name = name;
            Values = values;
            Description = description;
            RangePartitionDescOption = rangePartitionDescOption;
        }

        /// <summary>
        /// Same validation as the location-free internal constructor, followed by the overload that
        /// records locationInfo.
        /// </summary>
        internal OraListPartitionDescription(SqlKeyword partition, Zenletia.Common.AST.Option<SqlName> name, OraListValuesClause values, Zenletia.Common.AST.Option<OraTablePartitionDescription> description, Zenletia.Common.AST.Option<OraPartitionDescOptions> rangePartitionDescOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(partition, values) ? partition : null, name, values, description, rangePartitionDescOption)
        {
        }

        /// <summary>
        /// The false passed to the base sits where the isError constructor below passes its flag,
        /// so this marks a regular, non-error node.
        /// </summary>
        protected OraListPartitionDescription(ref LocationInfo locationInfo, SqlKeyword partition, Zenletia.Common.AST.Option<SqlName> name, OraListValuesClause values, Zenletia.Common.AST.Option<OraTablePartitionDescription> description, Zenletia.Common.AST.Option<OraPartitionDescOptions> rangePartitionDescOption)
            : base(ref locationInfo, false)
        {
            Partition = partition;
            Name = name;
            Values = values;
            Description = description;
            RangePartitionDescOption = rangePartitionDescOption;
        }

        /// <summary>
        /// Leaves all five members at their defaults, so the required fields stay null whatever
        /// isError says.
        /// </summary>
        protected OraListPartitionDescription(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory.CreateErrorNode uses it, and no members are
        /// set.
        /// </summary>
        protected internal OraListPartitionDescription(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: passes true to the base and sets no members.
        /// </summary>
        protected internal OraListPartitionDescription(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Builds from a PlainAtom through the base constructor only, so no member fields are set.
        /// </summary>
        protected OraListPartitionDescription(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType { get { return OraConstants.ListPartitionDescription; } }

        /// <summary>
        /// Maps slot index to member in declaration order (0 Partition through 4
        /// RangePartitionDescOption). Option members fill the slot themselves, so an absent option
        /// decides its own slot content.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return slot.Fill(Partition);
            case 1:
                return Name.Fill(ref slot);
            case 2:
                return slot.Fill(Values);
            case 3:
                return Description.Fill(ref slot);
            case 4:
                return RangePartitionDescOption.Fill(ref slot);
            default:
                // Any index other than 0 to 4, including a negative one, ends here; SlotCount must
                // stay 5 to match.
                throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount { get { return 5; } }


        /// <summary>
        /// Declared with new, so it hides the base Factory and returns a factory typed to this node
        /// and its Builder.
        /// </summary>
        public static new Factory<OraListPartitionDescription, OraListPartitionDescription.Builder> Factory
        {
            get
            {
                if (factory == null)
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }

        /// <summary>
        /// A null argument means "keep the current member". The optional members use nullable
        /// Options, so Copy(name: someEmptyOption) can clear Name while Copy() keeps it. Values
        /// uses ??, so it can be replaced but never cleared. Partition is not a parameter and is
        /// always kept.
        /// </summary>
        public OraListPartitionDescription Copy(Zenletia.Common.AST.Option<SqlName>? name = null, OraListValuesClause values = null, Zenletia.Common.AST.Option<OraTablePartitionDescription>? description = null, Zenletia.Common.AST.Option<OraPartitionDescOptions>? rangePartitionDescOption = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateListPartitionDescription(Partition, name.HasValue ? name.Value : Name, values ?? Values, description.HasValue ? description.Value : Description, rangePartitionDescOption.HasValue ? rangePartitionDescOption.Value : RangePartitionDescOption);
            // Records the new node against the optional token source before it is returned.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes every member, including the keyword, through the replacer context and builds a
        /// fresh node from the results, so untouched members come back as they were.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateListPartitionDescription(ctx.Apply(Partition), ctx.Apply(Name), ctx.Apply(Values), ctx.Apply(Description), ctx.Apply(RangePartitionDescOption));
        }
        /// <summary>
        /// Supplies the two error-node shapes from the matching constructors, and builders seeded
        /// from an existing node.
        /// </summary>
        private class NodeFactory : Factory<OraListPartitionDescription, Builder>
        {
            protected override OraListPartitionDescription CreateErrorNode(ref LocationInfo location)
            {
                return new OraListPartitionDescription(ref location);
            }

            protected override OraListPartitionDescription CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraListPartitionDescription(text);
            }

            public override Builder CreateBuilder(OraListPartitionDescription node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate for composition-based discovery; Key ties serialized
        /// data to this node type.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraListPartitionDescription>
        {
            public override long Key { get { return OraListPartitionDescription.uniqueKey; } }

            /// <summary>
            /// Writes children in slot order; the optional members serialize through their own
            /// Option.Serialize rather than ctx.Write.
            /// </summary>
            protected override void WriteChildren(OraListPartitionDescription node, SerializerContext ctx)
            {
                ctx.Write(node.Partition);
                node.Name.Serialize(ctx);
                ctx.Write(node.Values);
                node.Description.Serialize(ctx);
                node.RangePartitionDescOption.Serialize(ctx);
            }

            /// <summary>
            /// Reads back in exactly the order WriteChildren wrote. The casts throw
            /// InvalidCastException if the stream holds a different node type at that position.
            /// </summary>
            protected override OraListPartitionDescription CreateObject(SerializerContext ctx)
            {
                return new OraListPartitionDescription((SqlKeyword)ctx.Read(), Option<SqlName>.Read(ctx), (OraListValuesClause)ctx.Read(), Option<OraTablePartitionDescription>.Read(ctx), Option<OraPartitionDescOptions>.Read(ctx), 0);
            }
        }

        private const long uniqueKey = 639276723778830655L;

        /// <summary>
        /// Has no member for Partition: with an origin the keyword comes from Copy, and without one
        /// no partition argument reaches OraEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraListPartitionDescription>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> name;
            private Zenletia.Common.AST.BaseBuilder.Member<OraListValuesClause> values;
            private Zenletia.Common.AST.BaseBuilder.Member<OraTablePartitionDescription> description;
            private Zenletia.Common.AST.BaseBuilder.Member<OraPartitionDescOptions> rangePartitionDescOption;

            /// <summary>
            /// Starts from origin's values when one is given. Only options that have a value are
            /// copied into members, so an absent option leaves its member unset.
            /// </summary>
            public Builder(OraListPartitionDescription origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Name.HasValue)
                    {
                        this.name.Value = origin.Name.Value;
                    }
                    // Values is copied without a check because a valid origin always has it.
                    this.values.Value = origin.Values;
                    if (origin.Description.HasValue)
                    {
                        this.description.Value = origin.Description.Value;
                    }
                    if (origin.RangePartitionDescOption.HasValue)
                    {
                        this.rangePartitionDescOption.Value = origin.RangePartitionDescOption.Value;
                    }
                }
            }

            public override int TypeId { get { return OraConstants.ListPartitionDescription; } }

            /// <summary>
            /// Setting a plain value goes through SetValue with this builder as owner; a null value
            /// is accepted because the member is optional.
            /// </summary>
            public SqlName Name
            {
                get
                {
                    return this.name.Value;
                }
                set
                {
                    this.name.SetValue(value, this);
                }
            }


            /// <summary>
            /// Returns a nested builder for Name made by the given factory. Unlike the other
            /// members, Name has no parameterless overload with a default factory.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the builder's field through a ref-returning lambda, so writes
            /// through it change this builder's member directly.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, (b) => ref b.name);
            }


            public OraListValuesClause Values
            {
                get
                {
                    return this.values.Value;
                }
                set
                {
                    // Rejects null at once, unlike the optional members, so a missing required
                    // value fails when it is set rather than at build time.
                    this.values.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Values value can't be null."), this);
                }
            }


            public TBuilder GetValuesBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraListValuesClause
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<OraListValuesClause, TNode, TBuilder>(factory, ref this.values);
            }

            /// <summary>
            /// Shortcut that uses OraListValuesClause's own factory and builder type.
            /// </summary>
            public OraListValuesClause.Builder GetValuesBuilder()
            {
                return GetValuesBuilder<OraListValuesClause, OraListValuesClause.Builder>(OraListValuesClause.Factory);
            }

            public void SetValuesBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : OraListValuesClause
            {
                this.values.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<OraListValuesClause> GetValuesSlot()
            {
                return CreateMemberProxy(this, (b) => ref b.values);
            }


            public OraTablePartitionDescription Description
            {
                get
                {
                    return this.description.Value;
                }
                set
                {
                    this.description.SetValue(value, this);
                }
            }


            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraTablePartitionDescription
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<OraTablePartitionDescription, TNode, TBuilder>(factory, ref this.description);
            }

            /// <summary>
            /// Shortcut that uses OraTablePartitionDescription's own factory and builder type.
            /// </summary>
            public OraTablePartitionDescription.Builder GetDescriptionBuilder()
            {
                return GetDescriptionBuilder<OraTablePartitionDescription, OraTablePartitionDescription.Builder>(OraTablePartitionDescription.Factory);
            }

            public void SetDescriptionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : OraTablePartitionDescription
            {
                this.description.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<OraTablePartitionDescription> GetDescriptionSlot()
            {
                return CreateMemberProxy(this, (b) => ref b.description);
            }


            public OraPartitionDescOptions RangePartitionDescOption
            {
                get
                {
                    return this.rangePartitionDescOption.Value;
                }
                set
                {
                    this.rangePartitionDescOption.SetValue(value, this);
                }
            }


            public TBuilder GetRangePartitionDescOptionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraPartitionDescOptions
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<OraPartitionDescOptions, TNode, TBuilder>(factory, ref this.rangePartitionDescOption);
            }

            /// <summary>
            /// Shortcut that uses OraPartitionDescOptions' own factory and builder type.
            /// </summary>
            public OraPartitionDescOptions.Builder GetRangePartitionDescOptionBuilder()
            {
                return GetRangePartitionDescOptionBuilder<OraPartitionDescOptions, OraPartitionDescOptions.Builder>(OraPartitionDescOptions.Factory);
            }

            public void SetRangePartitionDescOptionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : OraPartitionDescOptions
            {
                this.rangePartitionDescOption.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<OraPartitionDescOptions> GetRangePartitionDescOptionSlot()
            {
                return CreateMemberProxy(this, (b) => ref b.rangePartitionDescOption);
            }



            /// <summary>
            /// For each optional member, a result built by a nested builder wins over a plain
            /// value. The as-cast gives null when no builder is set, so ?. and ?? fall back to
            /// Value.
            /// </summary>
            protected override OraListPartitionDescription BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Wraps each optional result in Option.New and passes the copy tracker token.
                    // Because Copy falls back on ?? for values, a null Values result keeps
                    // origin's clause instead of throwing.
                    return this.Origin.Copy(Zenletia.Common.AST.Option.New((this.name.Builder as Zenletia.Common.AST.IBuilder<SqlName>)?.Build() ?? this.name.Value), this.values.GetValue(), Zenletia.Common.AST.Option.New((this.description.Builder as Zenletia.Common.AST.IBuilder<OraTablePartitionDescription>)?.Build() ?? this.description.Value), Zenletia.Common.AST.Option.New((this.rangePartitionDescOption.Builder as Zenletia.Common.AST.IBuilder<OraPartitionDescOptions>)?.Build() ?? this.rangePartitionDescOption.Value), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin the node comes from OraEmit with the builder's
                        // comments attached; Values goes first here, in a different argument order
                        // from the node constructors.
                        return OraEmit.Instance.ListPartitionDescription(values.GetValue(), (name.Builder as Zenletia.Common.AST.IBuilder<SqlName>)?.Build() ?? name.Value, (description.Builder as Zenletia.Common.AST.IBuilder<OraTablePartitionDescription>)?.Build() ?? description.Value, (rangePartitionDescOption.Builder as Zenletia.Common.AST.IBuilder<OraPartitionDescOptions>)?.Build() ?? rangePartitionDescOption.Value, this.Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // Turns a null-argument failure from OraEmit into the builder's
                        // missing-member exception; the origin path above has no such conversion.
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }

        }

    }
}
