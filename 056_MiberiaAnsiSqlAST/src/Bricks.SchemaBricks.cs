/*
 * Defines an immutable syntax-tree node holding one optional schema name, with support for
 * copying, rewriting, serializing and building it step by step. New nodes come from
 * SqlEmit.Instance in Copy and Replace, or from the internal constructors, which call
 * MemberValidation before storing the value. A Builder created from an existing node keeps that
 * node as Origin, so BuildImpl makes a tracked copy of it instead of a fresh node. The Serializer
 * writes the single child and reads it back through the filler constructor. GetSlot and SlotCount
 * expose the same child to generic tree walkers.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlSchemaNameClause : SqlCompound
    {

        /// <summary>
        /// Optional child whose absence is a valid state, so it is not part of the null-member
        /// check.
        /// </summary>
        public readonly Option<SqlName> SchemaName;

        public const string NodeName = "SchemaNameClause";

        /// <summary>
        /// Creates a copy of SqlSchemaNameClause.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSchemaNameClause Copy(Option<SqlName>? schemaName = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Delegates to the virtual CopySchemaNameClause. A schemaName left null keeps the
            // current value, because the nullable Option is only used when it is supplied.
            return CopySchemaNameClause(schemaName: schemaName, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Creates a copy of SqlSchemaNameClause with changes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected virtual SqlSchemaNameClause CopySchemaNameClause(
            Option<SqlName>? schemaName, ICopyTrackerTokenSource trackerTokenSource)
        {
            // The ?? picks the caller's Option when one is given and the existing SchemaName
            // otherwise. For example, Copy() with no arguments yields a new node with the same
            // schema name.
            SqlSchemaNameClause copy = Miberia.AnsiSql.AST.SqlEmit.Instance.CreateSchemaNameClause(
                        schemaName: (schemaName ?? SchemaName));
            // Registers the copy against this node through TrackCopy, passing on the caller's
            // token source, which is null when none was given.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            // The clause has no required members, so propertyName stays null, the throw below is
            // never reached, and the method always returns true.
            string propertyName = null;
            if (propertyName != null)
            {
                throw new System.ArgumentNullException(propertyName, "SqlSchemaNameClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The ternary only lets MemberValidation run inside the constructor initializer and always
        /// yields schemaName. The 0 selects the filler overload.
        /// </summary>
        internal SqlSchemaNameClause(Zenletia.Common.AST.Option<SqlName> schemaName) : this(MemberValidation() ? schemaName : default, 0) { }

        /// <summary>
        /// Keeps the source location. The arguments are reordered to reach the location-first
        /// overload.
        /// </summary>
        internal SqlSchemaNameClause(Zenletia.Common.AST.Option<SqlName> schemaName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? schemaName : default) { }

        /// <summary>
        /// The unused int parameter only separates this signature from the internal constructor
        /// that takes the same Option argument.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlSchemaNameClause(
            Zenletia.Common.AST.Option<SqlName> schemaName, 
            int __filler
        ) : base(0)
        {
            System.Diagnostics.Debug.Assert(MemberValidation());
this.SchemaName = schemaName;

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlSchemaNameClause(
            ref Zenletia.Common.AST.LocationInfo locationInfo, 
            Zenletia.Common.AST.Option<SqlName> schemaName
        ) : base(ref locationInfo, false)
        {
            System.Diagnostics.Debug.Assert(MemberValidation());
            this.SchemaName = schemaName;

        }
        /// <summary>
        /// Constructor taking only a location and an error flag, so SchemaName stays at its
        /// default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlSchemaNameClause(
            ref Zenletia.Common.AST.LocationInfo locationInfo, 
            bool isError
        ) : base(ref locationInfo, isError)
        {
            System.Diagnostics.Debug.Assert(MemberValidation());

        }
        /// <summary>
        /// Error-node constructor used by NodeFactory to build from raw text. SchemaName is left at
        /// its default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlSchemaNameClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location by passing true as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlSchemaNameClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlSchemaNameClause(PlainAtom node) : base(node)
        {
        }


        /// <summary>
        /// Type tag that matches Builder.TypeId, since both read SqlConstants.SchemaNameClause.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.SchemaNameClause;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Index 0 is the only slot, matching a SlotCount of 1, and any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0:
                    return SchemaName.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Created by the Factory getter on first access and reused afterwards.
        /// </summary>
        static Zenletia.Common.AST.Factory<SqlSchemaNameClause, SqlSchemaNameClause.Builder> factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlSchemaNameClause, SqlSchemaNameClause.Builder> Factory 
        { get { return factory ?? (factory = new NodeFactory()); } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(
            Zenletia.Common.Tools.ReplacerContext ctx
        ) {
            // Builds a new node after running ctx.Apply over the child, so replacements inside the
            // schema name carry into the result. Unlike Copy, this does not call TrackCopy.
            return Miberia.AnsiSql.AST.SqlEmit.Instance.CreateSchemaNameClause(
                        schemaName: ctx.Apply(this.SchemaName)
            );
        }

        /// <summary>
        /// Supplies error nodes and builders to the generic Factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSchemaNameClause, SqlSchemaNameClause.Builder>
        {
            protected override SqlSchemaNameClause CreateErrorNode(
                ref LocationInfo location)
            {
                return new SqlSchemaNameClause(ref location);
            }

            protected override SqlSchemaNameClause CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new SqlSchemaNameClause(text);
            }

            public override SqlSchemaNameClause.Builder CreateBuilder(SqlSchemaNameClause node)
            {
                return new SqlSchemaNameClause.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so the serialization framework can
        /// discover it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSchemaNameClause>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlSchemaNameClause node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes the one child, which CreateObject reads back in the same order.
                node.SchemaName.Serialize(ctx);
            }

            protected override SqlSchemaNameClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reconstructs the node through the filler constructor, which checks members only
                // with Debug.Assert.
                return new SqlSchemaNameClause(Zenletia.Common.AST.Option<SqlName>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Returned as the serializer Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723486395050L;



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSchemaNameClause>
        {
            /// <summary>
            /// Holds either a direct SqlName value or a nested builder, and BuildImpl prefers the
            /// builder's result when one is set.
            /// </summary>
            private Member<SqlName> schemaName;

            public Builder(SqlSchemaNameClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    {
                        // An absent schema name leaves the member unset instead of storing a
                        // value.
                        if (origin.SchemaName.HasValue)
                        {
                            schemaName.Value = origin.SchemaName.Value;
                        }
                    }
                }

            }


            public override int TypeId
            {
                get
                {
                    return SqlConstants.SchemaNameClause;
                }
            }

            public SqlName SchemaName
            {
                get { return this.schemaName.Value; }
                // Accepts null, since the child is optional.
                set { this.schemaName.SetValue(value, this); }
            }

            public TBuilder GetSchemaNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns the nested builder for the member, obtained through the given factory.
                return GetBuilder(factory, ref schemaName);
            }

            public void SetSchemaNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.schemaName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetSchemaNameSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes this
                // builder's member in place.
                return CreateMemberProxy(this, static builder => ref builder.schemaName);
            }


            protected override SqlSchemaNameClause BuildImpl()
            {
                // With an origin, the result is a copy of it tracked with CopyTrackerToken.
                // Without one, a fresh node is emitted.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        schemaName: Option.New(this.schemaName.Builder?.Build() ?? this.schemaName.Value),
                        trackerTokenSource: this.CopyTrackerToken
                    );
                }
                try
                {
                    // Calls SqlEmit.Instance.SchemaNameClause, not the CreateSchemaNameClause that
                    // Copy uses.
                    return Miberia.AnsiSql.AST.SqlEmit.Instance.SchemaNameClause(
                        schemaName: this.schemaName.Builder?.Build() ?? this.schemaName.Value);
                }
                catch (global::System.ArgumentNullException ex)
                {
                    // Converts an ArgumentNullException from node creation into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }





        }

    }
}
