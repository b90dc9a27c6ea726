/*
 * Represents an Oracle OIDINDEX clause as an immutable syntax node: a keyword, an optional index
 * name, and a sequence of physical attribute clauses between two punctuators. Validating
 * constructors reject null for every child except the optional name. The serializer and the error
 * paths use constructors that store values unchecked. GetSlot exposes the five children by
 * position, and the serializer writes and reads them in that same order. The nested builder edits
 * the name and the attribute sequence, preferring any nested builders' output, then either copies
 * an origin node or asks OraEmit for a new clause.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraOidIndexClause : OraCompound
    {
        /// <summary>
        /// Slot 0; Copy and the builder never change it.
        /// </summary>
        public readonly Miberia.Ora.Sql.Ast.OraKeyword Oidindex;

        /// <summary>
        /// Optional child, so MemberValidation does not check it; it fills slots and serializes
        /// itself instead of going through slot.Fill or ctx.Write.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> IndexName;

        public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;

        /// <summary>
        /// MemberValidation rejects a null sequence, so a clause without attributes still needs a
        /// non-null sequence object.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlClause> PhysicalAttributesItems;

        public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;

        public const string NodeName = "OidIndexClause";

        /// <summary>
        /// Stays null until the Factory property is first read, and is then reused.
        /// </summary>
        private static Zenletia.Common.AST.Factory<OraOidIndexClause, Miberia.Ora.Sql.Ast.OraOidIndexClause.Builder> factory;

        /// <summary>
        /// Returned as Serializer.Key so the serializer can tell this node type apart from others.
        /// </summary>
        private const long uniqueKey = 639276723778939865L;

        /// <summary>
        /// The conditional in the initializer runs MemberValidation first; it throws on a null
        /// required child or returns true, so oidindex reaches the filler constructor unchanged.
        /// </summary>
        [SuppressMessage("Gendarme.Rules.Concurrency", "HandleProcessCorrectlyRule", Justification = "This is not a process, its a root AST node constructor")]
        [ExcludeFromCodeCoverage()]
        internal OraOidIndexClause(Miberia.Ora.Sql.Ast.OraKeyword oidindex, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> indexName, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlClause> physicalAttributesItems, Miberia.AnsiSql.AST.SqlPunctuator rpar) : this((OraOidIndexClause.MemberValidation(oidindex, lpar, physicalAttributesItems, rpar) ? oidindex : null), indexName, lpar, physicalAttributesItems, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(Miberia.Ora.Sql.Ast.OraKeyword oidindex, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlClause> physicalAttributesItems, Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            // Checks required children in slot order and skips the optional name; with Lpar and
            // Rpar both null the exception names Lpar.
            string memberName = oidindex is null ? "Oidindex" : lpar is null ? "Lpar" : physicalAttributesItems is null ? "PhysicalAttributesItems" : rpar is null ? "Rpar" : null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "OraOidIndexClause must not contain null members.");
            }
            return true;
        }

		/// <summary>
		/// Stores all five children without checks; the unused int only separates this overload,
		/// and Serializer.CreateObject calls it directly.
		/// </summary>
		[SuppressMessage("Gendarme.Rules.Design.Generic", "AvoidUnusedPrivateFieldsRule", Justification = "__filler is used to discriminate the constructors.")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Gendarme.Rules.Concurrency", "HandleProcessCorrectlyRule", Justification = "This is not a process, its a root AST node constructor")]
        [ExcludeFromCodeCoverage()]
        protected OraOidIndexClause(Miberia.Ora.Sql.Ast.OraKeyword oidindex, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> indexName, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlClause> physicalAttributesItems, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler) : base(0)
        {
            this.Oidindex = oidindex;
            this.IndexName = indexName;
            this.Lpar = lpar;
            this.PhysicalAttributesItems = physicalAttributesItems;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Uses the same validate-then-chain conditional as the first constructor, but also keeps
        /// the source location.
        /// </summary>
        [SuppressMessage("Gendarme.Rules.Concurrency", "HandleProcessCorrectlyRule", Justification = "This is not a process, its a root AST node constructor")]
        [ExcludeFromCodeCoverage()]
        internal OraOidIndexClause(Miberia.Ora.Sql.Ast.OraKeyword oidindex, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> indexName, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlClause> physicalAttributesItems, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, (OraOidIndexClause.MemberValidation(oidindex, lpar, physicalAttributesItems, rpar) ? oidindex : null), indexName, lpar, physicalAttributesItems, rpar)
        {
        }

		/// <summary>
		/// Location-carrying store without checks; passes false as the error flag to the base.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Gendarme.Rules.Concurrency", "HandleProcessCorrectlyRule", Justification = "This is not a process, its a root AST node constructor")]
        [ExcludeFromCodeCoverage()]
        protected OraOidIndexClause(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.Ora.Sql.Ast.OraKeyword oidindex, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName> indexName, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlClause> physicalAttributesItems, Miberia.AnsiSql.AST.SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Oidindex = oidindex;
            this.IndexName = indexName;
            this.Lpar = lpar;
            this.PhysicalAttributesItems = physicalAttributesItems;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Lets a derived type choose the error flag itself while every child stays unset.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected OraOidIndexClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; the child fields stay at their defaults, so reference
        /// children are null.
        /// </summary>
        [SuppressMessage("Gendarme.Rules.Design", "AvoidVisibleNestedTypesRule", Justification = "This type is required by the backup system.")]
        [SuppressMessage("Gendarme.Rules.Performance", "AvoidUnusedParametersRule", Justification = "This constructor is required for deserialization")]
        [ExcludeFromCodeCoverage()]
        protected internal OraOidIndexClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a source location with the error flag set to true; NodeFactory uses it.
        /// </summary>
        [SuppressMessage("Gendarme.Rules.Design.Generic", "AvoidUnusedPrivateFieldsRule", Justification = "isError is used to discriminate the constructors.")]
        [ExcludeFromCodeCoverage()]
        protected internal OraOidIndexClause(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage()]
        protected OraOidIndexClause(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Type code for this node; the builder's TypeId returns the same constant.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return Miberia.Ora.Sql.Ast.OraConstants.OidIndexClause;
            }
        }

        [SuppressMessage("Gendarme.Rules.Performance", "PreferIListOfTWhenReadingRule", Justification = "Accepts both lists and sequences to simplify calling code.")]
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Five positions, 0 to 4, matching SlotCount. The Option and Sequence children fill
            // the slot themselves, and an index outside that range throws ArgumentException.
            switch (index)
            {
            case 0:
                return slot.Fill(this.Oidindex);
            case 1:
                return this.IndexName.Fill(ref slot);
            case 2:
                return slot.Fill(this.Lpar);
            case 3:
                return this.PhysicalAttributesItems.Fill(ref slot);
            case 4:
                return slot.Fill(this.Rpar);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases GetSlot handles.
                return 5;
            }
        }

        [ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<OraOidIndexClause, Miberia.Ora.Sql.Ast.OraOidIndexClause.Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on first access and returns the cached instance
                // afterwards.
                return OraOidIndexClause.factory ?? (OraOidIndexClause.factory = new OraOidIndexClause.NodeFactory());
            }
        }

        [SuppressMessage("Gendarme.Rules.BadPractice", "ParametersShouldNotBeKeywordsRule", Justification = "A valid keyword is used in ")]
        [ExcludeFromCodeCoverage()]
        public OraOidIndexClause Copy(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName>? indexName = default(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName>?), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlClause> physicalAttributesItems = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // indexName is a nullable Option: leaving it null keeps the current name, while
            // passing any Option, even one holding no name, replaces it. A null sequence keeps the
            // current attributes. The keyword and both punctuators are always reused.
            OraOidIndexClause result = OraEmit.Instance.CreateOidIndexClause(this.Oidindex, indexName.HasValue ? indexName.Value : this.IndexName, this.Lpar, physicalAttributesItems ?? this.PhysicalAttributesItems, this.Rpar);
            // Registers the new node as a copy of this one, using the caller's token source when
            // one is given.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over all five children in slot order, including the Option and
            // Sequence, and emits a new clause.
            return OraEmit.Instance.CreateOidIndexClause(ctx.Apply(this.Oidindex), ctx.Apply(this.IndexName), ctx.Apply(this.Lpar), ctx.Apply(this.PhysicalAttributesItems), ctx.Apply(this.Rpar));
        }

        /// <summary>
        /// Supplies error nodes and builders to the generic factory.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraOidIndexClause, Miberia.Ora.Sql.Ast.OraOidIndexClause.Builder>
        {
            protected override OraOidIndexClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OraOidIndexClause(ref location);
            }

            protected override OraOidIndexClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraOidIndexClause(text);
            }

            public override Miberia.Ora.Sql.Ast.OraOidIndexClause.Builder CreateBuilder(OraOidIndexClause node)
            {
                return new OraOidIndexClause.Builder(node);
            }
        }

        /// <summary>
        /// Exported so the composition container can discover it as a serializer delegate.
        /// </summary>
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [ExcludeFromCodeCoverage()]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraOidIndexClause>
        {
            public override long Key
            {
                get
                {
                    return OraOidIndexClause.uniqueKey;
                }
            }

            /// <summary>
            /// Order must match CreateObject. The optional name and the sequence use their own
            /// Serialize methods, and CreateObject reads them with the matching static Read
            /// helpers.
            /// </summary>
            protected override void WriteChildren(OraOidIndexClause node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Oidindex);
                node.IndexName.Serialize(ctx);
                ctx.Write(node.Lpar);
                node.PhysicalAttributesItems.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override OraOidIndexClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads in write order and calls the filler constructor, so MemberValidation does
                // not run on deserialized data.
                return new OraOidIndexClause(((Miberia.Ora.Sql.Ast.OraKeyword)(ctx.Read())), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName>.Read(ctx), ((Miberia.AnsiSql.AST.SqlPunctuator)(ctx.Read())), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlClause>.Read(ctx), ((Miberia.AnsiSql.AST.SqlPunctuator)(ctx.Read())), 0);
            }
        }

        /// <summary>
        /// Mutable editor for the optional name and the attribute sequence; the keyword and
        /// punctuators are not held here.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraOidIndexClause>
        {
            /// <summary>
            /// Holds the name or a nested builder for it; stays empty when the origin has no name.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> indexName;

            /// <summary>
            /// Plain sequence value, used when no sequence builder has been created.
            /// </summary>
            private Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlClause> physicalAttributesItems;

            /// <summary>
            /// Created on demand by PhysicalAttributesItemsBuilder; when present, its Build result
            /// takes precedence over physicalAttributesItems in BuildImpl.
            /// </summary>
            private Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlClause> physicalAttributesItemsBuilder;

            /// <summary>
            /// Copies the origin's name only if it has one, and always takes its attribute
            /// sequence.
            /// </summary>
            public Builder(OraOidIndexClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.IndexName.HasValue)
                    {
                        this.indexName.Value = origin.IndexName.Value;
                    }
                    this.physicalAttributesItems = origin.PhysicalAttributesItems;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.OidIndexClause;
                }
            }

            public Miberia.AnsiSql.AST.SqlName IndexName
            {
                get
                {
                    return this.indexName.Value;
                }
                set
                {
                    // There is no null check here, unlike the required member setters, so null is
                    // passed straight to the member.
                    this.indexName.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the index name, created through the given factory and
            /// attached to this member.
            /// </summary>
            public TBuilder GetIndexNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)(this)).GetBuilder(factory, ref this.indexName);
            }

            public void SetIndexNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
            {
                this.indexName.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetIndexNameSlot()
            {
                // Wraps a by-reference accessor to the private member so callers can reach the
                // name slot through a proxy.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<OraOidIndexClause.Builder, Miberia.AnsiSql.AST.SqlName>(this, (OraOidIndexClause.Builder member) => ref member.indexName);
            }

            public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlClause> PhysicalAttributesItemsBuilder
            {
                get
                {
                    // Created from the current sequence on first read and cached, so later reads
                    // return the same builder and its edits are kept.
                    return this.physicalAttributesItemsBuilder ?? (this.physicalAttributesItemsBuilder = this.CreateSequenceBuilder(this.physicalAttributesItems));
                }
            }

            public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlClause> PhysicalAttributesItems
            {
                get
                {
                    return this.physicalAttributesItems;
                }
                set
                {
                    // Replaces the sequence, marks the builder changed and drops any sequence
                    // builder, so its older contents cannot override the new value in BuildImpl.
                    this.physicalAttributesItems = value;
                    this.SetModified();
                    this.physicalAttributesItemsBuilder = null;
                }
            }

            protected override OraOidIndexClause BuildImpl()
            {
                // Option.New makes the nullable argument non-null, so Copy always takes the
                // builder's name instead of the origin's. For both the name and the attributes, a
                // nested builder's output wins over the stored value.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(Zenletia.Common.AST.Option.New(this.indexName.Builder?.Build() ?? this.indexName.Value), this.physicalAttributesItemsBuilder?.Build() ?? this.physicalAttributesItems, this.CopyTrackerToken);
                }
                // Without an origin, OraEmit creates the clause from the name, the attributes and
                // the collected comments. An ArgumentNullException is turned into the builder's
                // missing-member exception.
                try
                {
                    return OraEmit.Instance.OidIndexClause(this.indexName.Builder?.Build() ?? this.indexName.Value, this.physicalAttributesItemsBuilder?.Build() ?? this.physicalAttributesItems, this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
