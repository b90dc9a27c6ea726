using System;

using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Sequence = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Node for the schema-change option of a sequence generator: the keywords Set and Schema
    /// followed by the target Name. Normal construction requires all three children to be non-null;
    /// the error-node constructors leave them null.
    /// </summary>
    public class SqlSequenceGeneratorSetSchemaOption : SqlCompound, ISqlCommonSequenceGeneratorOption
    {
        #region Members

        public readonly SqlKeyword Set;
        public readonly SqlKeyword Schema;
        public readonly SqlName Name;

        #endregion

        #region AstNode Implementation

        public const string NodeName = "SequenceGeneratorSetSchemaOption";
        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorSetSchemaOption(SqlKeyword set, SqlKeyword schema, SqlName name) : this(MemberValidation(set, schema, name)? set : null, schema, name, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword set, SqlKeyword schema, SqlName name)
        {
            // Only the first null member is reported, checked in the order Set, Schema, Name, so a
            // call with every member null names "Set".
            string arg = set == null? "Set" : schema == null? "Schema" : name == null? "Name" : null;
            if(arg != null) {
                throw new ArgumentNullException(arg, "SqlSequenceGeneratorSetSchemaOption must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorSetSchemaOption(SqlKeyword set, SqlKeyword schema, SqlName name, int __filler) : base(0) {
            Set = set;
            Schema = schema;
            Name = name;
        }
        [ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorSetSchemaOption(SqlKeyword set, SqlKeyword schema, SqlName name, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(set, schema, name)? set : null, schema, name) { }
        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorSetSchemaOption(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword set, SqlKeyword schema, SqlName name) : base(ref locationInfo, false) {
            Set = set;
            Schema = schema;
            Name = name;
        }
        /// <summary>
        /// Error-node constructors leave every child null, so code reading Set, Schema or Name must
        /// expect null on nodes built here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorSetSchemaOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlSequenceGeneratorSetSchemaOption(Sequence text) : base(text) {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlSequenceGeneratorSetSchemaOption(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorSetSchemaOption(Zenletia.Common.AST.PlainAtom node) : base(node) {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.SequenceGeneratorSetSchemaOption; }
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Slot indexes follow source order 0 Set, 1 Schema, 2 Name and must stay in step with
            // SlotCount and the serializer's write order.
            switch(index) {
                case 0 : return slot.Fill(Set);
                case 1 : return slot.Fill(Schema);
                case 2 : return slot.Fill(Name);
                default : throw new ArgumentException("Index out of bounds");
            }
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }
        #endregion

        /// <summary>
        /// Base class instance for creating SqlSequenceGeneratorSetSchemaOption nodes. This is provided
        /// as an alternative to using static methods of the same name on the node
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlSequenceGeneratorSetSchemaOption, Builder> Factory
		{
			// Lazily created on first access; the check and assignment are not synchronized, so
			// two threads may each create a factory, and the last one stored wins.
			get { return factory ?? (factory = new NodeFactory()); }
		}
        /// <summary>
        /// Copies the node.
        /// </summary>
        /// <returns>
        /// The node copy.
        /// ---
        /// Note: If a replacer is given to the replacement context, the resulting 
        ///       value the replacer produced during a copy will be used instead.
        /// </returns>
        /// <param name="name">Node to substitute the Name child of the copy.</param>
        /// <param name="trackerTokenSource">Instance to receive a token generated during copy.</param>
        [ExcludeFromCodeCoverage]
        public SqlSequenceGeneratorSetSchemaOption Copy(SqlName name = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only Name can be substituted; Set and Schema are always reused from this node, and a
			// null name falls back to the current one.
			var result = SqlEmit.Instance. CreateSequenceGeneratorSetSchemaOption(Set, Schema, name ?? Name);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
       /// <summary>
        /// Applies replacements to children nodes, without copying the node itself.
        /// </summary>
        /// <param name="ctx">Context that holds replacement information.</param>
        /// <returns>
        /// The copy or replacement resulting from the context.
        /// </returns>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
            return SqlEmit.Instance
                .CreateSequenceGeneratorSetSchemaOption(ctx.Apply(Set), ctx.Apply(Schema), ctx.Apply(Name));
        } 
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Zenletia.Common.AST.Factory<SqlSequenceGeneratorSetSchemaOption, Builder>
        {	
            protected override SqlSequenceGeneratorSetSchemaOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlSequenceGeneratorSetSchemaOption(ref location);
            }
            protected override SqlSequenceGeneratorSetSchemaOption CreateErrorNode(Sequence text)
            {
                return new SqlSequenceGeneratorSetSchemaOption(text);
            }
            public override Builder CreateBuilder(SqlSequenceGeneratorSetSchemaOption node)
            {
                return new Builder(node);
            }
        }
        #region AstNode Implementation

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof (ISerializerDelegate))]
        internal class Serializer
        : Zenletia.Common.AST.Compound.CompoundSerializer<SqlSequenceGeneratorSetSchemaOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(SqlSequenceGeneratorSetSchemaOption node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject, since children are read
                // back by position with no names.
                ctx.Write(node.Set);
                ctx.Write(node.Schema);
                ctx.Write(node.Name);
            }
            protected override SqlSequenceGeneratorSetSchemaOption CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three Read calls take the children
                // in the order they were written.
                return new SqlSequenceGeneratorSetSchemaOption((SqlKeyword)(ctx.Read()), (SqlKeyword)(ctx.Read()), (SqlName)(ctx.Read()), 0);
            }
        }

        #endregion 
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type in serialized data; changing it stops previously serialized
        /// trees from being matched to this serializer.
        /// </summary>
        private const long uniqueKey = 639276723485259912L;
        /// <summary>
        /// Builder class for SqlSequenceGeneratorSetSchemaOption nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlSequenceGeneratorSetSchemaOption>
		{
			public Builder(SqlSequenceGeneratorSetSchemaOption origin = null) : base(origin)
			{
				if(origin != null) {
					// Only Name is copied into the builder, because Set and Schema are fixed
					// keywords that BuildImpl never reads from the builder.
					name.Value = origin.Name;
				}
			}
			/// <inheritdoc/>
			public override int TypeId
			{
				get { return SqlConstants.SequenceGeneratorSetSchemaOption; }
			}
			#region Properties
            /// <summary>
            /// Name for the Name child of the node.
            /// This value can't be null.
            /// </summary>
            public SqlName Name
			{
				get { return name.Value; }
				set { name.SetValue(value == null ? throw new ArgumentNullException("value", "Name value can't be null.") : value, this); }
			}
			/// <summary>
			/// Gets the builder associated with the Name child of the node.
			/// If such a builder is not associated yet, a matching builder will be
			/// created from the given factory and the child node.
			/// </summary>
			/// <param name="factory">Builder factory for matching this child.</param>
			/// <typeparam name="TNode">Type of the child node.</typeparam>
			/// <typeparam name="TBuilder">Type of the child builder to create.</typeparam>
			/// <returns>The child builder.</returns>
            public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref name);
			}
			/// <summary>
			/// Sets the associated builder for the Name child of the node.
			/// The builder will be used to build the actual node object.
			/// </summary>
			/// <param name="builder">New Name child builder.</param>
			/// <typeparam name="TNode">Type of the builder node.</typeparam>
            public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				name.SetBuilder(builder, this);
			}
			/// <summary>
			/// Gets a proxy instance for the Name child of the node.
			/// The proxy may contain a value or a builder instance for a future
			/// value to set.
			/// </summary>
            public Zenletia.Common.AST.MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, (ref Builder builder) => ref builder.name);
			}
			#endregion

			#region IAstBuilder Implementation
            protected override SqlSequenceGeneratorSetSchemaOption BuildImpl()
			{
                // With an origin, the node is rebuilt as a copy so the copy tracker token is
                // carried over; comments set on the builder are not applied in this path.
                if(Origin != null) {
                    return Origin.Copy(name.GetValue(), CopyTrackerToken);
                }
                try {
                    return SqlEmit.Instance
                        .SequenceGeneratorSetSchemaOption(name.GetValue()
                        , Comments);
                }
                catch(ArgumentNullException e) {
                    // A null from an unset Name is turned into the base builder's missing-member
                    // error.
                    throw GetMissingMemberException(e);
                }
            }
            #endregion

            #region Members
            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> name;
            #endregion
        }
    }
}
