/*
 * Models the LINES option of a delimited row format as an immutable syntax node: a keyword token
 * in Lines plus the option body held by the base class. The internal constructors check that
 * neither member is null and then chain to protected constructors that only assign. The serializer
 * calls those assigning constructors directly, and the error paths use constructors that assign
 * nothing. Child order is fixed as Lines then Body, and the slot accessors, the serializer and
 * Replace all follow it. New or altered nodes come from the shared HvEmit instance, through Copy,
 * Replace or the nested Builder, which edits only the body.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;


namespace Miberia.Hv.Sql.Ast
{
    public class HvDelimitedLines : HvRowFormatDelimitedOption
    {
        
        /// <summary>
        /// Marked as the first child for the compound framework. It is assigned only by the member
        /// constructors, so it stays null on error nodes built from a location, text or a plain
        /// atom.
        /// </summary>
        [Compound.First()]
        public readonly HvKeyword Lines;
        public const string NodeName = "DelimitedLines";
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer Key, which tells this node type apart from others in
        /// serialized data.
        /// </summary>
        private const long uniqueKey = 639276723729435087L;
        
        /// <summary>
        /// Validates, then chains to the assigning constructor. A constructor initializer cannot
        /// run statements, so the check sits inside the argument as a conditional that yields lines
        /// once it passes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal HvDelimitedLines(HvKeyword lines, HvDelimitedOptionBody body) : 
                this(MemberValidation(lines, body) ? lines : null, body, 0)
        {
        }
        
        /// <summary>
        /// Checks in the order Lines, then Body, and reports only the first null it finds: with
        /// both null, the exception names Lines. It either returns true or throws; it never returns
        /// false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(HvKeyword lines, HvDelimitedOptionBody body)
        {
            string name = null;
            if ((lines == null))
            {
                name = "Lines";
            }
            else
            {
                if ((body == null))
                {
                    name = "Body";
                }
            }
            if ((name != null))
            {
                throw new ArgumentNullException(name, "HvDelimitedLines must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Assigns without any check. The int argument exists only to give this overload a
        /// signature distinct from the validating one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected HvDelimitedLines(HvKeyword lines, HvDelimitedOptionBody body, int __filler) : 
                base(body, 0)
        {
            Lines = lines;
        }
        
        /// <summary>
        /// Runs the same check as the validating constructor above, but also passes the source
        /// location to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal HvDelimitedLines(HvKeyword lines, HvDelimitedOptionBody body, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(lines, body) ? lines : null, body)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected HvDelimitedLines(ref LocationInfo locationInfo, HvKeyword lines, HvDelimitedOptionBody body) : 
                base(ref locationInfo, body)
        {
            Lines = lines;
        }
        
        /// <summary>
        /// Builds an error node that carries only a location; Lines stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected HvDelimitedLines(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Builds an error node from raw text atoms; Lines is left unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal HvDelimitedLines(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Always passes true as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal HvDelimitedLines(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected HvDelimitedLines(PlainAtom node) : 
                base(node)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return HvConstants.DelimitedLines;
            }
        }
        
        /// <summary>
        /// Maps slot 0 to Lines and slot 1 to Body, which matches SlotCount of 2. Any other index
        /// throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(Lines);
            }
            if ((index == 1))
            {
                return slot.Fill(Body);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        /// <summary>
        /// Hands out the single NodeFactory for this type, creating it on first use.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Factory<HvDelimitedLines, Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// Delegates to Copy with a null body, so the result keeps both this node's Body and its
        /// Lines.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override HvRowFormatDelimitedOption CopyRowFormatDelimitedOption(HvDefinedTerminatedKeyword definedTerminated, HvAsByKeyword asOrBy, Miberia.AnsiSql.AST.SqlLiteralExpr @char, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(null, trackerTokenSource);
        }
        
        /// <summary>
        /// A null body keeps the current one, and Lines is always reused, so only the body can
        /// change through a copy. The copy comes from HvEmit and is then registered with TrackCopy
        /// using the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public HvDelimitedLines Copy(HvDelimitedOptionBody body = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = HvEmit.Instance.CreateDelimitedLines(Lines, (body ?? Body));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        /// <summary>
        /// Builds a new node through HvEmit from whatever ctx.Apply returns for each child, in the
        /// order Lines, Body.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateDelimitedLines(ctx.Apply(Lines), ctx.Apply(Body));
        }
        
        /// <summary>
        /// Supplies error nodes for a location or for raw text, and supplies builders seeded from
        /// an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<HvDelimitedLines, Builder>
        {
            
            protected override HvDelimitedLines CreateErrorNode(ref LocationInfo location)
            {
                return new HvDelimitedLines(ref location);
            }
            
            protected override HvDelimitedLines CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvDelimitedLines(text);
            }
            
            public override Builder CreateBuilder(HvDelimitedLines node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization layer can discover
        /// it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<HvDelimitedLines>
        {
            
            public override long Key
            {
                get
                {
                    return HvDelimitedLines.uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes Lines, then Body. CreateObject reads them back in the same order, so the two
            /// methods must change together.
            /// </summary>
            protected override void WriteChildren(HvDelimitedLines node, SerializerContext ctx)
            {
                ctx.Write(node.Lines);
                ctx.Write(node.Body);
            }
            
            protected override HvDelimitedLines CreateObject(SerializerContext ctx)
            {
                // Uses the assigning constructor, so null members read from the stream are not
                // rejected here.
                return new HvDelimitedLines(((HvKeyword)(ctx.Read())), ((HvDelimitedOptionBody)(ctx.Read())), 0);
            }
        }
        
        /// <summary>
        /// Exposes only the body for editing. When the builder starts from an origin, that origin's
        /// Lines keyword carries over through Copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<HvDelimitedLines>
        {

            /// <summary>
            /// One accessor is shared by all builders and is created on the first GetBodySlot call.
            /// </summary>
            private static MemberAccessor<HvDelimitedOptionBody, Builder> memberAccessor1;

            private Member<HvDelimitedOptionBody> body;
            
            /// <summary>
            /// When an origin is given, seeds the body from it, so an untouched builder rebuilds
            /// the same body.
            /// </summary>
            public Builder(HvDelimitedLines origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.body.Value = origin.Body;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return HvConstants.DelimitedLines;
                }
            }
            
            public HvDelimitedOptionBody Body
            {
                get
                {
                    return this.body.Value;
                }
                set
                {
                    // Rejects null at assignment time instead of at build time.
                    this.body.SetValue((value ?? throw new ArgumentNullException("value", "Body value can\'t be null.")), this);
                }
            }
            
            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvDelimitedOptionBody where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<HvDelimitedOptionBody, TNode, TBuilder>(factory, ref this.body);
            }
            
            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvDelimitedOptionBody
            {
                this.body.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Returns a proxy over the body member. It reaches the field by reference through
            /// getBodySlot, so edits land in this builder instance.
            /// </summary>
            public MemberProxy<HvDelimitedOptionBody> GetBodySlot()
            {
                return CreateMemberProxy(this, Builder.memberAccessor1 ?? (Builder.memberAccessor1 = new MemberAccessor<HvDelimitedOptionBody, Builder>(getBodySlot)));
            }

            private static ref Member<HvDelimitedOptionBody> getBodySlot(Builder builder)
            {
                return ref builder.body;
            }
            
            /// <summary>
            /// With an origin, copies it using the current body value. Without one, asks HvEmit for
            /// a new node built from the body and the collected comments.
            /// </summary>
            protected override HvDelimitedLines BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.body.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return HvEmit.Instance.DelimitedLines(this.body.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Rethrows a null-member failure from HvEmit as the framework's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
