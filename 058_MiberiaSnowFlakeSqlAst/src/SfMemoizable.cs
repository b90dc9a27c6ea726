/*
 * Defines an immutable syntax-tree node that wraps one SfKeyword and takes part in the SQL option
 * and routine-characteristic hierarchies through the interfaces it implements. Callers inside the
 * assembly construct it with a non-null keyword, which MemberValidation checks before a protected
 * constructor stores it. Error-node constructors used by NodeFactory never set the keyword.
 * Generic tree code sees the child as slot 0, while Copy and Replace produce new nodes through
 * SfEmit.Instance. The nested Serializer round-trips the keyword, and Builder produces either a
 * tracked copy of an origin node or a fresh node from comments.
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
    /// Built on SqlCompound and implements ISqlRoutineCharacteristic, ISqlDdlOption and
    /// ISqlOrderSensitiveOption, so one instance can appear in any list typed by those interfaces.
    /// </summary>
    public class SfMemoizable : global::Miberia.AnsiSql.AST.SqlCompound, global::Miberia.AnsiSql.AST.ISqlRoutineCharacteristic, global::Miberia.AnsiSql.AST.ISqlDdlOption, global::Miberia.AnsiSql.AST.ISqlCompound, global::Zenletia.Common.AST.ICompound, global::Zenletia.Common.AST.IAst, global::Zenletia.Common.Visitor.IVisitable<global::Zenletia.Common.AST.IAst>, global::Zenletia.Common.AST.ILocatable, global::Miberia.AnsiSql.AST.ISql, global::Miberia.AnsiSql.AST.ISqlOrderSensitiveOption
    {
        
        /// <summary>
        /// The wrapped keyword and slot 0; readonly, non-null on nodes made through the internal
        /// constructors, and null on error nodes.
        /// </summary>
        public readonly global::Miberia.SnowFlake.Sql.Ast.SfKeyword Memoizable;
        
        public const string NodeName = "Memoizable";
        
        /// <summary>
        /// Set once by the static constructor from SfLanguageServices.InitToken and read into a
        /// local by each instance constructor.
        /// </summary>
        private static readonly global::Zenletia.Common.Nil InitToken;
        
        /// <summary>
        /// Cache behind the Factory property; stays null until Factory is first read.
        /// </summary>
        private static global::Miberia.SnowFlake.Sql.Ast.SfMemoizable.NodeFactory factory;
        
        /// <summary>
        /// Key reported by Serializer; differs from the keys of the neighbouring node types.
        /// </summary>
        private const long uniqueKey = 639276724022715102L;
        
        /// <summary>
        /// Normal entry point: if the keyword is null, MemberValidation throws
        /// ArgumentNullException before the chained constructor runs; otherwise the keyword is
        /// stored as given.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SfMemoizable(global::Miberia.SnowFlake.Sql.Ast.SfKeyword memoizable) : 
                this(SfMemoizable.MemberValidation(memoizable) ? memoizable : null, 0)
        {
        }
        
        /// <summary>
        /// Never returns false: the only outcomes are true or an exception, so the conditional in
        /// the calling constructors always forwards the argument.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(global::Miberia.SnowFlake.Sql.Ast.SfKeyword memoizable)
        {
            // A null argument produces the name "Memoizable" for the exception's ParamName; a
            // non-null one produces null and the method returns true.
            global::System.String paramName = ((memoizable == null) ? "Memoizable" : null);
            if ((paramName != null))
            {
                throw new global::System.ArgumentNullException(paramName, "SfMemoizable must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores the keyword with no check; the int parameter only keeps this signature distinct
        /// from the validating one-argument constructor, and the deserializer relies on this
        /// overload.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SfMemoizable(global::Miberia.SnowFlake.Sql.Ast.SfKeyword memoizable, int __filler) : 
                base(0)
        {
            global::Zenletia.Common.Nil t1 = InitToken;
            this.Memoizable = memoizable;
        }
        
        /// <summary>
        /// Validating constructor that also records where the node came from in the source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SfMemoizable(global::Miberia.SnowFlake.Sql.Ast.SfKeyword memoizable, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, SfMemoizable.MemberValidation(memoizable) ? memoizable : null)
        {
        }
        
        /// <summary>
        /// Passes false as the base error flag, so a node made through this path counts as
        /// well-formed.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SfMemoizable(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.SnowFlake.Sql.Ast.SfKeyword memoizable) : 
                base(ref locationInfo, false)
        {
            global::Zenletia.Common.Nil t1 = InitToken;
            this.Memoizable = memoizable;
        }
        
        /// <summary>
        /// Subclass hook that forwards its own isError to the base; the keyword remains null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SfMemoizable(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            global::Zenletia.Common.Nil t1 = InitToken;
        }
        
        /// <summary>
        /// Error node over raw text, used by NodeFactory; no keyword is stored.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SfMemoizable(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
            global::Zenletia.Common.Nil t1 = InitToken;
        }
        
        /// <summary>
        /// Location-only error node: the base receives true as its error flag and the keyword stays
        /// null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SfMemoizable(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            global::Zenletia.Common.Nil t1 = InitToken;
        }
        
        /// <summary>
        /// Builds from one plain atom via the base; the keyword is not assigned.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SfMemoizable(global::Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
            global::Zenletia.Common.Nil t1 = InitToken;
        }
        
        /// <summary>
        /// Node type tag from SfConstants, the same value Builder.TypeId reports.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                return global::Miberia.SnowFlake.Sql.Ast.SfConstants.Memoizable;
            }
        }
        
        /// <summary>
        /// Only index 0 is valid and fills the slot with the keyword; any other value, for example
        /// 1, throws ArgumentException, consistent with SlotCount of 1.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(this.Memoizable);
            }
            throw new global::System.ArgumentException("Index out of bounds");
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        
        /// <summary>
        /// Created on first access and kept in factory, so reads after that return the stored
        /// NodeFactory.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static global::Zenletia.Common.AST.Factory<global::Miberia.SnowFlake.Sql.Ast.SfMemoizable, global::Miberia.SnowFlake.Sql.Ast.SfMemoizable.Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new SfMemoizable.NodeFactory()));
            }
        }
        
        /// <summary>
        /// Produces a new node through SfEmit from the current keyword reference and records the
        /// copy through TrackCopy; passing no token source sends null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public global::Miberia.SnowFlake.Sql.Ast.SfMemoizable Copy(global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            global::Miberia.SnowFlake.Sql.Ast.SfMemoizable newNode = global::Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.CreateMemoizable(Memoizable);
            base.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Applies the replacer to the keyword and has SfEmit build a new node from the result,
        /// leaving this one as it was.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return global::Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.CreateMemoizable(ctx.Apply(Memoizable));
        }
        
        /// <summary>
        /// Returns the shared Snowflake language services instance.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public override global::Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return global::Miberia.SnowFlake.Sql.Ast.SfLanguageServices.Instance;
            }
        }
        
        /// <summary>
        /// Runs before the first instance is created, so InitToken is assigned before any
        /// constructor reads it.
        /// </summary>
        static SfMemoizable()
        {
            InitToken = global::Miberia.SnowFlake.Sql.Ast.SfLanguageServices.InitToken;
        }

        /// <summary>
        /// Factory implementation: error nodes come from the location or text constructors, and
        /// builders wrap a given node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<global::Miberia.SnowFlake.Sql.Ast.SfMemoizable, global::Miberia.SnowFlake.Sql.Ast.SfMemoizable.Builder>
        {
            
            protected override global::Miberia.SnowFlake.Sql.Ast.SfMemoizable CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new global::Miberia.SnowFlake.Sql.Ast.SfMemoizable(ref location);
            }
            
            protected override global::Miberia.SnowFlake.Sql.Ast.SfMemoizable CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new global::Miberia.SnowFlake.Sql.Ast.SfMemoizable(text);
            }
            
            /// <summary>
            /// The node passed here becomes the builder's Origin, so building returns a copy of it.
            /// </summary>
            public override global::Miberia.SnowFlake.Sql.Ast.SfMemoizable.Builder CreateBuilder(global::Miberia.SnowFlake.Sql.Ast.SfMemoizable node)
            {
                return new global::Miberia.SnowFlake.Sql.Ast.SfMemoizable.Builder(node);
            }
        }

        /// <summary>
        /// Registered with MEF under ISerializerDelegate; the key constant tells this serializer's
        /// entries apart from those of other node types.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SfMemoizable>
        {
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the keyword as the only child; reading must follow the same order.
            /// </summary>
            protected override void WriteChildren(global::Miberia.SnowFlake.Sql.Ast.SfMemoizable node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Memoizable);
            }
            
            /// <summary>
            /// Casts the read value to SfKeyword and goes through the filler constructor, so the
            /// value is stored without MemberValidation.
            /// </summary>
            protected override global::Miberia.SnowFlake.Sql.Ast.SfMemoizable CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new global::Miberia.SnowFlake.Sql.Ast.SfMemoizable(((global::Miberia.SnowFlake.Sql.Ast.SfKeyword)(ctx.Read())), 0);
            }
        }

        /// <summary>
        /// Builder for this node: it copies an origin when one is given and otherwise asks SfEmit
        /// for a new node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<SfMemoizable>
        {
            
            public Builder(global::Miberia.SnowFlake.Sql.Ast.SfMemoizable origin = null) : 
                    base(origin)
            {
            }
            
            public override int TypeId
            {
                get
                {
                    return global::Miberia.SnowFlake.Sql.Ast.SfConstants.Memoizable;
                }
            }
            
            /// <summary>
            /// With an Origin the comments are ignored and the result is a tracked copy; only
            /// without an Origin does SfEmit build from Comments.
            /// </summary>
            protected override global::Miberia.SnowFlake.Sql.Ast.SfMemoizable BuildImpl()
            {
                if ((Origin != null))
                {
                    // Copies using the builder's CopyTrackerToken, so the copy is linked like a
                    // direct Copy call.
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // An ArgumentNullException thrown here is converted by
                    // GetMissingMemberException and rethrown; any other exception passes through
                    // unchanged.
                    return global::Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.Memoizable(Comments);
                }
                catch (global::System.ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
