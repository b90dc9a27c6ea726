/*
 * Defines an immutable syntax-tree node holding two SqlKeyword children, Not then Null, together
 * with its factory, serializer and builder. Internal constructors check both keywords and throw on
 * the first null, then forward to protected constructors that store them. Error nodes created
 * through NodeFactory leave both fields null. The fixed child order Not, Null is used the same way
 * by GetSlot, Serializer and Replace. Copy and Replace build new nodes through SfEmit.Instance,
 * and Builder either copies an origin or asks SfEmit to build from comments.
 */
using System;
using System.Linq.Expressions;
using Zenletia.Common;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Collections.Immutable;
namespace Miberia.SnowFlake.Sql.Ast {
    /// <summary>
    /// Built on SqlCompound and implements the routine-characteristic, DDL-option and
    /// order-sensitive option interfaces, so it can appear in lists typed by any of them.
    /// </summary>
    public class SfNotNull : global::Miberia.AnsiSql.AST.SqlCompound, global::Miberia.AnsiSql.AST.ISqlRoutineCharacteristic, global::Miberia.AnsiSql.AST.ISqlDdlOption, global::Miberia.AnsiSql.AST.ISqlCompound, global::Zenletia.Common.AST.ICompound, global::Zenletia.Common.AST.IAst, global::Zenletia.Common.Visitor.IVisitable<global::Zenletia.Common.AST.IAst>, global::Zenletia.Common.AST.ILocatable, global::Miberia.AnsiSql.AST.ISql, global::Miberia.AnsiSql.AST.ISqlOrderSensitiveOption
    {
        
        /// <summary>
        /// First child, slot 0; non-null on nodes made through the validating constructors, null on
        /// error nodes.
        /// </summary>
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword Not;
        
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword Null;
        
        public const string NodeName = "NotNull";
        
        /// <summary>
        /// Assigned once by the static constructor from SfLanguageServices.InitToken and read by
        /// each instance constructor.
        /// </summary>
        private static readonly global::Zenletia.Common.Nil InitToken;
        
        private static global::Miberia.SnowFlake.Sql.Ast.SfNotNull.NodeFactory factory;
        
        /// <summary>
        /// Key returned by Serializer; each neighbouring node type has a different one.
        /// </summary>
        private const long uniqueKey = 639276724022717071L;
        
        /// <summary>
        /// MemberValidation checks both keywords before either is passed on; after it returns true,
        /// both arguments reach the filler constructor unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SfNotNull(global::Miberia.AnsiSql.AST.SqlKeyword not, global::Miberia.AnsiSql.AST.SqlKeyword @null) : 
                this(SfNotNull.MemberValidation(not, @null) ? not : null, @null, 0)
        {
        }
        
        /// <summary>
        /// Returns true or throws, checking Not before Null, so only the first missing member is
        /// reported.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword not, global::Miberia.AnsiSql.AST.SqlKeyword @null)
        {
            // Worked cases: both null gives "Not"; Not set but Null missing gives "Null"; both set
            // gives null, so nothing is thrown.
            global::System.String paramName = ((not == null) ? "Not" : (((@null == null) ? "Null" : null)));
            if ((paramName != null))
            {
                throw new global::System.ArgumentNullException(paramName, "SfNotNull must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores both keywords without checking them; the int only separates this overload from
        /// the two-argument internal constructor, and Serializer.CreateObject calls it with 0.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SfNotNull(global::Miberia.AnsiSql.AST.SqlKeyword not, global::Miberia.AnsiSql.AST.SqlKeyword @null, int __filler) : 
                base(0)
        {
            global::Zenletia.Common.Nil t1 = InitToken;
            this.Not = not;
            this.Null = @null;
        }
        
        /// <summary>
        /// Validates both keywords, then keeps the source location as well.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SfNotNull(global::Miberia.AnsiSql.AST.SqlKeyword not, global::Miberia.AnsiSql.AST.SqlKeyword @null, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, SfNotNull.MemberValidation(not, @null) ? not : null, @null)
        {
        }
        
        /// <summary>
        /// Passes false as the base error flag, so a node built this way is well-formed and carries
        /// a location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SfNotNull(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlKeyword not, global::Miberia.AnsiSql.AST.SqlKeyword @null) : 
                base(ref locationInfo, false)
        {
            global::Zenletia.Common.Nil t1 = InitToken;
            this.Not = not;
            this.Null = @null;
        }
        
        /// <summary>
        /// Lets a subclass set the error flag; neither keyword is assigned.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SfNotNull(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            global::Zenletia.Common.Nil t1 = InitToken;
        }
        
        /// <summary>
        /// Error node over raw text, produced by NodeFactory; Not and Null are both null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SfNotNull(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
            global::Zenletia.Common.Nil t1 = InitToken;
        }
        
        /// <summary>
        /// Location-only error node: true is passed as the error flag and both keywords remain
        /// null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SfNotNull(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            global::Zenletia.Common.Nil t1 = InitToken;
        }
        
        /// <summary>
        /// Builds from one plain atom through the base; no keywords are stored.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SfNotNull(global::Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
            global::Zenletia.Common.Nil t1 = InitToken;
        }
        
        /// <summary>
        /// Type tag from SfConstants, the same value Builder.TypeId returns.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                return global::Miberia.SnowFlake.Sql.Ast.SfConstants.NotNull;
            }
        }
        
        /// <summary>
        /// Maps positions to children in declaration order: 0 gives Not and 1 gives Null; 2 or a
        /// negative index falls through to the ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(this.Not);
            }
            else
            {
                // Reached only when index is not 0.
                if ((index == 1))
                {
                    return slot.Fill(this.Null);
                }
            }
            throw new global::System.ArgumentException("Index out of bounds");
        }
        
        /// <summary>
        /// Must match the indexes GetSlot accepts, 0 and 1.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        /// <summary>
        /// Created on first read and stored in factory; reads after that return the stored
        /// NodeFactory.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static global::Zenletia.Common.AST.Factory<global::Miberia.SnowFlake.Sql.Ast.SfNotNull, global::Miberia.SnowFlake.Sql.Ast.SfNotNull.Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new SfNotNull.NodeFactory()));
            }
        }
        
        /// <summary>
        /// Makes a new node through SfEmit from the same two keyword references and records the
        /// copy relation with TrackCopy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public global::Miberia.SnowFlake.Sql.Ast.SfNotNull Copy(global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            global::Miberia.SnowFlake.Sql.Ast.SfNotNull newNode = global::Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.CreateNotNull(Not, Null);
            base.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Rewrite hook that returns a new node and leaves this one unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply separately, and the two results are passed to
            // SfEmit in the order Not, Null.
            return global::Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.CreateNotNull(ctx.Apply(Not), ctx.Apply(Null));
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public override global::Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return global::Miberia.SnowFlake.Sql.Ast.SfLanguageServices.Instance;
            }
        }
        
        /// <summary>
        /// Runs before the first instance is created, so InitToken is set before constructors read
        /// it.
        /// </summary>
        static SfNotNull()
        {
            InitToken = global::Miberia.SnowFlake.Sql.Ast.SfLanguageServices.InitToken;
        }

        /// <summary>
        /// Factory implementation whose error nodes come from the location or text constructors,
        /// leaving both keywords null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<global::Miberia.SnowFlake.Sql.Ast.SfNotNull, global::Miberia.SnowFlake.Sql.Ast.SfNotNull.Builder>
        {
            
            protected override global::Miberia.SnowFlake.Sql.Ast.SfNotNull CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new global::Miberia.SnowFlake.Sql.Ast.SfNotNull(ref location);
            }
            
            protected override global::Miberia.SnowFlake.Sql.Ast.SfNotNull CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new global::Miberia.SnowFlake.Sql.Ast.SfNotNull(text);
            }
            
            public override global::Miberia.SnowFlake.Sql.Ast.SfNotNull.Builder CreateBuilder(global::Miberia.SnowFlake.Sql.Ast.SfNotNull node)
            {
                return new global::Miberia.SnowFlake.Sql.Ast.SfNotNull.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate for discovery by a composition container;
        /// Key links stream entries to this node type.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SfNotNull>
        {
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes Not before Null; CreateObject depends on this order.
            /// </summary>
            protected override void WriteChildren(global::Miberia.SnowFlake.Sql.Ast.SfNotNull node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Not);
                ctx.Write(node.Null);
            }
            
            /// <summary>
            /// Rebuilds the node from the two stored keywords without calling MemberValidation.
            /// </summary>
            protected override global::Miberia.SnowFlake.Sql.Ast.SfNotNull CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read fills Not and the second
                // fills Null, mirroring WriteChildren.
                return new global::Miberia.SnowFlake.Sql.Ast.SfNotNull(((global::Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), ((global::Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), 0);
            }
        }

        /// <summary>
        /// Builder for this node: it copies an origin node or asks SfEmit for a fresh one built
        /// from its comments.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<SfNotNull>
        {
            
            public Builder(global::Miberia.SnowFlake.Sql.Ast.SfNotNull origin = null) : 
                    base(origin)
            {
            }
            
            public override int TypeId
            {
                get
                {
                    return global::Miberia.SnowFlake.Sql.Ast.SfConstants.NotNull;
                }
            }
            
            /// <summary>
            /// When Origin is set, the result is a copy made with CopyTrackerToken and Comments are
            /// ignored.
            /// </summary>
            protected override global::Miberia.SnowFlake.Sql.Ast.SfNotNull BuildImpl()
            {
                if ((Origin != null))
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // An ArgumentNullException thrown here is replaced by
                    // GetMissingMemberException's result; other exceptions pass through unchanged.
                    return global::Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.NotNull(Comments);
                }
                catch (global::System.ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
