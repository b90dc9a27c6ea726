/*
 * Defines a syntax-tree node whose readonly fields hold a table keyword, a properties keyword and
 * an argument list, and which serves as a create-table option and an external-table option. The
 * internal constructors reject null members, then hand off to protected constructors that only
 * store them. Other protected constructors build error nodes from a location or from raw text. The
 * node exposes its members as slots 0 to 2 and can be copied, rewritten through a replacer
 * context, serialized in slot order, or rebuilt by the nested Builder, which edits only the
 * argument list.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using RsKeyWord = Miberia.RS.Sql.Ast.RSKeyword;

namespace Miberia.RS.Sql.Ast
{
    public class RSTableProperties : RSCompound, ISqlCreateTableOption, IRSExternalTableOption
    {
        public readonly SqlKeyword Table;
        public readonly RsKeyWord Properties;
        public readonly SqlArgumentList Parameters;

        /// <summary>
        /// The check runs inside the this(...) initializer because a constructor cannot run
        /// statements before it chains. MemberValidation throws on a null member and otherwise
        /// returns true, so table passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSTableProperties(SqlKeyword table, RsKeyWord properties, SqlArgumentList parameters)
            : this(MemberValidation(table,properties,parameters) ? table : default!, properties, parameters, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword table, RsKeyWord properties, SqlArgumentList parameters)
        {
            // Members are checked in the order Table, Properties, Parameters, so only the first
            // null one is reported; with table set and the other two null, the exception names
            // "Properties".
            var paramName = table == null ? "Table" : properties == null ? "Properties" : parameters == null ? "Parameters" : null;
                   
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "RSTableProperties must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the members without null checks. The unused int only keeps this signature apart
        /// from the validating internal one, and the serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSTableProperties(SqlKeyword table, RsKeyWord properties, SqlArgumentList parameters, int __filler)
            : base(0)
        {
            this.Table = table;
            this.Properties = properties;
            this.Parameters = parameters;
        }

        /// <summary>
        /// Does the same validation as the first constructor, but passes the source location on to
        /// the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSTableProperties(SqlKeyword table, RsKeyWord properties, SqlArgumentList parameters, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(table,properties,parameters) ? table : default!, properties, parameters)
        {
        }

        /// <summary>
        /// Passing false marks this as a normal node and not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSTableProperties(ref LocationInfo locationInfo, SqlKeyword table, RsKeyWord properties, SqlArgumentList parameters)
            : base(ref locationInfo, false)
        {
            this.Table = table;
            this.Properties = properties;
            this.Parameters = parameters;
        }
            
        [ExcludeFromCodeCoverage]
        protected RSTableProperties(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
            
        [ExcludeFromCodeCoverage]
        protected internal RSTableProperties(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passing true to the base makes this an error node with no members set; NodeFactory uses
        /// it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSTableProperties(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSTableProperties(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        { get { return RSConstants.TableProperties; } }
            
        /// <summary>
        /// Slot indexes must stay in step with SlotCount and with Serializer.WriteChildren: 0 is
        /// Table, 1 is Properties and 2 is Parameters. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Table);
                case 1:
                    return slot.Fill(Properties);
                case 2:
                    return slot.Fill(Parameters);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        { get { return 3; } }

        /// <summary>
        /// Supplies error nodes built from a location or from text, and builders seeded with an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSTableProperties, Builder>
        {
            protected override RSTableProperties CreateErrorNode(ref LocationInfo location)
            {
                return new RSTableProperties(ref location);
            }

            protected override RSTableProperties CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSTableProperties(text);
            }

            public override Builder CreateBuilder(RSTableProperties node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<RSTableProperties, Builder> Factory
        {
            // The factory is created on first access and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only Parameters can change; a null argument keeps the current list, so Copy() yields a
        /// node with the same three members. TrackCopy then links the new node to this one through
        /// the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSTableProperties Copy(SqlArgumentList parameters = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var c = RSEmit.Instance.CreateTableProperties(Table, Properties, parameters ?? Parameters);
            TrackCopy(c, trackerTokenSource);
            return c;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member goes through the replacer before a new node is emitted, so the result
            // reflects any replacements made inside the children.
            return RSEmit.Instance.CreateTableProperties(ctx.Apply(Table), ctx.Apply(Properties), ctx.Apply(Parameters));
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; Key identifies this node type in
        /// serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSTableProperties>
        {

            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(RSTableProperties node, SerializerContext ctx)
            {
                ctx.Write(node.Table);
                ctx.Write(node.Properties);
                ctx.Write(node.Parameters);
            }

            /// <summary>
            /// Reads the members in the order WriteChildren wrote them. A stream in any other order
            /// fails on the casts.
            /// </summary>
            protected override RSTableProperties CreateObject(SerializerContext ctx)
            {
                return new RSTableProperties(
                    (SqlKeyword)ctx.Read(),
                    (RsKeyWord)ctx.Read(),
                    (SqlArgumentList)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723832832627L;

        public new const string NodeName = "TableProperties";

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSTableProperties>
        {
            /// <summary>
            /// Only Parameters is loaded from the origin. Table and Properties are not builder
            /// members; on build they come from the origin through Copy.
            /// </summary>
            public Builder(RSTableProperties origin = null) : base(origin)
            {
                if (origin != null)
                {
                    parameters.Value = origin.Parameters;
                }
            }

            public override int TypeId
            { get { return RSConstants.TableProperties; } }

            private BaseBuilder.Member<SqlArgumentList> parameters;
            public SqlArgumentList Parameters
            {
                get { return parameters.Value; }
                // Assigning null throws at once rather than waiting for Build.
                set { parameters.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Parameters value can't be null."), this); }
            }
            public TBuilder GetParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlArgumentList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref parameters);
            }
            public SqlArgumentList.Builder GetParametersBuilder()
            {
                return GetParametersBuilder(SqlArgumentList.Factory);
            }
            public void SetParametersBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlArgumentList
            {
                parameters.SetBuilder(builder, this);
            }
            public MemberProxy<SqlArgumentList> GetParametersSlot()
            {
                // The static lambda returns a reference to the builder's own field, so the proxy
                // reads and writes the same storage as the Parameters property.
                return CreateMemberProxy(this, static(Builder builder) => ref builder.parameters);
            }

            /// <summary>
            /// A pending Parameters sub-builder takes precedence over a stored value. With an
            /// origin, the result is a copy that swaps in the new list and carries the tracker
            /// token. Without one, a fresh node is emitted together with the builder's Comments.
            /// </summary>
            protected override RSTableProperties BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(parameters.Builder?.Build() ?? parameters.Value, CopyTrackerToken);
                }

                try
                {
                    return RSEmit.Instance.TableProperties(
                        parameters.Builder?.Build() ?? parameters.Value,
                        Comments);
                }
                catch (ArgumentNullException argEx)
                {
                    // An ArgumentNullException from the emitter, for example because Parameters
                    // was never set, is turned into the builder's missing-member exception.
                    throw GetMissingMemberException(argEx);
                }
            }
        }
    }
}
