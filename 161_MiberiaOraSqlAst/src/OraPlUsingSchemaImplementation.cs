/*
 * Models a two-child parse-tree node: a keyword member Using followed by a name member
 * SchemaImplementation. Around it sit validating and non-validating constructors, slot access for
 * generic walkers, copy and replace through OraEmit, keyed serialization and a Builder. Only
 * SchemaImplementation can be changed through Copy or the Builder; Copy always carries Using over
 * from the existing node, and the Builder does not store it at all. Without an origin, the Builder
 * passes only the name and its Comments to OraEmit. Slot order, serializer write order and
 * serializer read order all follow the same sequence, Using then SchemaImplementation.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPlUsingSchemaImplementation : OraCompound
    {
        /// <summary>
        /// Both fields are set once, in a constructor; both stay null on nodes made by the error,
        /// text and atom constructors.
        /// </summary>
        public readonly SqlKeyword Using;
        public readonly SqlName SchemaImplementation;

        [ExcludeFromCodeCoverage]
        internal OraPlUsingSchemaImplementation(SqlKeyword @using, SqlName schemaImplementation)
            : this(MemberValidation(@using, schemaImplementation) ? @using : null, schemaImplementation, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword @using, SqlName schemaImplementation)
        {
            // Members are checked in declaration order and only the first null one is reported:
            // with both null, the exception names Using, not SchemaImplementation.
            var missingMemberName =
                @using == null ? "Using" :
                schemaImplementation == null ? "SchemaImplementation" :
                null;
            if (missingMemberName != null)
            {
                throw new ArgumentNullException(missingMemberName, "OraPlUsingSchemaImplementation must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns both members without checking them, which the serializer relies on; the int
        /// parameter only distinguishes this overload from the internal one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlUsingSchemaImplementation(SqlKeyword @using, SqlName schemaImplementation, int __filler)
            : base(0)
        {
            this.Using = @using;
            this.SchemaImplementation = schemaImplementation;
        }

        /// <summary>
        /// Validates like the location-less overload, then keeps the source location and passes
        /// isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlUsingSchemaImplementation(SqlKeyword @using, SqlName schemaImplementation, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@using, schemaImplementation) ? @using : null, schemaImplementation)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlUsingSchemaImplementation(ref LocationInfo locationInfo, SqlKeyword @using, SqlName schemaImplementation)
            : base(ref locationInfo, false)
        {
            this.Using = @using;
            this.SchemaImplementation = schemaImplementation;
        }

        /// <summary>
        /// Leaves both members null and passes isError through to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlUsingSchemaImplementation(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory to build a text-based error node; both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlUsingSchemaImplementation(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always flags the node as an error; NodeFactory uses it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlUsingSchemaImplementation(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlUsingSchemaImplementation(PlainAtom node)
            : base(node)
        {
        }

        public const string NodeName = "PlUsingSchemaImplementation";

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.PlUsingSchemaImplementation;
            }
        }

        /// <summary>
        /// Slot 0 is Using and slot 1 is SchemaImplementation, matching SlotCount of 2; any other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Using);
                case 1: return slot.Fill(this.SchemaImplementation);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Created on the first read and cached, so every later read returns the same factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlUsingSchemaImplementation, OraPlUsingSchemaImplementation.Builder> Factory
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
        /// Using is always copied from this node; only the name can be overridden, and passing null
        /// keeps the current name. The clone is then registered through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlUsingSchemaImplementation Copy(SqlName schemaImplementation = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var clone = OraEmit.Instance.CreatePlUsingSchemaImplementation(this.Using, schemaImplementation ?? this.SchemaImplementation);
            base.TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        /// <summary>
        /// Unlike Copy, both children go through the replacer context, so Replace is the path that
        /// can change Using.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlUsingSchemaImplementation(ctx.Apply(this.Using), ctx.Apply(this.SchemaImplementation));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlUsingSchemaImplementation, OraPlUsingSchemaImplementation.Builder>
        {
            protected override OraPlUsingSchemaImplementation CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlUsingSchemaImplementation(ref location);
            }

            protected override OraPlUsingSchemaImplementation CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlUsingSchemaImplementation(text);
            }

            public override OraPlUsingSchemaImplementation.Builder CreateBuilder(OraPlUsingSchemaImplementation node)
            {
                return new OraPlUsingSchemaImplementation.Builder(node);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key to mark this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780561094;

        /// <summary>
        /// Exported for MEF discovery as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlUsingSchemaImplementation>
        {
            public override long Key
            {
                get
                {
                    return OraPlUsingSchemaImplementation.uniqueKey;
                }
            }

            protected override void WriteChildren(OraPlUsingSchemaImplementation node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Using);
                ctx.Write<SqlName>(node.SchemaImplementation);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the first Read is cast to SqlKeyword and
            /// the second to SqlName, matching the order WriteChildren used.
            /// </summary>
            protected override OraPlUsingSchemaImplementation CreateObject(SerializerContext ctx)
            {
                return new OraPlUsingSchemaImplementation((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Tracks only the name member; Using has no field here and is never set through the
        /// Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlUsingSchemaImplementation>
        {
            private Member<SqlName> schemaImplementation;

            /// <summary>
            /// With an origin, the name is preloaded so an untouched builder reproduces it.
            /// </summary>
            public Builder(OraPlUsingSchemaImplementation origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.schemaImplementation.Value = origin.SchemaImplementation;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.PlUsingSchemaImplementation;
                }
            }

            public SqlName SchemaImplementation
            {
                get
                {
                    return this.schemaImplementation.Value;
                }
                set
                {
                    // Null is rejected when assigned rather than at build time.
                    this.schemaImplementation.SetValue(value ?? throw new ArgumentNullException("value", "SchemaImplementation value can't be null."), this);
                }
            }

            public TBuilder GetSchemaImplementationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.schemaImplementation);
            }

            public void SetSchemaImplementationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.schemaImplementation.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetSchemaImplementationSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, _ => ref _.schemaImplementation);
            }

            /// <summary>
            /// With an origin, Copy is used, so the origin's Using is kept and a null name falls
            /// back to the origin's. Without one, OraEmit receives the name and Comments, and an
            /// ArgumentNullException is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override OraPlUsingSchemaImplementation BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.schemaImplementation.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.PlUsingSchemaImplementation(this.schemaImplementation.GetValue(), this.Comments);
                    }
                    catch (ArgumentNullException exception)
                    {
                        throw this.GetMissingMemberException(exception);
                    }
                }
            }
        }
    }
}
