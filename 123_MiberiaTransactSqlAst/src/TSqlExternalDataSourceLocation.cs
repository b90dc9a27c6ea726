/*
 * Models one location option of an external data source as an immutable syntax node with three
 * children: a keyword, an equals operator and an expression value. Null children are rejected by
 * the validating constructors, and the protected constructors then store the fields. Child order
 * is fixed and shared by GetSlot, Replace and the nested Serializer. The nested Builder exposes
 * only Value for editing. It builds by copying an origin node when one exists and by calling
 * TSqlEmit otherwise.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    
    [ExcludeFromCodeCoverage]
    public partial class TSqlExternalDataSourceLocation : TSqlCompound, ITSqlExternalDataSourceOption
    {
        /// <summary>
        /// The source order of these fields is the slot order. Slot traversal, replacement and
        /// serialization all assume it.
        /// </summary>
        public readonly SqlKeyword Location;
        public readonly SqlOperator Equals;
        public readonly SqlExpr Value;

        public const string NodeName = "ExternalDataSourceLocation";

        /// <summary>
        /// MemberValidation is evaluated inside the ternary because an initializer cannot run
        /// statements first. It throws on a null child or yields true, so location reaches the
        /// filler overload unchanged.
        /// </summary>
        internal TSqlExternalDataSourceLocation(SqlKeyword location, SqlOperator equals, SqlExpr value)
            : this(MemberValidation(location, equals, value) ? location : default(SqlKeyword),equals,value, 0)
        {
        }

        /// <summary>
        /// This returns the name of the first null member only, in the order Location, Equals,
        /// Value. For example, if all three are null, the exception names Location.
        /// </summary>
        private static bool MemberValidation(SqlKeyword location, SqlOperator equals, SqlExpr value)
        {
            var nullName = location is null ? "Location" :
                           equals is null ? "Equals" :
                           value is null ? "Value" :
                           default(string);

            if (nullName is object)
            {
                throw new ArgumentNullException(nullName, $"{nameof(TSqlExternalDataSourceLocation)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter only separates this signature from the validating one. The fields are
        /// stored without any check, and the base gets 0.
        /// </summary>
        protected TSqlExternalDataSourceLocation(SqlKeyword location, SqlOperator equals, SqlExpr value, int __filler)
            : base(0)
        {
            Location = location;
            Equals = equals;
            Value = value;
        }

        /// <summary>
        /// This validates like the other public-facing constructor and then forwards to the
        /// protected constructor, which passes false as the error flag.
        /// </summary>
        internal TSqlExternalDataSourceLocation(SqlKeyword location, SqlOperator equals, SqlExpr value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(location, equals, value) ? location : default(SqlKeyword), equals, value)
        {
        }

        protected TSqlExternalDataSourceLocation(ref LocationInfo locationInfo, SqlKeyword location, SqlOperator equals, SqlExpr value)
            : base(ref locationInfo, false)
        {
            Location = location;
            Equals = equals;
            Value = value;
        }

        protected TSqlExternalDataSourceLocation(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        protected internal TSqlExternalDataSourceLocation(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// This creates an error node carrying only a location, so all three fields stay null. The
        /// factory builds error nodes through this and the Sequence overload.
        /// </summary>
        protected internal TSqlExternalDataSourceLocation(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        protected TSqlExternalDataSourceLocation(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType => TSqlConstants.ExternalDataSourceLocation;

        /// <summary>
        /// Valid indexes are 0..2, in step with SlotCount. Anything else throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0 : return slot.Fill(Location);
                case 1 : return slot.Fill(Equals);
                case 2 : return slot.Fill(Value);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 3;
        
        static NodeFactory factory;
        /// <summary>
        /// The factory is built lazily on first access and kept in the static field.
        /// </summary>
        public static new Factory<TSqlExternalDataSourceLocation, Builder> Factory => factory ?? (factory = new NodeFactory());
        private class NodeFactory : Factory<TSqlExternalDataSourceLocation, Builder>
        {
            protected override TSqlExternalDataSourceLocation CreateErrorNode(ref LocationInfo location) => new TSqlExternalDataSourceLocation(ref location);

            protected override TSqlExternalDataSourceLocation CreateErrorNode(Sequence<PlainAtom> text) => new TSqlExternalDataSourceLocation(text);

            public override Builder CreateBuilder(TSqlExternalDataSourceLocation node) => new Builder(node);
        }

        /// <summary>
        /// Passing null for value keeps the existing Value, while Location and Equals are always
        /// carried over. The new node is registered through TrackCopy with the optional token
        /// source.
        /// </summary>
        public TSqlExternalDataSourceLocation Copy(SqlExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateExternalDataSourceLocation(Location, Equals, value ?? Value);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child is run through the context in slot order, and the results are combined into a
        /// fresh node.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateExternalDataSourceLocation(ctx.Apply(Location), ctx.Apply(Equals), ctx.Apply(Value));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlExternalDataSourceLocation>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject, which casts each item
            /// back to its member type.
            /// </summary>
            protected override void WriteChildren(TSqlExternalDataSourceLocation node, SerializerContext ctx)
            {
                ctx.Write(node.Location);
                ctx.Write(node.Equals);
                ctx.Write(node.Value);
            }

            /// <summary>
            /// The filler constructor is used here, so the deserialized children are stored without
            /// MemberValidation.
            /// </summary>
            protected override TSqlExternalDataSourceLocation CreateObject(SerializerContext ctx) => new TSqlExternalDataSourceLocation(
                                                                                                            (SqlKeyword) ctx.Read(),
                                                                                                            (SqlOperator) ctx.Read(),
                                                                                                            (SqlExpr) ctx.Read(), 0);
        }

        /// <summary>
        /// The serializer reports this constant as its Key.
        /// </summary>
        new private const long uniqueKey = 639276723842124712L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlExternalDataSourceLocation>
        {
                /// <summary>
                /// Only Value is kept here, so Location and Equals cannot be changed through this
                /// builder.
                /// </summary>
                private BaseBuilder.Member<SqlExpr> value;

            public Builder(TSqlExternalDataSourceLocation origin = null)
                : base(origin)
            {
                // Value is taken from the origin so that an unchanged builder copies it as is.
                if (origin is object)
                {
                        value.Value = origin.Value;
                }
            }

            public override int TypeId => TSqlConstants.ExternalDataSourceLocation;
        
        
            public SqlExpr Value
            {
                get => this.value.Value;
                set
                {
                    // Null is refused by the throw expression before SetValue is called.
                    this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
                }
            }
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.value);

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => 
                this.value.SetBuilder(builder, this);
            public MemberProxy<SqlExpr> GetValueSlot() => CreateMemberProxy(this, static builder => ref builder.value);

            /// <summary>
            /// If an origin exists, the result is a copy of it with the builder's Value, so
            /// Location and Equals carry over. Otherwise TSqlEmit creates the node from Value and
            /// Comments, and an ArgumentNullException is converted by GetMissingMemberException.
            /// </summary>
            protected override TSqlExternalDataSourceLocation BuildImpl()
            {
                if (Origin is object)
                    return Origin.Copy(this.value.GetValue(), CopyTrackerToken);

                try { return TSqlEmit.Instance.ExternalDataSourceLocation(this.value.GetValue(), comments: Comments); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
