/*
 * Models one PL function declaration as a syntax tree node with three children: a routine heading,
 * a sequence of property clauses and an optional routine body. The constructors used from outside
 * check that heading and properties are non-null before the base constructor runs. Other
 * constructors build error nodes from a location or from raw text. The nested Builder gathers the
 * members, either from an existing node or from scratch, and turns them into a node through Copy
 * or through OraEmit. The Serializer writes the three children in slot order and reads them back
 * in the same order, and Copy and Replace produce new nodes through OraEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPlFunctionDeclaration : OraPlRoutineElement, IOraNodeWithSignatureDeclaration, ISqlDeclarationItem
    {
        /// <summary>
        /// The explicit cast throws InvalidCastException when Heading holds an OraPlRoutineHeading
        /// of another subtype, because the constructors only check Heading for null.
        /// </summary>
        public override OraPlFunctionHeading GetHeading()
        {
            return (OraPlFunctionHeading)Heading;
        }

        
        public const string NodeName = "PlFunctionDeclaration";

        #region Ctor
       
        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so the null check happens
        /// before any base constructor code. The ternary never yields null because MemberValidation
        /// either returns true or throws. The trailing 0 selects the protected overload that takes
        /// the filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlFunctionDeclaration( OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties, Option<SqlRoutineBody> routineBody) :
            this(MemberValidation(heading, properties) ?  heading : null, properties, routineBody, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation( OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties)
        {
            // Heading is tested first, so when both members are null the exception names
            // "Heading". RoutineBody is an Option and is never checked here.
            String memberName = heading == null ? "Heading" : properties == null ? "Properties" : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "OraPlFunctionDeclaration must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The unused int only gives this overload a signature distinct from the validating one.
        /// This overload does not call MemberValidation itself, and the serializer's CreateObject
        /// uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlFunctionDeclaration( OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties, Option<SqlRoutineBody> routineBody, int __filler) : 
            base(heading, properties, routineBody, 0)
        {
        }
        
        /// <summary>
        /// Same validation-first order as the plain overload, but also carries the parsed source
        /// location through to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlFunctionDeclaration( OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties, Option<SqlRoutineBody> routineBody , ref LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(heading, properties) ? heading : null, properties, routineBody)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraPlFunctionDeclaration(ref LocationInfo locationInfo, OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties, Option<SqlRoutineBody> routineBody) : 
            base(ref locationInfo, heading, properties, routineBody)
        {
        }
        
        /// <summary>
        /// Passes isError straight to the base, so the caller decides whether the node is flagged
        /// as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlFunctionDeclaration(ref LocationInfo locationInfo, Boolean isError) : 
            base(ref locationInfo, isError)
        {
        }
        #endregion
        
        /// <summary>
        /// Builds an error node from raw text atoms. NodeFactory.CreateErrorNode uses it when only
        /// text is available.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlFunctionDeclaration(Sequence<PlainAtom> text) : 
            base(text)
        {
        }
        
        /// <summary>
        /// Always passes true for isError. NodeFactory uses it for error nodes that have only a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlFunctionDeclaration(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraPlFunctionDeclaration(PlainAtom node)
            : base(node)
        {
        }
        
        /// <summary>
        /// Builder.TypeId returns the same constant, so a builder and the node it builds report the
        /// same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 AstType
        {
            get { return OraConstants.PlFunctionDeclaration; }
        }
        
        /// <summary>
        /// Maps child index to member: 0 is the heading, 1 the properties, 2 the routine body. Any
        /// index outside 0..2, such as 3, throws ArgumentException, which matches SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Heading);
                case 1: return Properties.Fill (ref slot);
                case 2: return RoutineBody.Fill (ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount
        {
            get { return 3; }
        }

        #region Factory
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlFunctionDeclaration>
        {
            /// <summary>
            /// Holds either a finished heading value or a nested builder for it, set through the
            /// accessors below.
            /// </summary>
            Member<OraPlRoutineHeading> heading;
            public OraPlRoutineHeading Heading
            {
                get { return heading.Value; }
                // Rejects null at assignment time, so a missing heading surfaces here rather than
                // at build time.
                set { heading.SetValue(value ?? throw new ArgumentNullException("value", "Heading value can't be null."), this); }
            }
            
            public TBuilder GetHeadingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlRoutineHeading where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref heading);
            }
            
            public void SetHeadingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlRoutineHeading
            {
                   heading.SetBuilder( builder, this);
            }
            /// <summary>
            /// The ref-returning lambda gives the proxy direct access to the heading field, so
            /// reads and writes through it act on this builder's own member.
            /// </summary>
            public MemberProxy<OraPlRoutineHeading> GetHeadingSlot()
            {
                return CreateMemberProxy(this, b => ref b.heading);
            }

            /// <summary>
            /// The plain sequence, used as is unless propertiesBuilder has been created.
            /// </summary>
            Sequence<IOraPropertyClause> properties;
            /// <summary>
            /// Created lazily from properties on first access to PropertiesBuilder. Once it exists,
            /// BuildImpl takes its Build() output instead of the properties field.
            /// </summary>
            SequenceBuilder<IOraPropertyClause> propertiesBuilder;

            public SequenceBuilder<IOraPropertyClause> PropertiesBuilder
            {
                get { return propertiesBuilder ?? (propertiesBuilder = CreateSequenceBuilder(properties)); }
            }

            public Sequence<IOraPropertyClause> Properties
            {
                get { return properties; }
                set
                {
                    this.properties = value;
                    SetModified();
                    // Dropping the sequence builder makes the newly assigned sequence win at build
                    // time. Without this, edits in an older builder would override the new value.
                    propertiesBuilder = null;
                }
            }
            Member<SqlRoutineBody> routineBody;
            public SqlRoutineBody RoutineBody
            {
                get { return routineBody.Value; }
                // Unlike Heading, null is accepted, because the body is optional in the node.
                set { routineBody.SetValue(value, this); }
            }
            
            public TBuilder GetRoutineBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlRoutineBody where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref routineBody);
            }
            
            public void SetRoutineBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlRoutineBody
            {
                   routineBody.SetBuilder( builder, this);
            }
            public MemberProxy<SqlRoutineBody> GetRoutineBodySlot()
            {
                return CreateMemberProxy(this, b => ref b.routineBody);
            }


            /// <summary>
            /// Copies each member from origin. The body is copied only when the origin has one,
            /// otherwise the member keeps its default.
            /// </summary>
            public Builder (OraPlFunctionDeclaration origin = null) : base(origin) { 
                if (origin != null)
                {
                
                    heading.Value = origin.Heading;
                    properties = origin.Properties;
                    if (origin.RoutineBody.HasValue)
                        routineBody.Value = origin.RoutineBody.Value;
                    
                }
            }

            public override Int32 TypeId
            {
                get
                {
                    return OraConstants.PlFunctionDeclaration;
                }
            }

            protected override OraPlFunctionDeclaration BuildImpl()
            {
                // With an origin, the node is produced through Origin.Copy so the copy is tracked
                // with CopyTrackerToken. A nested builder takes precedence over a plain value for
                // both properties and body.
                if (Origin != null)
                    return Origin.Copy(
                                    heading.GetValue(),
                                    propertiesBuilder == null ? properties : propertiesBuilder.Build(),
                                    Option.New(routineBody.Builder == null ? routineBody.Value : routineBody.Builder.Build()),
                                    CopyTrackerToken);
                    
                // Without an origin, the emitter creates the node. An ArgumentNullException from
                // it, for example when no heading was ever set, is turned into the builder's
                // missing-member exception.
                try
                {
                    return OraEmit.Instance.PlFunctionDeclaration(heading.GetValue(), 
                                    propertiesBuilder == null ? properties : propertiesBuilder.Build(),  
                                    routineBody.Builder == null ? routineBody.Value : routineBody.Builder.Build()
                                    );
                }
				catch (ArgumentNullException argEx)
                {
                    throw GetMissingMemberException(argEx);
                }
            }
        }

        /// <summary>
        /// Supplies the builder and error-node creation for this node type through the public
        /// Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlFunctionDeclaration, Builder>
        {
            protected override OraPlFunctionDeclaration CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlFunctionDeclaration(ref location);
            }

            protected override OraPlFunctionDeclaration CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlFunctionDeclaration(text);
            }

            public override Builder CreateBuilder(OraPlFunctionDeclaration node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Returns the node factory used to create instances of this class. 
        /// </summary>
        /// <value> The factory to this nodes class. </value>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlFunctionDeclaration, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        #endregion
        #region Serializer
        const long uniqueKey  =  639276723780398997;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraPlFunctionDeclaration>
        {
            public override long Key
            {
                get { return OraPlFunctionDeclaration.uniqueKey; }
            }

            /// <summary>
            /// The order heading, properties, body must match the read order in CreateObject.
            /// Swapping one side without the other makes deserialization read the wrong data for
            /// each child.
            /// </summary>
            protected override void WriteChildren(OraPlFunctionDeclaration node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Heading);
                node.Properties.Serialize(ctx);
                node.RoutineBody.Serialize(ctx);
            }

            /// <summary>
            /// The argument list reads the children in the same order WriteChildren writes them. It
            /// goes through the filler constructor, which does not call MemberValidation itself.
            /// </summary>
            protected override OraPlFunctionDeclaration CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new OraPlFunctionDeclaration((OraPlRoutineHeading)ctx.Read(), 
					Sequence<IOraPropertyClause>.Read(ctx),
					Option<SqlRoutineBody>.Read(ctx),
					0); 
            }
        }
        #endregion

        /// <summary>
        /// Forwards the base-class copy hook to the typed Copy, so copies requested through the
        /// base type also get this type's result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override OraPlRoutineElement CopyPlRoutineElement(OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties, Option<SqlRoutineBody>? routineBody , Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(heading: heading, properties: properties, routineBody: routineBody , trackerTokenSource: trackerTokenSource);
        }
        
        /// <summary>
        /// A null argument means "keep the current value". For example, Copy(properties: p) keeps
        /// Heading and RoutineBody and replaces only the properties. Passing null therefore cannot
        /// clear the heading. To drop the body, pass an Option that has no value rather than null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlFunctionDeclaration Copy(OraPlRoutineHeading heading = null, Sequence<IOraPropertyClause> properties = null, Option<SqlRoutineBody>? routineBody  = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreatePlFunctionDeclaration(
				heading ?? Heading,
				properties ?? Properties,
				routineBody != null ? routineBody.Value : RoutineBody);
            // Records the link between this node and its copy, using the given token source when
            // one is supplied.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Builds a fresh node from each child after the context has processed it, so replacements
        /// in any of the three children appear in the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlFunctionDeclaration(ctx.Apply(Heading),  
				ctx.Apply(Properties),  
				ctx.Apply(RoutineBody));

        }
    }
}
