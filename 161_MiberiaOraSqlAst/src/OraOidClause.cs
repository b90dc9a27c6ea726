/*
 * Represents an Oracle OID clause as an immutable syntax node with four children: the Object
 * keyword, the Identifier keyword, the Is keyword and a unique specification. Callers build it
 * through internal constructors that validate every child. Deserialization and error recovery use
 * protected constructors that skip those null checks. The slot methods expose the children by
 * position to the shared compound base, and the nested serializer writes and reads them in that
 * same fixed order. The nested builder edits only the unique specification, then either copies an
 * origin node or asks OraEmit to emit a new clause.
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
    public class OraOidClause : OraCompound
    {
        /// <summary>
        /// Slot 0; with Identifier and Is it forms the keyword part of the clause, which Copy
        /// reuses unchanged.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Object;

        public readonly OraKeyword Identifier;

        public readonly Miberia.AnsiSql.AST.SqlKeyword Is;

        /// <summary>
        /// The only child a caller can change through Copy or the builder; it is slot 3 and the
        /// last value the serializer writes.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlUniqueSpecification UniqueSpecification;

        public const string NodeName = "OidClause";

        /// <summary>
        /// Stays null until the Factory property is first read, and is then reused.
        /// </summary>
        private static Zenletia.Common.AST.Factory<OraOidClause, Miberia.Ora.Sql.Ast.OraOidClause.Builder> factory;

        /// <summary>
        /// Returned as Serializer.Key so the serializer can tell this node type apart from others.
        /// </summary>
        private const long uniqueKey = 639276723778937210L;

        [SuppressMessage("Gendarme.Rules.Concurrency", "HandleProcessCorrectlyRule", Justification = "This is not a process, its a root AST node constructor")]
        [ExcludeFromCodeCoverage()]
        internal OraOidClause(Miberia.AnsiSql.AST.SqlKeyword @object, Miberia.Ora.Sql.Ast.OraKeyword identifier, Miberia.AnsiSql.AST.SqlKeyword @is, Miberia.AnsiSql.AST.SqlUniqueSpecification uniqueSpecification) : this((OraOidClause.MemberValidation(@object, identifier, @is, uniqueSpecification) ? @object : null), identifier, @is, uniqueSpecification, 0)
        {
        }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @object, Miberia.Ora.Sql.Ast.OraKeyword identifier, Miberia.AnsiSql.AST.SqlKeyword @is, Miberia.AnsiSql.AST.SqlUniqueSpecification uniqueSpecification)
        {
            // Checks in slot order and reports only the first null, so with both Identifier and Is
            // null the exception names Identifier.
            string memberName = @object is null ? "Object" : identifier is null ? "Identifier" : @is is null ? "Is" : uniqueSpecification is null ? "UniqueSpecification" : null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "OraOidClause must not contain null members.");
            }
            return true;
        }

		/// <summary>
		/// Stores the children without any check; the unused int only separates this overload from
		/// the validating one, and Serializer.CreateObject calls it directly, so deserialized nodes
		/// are not validated here.
		/// </summary>
		[SuppressMessage("Gendarme.Rules.Design.Generic", "AvoidUnusedPrivateFieldsRule", Justification = "__filler is used to discriminate the constructors.")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Gendarme.Rules.Concurrency", "HandleProcessCorrectlyRule", Justification = "This is not a process, its a root AST node constructor")]
        [ExcludeFromCodeCoverage()]
        protected OraOidClause(Miberia.AnsiSql.AST.SqlKeyword @object, Miberia.Ora.Sql.Ast.OraKeyword identifier, Miberia.AnsiSql.AST.SqlKeyword @is, Miberia.AnsiSql.AST.SqlUniqueSpecification uniqueSpecification, int __filler) : base(0)
        {
            this.Object = @object;
            this.Identifier = identifier;
            this.Is = @is;
            this.UniqueSpecification = uniqueSpecification;
        }

        /// <summary>
        /// Uses the same validate-then-chain conditional as the first constructor, but the node
        /// also keeps the source location passed by reference.
        /// </summary>
        [SuppressMessage("Gendarme.Rules.Concurrency", "HandleProcessCorrectlyRule", Justification = "This is not a process, its a root AST node constructor")]
        [ExcludeFromCodeCoverage()]
        internal OraOidClause(Miberia.AnsiSql.AST.SqlKeyword @object, Miberia.Ora.Sql.Ast.OraKeyword identifier, Miberia.AnsiSql.AST.SqlKeyword @is, Miberia.AnsiSql.AST.SqlUniqueSpecification uniqueSpecification, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, (OraOidClause.MemberValidation(@object, identifier, @is, uniqueSpecification) ? @object : null), identifier, @is, uniqueSpecification)
        {
        }

		/// <summary>
		/// Location-carrying counterpart of the filler constructor; it stores the children
		/// unchecked and passes false as the error flag to the base.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Gendarme.Rules.Concurrency", "HandleProcessCorrectlyRule", Justification = "This is not a process, its a root AST node constructor")]
        [ExcludeFromCodeCoverage()]
        protected OraOidClause(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @object, Miberia.Ora.Sql.Ast.OraKeyword identifier, Miberia.AnsiSql.AST.SqlKeyword @is, Miberia.AnsiSql.AST.SqlUniqueSpecification uniqueSpecification) : base(ref locationInfo, false)
        {
            this.Object = @object;
            this.Identifier = identifier;
            this.Is = @is;
            this.UniqueSpecification = uniqueSpecification;
        }

        /// <summary>
        /// Lets a derived type choose the error flag itself while every child field stays null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected OraOidClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; all four child fields stay null, so code reading them on
        /// such a node must expect null.
        /// </summary>
        [SuppressMessage("Gendarme.Rules.Design", "AvoidVisibleNestedTypesRule", Justification = "This type is required by the backup system.")]
        [SuppressMessage("Gendarme.Rules.Performance", "AvoidUnusedParametersRule", Justification = "This constructor is required for deserialization")]
        [ExcludeFromCodeCoverage()]
        protected internal OraOidClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a source location: passes true as the error flag and leaves all children
        /// null; NodeFactory uses it.
        /// </summary>
        [SuppressMessage("Gendarme.Rules.Design.Generic", "AvoidUnusedPrivateFieldsRule", Justification = "isError is used to discriminate the constructors.")]
        [ExcludeFromCodeCoverage()]
        protected internal OraOidClause(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage()]
        protected OraOidClause(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Type code the compound base uses for this node; the builder's TypeId returns the same
        /// constant.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return Miberia.Ora.Sql.Ast.OraConstants.OidClause;
            }
        }

        [SuppressMessage("Gendarme.Rules.Performance", "PreferIListOfTWhenReadingRule", Justification = "Accepts both lists and sequences to simplify calling code.")]
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Positions follow source order Object, Identifier, Is, UniqueSpecification; valid
            // indexes are 0 to 3, matching SlotCount, and any other index throws
            // ArgumentException.
            switch (index)
            {
            case 0:
                return slot.Fill(this.Object);
            case 1:
                return slot.Fill(this.Identifier);
            case 2:
                return slot.Fill(this.Is);
            case 3:
                return slot.Fill(this.UniqueSpecification);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases GetSlot handles.
                return 4;
            }
        }

        [ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<OraOidClause, Miberia.Ora.Sql.Ast.OraOidClause.Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on first access and returns the cached instance
                // afterwards.
                return OraOidClause.factory ?? (OraOidClause.factory = new OraOidClause.NodeFactory());
            }
        }

        [SuppressMessage("Gendarme.Rules.BadPractice", "ParametersShouldNotBeKeywordsRule", Justification = "A valid keyword is used in ")]
        [ExcludeFromCodeCoverage()]
        public OraOidClause Copy(Miberia.AnsiSql.AST.SqlUniqueSpecification uniqueSpecification = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current unique specification, so Copy() with no arguments
            // gives a clause with the same children; the three keywords are always reused.
            OraOidClause result = OraEmit.Instance.CreateOidClause(this.Object, this.Identifier, this.Is, uniqueSpecification ?? this.UniqueSpecification);
            // Registers the new node as a copy of this one, using the caller's token source when
            // one is given.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over every child in slot order and emits a new clause from the
            // results.
            return OraEmit.Instance.CreateOidClause(ctx.Apply(this.Object), ctx.Apply(this.Identifier), ctx.Apply(this.Is), ctx.Apply(this.UniqueSpecification));
        }

        /// <summary>
        /// Supplies error nodes and builders to the generic factory; both error variants leave
        /// every child null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraOidClause, Miberia.Ora.Sql.Ast.OraOidClause.Builder>
        {
            protected override OraOidClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OraOidClause(ref location);
            }

            protected override OraOidClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraOidClause(text);
            }

            public override OraOidClause.Builder CreateBuilder(OraOidClause node)
            {
                return new OraOidClause.Builder(node);
            }
        }

        /// <summary>
        /// Exported so the composition container can discover it as a serializer delegate.
        /// </summary>
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [ExcludeFromCodeCoverage()]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraOidClause>
        {
            public override long Key
            {
                get
                {
                    return OraOidClause.uniqueKey;
                }
            }

            /// <summary>
            /// Writes the four children in slot order; CreateObject reads them back in exactly this
            /// order and casts each one, so the two lists must change together.
            /// </summary>
            protected override void WriteChildren(OraOidClause node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Object);
                ctx.Write(node.Identifier);
                ctx.Write(node.Is);
                ctx.Write(node.UniqueSpecification);
            }

            protected override OraOidClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads in write order and calls the filler constructor, so MemberValidation does
                // not run on deserialized data.
                return new OraOidClause(((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), ((Miberia.Ora.Sql.Ast.OraKeyword)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlUniqueSpecification)(ctx.Read())), 0);
            }
        }

        /// <summary>
        /// Mutable editor for the clause; it holds only the unique specification, so the keywords
        /// cannot be changed through it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraOidClause>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlUniqueSpecification> uniqueSpecification;

            /// <summary>
            /// With an origin, the unique specification is filled in from it and BuildImpl later
            /// copies that origin; without one the member starts empty.
            /// </summary>
            public Builder(OraOidClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.uniqueSpecification.Value = origin.UniqueSpecification;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.OidClause;
                }
            }

            public AnsiSql.AST.SqlUniqueSpecification UniqueSpecification
            {
                get
                {
                    return this.uniqueSpecification.Value;
                }
                set
                {
                    // Rejects null with ArgumentNullException; otherwise hands the value and this
                    // builder to the member.
                    this.uniqueSpecification.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "UniqueSpecification value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the unique specification, created through the given
            /// factory and attached to this member.
            /// </summary>
            public TBuilder GetUniqueSpecificationBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlUniqueSpecification where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)(this)).GetBuilder(factory, ref this.uniqueSpecification);
            }

            public void SetUniqueSpecificationBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlUniqueSpecification
            {
                this.uniqueSpecification.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlUniqueSpecification> GetUniqueSpecificationSlot()
            {
                // Wraps a by-reference accessor to the private member so callers can read or
                // replace this slot through a proxy.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<OraOidClause.Builder, Miberia.AnsiSql.AST.SqlUniqueSpecification>(this, (OraOidClause.Builder member) => ref member.uniqueSpecification);
            }

            protected override OraOidClause BuildImpl()
            {
                // With an origin, the result is a copy of it with the current unique specification
                // swapped in, so the keyword children come from the origin.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.uniqueSpecification.GetValue(), this.CopyTrackerToken);
                }
                // Without an origin, OraEmit creates the clause from the unique specification and
                // the collected comments. A missing value shows up as ArgumentNullException, which
                // is turned into the builder's missing-member exception.
                try
                {
                    return OraEmit.Instance.OidClause(this.uniqueSpecification.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
