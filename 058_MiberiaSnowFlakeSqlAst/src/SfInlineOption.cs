/*
 * Defines an immutable syntax-tree node holding one SqlKeyword child, plus the nested helpers that
 * create, copy, rewrite, serialize and build it. Normal construction goes through an internal
 * constructor that rejects a null keyword and then forwards to a protected constructor that stores
 * it. NodeFactory makes error nodes from a location or raw text, and those leave the keyword null.
 * Tree walkers reach the child through SlotCount and GetSlot, while Copy and Replace rebuild the
 * node through SfEmit.Instance instead of a constructor. Serializer writes and reads the child in
 * one fixed position, and Builder either copies an existing node or asks SfEmit to make one from
 * its comments.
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
    /// Derives from SqlStartOption, so it can be used wherever that base type is accepted; state is
    /// set only in constructors and the child field is readonly.
    /// </summary>
    public class SfInlineOption : global::Miberia.AnsiSql.AST.SqlStartOption
    {
        
        /// <summary>
        /// The only child, exposed as slot 0; non-null when built through the internal
        /// constructors, but null on error nodes because their constructors never assign it.
        /// </summary>
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword Inline;
        
        public const string NodeName = "InlineOption";
        
        /// <summary>
        /// Filled once by the static constructor from SfLanguageServices.InitToken; every instance
        /// constructor reads it into a local.
        /// </summary>
        private static readonly global::Zenletia.Common.Nil InitToken;
        
        /// <summary>
        /// Backing field for the Factory property, created on first read.
        /// </summary>
        private static global::Miberia.SnowFlake.Sql.Ast.SfInlineOption.NodeFactory factory;
        
        /// <summary>
        /// Returned by Serializer.Key; the other node types alongside use different values.
        /// </summary>
        private const long uniqueKey = 639276724022714150L;
        
        /// <summary>
        /// Public route for normal nodes: MemberValidation runs inside the chaining expression and
        /// throws ArgumentNullException on null, so the ternary's null branch is never reached and
        /// the keyword passes through unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SfInlineOption(global::Miberia.AnsiSql.AST.SqlKeyword inline) : 
                this(SfInlineOption.MemberValidation(inline) ? inline : null, 0)
        {
        }
        
        /// <summary>
        /// Returns true or throws, never false, which is what allows it to sit inside a
        /// constructor-chaining expression.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword inline)
        {
            // Turns a null argument into the member name reported by the exception: inline == null
            // gives paramName "Inline", anything else gives null and no throw.
            global::System.String paramName = ((inline == null) ? "Inline" : null);
            if ((paramName != null))
            {
                throw new global::System.ArgumentNullException(paramName, "SfInlineOption must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores the keyword without any null check. The extra int only keeps this signature apart
        /// from the one-argument internal constructor, which would otherwise clash;
        /// Serializer.CreateObject calls this directly with 0.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SfInlineOption(global::Miberia.AnsiSql.AST.SqlKeyword inline, int __filler) : 
                base(0)
        {
            global::Zenletia.Common.Nil t1 = InitToken;
            this.Inline = inline;
        }
        
        /// <summary>
        /// Same null check as the one-argument constructor, but also keeps a source location;
        /// validation runs before locationInfo reaches the protected overload.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SfInlineOption(global::Miberia.AnsiSql.AST.SqlKeyword inline, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, SfInlineOption.MemberValidation(inline) ? inline : null)
        {
        }
        
        /// <summary>
        /// Passes false in the base's error-flag position (the argument the isError constructor
        /// fills), marking a well-formed node that carries a location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SfInlineOption(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlKeyword inline) : 
                base(ref locationInfo, false)
        {
            global::Zenletia.Common.Nil t1 = InitToken;
            this.Inline = inline;
        }
        
        /// <summary>
        /// Lets a subclass pick the error flag itself; the keyword stays null in both cases.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SfInlineOption(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            global::Zenletia.Common.Nil t1 = InitToken;
        }
        
        /// <summary>
        /// Error node built from raw text atoms, reached from NodeFactory.CreateErrorNode; the
        /// keyword is left null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SfInlineOption(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
            global::Zenletia.Common.Nil t1 = InitToken;
        }
        
        /// <summary>
        /// Error node with only a location: passes true as the error flag and leaves the keyword
        /// null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SfInlineOption(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            global::Zenletia.Common.Nil t1 = InitToken;
        }
        
        /// <summary>
        /// Wraps one plain atom through the base constructor; the keyword is not set.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SfInlineOption(global::Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
            global::Zenletia.Common.Nil t1 = InitToken;
        }
        
        /// <summary>
        /// Type tag taken from SfConstants; Builder.TypeId returns the same constant, so node and
        /// builder report the same type.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                return global::Miberia.SnowFlake.Sql.Ast.SfConstants.InlineOption;
            }
        }
        
        /// <summary>
        /// Child lookup by position: index 0 yields the keyword, and any other index, for example 1
        /// or -1, throws ArgumentException, matching a SlotCount of 1.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(this.Inline);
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
        /// Shared factory for error nodes and builders; the first read creates it and stores it in
        /// factory, and reads after that reuse the stored instance.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static global::Zenletia.Common.AST.Factory<global::Miberia.SnowFlake.Sql.Ast.SfInlineOption, global::Miberia.SnowFlake.Sql.Ast.SfInlineOption.Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new SfInlineOption.NodeFactory()));
            }
        }
        
        /// <summary>
        /// Makes a new node through SfEmit from the same keyword reference, then TrackCopy records
        /// the link to this node using the optional token source, which defaults to null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public global::Miberia.SnowFlake.Sql.Ast.SfInlineOption Copy(global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            global::Miberia.SnowFlake.Sql.Ast.SfInlineOption newNode = global::Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.CreateInlineOption(Inline);
            base.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Rewrite hook: ctx.Apply maps the child first, and SfEmit builds a new node from whatever
        /// comes back; this instance is left unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return global::Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.CreateInlineOption(ctx.Apply(Inline));
        }
        
        /// <summary>
        /// Ties the node to the Snowflake language services singleton.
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
        /// Runs once before the type is first used, so InitToken is already set when any instance
        /// constructor reads it.
        /// </summary>
        static SfInlineOption()
        {
            InitToken = global::Miberia.SnowFlake.Sql.Ast.SfLanguageServices.InitToken;
        }

        /// <summary>
        /// Concrete factory behind the Factory property; both error-node methods use constructors
        /// that leave the keyword null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<global::Miberia.SnowFlake.Sql.Ast.SfInlineOption, global::Miberia.SnowFlake.Sql.Ast.SfInlineOption.Builder>
        {
            
            protected override global::Miberia.SnowFlake.Sql.Ast.SfInlineOption CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new global::Miberia.SnowFlake.Sql.Ast.SfInlineOption(ref location);
            }
            
            protected override global::Miberia.SnowFlake.Sql.Ast.SfInlineOption CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new global::Miberia.SnowFlake.Sql.Ast.SfInlineOption(text);
            }
            
            /// <summary>
            /// Wraps an existing node in a Builder, whose BuildImpl then copies that node.
            /// </summary>
            public override global::Miberia.SnowFlake.Sql.Ast.SfInlineOption.Builder CreateBuilder(global::Miberia.SnowFlake.Sql.Ast.SfInlineOption node)
            {
                return new global::Miberia.SnowFlake.Sql.Ast.SfInlineOption.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can discover
        /// it; Key links stream entries to this type.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<global::Miberia.SnowFlake.Sql.Ast.SfInlineOption>
        {
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the one child; CreateObject has to read in the same order.
            /// </summary>
            protected override void WriteChildren(global::Miberia.SnowFlake.Sql.Ast.SfInlineOption node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Inline);
            }
            
            /// <summary>
            /// Reads the child back and passes it to the filler constructor, which stores it
            /// without the null check.
            /// </summary>
            protected override global::Miberia.SnowFlake.Sql.Ast.SfInlineOption CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new global::Miberia.SnowFlake.Sql.Ast.SfInlineOption(((global::Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), 0);
            }
        }

        /// <summary>
        /// Mutable builder for this node: given an origin it reproduces that node, otherwise it
        /// creates one from the comments it collected.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<SfInlineOption>
        {
            
            public Builder(global::Miberia.SnowFlake.Sql.Ast.SfInlineOption origin = null) : 
                    base(origin)
            {
            }
            
            public override int TypeId
            {
                get
                {
                    return global::Miberia.SnowFlake.Sql.Ast.SfConstants.InlineOption;
                }
            }
            
            /// <summary>
            /// Origin takes priority; when it is set, the result is a tracked copy and Comments are
            /// not used.
            /// </summary>
            protected override global::Miberia.SnowFlake.Sql.Ast.SfInlineOption BuildImpl()
            {
                if ((Origin != null))
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // If this call throws ArgumentNullException, the catch below converts it
                    // through GetMissingMemberException and rethrows; other exceptions pass
                    // straight through.
                    return global::Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.InlineOption(Comments);
                }
                catch (global::System.ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
