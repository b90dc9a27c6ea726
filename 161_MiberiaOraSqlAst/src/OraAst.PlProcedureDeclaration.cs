/*
 * Represents a PL procedure declaration as a syntax-tree node with three children: a routine
 * heading, a sequence of property clauses and an optional routine body. It also supplies what is
 * needed to create, copy, rewrite, serialize and edit the node. The public constructors reject a
 * null heading or null properties before handing the members to the base routine element. Error
 * nodes can be made from a location or from raw atoms through a factory created on first use.
 * Generic traversal sees the children as three ordered slots, and the serializer writes them in
 * the order its reader consumes them. The nested Builder holds editable members and, on build,
 * either copies its origin node or emits a new one through OraEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Implements the declaration-item and top-level-statement interfaces besides the signature
    /// interface, so this one node type satisfies each of those roles.
    /// </summary>
    public class OraPlProcedureDeclaration : OraPlRoutineElement, IOraNodeWithSignatureDeclaration, Miberia.AnsiSql.AST.ISqlDeclarationItem, Miberia.AnsiSql.AST.ISqlTopLevelStatement
    {
        public const String NodeName = "PlProcedureDeclaration";

        /// <summary>
        /// Left null until the Factory getter first runs, then reused.
        /// </summary>
        private static NodeFactory factory;
        #region Construction
        /// <summary>
        /// Returned as the serializer key, so it identifies this node type in serialized data and
        /// must not change once data has been written.
        /// </summary>
        private const long uniqueKey = 639276723780437023L;

        /// <summary>
        /// Validation runs inside the constructor initializer because the chained call must come
        /// before any body code. MemberValidation either throws or returns true, so the ternary
        /// always passes the heading through unchanged. The trailing 0 selects the protected
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlProcedureDeclaration(OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties, Option<Miberia.AnsiSql.AST.SqlRoutineBody> routineBody)
            : this(MemberValidation(heading, properties) ? heading : null, properties, routineBody, 0)
        {
        }

        /// <summary>
        /// Checks only heading and properties; routineBody is an Option, so an absent body is a
        /// legal empty value rather than a null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties)
        {
            if (heading == null) { throw new ArgumentNullException("Heading", "OraPlProcedureDeclaration must not contain null members."); }
            if (properties == null) { throw new ArgumentNullException("Properties", "OraPlProcedureDeclaration must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The unused int only tells this signature apart from the validating internal one. Calls
        /// that pass it, including the serializer's CreateObject, skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlProcedureDeclaration(OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties, Option<Miberia.AnsiSql.AST.SqlRoutineBody> routineBody, int __filler)
            : base(heading, properties, routineBody, 0)
        {
        }

        /// <summary>
        /// Same as the validating constructor above, but also carries source location information
        /// through to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlProcedureDeclaration(OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties, Option<Miberia.AnsiSql.AST.SqlRoutineBody> routineBody, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(heading, properties) ? heading : null, properties, routineBody)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlProcedureDeclaration(ref LocationInfo locationInfo, OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties, Option<Miberia.AnsiSql.AST.SqlRoutineBody> routineBody)
            : base(ref locationInfo, heading, properties, routineBody)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlProcedureDeclaration(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw atom text; NodeFactory uses it for unparsable input.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlProcedureDeclaration(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes true to the base, so a node built from a location alone is always an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlProcedureDeclaration(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlProcedureDeclaration(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Builder.TypeId returns the same constant, keeping builder and node identified alike.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.PlProcedureDeclaration;
            }
        }
        #endregion
        /// <summary>
        /// Slot 0 is the heading, 1 the property sequence and 2 the optional body. The sequence and
        /// the Option fill the slot themselves. Indexes must stay in step with SlotCount; any index
        /// other than 0 to 2 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot
        (int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Heading);
                case 1: return Properties.Fill(ref slot);
                case 2: return RoutineBody.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        #region Factory
        /// <summary>
        /// Created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlProcedureDeclaration, OraPlProcedureDeclaration.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Supplies error nodes, from a location or from raw text, and builders that edit an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlProcedureDeclaration, OraPlProcedureDeclaration.Builder>
        {
            protected override OraPlProcedureDeclaration CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlProcedureDeclaration(ref location);
            }
            protected override OraPlProcedureDeclaration CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlProcedureDeclaration(text);
            }
            public override OraPlProcedureDeclaration.Builder CreateBuilder(OraPlProcedureDeclaration node)
            {
                return new OraPlProcedureDeclaration.Builder(node);
            }
        }
        #endregion
        /// <summary>
        /// Sends a copy made through the base routine-element type to the typed Copy, so the result
        /// is still a procedure declaration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override OraPlRoutineElement CopyPlRoutineElement(OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties, Option<Miberia.AnsiSql.AST.SqlRoutineBody>? routineBody, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(heading, properties, routineBody, trackerTokenSource);
        }

        /// <summary>
        /// A null argument keeps this node's current member. routineBody is a nullable Option: null
        /// keeps the body, while an explicit empty Option removes it. For example, Copy(properties:
        /// p) keeps the heading and body and swaps in p. TrackCopy then records the copy against
        /// the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlProcedureDeclaration Copy(OraPlRoutineHeading heading = null, Sequence<IOraPropertyClause> properties = null, Option<Miberia.AnsiSql.AST.SqlRoutineBody>? routineBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreatePlProcedureDeclaration(heading ?? this.Heading, properties ?? this.Properties, routineBody == null ? this.RoutineBody : routineBody.Value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order and emits a fresh node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlProcedureDeclaration(ctx.Apply(this.Heading), ctx.Apply(this.Properties), ctx.Apply(this.RoutineBody));
        }
        #region Serializer
        /// <summary>
        /// Exported as an ISerializerDelegate and matched to this node type by uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlProcedureDeclaration>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order (heading, property sequence, optional body) must match the read
            /// order in CreateObject, or deserialization will misassign members.
            /// </summary>
            protected override void WriteChildren(OraPlProcedureDeclaration node, SerializerContext ctx)
            {
                ctx.Write(node.Heading);
                SequenceExt.Serialize(node.Properties, ctx);
                node.RoutineBody.Serialize(ctx);
            }
            protected override OraPlProcedureDeclaration CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized members are not passed through
                // MemberValidation.
                return new OraPlProcedureDeclaration((OraPlRoutineHeading)ctx.Read(), Sequence<IOraPropertyClause>.Read(ctx), Option<Miberia.AnsiSql.AST.SqlRoutineBody>.Read(ctx), 0);
            }
        }
        #endregion
        #region Builder
        /// <summary>
        /// Builder for <see cref="OraPlProcedureDeclaration" />
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlProcedureDeclaration>
        {
            #region Fields
            /// <summary>
            /// Each Member may hold a plain value or a child builder. The properties sequence is
            /// used unless propertiesBuilder has been created, in which case the builder's result
            /// wins at build time.
            /// </summary>
            private Member<OraPlRoutineHeading> heading;
            private Sequence<IOraPropertyClause> properties;
            private SequenceBuilder<IOraPropertyClause> propertiesBuilder;
            private Member<Miberia.AnsiSql.AST.SqlRoutineBody> routineBody;
            #endregion

            #region Construction
            /// <param name="origin">
            /// Node to edit, no copy is issued.
            /// If null, a new node will be created.
            /// </param>
            public Builder(OraPlProcedureDeclaration origin = null) : base(origin)
            {
                // Loads the origin's members; routineBody stays unset when the origin has no body.
                if (origin != null)
                {
                    heading.Value = origin.Heading;
                    properties = origin.Properties;
                    if (origin.RoutineBody.HasValue) { routineBody.Value = origin.RoutineBody.Value; }
                }
            }

            public override int TypeId { get { return OraConstants.PlProcedureDeclaration; } }
            #endregion
            #region Accessors
            public OraPlRoutineHeading Heading
            {
                get
                {
                    return heading.Value;
                }

                set
                {
                    // Unlike RoutineBody, the heading cannot be set to null; such a value throws
                    // at once.
                    heading.SetValue((value ?? throw new ArgumentNullException("value", "Heading value can't be null.")), this);
                }
            }


            public TBuilder GetHeadingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraPlRoutineHeading
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref heading);
            }

            public void SetHeadingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlRoutineHeading
            {
                heading.SetBuilder(builder, this);
            }

            public MemberProxy<OraPlRoutineHeading> GetHeadingSlot()
            {
                return CreateMemberProxy(this, new MemberAccessor<OraPlRoutineHeading, OraPlProcedureDeclaration.Builder>(x => ref x.heading));
            }

            /// <summary>
            /// Created from the current properties on first access; from then on, edits made
            /// through it replace the stored sequence at build time.
            /// </summary>
            public SequenceBuilder<IOraPropertyClause> PropertiesBuilder
            {
                get
                {
                    return propertiesBuilder ?? (propertiesBuilder = CreateSequenceBuilder(properties));
                }
            }

            public Sequence<IOraPropertyClause> Properties
            {
                get
                {
                    return this.properties;
                }
                // Dropping propertiesBuilder makes the newly assigned sequence the one used at
                // build time, discarding edits made through an earlier builder.
                set
                {
                    this.properties = value;
                    SetModified();
                    propertiesBuilder = null;
                }
            }

            public Miberia.AnsiSql.AST.SqlRoutineBody RoutineBody
            {
                get
                {
                    return routineBody.Value;
                }

                // No null check here, in contrast to the Heading setter.
                set
                {
                    routineBody.SetValue(value, this);
                }
            }


            public TBuilder GetRoutineBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlRoutineBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref routineBody);
            }

            public void SetRoutineBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlRoutineBody
            {
                routineBody.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlRoutineBody> GetRoutineBodySlot()
            {
                return CreateMemberProxy(this, new MemberAccessor<Miberia.AnsiSql.AST.SqlRoutineBody, OraPlProcedureDeclaration.Builder>(x => ref x.routineBody));
            }
            #endregion
            #region Build
            /// <summary>
            /// A child builder, when present, takes precedence over a stored value for both
            /// properties and body. With an origin, the result comes from Origin.Copy, so the copy
            /// is tracked with this builder's token. Without one, a node is emitted directly. An
            /// ArgumentNullException, such as one raised when the heading was never set, is
            /// rethrown as a missing-member exception.
            /// </summary>
            protected override OraPlProcedureDeclaration BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(heading.GetValue(), this.propertiesBuilder?.Build() ?? this.properties, Option.New(this.routineBody.Builder?.Build() ?? this.routineBody.Value), this.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.PlProcedureDeclaration(heading.GetValue(), this.propertiesBuilder?.Build() ?? this.properties, this.routineBody.Builder?.Build() ?? this.routineBody.Value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }
        #endregion
    }
}
