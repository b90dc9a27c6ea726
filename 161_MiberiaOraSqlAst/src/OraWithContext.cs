/*
 * Defines an immutable syntax-tree node with two keyword children: With, an ANSI SQL keyword, and
 * Context, an Ora keyword. Generic tree code reaches them through two ordered slots. Constructors
 * that take members check them with MemberValidation before the field-assigning constructor runs,
 * and the NodeFactory builds error nodes from a location or raw text. Copy and Replace both
 * rebuild the node through OraEmit.Instance; Replace first passes each child through the replacer
 * context. The nested Serializer writes With and then Context and reads them back in that order,
 * while the Builder either copies its origin or asks OraEmit for a fresh node.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraWithContext: OraCompound
    {
        /// <summary>
        /// Slot 0 child; it is written and read first by the serializer.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword With;
        /// <summary>
        /// Slot 1 child; it is written and read second by the serializer.
        /// </summary>
        public readonly OraKeyword Context;

        public const string NodeName = "WithContext";
        
        /// <summary>
        /// Created on first access to the Factory property and then reused.
        /// </summary>
        static NodeFactory factory;
        
        /// <summary>
        /// Returned as the serializer Key, so it must stay distinct from the keys of other
        /// serializable node types.
        /// </summary>
        private const long uniqueKey = 639276723780877582L;
                
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraWithContext(Miberia.AnsiSql.AST.SqlKeyword @with, OraKeyword context) : 
                this(MemberValidation(@with, context) ? @with : null, context, 0)
        {
        }
        
        /// <summary>
        /// Checks in a fixed order, With before Context. If both are null, the exception names
        /// "With".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @with, OraKeyword context)
        {
            string memberInError = null;
            if (@with == null)
                memberInError = "With";
            else if (context == null)
                memberInError = "Context";
            if (memberInError != null)
                throw new System.ArgumentNullException(memberInError, "OraWithContext must not contain null members.");
            
            // Returning true lets the check sit inside the constructor initializer's conditional
            // expression.
            return true;
        }
        
        // For internal use only.See Copy().
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraWithContext(Miberia.AnsiSql.AST.SqlKeyword @with, OraKeyword context, int __filler) : 
                base(0)
        {
            // This constructor assigns without validation, so callers such as Copy and the
            // serializer must supply the members themselves.
            With = @with;
            Context = context;
        }
        
        /// <summary>
        /// Same validation trick as the plain constructor, but it keeps the source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraWithContext(Miberia.AnsiSql.AST.SqlKeyword @with, OraKeyword context, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(@with, context) ? @with : null, context)
        {
        }
        
        // For internal use only.Use builders to create nodes.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraWithContext(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @with, OraKeyword context) : 
                base(ref locationInfo, false)
        {
            With = @with;
            Context = context;
        }
        
        /// <summary>
        /// Lets derived or factory code create a node flagged as an error at a location, without
        /// any members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraWithContext(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        { 
        }
        // For backwards compatibility.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraWithContext(Sequence<PlainAtom> text) : 
                base(text)
        { 
        }
        // For backwards compatibility.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraWithContext(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        { 
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraWithContext(PlainAtom node) : 
                base(node)
        { 
        }

        /// <summary>
        /// Identifies this node kind to the shared AST machinery; the Builder's TypeId returns the
        /// same constant.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.WithContext;
            }
        }

        /// <summary>
        /// Index 0 yields With and index 1 yields Context, matching SlotCount of 2. Any other
        /// index, such as 2, throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.With);
                case 1:
                    return slot.Fill(this.Context);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        /// <summary>
        /// Exposes the lazily created NodeFactory as the public factory for error nodes and
        /// builders.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraWithContext, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        // For internal use only. Use builders to create nodes.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraWithContext Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copy takes no overrides, so the new node reuses the same With and Context
            // references.
            var newNode = OraEmit.Instance.CreateWithContext(
                    this.With,
                    this.Context);
            // Records the copy against the optional token source, which the Builder supplies as
            // CopyTrackerToken.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Each child goes through ctx.Apply first, so replacements anywhere below this node show
        /// up in the rebuilt node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateWithContext(
                    ctx.Apply(this.With),
                    ctx.Apply(this.Context));
        }

        #region Services
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraWithContext, Builder>
        {
            /// <summary>
            /// The location-only constructor passes isError true to the base, which marks the
            /// result as an error node.
            /// </summary>
            protected override OraWithContext CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OraWithContext(ref location);
            }

            // For backwards compatibility.
            protected override OraWithContext CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraWithContext(text);
            }
            
            public override Builder CreateBuilder(OraWithContext node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Exported as an ISerializerDelegate so composition-based discovery can register it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraWithContext>
        {
            public override long Key
            {
                get
                {
                    return OraWithContext.uniqueKey;
                }
            }
            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraWithContext node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Context);
            }
            
            /// <summary>
            /// Uses the filler constructor, so values read here are not passed through
            /// MemberValidation.
            /// </summary>
            protected override OraWithContext CreateObject(SerializerContext ctx)
            {
                return new OraWithContext(
                        (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                        (OraKeyword)ctx.Read(),
                        0);
            }            
        }
        #endregion

        /// <summary>
        /// Has no member properties of its own, so it can only copy an origin or request a node
        /// carrying comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Miberia.Ora.Sql.Ast.OraWithContext>
        {
            public Builder(Miberia.Ora.Sql.Ast.OraWithContext origin = null): base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.WithContext;
                }
            }
            
            /// <summary>
            /// With an origin, the result is a tracked copy; otherwise OraEmit builds the node from
            /// the collected comments alone.
            /// </summary>
            protected override Miberia.Ora.Sql.Ast.OraWithContext BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.WithContext(
                            comments: this.Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // Converts a null-member failure into the builder's missing-member
                        // exception.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
