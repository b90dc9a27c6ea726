/*
 * Defines an immutable syntax-tree node on the SfCompound base that wraps one SfKeyword and
 * implements the SQL option and routine-characteristic interfaces. The internal constructors
 * reject a null keyword through MemberValidation and then hand it to protected constructors that
 * only assign the field. Error-node constructors reached from NodeFactory leave the keyword null.
 * The keyword is the only child seen through GetSlot, and Copy and Replace make replacement nodes
 * via SfEmit.Instance. A MEF-exported Serializer stores the keyword, and Builder returns a copy of
 * an origin node or a node built from its comments.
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
    /// Extends SfCompound and implements ISqlRoutineCharacteristic, ISqlDdlOption and
    /// ISqlOrderSensitiveOption, so it can be stored wherever any of those is expected.
    /// </summary>
    public class SfMemoizableOption : global::Miberia.SnowFlake.Sql.Ast.SfCompound, global::Miberia.AnsiSql.AST.ISqlRoutineCharacteristic, global::Miberia.AnsiSql.AST.ISqlDdlOption, global::Miberia.AnsiSql.AST.ISqlCompound, global::Zenletia.Common.AST.ICompound, global::Zenletia.Common.AST.IAst, global::Zenletia.Common.Visitor.IVisitable<global::Zenletia.Common.AST.IAst>, global::Zenletia.Common.AST.ILocatable, global::Miberia.AnsiSql.AST.ISql, global::Miberia.AnsiSql.AST.ISqlOrderSensitiveOption
    {
        
        /// <summary>
        /// Single child at slot 0; readonly, non-null when built through the validating
        /// constructors, and null on error nodes.
        /// </summary>
        public readonly global::Miberia.SnowFlake.Sql.Ast.SfKeyword Memoizable;
        
        public const string NodeName = "MemoizableOption";
        
        /// <summary>
        /// Lazily filled by the Factory property.
        /// </summary>
        private static global::Miberia.SnowFlake.Sql.Ast.SfMemoizableOption.NodeFactory factory;
        
        /// <summary>
        /// Serializer key for this node type; distinct from the keys of the other node types
        /// alongside.
        /// </summary>
        private const long uniqueKey = 639276724022716050L;
        
        /// <summary>
        /// Rejects a null keyword before construction by running MemberValidation inside the
        /// chaining call; a valid keyword passes through unchanged to the filler constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SfMemoizableOption(global::Miberia.SnowFlake.Sql.Ast.SfKeyword memoizable) : 
                this(SfMemoizableOption.MemberValidation(memoizable) ? memoizable : null, 0)
        {
        }
        
        /// <summary>
        /// Either returns true or throws ArgumentNullException, which lets it act as a guard inside
        /// the conditional in the constructor chain.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(global::Miberia.SnowFlake.Sql.Ast.SfKeyword memoizable)
        {
            // Example: memoizable == null yields paramName "Memoizable" and the throw below; a
            // non-null keyword yields null and no throw.
            global::System.String paramName = ((memoizable == null) ? "Memoizable" : null);
            if ((paramName != null))
            {
                throw new global::System.ArgumentNullException(paramName, "SfMemoizableOption must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Assigns the keyword with no null check; the int argument only separates this overload
        /// from the one-argument internal constructor, and deserialization calls it with 0.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SfMemoizableOption(global::Miberia.SnowFlake.Sql.Ast.SfKeyword memoizable, int __filler) : 
                base(0)
        {
            this.Memoizable = memoizable;
        }
        
        /// <summary>
        /// Validating constructor that also keeps source location, checking the keyword before
        /// locationInfo is passed on.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SfMemoizableOption(global::Miberia.SnowFlake.Sql.Ast.SfKeyword memoizable, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, SfMemoizableOption.MemberValidation(memoizable) ? memoizable : null)
        {
        }
        
        /// <summary>
        /// Passes false to the base as the error flag, giving a well-formed node with a location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SfMemoizableOption(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.SnowFlake.Sql.Ast.SfKeyword memoizable) : 
                base(ref locationInfo, false)
        {
            this.Memoizable = memoizable;
        }
        
        /// <summary>
        /// Forwards a caller-chosen error flag; the keyword is not assigned.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SfMemoizableOption(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node from raw text atoms, created by NodeFactory; the keyword is null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SfMemoizableOption(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Location-only error node that passes true as the base error flag; the keyword is null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SfMemoizableOption(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        /// <summary>
        /// Wraps a single plain atom through the base; no keyword is stored.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SfMemoizableOption(global::Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }
        
        /// <summary>
        /// Type tag from SfConstants, matching Builder.TypeId.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                return global::Miberia.SnowFlake.Sql.Ast.SfConstants.MemoizableOption;
            }
        }
        
        /// <summary>
        /// Returns the keyword for index 0 and throws ArgumentException for anything else, such as
        /// 1 or -1, in line with SlotCount of 1.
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
        /// Returns the cached NodeFactory, creating and storing it the first time.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static global::Zenletia.Common.AST.Factory<global::Miberia.SnowFlake.Sql.Ast.SfMemoizableOption, global::Miberia.SnowFlake.Sql.Ast.SfMemoizableOption.Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new SfMemoizableOption.NodeFactory()));
            }
        }
        
        /// <summary>
        /// Calls SfEmit to make a node from the same keyword reference, then records the copy
        /// relation with TrackCopy and the optional token source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public global::Miberia.SnowFlake.Sql.Ast.SfMemoizableOption Copy(global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            global::Miberia.SnowFlake.Sql.Ast.SfMemoizableOption newNode = global::Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.CreateMemoizableOption(Memoizable);
            base.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Maps the keyword through ctx.Apply and builds a new node from the result; the current
        /// node is not changed.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return global::Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.CreateMemoizableOption(ctx.Apply(Memoizable));
        }

        /// <summary>
        /// Supplies error nodes from the location or text constructors, and builders that wrap an
        /// existing node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<global::Miberia.SnowFlake.Sql.Ast.SfMemoizableOption, global::Miberia.SnowFlake.Sql.Ast.SfMemoizableOption.Builder>
        {
            
            protected override global::Miberia.SnowFlake.Sql.Ast.SfMemoizableOption CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new global::Miberia.SnowFlake.Sql.Ast.SfMemoizableOption(ref location);
            }
            
            protected override global::Miberia.SnowFlake.Sql.Ast.SfMemoizableOption CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new global::Miberia.SnowFlake.Sql.Ast.SfMemoizableOption(text);
            }
            
            /// <summary>
            /// The given node becomes the Builder's Origin, so BuildImpl copies it.
            /// </summary>
            public override global::Miberia.SnowFlake.Sql.Ast.SfMemoizableOption.Builder CreateBuilder(global::Miberia.SnowFlake.Sql.Ast.SfMemoizableOption node)
            {
                return new global::Miberia.SnowFlake.Sql.Ast.SfMemoizableOption.Builder(node);
            }
        }

        /// <summary>
        /// Exported via MEF as an ISerializerDelegate so it can be discovered by composition; Key
        /// identifies its entries.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SfMemoizableOption>
        {
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the keyword as the only child, in the position CreateObject reads it back
            /// from.
            /// </summary>
            protected override void WriteChildren(global::Miberia.SnowFlake.Sql.Ast.SfMemoizableOption node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Memoizable);
            }
            
            /// <summary>
            /// Casts the read value to SfKeyword and uses the filler constructor, which skips
            /// MemberValidation.
            /// </summary>
            protected override global::Miberia.SnowFlake.Sql.Ast.SfMemoizableOption CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new global::Miberia.SnowFlake.Sql.Ast.SfMemoizableOption(((global::Miberia.SnowFlake.Sql.Ast.SfKeyword)(ctx.Read())), 0);
            }
        }

        /// <summary>
        /// Builder that copies an origin node when one is given and otherwise asks SfEmit to build
        /// from the collected comments.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<SfMemoizableOption>
        {
            
            public Builder(global::Miberia.SnowFlake.Sql.Ast.SfMemoizableOption origin = null) : 
                    base(origin)
            {
            }
            
            public override int TypeId
            {
                get
                {
                    return global::Miberia.SnowFlake.Sql.Ast.SfConstants.MemoizableOption;
                }
            }
            
            /// <summary>
            /// A non-null Origin short-circuits to a tracked copy through CopyTrackerToken, and
            /// Comments are then not used.
            /// </summary>
            protected override global::Miberia.SnowFlake.Sql.Ast.SfMemoizableOption BuildImpl()
            {
                if ((Origin != null))
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // An ArgumentNullException from this call is caught and replaced by the result
                    // of GetMissingMemberException; other exceptions propagate.
                    return global::Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.MemoizableOption(Comments);
                }
                catch (global::System.ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
